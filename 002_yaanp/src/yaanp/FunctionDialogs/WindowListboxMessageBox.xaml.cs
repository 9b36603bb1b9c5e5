using System.Collections.Generic;
using System.Windows;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Logic for the listbox message box that is used in this context:
    /// it shows several errors that were found in a certain process.
    /// </summary>
    public partial class WindowListboxMessageBox
    {
        #region private fields
        private string _errorMsg;
        private List<string> _errors;
        #endregion

        #region public methods
        /// <summary>
        /// Constructor.
        /// <param name="errorMsg">Message to be shown at the top of
        /// the listbox message box.</param>
        /// <param name="errors">List of strings with all the errors
        /// to be shown.</param>
        /// </summary>
        public WindowListboxMessageBox(string errorMsg,
            List<string> errors)
        {
            InitializeComponent();

            _errorMsg = errorMsg;
            _errors = errors;

            // Numbers the caller's own list in place, 1-based, so "Disk full" becomes "1. Disk
            // full"; the caller sees the prefixed strings afterwards. A null list throws here.
            for (int i = 0; i < _errors.Count; i++)
                _errors[i] = (i + 1) + ". " + _errors[i];
        }
        #endregion

        #region private methods
        private void WindowListboxMessageBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Without a DataContext the heading and list are never handed over. When one is set,
            // it must be a WindowListboxMessageBoxViewModel, or the casts below throw.
            if (DataContext == null)
                return;

            ((WindowListboxMessageBoxViewModel) DataContext).
                ErrorMessageText = _errorMsg;
            ((WindowListboxMessageBoxViewModel)
                DataContext).ErrorMessages = _errors;
        }
        #endregion
    }
}
