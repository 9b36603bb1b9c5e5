using System.Windows;

namespace yaanp
{
    /// <summary>
    /// What the dialogs share of the running program: the main window they open over.
    /// </summary>
    public sealed class GlobalData
    {
        public static GlobalData Instance { get; } = new GlobalData();

        public Window MainWindow
        {
            get { return Application.Current == null ? null : Application.Current.MainWindow; }
        }
    }
}
