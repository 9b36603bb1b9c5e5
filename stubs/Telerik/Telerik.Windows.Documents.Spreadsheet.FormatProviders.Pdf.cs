// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf
// (workbook to PDF export): only the members the program calls; see WorkbookFormatProviderBase.
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf
{
    public class PdfFormatProvider : WorkbookFormatProviderBase { }
}
