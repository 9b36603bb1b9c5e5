/*
 * Holds an error message and list of error strings from the constructor until the window loads,
 * then copies them into the view model set as DataContext.
 */
using System.Collections.Generic;
using System.Windows;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    public partial class WindowListboxMessageBox : Window
    {
        private string _errorMsg;
        private List<string> _errors;

        public WindowListboxMessageBox(string errorMsg, List<string> errors)
        {
            InitializeComponent();

            _errorMsg = errorMsg;
            _errors = errors;
        }

        private void WindowListboxMessageBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Without a DataContext the stored message and list are never shown.
            if (DataContext == null)
            {
                return;
            }

            ((WindowListboxMessageBoxViewModel) DataContext).ErrorMessageText = _errorMsg;
            ((WindowListboxMessageBoxViewModel) DataContext).ErrorMessages = _errors;
         }
    }
}
