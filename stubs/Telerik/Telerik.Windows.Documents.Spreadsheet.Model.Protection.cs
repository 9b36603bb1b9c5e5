// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.Model.Protection
// (worksheet protection options): only the members the program calls.
namespace Telerik.Windows.Documents.Spreadsheet.Model.Protection
{
    public class WorksheetProtectionOptions
    {
        public static WorksheetProtectionOptions Default { get; } = new WorksheetProtectionOptions();
    }
}
