using System.Windows;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Refreshes the views of the workbench (MainViewModel.85 UpdateAll): the open windows lay out and draw again.
    /// </summary>
    public static class UserControlHelper
    {
        public static void UpdateAllUserControl()
        {
            foreach (Window window in Application.Current.Windows)
            {
                window.InvalidateVisual();
                window.UpdateLayout();
            }
        }
    }
}
