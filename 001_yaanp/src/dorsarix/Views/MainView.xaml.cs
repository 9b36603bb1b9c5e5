/*
 * Handles the main view's diagram commands: delete, undo and redo each have a CanExecute and an
 * Execute handler. Every handler casts its sender to the diagram type and reads flags from the
 * MainViewModel in DataContext. Which blocking rules apply depends on the diagram's Name compared
 * with strings from Notes.GetInfo. Deletion runs between the view model's BeforeDeleteItem and
 * AfterDeleteItem, which share one ref flag. GetControlElementType separately classifies element
 * text by a numeric code read from inside it.
 */
namespace yaanp.Views
{
    using Telerik.Windows.Controls.Diagrams;
    using Telerik.Windows.Controls;
    using System.Windows.Input;
    using Common;
    using System.Windows;
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Diagrams.Core;
    using ViewModels;
    using DorsarixDiagram = yaanp.YaanpDiagram;
    using System.Windows.Threading;
    using System.Linq;

    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : ILayoutSerializableView
    {
        #region 属性设定变更
        /// <summary>
        /// 图符类型编号
        ///  0: 不明
        ///  1：元件
        ///  2：电源・线缆
        /// </summary>
        private int GetControlElementType(string text)
        {
            // The key string from Notes.GetInfo(0x170C) is searched in the raw text; if it is
            // absent the type is 0 and no parsing happens.
            int keyIndex = text.IndexOf(Notes.GetInfo(0x170C));
            if (keyIndex < 0)
            {
                return 0;
            }

            // The number starts two characters past the end of the key. For example, a key of
            // length 4 found at index 10 gives a valueStart of 16.
            int valueStart = keyIndex + 2 + Notes.GetInfo(0x170C).Length;
            // The closing quote is searched from valueStart + 1, so the value has at least one
            // character; int.Parse below throws if the text between isn't an integer.
            int valueEnd = text.IndexOf('"', valueStart + 1);
            int typeCode = int.Parse(text.Substring(valueStart, valueEnd - valueStart));

            int controlElementType = 0;
            // Codes 201 and 202 map to 1; the codes listed in the second group map to 2; any other
            // code, including a valid but unlisted one, maps to 0.
            switch (typeCode)
            {
                case 201:
                case 202:
                    {
                        controlElementType = 1;
                        break;
                    }
                case 100:
                case 101:
                case 102:
                case 203:
                case 204:
                case 206:
                case 208:
                    {
                        controlElementType = 2;
                        break;
                    }
                default:
                    {
                        controlElementType = 0;
                        break;
                    }
            }
            return controlElementType;
        }
        #endregion

        #region 图符编辑功能
        public void OnDiagramDeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            DorsarixDiagram dorsarixDiagram = (DorsarixDiagram)sender;
            MainViewModel viewModel = (MainViewModel)this.DataContext;

            // On the diagram named by key 0x168A, deletion is blocked while either drawing-design
            // flag is set, and IsCommonSymbolFlag is not checked. On every other diagram only
            // IsCommonSymbolFlag blocks it.
            if (dorsarixDiagram.Name == Notes.GetInfo(0x168A))
            {
                if (viewModel.DrawingDesignSubmitFlag || viewModel.DrawingDesignFlag)
                {
                    e.CanExecute = false;
                    e.Handled = true;
                    return;
                }
            }
            else if (viewModel.IsCommonSymbolFlag)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }

