/*
 * Builds paired apply and revert delegates for undoing and redoing style and spacing changes on
 * diagram items. Each method captures its list of old/new value records in two Action<object>
 * closures: the first writes every new value and the second writes every old value back. The
 * object argument is ignored. The style pair also refreshes the focused diagram's outline and sets
 * both Dirty and ModelDirty, while the spacing pairs set only Dirty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Style UndoRedo
        /// <summary>
        /// The closures hold the list itself, so items added to or removed from it before an undo
        /// or redo runs are included when it does.
        /// </summary>
        private void createShapeStyleActions(List<ShapeStyleUndoRedoModel> shapeStyles, out Action<object> actionIn, out Action<object> actionOut)
        {
            //应用UndoRedo
            actionIn = o =>
            {
                foreach (ShapeStyleUndoRedoModel item in shapeStyles)
                {
                    // An item that is neither a RadDiagramShape nor a RadDiagramConnection is
                    // skipped without error. A stored value that is not a Brush makes the cast
                    // throw InvalidCastException, while a null value is assigned as null.
                    if (item.Shape is RadDiagramShape)
                    {
                        ((Control)item.Shape).Background = (Brush)item.NewFillBrush;
                        ((Control)item.Shape).BorderBrush = (Brush)item.NewBorderBrush;
                    }

                    // On a connection the border value goes to Stroke rather than BorderBrush.
                    if (item.Shape is RadDiagramConnection)
                    {
                        ((RadDiagramConnection)item.Shape).Background = (Brush)item.NewFillBrush;
                        ((RadDiagramConnection)item.Shape).Stroke = (Brush)item.NewBorderBrush;
                    }
                }

                if (_currentFocusDiagram != null)
                {
                    // The outline is redrawn only when a diagram has focus, so that the new colors
                    // appear in it.
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }

                Dirty = true;
                ModelDirty = true;
            };

            // Mirrors actionIn with the Old values, so running actionIn and then actionOut leaves
            // each item as it was before.
            actionOut = o =>
            {
                foreach (ShapeStyleUndoRedoModel item in shapeStyles)
                {
                    if (item.Shape is RadDiagramShape)
                    {
                        ((Control)item.Shape).Background = (Brush)item.OldFillBrush;
                        ((Control)item.Shape).BorderBrush = (Brush)item.OldBorderBrush;
                    }

                    if (item.Shape is RadDiagramConnection)
                    {
                        ((RadDiagramConnection)item.Shape).Background = (Brush)item.OldFillBrush;
                        ((RadDiagramConnection)item.Shape).Stroke = (Brush)item.OldBorderBrush;
                    }
                }

                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }

                Dirty = true;
                ModelDirty = true;
            };
        }
        #endregion

        #region Separation UndoRedo
        /// <summary>
        /// Only X is touched here, and Y is left as it is. For example, an item with OldX 10 and
        /// NewX 40 moves to 40 on apply and back to 10 on revert.
        /// </summary>
        private void createShapeSeparationXActions(List<ShapeSeparationUndoRedoModel> shapePositions, out Action<object> actionInSeparation, out Action<object> actionOutSeparation)
        {
            //应用UndoRedo
            actionInSeparation = o =>
            {
                foreach (ShapeSeparationUndoRedoModel item in shapePositions)
                {
                    item.Shape.X = item.NewX;
                }

                // Unlike the style actions, ModelDirty is not set here.
                Dirty = true;
            };

            actionOutSeparation = o =>
            {
                foreach (ShapeSeparationUndoRedoModel item in shapePositions)
                {
                    item.Shape.X = item.OldX;
                }

                Dirty = true;
            };
        }

        /// <summary>
        /// Same as the X version but on the vertical axis, and X is never changed.
        /// </summary>
        private void createShapeSeparationYActions(List<ShapeSeparationUndoRedoModel> shapePositions, out Action<object> actionInSeparation, out Action<object> actionOutSeparation)
        {
            //应用UndoRedo
            actionInSeparation = o =>
            {
                foreach (ShapeSeparationUndoRedoModel item in shapePositions)
                {
                    item.Shape.Y = item.NewY;
                }

                Dirty = true;
            };

            actionOutSeparation = o =>
            {
                foreach (ShapeSeparationUndoRedoModel item in shapePositions)
                {
                    item.Shape.Y = item.OldY;
                }

                Dirty = true;
            };
        }
        #endregion
    }
}
