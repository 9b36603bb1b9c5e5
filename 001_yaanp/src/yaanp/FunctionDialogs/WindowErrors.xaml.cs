/*
 * Shows a list of error messages in a window: the constructor stores the list, and the Loaded and
 * DataContextChanged handlers each pass it to the DataContext when that is a
 * WindowErrorListViewModel.
 */
using System.Collections.Generic;
using System.Windows;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaktionslogik für WindowsErrorsList.xaml
    /// </summary>
    public partial class WindowsErrorsList : Window
    {
        private List<string> _errors;

        public WindowsErrorsList(List<string> errors)
        {
            InitializeComponent();
            _errors = errors;
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WindowsErrorsList_OnLoaded(object sender, RoutedEventArgs e)
        {
            if(DataContext is WindowErrorListViewModel)
                ((WindowErrorListViewModel)DataContext).Errors = _errors;
        }

        /// <summary>
        /// Handles a DataContext that is set or replaced after loading; a DataContext of any other
        /// type is left untouched.
        /// </summary>
        private void WindowsErrorsList_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is WindowErrorListViewModel)
                ((WindowErrorListViewModel)DataContext).Errors = _errors;
        }
    }
}
