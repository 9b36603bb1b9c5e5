// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
// (the XLSX workbook provider): only the members the program calls; see WorkbookFormatProviderBase.
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    public class XlsxFormatProvider : WorkbookFormatProviderBase { }
}