            // With nothing blocking, delete is enabled only when at least one item is selected.
            e.CanExecute = dorsarixDiagram.SelectedItems.Count() > 0;
            e.Handled = true;
        }

        public void OnDiagramDeleteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            DorsarixDiagram diagram = (DorsarixDiagram)sender;
            bool flag = false;
            // If the view model's pre-check returns false, the handler stops before any selection
            // changes. The same flag variable is passed on to AfterDeleteItem at the end.
            if (!((MainViewModel)this.DataContext).BeforeDeleteItem(diagram, ref flag))
            {
                return;
            }

            CommandManager.InvalidateRequerySuggested();
            // For the diagram named by key 0x1726, the submit flag is set to true for the duration
            // of the delete and reset to false just before AfterDeleteItem.
            if (diagram.Name == Notes.GetInfo(0x1726))
            {
                ((MainViewModel)this.DataContext).SetDrawingDesignSubmit(true);
            }

            // Connections and container child shapes are gathered so that they can be marked
            // selected with the chosen items. Contains checks keep each entry in the lists once.
            List<IConnection> list = new List<IConnection>();
            List<IShape> shapes = new List<IShape>();
            int symbolCount = 0;

            foreach (object selectedItem in diagram.SelectedItems)
            {
                // Every selected item is cast to RadDiagramItem here, so the selection must
                // contain only diagram items.
                if (DiagramItem_IsSymbolType((RadDiagramItem)selectedItem))
                {
                    symbolCount++;
                }

                if (selectedItem is RadDiagramShape)
                {
                    RadDiagramShape shape = (RadDiagramShape)selectedItem;
                    foreach (IConnection connection in diagram.Connections)
                    {
                        // Connections with a missing end are skipped so that reading
                        // Source.Content or Target.Content is never attempted on null.
                        if (connection == null || connection.Source == null || connection.Target == null)
                        {
                            continue;
                        }
                        // A connection counts as attached when either of its ends has the same
                        // Content as the selected shape, compared with object.Equals.
                        if (object.Equals(connection.Source.Content, shape.Content) || object.Equals(connection.Target.Content, shape.Content))
                        {
                            if (!list.Contains(connection))
                            {
                                list.Add(connection);
                            }
                        }
                    }
                }

                if (selectedItem is RadDiagramContainerShape)
                {
                    foreach (object containerItem in ((RadDiagramContainerShape)selectedItem).Items)
                    {
                        if (containerItem is RadDiagramShape)
                        {
                            IShape childShape = (RadDiagramShape)containerItem;
                            if (!shapes.Contains(childShape))
                            {
                                shapes.Add(childShape);
                            }
                        }
                        if (containerItem is RadDiagramConnection)
                        {
                            IConnection childConnection = (RadDiagramConnection)containerItem;
                            if (!list.Contains(childConnection))
                            {
                                list.Add(childConnection);
                            }
                        }
                    }

                    // The shapes list grows across all selected containers, so this loop also
                    // rechecks children of earlier containers; the Contains check stops
                    // duplicates.
                    foreach (IShape childShape in shapes)
                    {
                        foreach (IConnection connection in diagram.Connections)
                        {
                            bool isAttached =
                                (connection.Source != null && object.Equals(connection.Source.Content, childShape.Content)) ||
                                (connection.Target != null && object.Equals(connection.Target.Content, childShape.Content));
                            if (isAttached && !list.Contains(connection))
                            {
                                list.Add(connection);
                            }
                        }
                    }
                }
            }

            // Marking the gathered connections and child shapes as selected widens the selection
            // beyond what the user picked.
            if (list.Count > 0)
            {
                foreach (IConnection connection in list)
                {
                    connection.IsSelected = true;
                }
            }
            if (shapes.Count > 0)
            {
                foreach (IShape shape in shapes)
                {
                    shape.IsSelected = true;
                }
            }

            // DiagramDelete_Clear is called only when at least one selected item passes
            // DiagramItem_IsSymbolType.
            if (symbolCount > 0)
            {
                DiagramDelete_Clear(diagram);
            }
            if (diagram.Name == Notes.GetInfo(0x1726))
            {
                ((MainViewModel)this.DataContext).SetDrawingDesignSubmit(false);
            }
            ((MainViewModel)this.DataContext).AfterDeleteItem(diagram, ref flag);
        }

        public void OnDiagramUndoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            DorsarixDiagram diagram = (DorsarixDiagram)sender;
            // Undo is disabled on the diagram named by key 0x168A while the submit flag is set;
            // otherwise it follows the diagram's undo stack.
            if (diagram.Name == Notes.GetInfo(0x168A) && ((MainViewModel)this.DataContext).DrawingDesignSubmitFlag)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            e.CanExecute = diagram.UndoRedoService.CanUndo;
            e.Handled = true;
        }

        public void OnDiagramUndoCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            DorsarixDiagram diagram = (DorsarixDiagram)sender;
            // Requery is requested before undoing, so the command sources re-evaluate CanExecute
            // against the changed undo and redo stacks.
            CommandManager.InvalidateRequerySuggested();
            diagram.Undo();
        }

        public void OnDiagramRedoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            DorsarixDiagram diagram = (DorsarixDiagram)sender;
            // Uses the same diagram-name and submit-flag rule as undo, here checked against
            // CanRedo.
            if (diagram.Name == Notes.GetInfo(0x168A) && ((MainViewModel)this.DataContext).DrawingDesignSubmitFlag)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            e.CanExecute = diagram.UndoRedoService.CanRedo;
            e.Handled = true;
        }

        public void OnDiagramRedoCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            DorsarixDiagram diagram = (DorsarixDiagram)sender;
            // As with undo, requery is requested before the redo runs.
            CommandManager.InvalidateRequerySuggested();
            diagram.Redo();
        }
        #endregion
    }
}
