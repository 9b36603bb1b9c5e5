using System.Windows;
using yaanp.Utilities;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The message boxes MainViewModel.85 shows: a warning and a success.
    /// </summary>
    public static class Alert
    {
        public static void Warning(string message)
        {
            MessageBox.Show(message, CultureOperator.GetString("MessageBoxTitle")?.ToString(), MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void Success(string message)
        {
            MessageBox.Show(message, CultureOperator.GetString("MessageBoxTitle")?.ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
