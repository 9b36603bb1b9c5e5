/*
 * Stores the state and callbacks for undoable diagram edits: setting a group of shapes to one size
 * or angle, changing a connection's type number and end caps, and adding a connection. Each nested
 * scope holds the data for one edit and a reference back to the MainViewModel. Each exposes
 * methods that take an object argument and perform or reverse the edit. Every step marks the owner
 * Dirty, and the connection steps also set ModelDirty. The same-size scope keeps two lists, and
 * each Redo or Undo call rebuilds the list that the other one reads.
 */
using System.Collections.Generic;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Undo state for one same-size command. The three flags choose which of width, height and
        /// rotation angle get written, so the other properties of each shape stay as they are.
        /// </summary>
        private sealed class SameSizeUndoRedoScope
        {
            public bool withWidth;
            public bool withHeight;
            public bool withAngle;
            public MainViewModel owner;
            /// <summary>
            /// Undo reads this list and Redo rebuilds it. The redo list below works the other way
            /// round.
            /// </summary>
            public List<ResizedShapeOriInfo> changedItemsWhenSameSizeCommand4Undo;
            public List<ResizedShapeOriInfo> changedItemsWhenSameSizeCommand4Redo;

            internal void Redo(object o)
            {
                // The list is cleared before the loop, which reads the redo list. Repeated calls
                // therefore replace the entries instead of appending to them.
                changedItemsWhenSameSizeCommand4Undo.Clear();
                var temp = changedItemsWhenSameSizeCommand4Redo;
                foreach (var item in temp)
                {
                    // Each undo entry keeps the same shape and passes the item's New values before
                    // its Old values. Undo later writes the New values of these entries back to
                    // the shapes.
                    changedItemsWhenSameSizeCommand4Undo.Add(new ResizedShapeOriInfo(
                        item.Shape,
                        item.NewWidth, item.NewHeight, item.NewAngle,
                        item.OldWidth, item.OldHeight, item.OldAngle));
                    if (withWidth)
                    {
                        item.Shape.Width = item.NewWidth;
                    }

                    if (withHeight)
                    {
                        item.Shape.Height = item.NewHeight;
                    }

                    // The cast throws InvalidCastException if the shape does not implement
                    // ISupportRotation. It is reached only when withAngle is set.
                    if (withAngle)
                    {
                        ((Telerik.Windows.Diagrams.Core.ISupportRotation)item.Shape).RotationAngle = item.NewAngle;
                    }
                }

                // Only Dirty is set here. The connection steps below also set ModelDirty.
                owner.Dirty = true;
            }

            /// <summary>
            /// Mirrors Redo. It rebuilds the redo list from the undo list in the same way, then
            /// writes the New values of the undo entries to the shapes.
            /// </summary>
            internal void Undo(object o)
            {
                changedItemsWhenSameSizeCommand4Redo.Clear();
                var temp = changedItemsWhenSameSizeCommand4Undo;
                foreach (var item in temp)
                {
                    changedItemsWhenSameSizeCommand4Redo.Add(new ResizedShapeOriInfo(
                        item.Shape,
                        item.NewWidth, item.NewHeight, item.NewAngle,
                        item.OldWidth, item.OldHeight, item.OldAngle));
                    if (withWidth)
                    {
                        item.Shape.Width = item.NewWidth;
                    }

                    if (withHeight)
                    {
                        item.Shape.Height = item.NewHeight;
                    }

                    if (withAngle)
                    {
                        ((Telerik.Windows.Diagrams.Core.ISupportRotation)item.Shape).RotationAngle = item.NewAngle;
                    }
                }

                owner.Dirty = true;
            }
        }

        /// <summary>
        /// Shared by the connection scopes. curDia is read each time a step runs, so the step acts
        /// on whatever diagram the field holds at that moment.
        /// </summary>
        private sealed class DiagramScope
        {
            public MainViewModel owner;
            public YaanpDiagram curDia;
        }

        private sealed class ConnectionTypeUndoRedoScope
        {
            public ConnectionTypeChangeUndoRedoModel undoRedoModel;
            public DiagramScope diagramScope;

            /// <summary>
            /// Assigns the new type number first. The caps change only for 902 (arrows at both
            /// ends) or 901 (arrow at the target only), and any other number leaves them as they
            /// were.
            /// </summary>
            internal void Redo(object o)
            {
                undoRedoModel.Connection.TypeNumber = undoRedoModel.NewConnectionType;
                if (undoRedoModel.NewConnectionType == 902)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                }
                if (undoRedoModel.NewConnectionType == 901)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                }
                diagramScope.owner.Dirty = true;
                diagramScope.owner.ModelDirty = true;
            }

            internal void Undo(object o)
            {
                undoRedoModel.Connection.TypeNumber = undoRedoModel.OldConnectionType;
                // Same cap rules as Apply, keyed on the old type, so undoing to 902, 901 or 900
                // restores its caps.
                if (undoRedoModel.OldConnectionType == 902)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                }
                if (undoRedoModel.OldConnectionType == 901)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                }
                if (undoRedoModel.OldConnectionType == 900)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                }
                diagramScope.owner.Dirty = true;
                diagramScope.owner.ModelDirty = true;
            }
        }

        private sealed class AddConnectionUndoRedoScope
        {
            public ConnectionTypeChangeUndoRedoModel addConnUndoRedoModel;
            public DiagramScope diagramScope;

            internal void Redo(object o)
            {
                var curDia = diagramScope.curDia;
                // Re-adds the same connection object stored in the model, so a redo after an undo
                // restores that instance rather than a copy.
                curDia.AddConnection(addConnUndoRedoModel.Connection, false);
                diagramScope.owner.Dirty = true;
                diagramScope.owner.ModelDirty = true;
            }

            internal void Undo(object o)
            {
                var curDia = diagramScope.curDia;
                // Removes the instance that Redo adds. Both directions pass false as the second
                // argument.
                curDia.RemoveConnection(addConnUndoRedoModel.Connection, false);
                diagramScope.owner.Dirty = true;
                diagramScope.owner.ModelDirty = true;
            }
        }

        private sealed partial class ConnectionTypeChangeScope
        {
            /// <summary>
            /// Apply reads only Connection and NewConnectionType from this model.
            /// </summary>
            public ConnectionTypeChangeUndoRedoModel undoRedoModel;
            public MainViewModel owner;

            /// <summary>
            /// Unlike the redo step, this also handles type 900, which clears both caps.
            /// </summary>
            internal void Apply(object o)
            {
                // The three checks below are independent ifs, so a value other than 900, 901 or
                // 902 changes only the type number and leaves the caps untouched.
                undoRedoModel.Connection.TypeNumber = undoRedoModel.NewConnectionType;
                if (undoRedoModel.NewConnectionType == 902)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                }
                if (undoRedoModel.NewConnectionType == 901)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;
                }
                if (undoRedoModel.NewConnectionType == 900)
                {
                    undoRedoModel.Connection.SourceCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                    undoRedoModel.Connection.TargetCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                }
                owner.Dirty = true;
                owner.ModelDirty = true;
            }
        }
    }
}
