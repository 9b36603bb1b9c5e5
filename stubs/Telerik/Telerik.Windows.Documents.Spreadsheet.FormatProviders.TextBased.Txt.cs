// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt
// (the tab-separated text workbook provider): only the members the program calls. It writes and reads the active
// worksheet as tab-separated text (see TextBasedWorkbookFormatProvider).
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt
{
    public class TxtFormatProvider : TextBasedWorkbookFormatProvider
    {
        public TxtFormatProvider() : base('\t') { }
    }
}
