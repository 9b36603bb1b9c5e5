using System.Windows;

namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.87: the program's message box, the system's with the buttons asked for.
    /// </summary>
    public static class YaanpMessageBox
    {
        public enum ButtonsType
        {
            Ok
        }

        public static MessageBoxResult Show(string text, string caption, ButtonsType buttons)
        {
            return MessageBox.Show(text, caption, MessageBoxButton.OK);
        }
    }
}
