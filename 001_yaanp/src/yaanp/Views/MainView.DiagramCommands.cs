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
        /// The view model can cancel the delete; the flag it sets is handed back to AfterDeleteItem.
        /// </summary>
        public void OnDiagramDeleteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;
            var model = (MainViewModel)DataContext;
            bool deleteDoneAndMultiCriterionBeforeDelete = false;
            if (!model.BeforeDeleteItem(diagram, ref deleteDoneAndMultiCriterionBeforeDelete))
            {
                return;
            }

            CommandManager.InvalidateRequerySuggested();
            DeleteFromDiagram(diagram);
            model.AfterDeleteItem(diagram, ref deleteDoneAndMultiCriterionBeforeDelete);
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
