using System.Windows;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The form MainViewModel.4's help buttons call: the help window is owned by the model's main window.
    /// </summary>
    public partial class PdfHelpWndHelper
    {
        public static void ShowHelpWnd(MainModel model, string title, string filename, int page = -1)
        {
            ShowHelpWnd(model?.AppWindowMain as Window, title, filename, page);
        }
    }
}
