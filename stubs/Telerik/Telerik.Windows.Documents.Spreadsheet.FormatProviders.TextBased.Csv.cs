// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv
// (the CSV workbook provider): only the members the program calls. It writes and reads the active worksheet as
// comma-separated text (see TextBasedWorkbookFormatProvider).
namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv
{
    public class CsvFormatProvider : TextBasedWorkbookFormatProvider
    {
        public CsvFormatProvider() : base(',') { }
    }
}
