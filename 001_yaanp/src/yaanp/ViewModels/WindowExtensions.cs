using System.Windows;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The message box that 002 MainViewModel.27 shows over the main window (window.ShowMessageWindow).
    /// </summary>
    public static class WindowExtensions
    {
        public static MessageBoxResult ShowMessageWindow(this Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return owner == null ? MessageBox.Show(message, caption, button, image) : MessageBox.Show(owner, message, caption, button, image);
        }
    }
}
