using System;
using System.Windows.Input;

namespace yaanp.FunctionDialogs.ViewModels
{
    /// <summary>
    /// The commands the dialog's two browse buttons bind (WindowImportWjx.xaml): they choose the survey's
    /// metadata file and the answers file.
    /// </summary>
    public partial class WindowImportWjxViewModel
    {
        public ICommand SelectMetaCommand => new ActionCommand(SelectMetaDataFile);

        public ICommand SelectDataFileCommand => new ActionCommand(SelectDataFile);

        private sealed class ActionCommand : ICommand
        {
            private readonly Action _action;

            public ActionCommand(Action action)
            {
                _action = action;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => _action();
        }
    }
}
