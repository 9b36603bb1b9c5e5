/*
 * Shows a list of error strings. The constructor keeps the list, and both the Loaded and
 * DataContextChanged handlers push it into the data context when that is a
 * WindowErrorListViewModel. Clicking OK closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using dorsarix.FunctionDialogs.ViewModels;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Windows;

namespace dorsarix.FunctionDialogs
{
    /// <summary>
    ///     WindowsErrorsList.xaml 的交互逻辑
    /// </summary>
    public partial class WindowsErrorsList : Window
    {
        /// <summary>
        /// The caller's list reference is stored as is, so later changes to that list are seen by
        /// the view model.
        /// </summary>
        private List<string> _errors;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowsErrorsList(List<string> errors)
        {
            InitializeComponent();
            _errors = errors;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowsErrorsList_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowErrorListViewModel)
                (DataContext as WindowErrorListViewModel).Errors = _errors;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowsErrorsList_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This repeats the Loaded assignment so that a view model set after loading still gets
            // the list. Any other context type is ignored.
            if (DataContext is WindowErrorListViewModel)
                (DataContext as WindowErrorListViewModel).Errors = _errors;
        }
    }
}
