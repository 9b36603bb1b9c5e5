// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt
// (the tab-separated text workbook provider): only the members the program calls; see WorkbookFormatProviderBase.
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt
{
    public class TxtFormatProvider : WorkbookFormatProviderBase { }
}
