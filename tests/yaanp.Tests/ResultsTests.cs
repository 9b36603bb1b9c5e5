using System.Collections.Generic;
using System.IO;
using System.Text;
using AnpLib.Common;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The workbook that the results report is written into, and its export: XLSX through NPOI, CSV and text.
    /// </summary>
    public class ResultsTests
    {
        private static Workbook Report()
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();
            sheet.Name = "Model";
            sheet.Cells[0, 0, 0, 2].Merge();
            sheet.SetValueAsText(0, 0, "Priorities, A \"B\"");
            sheet.SetValueAsText(1, 0, "A1");
            sheet.SetValue(1, 1, 0.625);
            sheet.SetValueAsText(2, 0, "A2");
            sheet.SetValue(2, 1, "0.375");
            sheet.Columns[0].SetWidth(new ColumnWidth(140, true));
            return workbook;
        }

        [Fact]
        public void XlsxExportReadsBackTheValuesMergesAndWidths()
        {
            var stream = new MemoryStream();
            new XlsxFormatProvider().Export(Report(), stream);
            stream.Position = 0;

            var sheet = new XlsxFormatProvider().Import(stream).ActiveWorksheet;

            Assert.Equal("Model", sheet.Name);
            Assert.Equal("A2", sheet.Cells[2, 0].GetValue().Value.RawValue);
            Assert.Equal(0.625, ((NumberCellValue)sheet.Cells[1, 1].GetValue().Value).Value);
            Assert.False(sheet.Cells[0, 1].Merge());
            Assert.Equal(140, sheet.Columns[0].GetWidth().Value.Value, 0);
            Assert.Equal(2, sheet.UsedCellRange.ToIndex.ColumnIndex);
        }

        [Fact]
        public void CsvAndTextExportWriteTheRowsAndReadThemBack()
        {
            var csv = new MemoryStream();
            new CsvFormatProvider().Export(Report(), csv);
            var txt = new MemoryStream();
            new TxtFormatProvider().Export(Report(), txt);

            Assert.Equal("\"Priorities, A \"\"B\"\"\",,\r\nA1,0.625,\r\nA2,0.375,\r\n", Encoding.UTF8.GetString(csv.ToArray()));
            Assert.Equal("\"Priorities, A \"\"B\"\"\"\t\t\r\nA1\t0.625\t\r\nA2\t0.375\t\r\n", Encoding.UTF8.GetString(txt.ToArray()));
            csv.Position = 0;
            var sheet = new CsvFormatProvider().Import(csv).ActiveWorksheet;
            Assert.Equal("Priorities, A \"B\"", sheet.Cells[0, 0].GetValue().Value.RawValue);
            Assert.Equal(0.375, ((NumberCellValue)sheet.Cells[2, 1].GetValue().Value).Value);
        }

        [Fact]
        public void AChosenMatrixShowsItsJudgementsPrioritiesAndConsistency()
        {
            var ids = new[] { "a", "b", "c" };
            var jm = new JudgementMatrix(null, "goal", "cluster", new List<string>(ids), false, MatrixType.Control);
            jm.SetRelative("a", "b", 3);
            jm.SetRelative("a", "c", 5);
            jm.SetRelative("b", "c", 3);

            double cr = jm.Calculate();

            // What ResultChartCtrl.13/.14 read for the matrix view: the table, the priority column, the caption.
            var result = jm.Result;
            Assert.Equal(5, result.Matrix[0][2], 10);
            Assert.Equal(1 / 3d, result.Matrix[2][1], 10);
            Assert.Equal(result.mat0[0][1], result.Matrix[0][1], 10);
            Assert.Equal(0.637, result.Weights[0], 3);
            Assert.Equal(cr, result.Consistense, 10);
            Assert.True(result.LambdaMax > 3);
        }
    }
}
