// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
// (the workbook import/export contract): only the members the program calls. The XLSX, CSV and text providers
// override Import and Export; the base, which the PDF provider keeps, writes nothing and imports an empty workbook.
// TextBasedWorkbookFormatProvider writes and reads the active worksheet as delimited text (CSV, tab-separated).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public interface IWorkbookFormatProvider
    {
        Workbook Import(Stream input);

        void Export(Workbook workbook, Stream output);
    }

    public abstract class WorkbookFormatProviderBase : IWorkbookFormatProvider
    {
        public virtual Workbook Import(Stream input) => new Workbook();

        public virtual void Export(Workbook workbook, Stream output) { }
    }

    public abstract class TextBasedWorkbookFormatProvider : WorkbookFormatProviderBase
    {
        private readonly char _delimiter;

        protected TextBasedWorkbookFormatProvider(char delimiter)
        {
            _delimiter = delimiter;
        }

        // One line a row of the used range, the fields split by the delimiter; a field holding the delimiter,
        // a quote or a line break is quoted, its quotes doubled.
        public override void Export(Workbook workbook, Stream output)
        {
            var worksheet = workbook.ActiveWorksheet ?? workbook.Worksheets.FirstOrDefault();
            var writer = new StreamWriter(output, new UTF8Encoding(false), 1024, true);
            if (worksheet != null && worksheet.Values.Count > 0)
            {
                var used = worksheet.UsedCellRange;
                for (int row = 0; row <= used.ToIndex.RowIndex; row++)
                {
                    var fields = new List<string>();
                    for (int column = 0; column <= used.ToIndex.ColumnIndex; column++)
                        fields.Add(Quote(worksheet.GetCellValue(row, column)?.RawValue ?? string.Empty));
                    writer.Write(string.Join(_delimiter.ToString(), fields));
                    writer.Write("\r\n");
                }
            }
            writer.Flush();
        }

        // A workbook of one worksheet that holds the fields, read as typed cell values.
        public override Workbook Import(Stream input)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            string text = new StreamReader(input, Encoding.UTF8, true, 1024, true).ReadToEnd();
            int row = 0, column = 0, i = 0;
            var field = new StringBuilder();
            bool quoted = false, hasField = false;
            while (i < text.Length)
            {
                char c = text[i++];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i < text.Length && text[i] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                    continue;
                }
                if (c == '"') { quoted = true; hasField = true; }
                else if (c == _delimiter) { Put(worksheet, row, column++, field); hasField = false; }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i < text.Length && text[i] == '\n') i++;
                    Put(worksheet, row, column, field);
                    row++;
                    column = 0;
                    hasField = false;
                }
                else { field.Append(c); hasField = true; }
            }
            if (hasField || field.Length > 0 || column > 0) Put(worksheet, row, column, field);
            return workbook;
        }

        private static void Put(Worksheet worksheet, int row, int column, StringBuilder field)
        {
            if (field.Length > 0) worksheet.Cells[row, column].SetValue(field.ToString());
            field.Clear();
        }

        private string Quote(string value) =>
            value.IndexOfAny(new[] { _delimiter, '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
    }
}
