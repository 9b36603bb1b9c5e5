using System.Windows;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Settings every dialog window starts with, before its XAML sets its own.
    /// </summary>
    public static class WindowSettingsExtensions
    {
        /// <summary>
        /// The dialog belongs to the main window when that is shown, opens centred on it and stays
        /// out of the taskbar.
        /// </summary>
        public static void SetDefaultWindowSettings(this Window window)
        {
            var mainWindow = Application.Current?.MainWindow;
            if (mainWindow != null && mainWindow != window && mainWindow.IsVisible)
            {
                window.Owner = mainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            window.ShowInTaskbar = false;
        }
    }
}
