using System.Windows;
using yaanp.Utilities;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The notices MainViewModel.85 shows after an export: a success and an error.
    /// </summary>
    public static class NotificationService
    {
        public static void ShowSuccess(string message)
        {
            MessageBox.Show(message, CultureOperator.GetString("MessageBoxTitle")?.ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowError(string message)
        {
            MessageBox.Show(message, CultureOperator.GetString("MessageBoxTitle")?.ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
