// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv
// (the CSV workbook provider): only the members the program calls; see WorkbookFormatProviderBase.
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv
{
    public class CsvFormatProvider : WorkbookFormatProviderBase { }
}
