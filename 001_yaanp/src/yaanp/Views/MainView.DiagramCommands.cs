namespace yaanp.Views
{
    using System.Linq;
    using System.Windows.Input;
    using ViewModels;
    using static AnpLib.ApplicationInfo;

    /// <summary>
    /// The diagrams' Delete, Undo and Redo command handlers that the constructor registers. Like
    /// the copy and cut handlers, each layer keeps its own lock: the control layer uses
    /// IsControlLayerLocked and the main diagram uses IsSystemLocked.
    /// </summary>
    public partial class MainView
    {
        private bool IsDiagramLocked(YaanpDiagram diagram)
        {
            var model = (MainViewModel)DataContext;
            if (diagram.Name == AppConstants.ControlLayerName)
            {
                return model.IsFirstTimeSelectUserGallery || model.IsControlLayerLocked;
            }

            return model.IsSystemLocked;
        }

        public void OnDiagramDeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;
            e.CanExecute = !IsDiagramLocked(diagram) && diagram.SelectedItems.Any();
            e.Handled = true;
        }

        /// <summary>
        /// Deletes the selection. MainViewModel's BeforeDeleteItem/AfterDeleteItem (another program's decision-matrix
        /// upkeep, out of the build: MainViewModel.72.Out.cs) let every delete of this program's diagrams through and
        /// do nothing after it, so they are not called.
        /// </summary>
        public void OnDiagramDeleteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;
            CommandManager.InvalidateRequerySuggested();
            DeleteFromDiagram(diagram);
        }

        public void OnDiagramUndoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;
            e.CanExecute = !IsDiagramLocked(diagram) && UndoRedoServiceCanUndo(GetUndoRedoService(diagram));
            e.Handled = true;
        }

        public void OnDiagramUndoCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            UndoInDiagram(sender);
        }

        public void OnDiagramRedoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;
            e.CanExecute = !IsDiagramLocked(diagram) && UndoRedoServiceCanRedo(GetUndoRedoService(diagram));
            e.Handled = true;
        }

        public void OnDiagramRedoCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RedoInDiagram(sender);
        }
    }
}
