// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Spreadsheet.Dialogs (the kinds of
// message the spreadsheet control raises): only what the program calls.
namespace Telerik.Windows.Controls.Spreadsheet.Dialogs
{
    public enum MessageBoxNotificationType { Warning, YesNo, NoOverwrittenData, ContentNotSavedToOriginalFormat }
}
