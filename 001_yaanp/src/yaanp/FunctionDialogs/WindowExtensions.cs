using System.Windows;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The small dialogs call Init before InitializeComponent: the main window becomes their owner, so they open
    /// centred on it and close with it.
    /// </summary>
    public static partial class WindowExtensions
    {
        public static void Init(this Window window)
        {
            Window main = GlobalData.Instance.MainWindow;
            if (main != null && !ReferenceEquals(main, window) && main.IsLoaded)
            {
                window.Owner = main;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
