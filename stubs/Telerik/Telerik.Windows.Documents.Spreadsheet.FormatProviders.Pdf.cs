// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf
// (workbook to PDF export): only the members the program calls. Exporting to PDF lays out and renders the sheets,
// which this stand-in does not do: Export writes nothing (see WorkbookFormatProviderBase).
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf
{
    public class PdfFormatProvider : WorkbookFormatProviderBase { }
}
