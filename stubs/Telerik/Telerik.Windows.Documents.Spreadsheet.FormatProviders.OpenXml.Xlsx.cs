// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
// (the XLSX workbook provider): only the members the program calls. It exports and imports the workbook's sheets,
// cell values (numbers and texts), merged ranges, column widths and row heights through NPOI.
using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    public class XlsxFormatProvider : WorkbookFormatProviderBase
    {
        // Sizes are kept in device-independent pixels; a character of the default font is about 7 pixels wide
        // and a point is 4/3 of a pixel.
        private const double PixelsPerCharacter = 7;
        private const double PixelsPerPoint = 96.0 / 72.0;

        public override void Export(Workbook workbook, Stream output)
        {
            var book = new XSSFWorkbook();
            foreach (var worksheet in workbook.Worksheets)
            {
                var sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(worksheet.Name));
                foreach (var entry in worksheet.Values)
                {
                    var row = sheet.GetRow(entry.Key.Row) ?? sheet.CreateRow(entry.Key.Row);
                    var cell = row.CreateCell(entry.Key.Column);
                    if (entry.Value is NumberCellValue number)
                        cell.SetCellValue(number.Value);
                    else
                        cell.SetCellValue(entry.Value.RawValue);
                }
                foreach (var range in worksheet.MergedRanges)
                    sheet.AddMergedRegion(new CellRangeAddress(range.FromIndex.RowIndex, range.ToIndex.RowIndex,
                        range.FromIndex.ColumnIndex, range.ToIndex.ColumnIndex));
                foreach (var width in worksheet.ColumnWidths)
                    sheet.SetColumnWidth(width.Key, (int)Math.Min(255 * 256, width.Value / PixelsPerCharacter * 256));
                foreach (var height in worksheet.RowHeights)
                    (sheet.GetRow(height.Key) ?? sheet.CreateRow(height.Key)).HeightInPoints = (float)(height.Value / PixelsPerPoint);
            }
            if (workbook.ActiveWorksheet != null)
            {
                int active = book.GetSheetIndex(WorkbookUtil.CreateSafeSheetName(workbook.ActiveWorksheet.Name));
                if (active >= 0) book.SetActiveSheet(active);
            }
            book.Write(output, true);
        }

        public override Workbook Import(Stream input)
        {
            var workbook = new Workbook();
            var book = new XSSFWorkbook(input);
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                var sheet = book.GetSheetAt(i);
                var worksheet = workbook.Worksheets.Add();
                worksheet.Name = sheet.SheetName;
                int lastColumn = -1;
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row == null) continue;
                    if (row.IsFormatted || row.Height != sheet.DefaultRowHeight)
                        worksheet.RowHeights[r] = row.HeightInPoints * PixelsPerPoint;
                    foreach (var cell in row.Cells)
                    {
                        lastColumn = Math.Max(lastColumn, cell.ColumnIndex);
                        var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                        if (type == CellType.Numeric)
                            worksheet.Cells[r, cell.ColumnIndex].SetValue(cell.NumericCellValue);
                        else if (type == CellType.String)
                            worksheet.Cells[r, cell.ColumnIndex].SetValueAsText(cell.StringCellValue);
                        else if (type == CellType.Boolean)
                            worksheet.Cells[r, cell.ColumnIndex].SetValueAsText(cell.BooleanCellValue ? "TRUE" : "FALSE");
                    }
                }
                for (int m = 0; m < sheet.NumMergedRegions; m++)
                {
                    var region = sheet.GetMergedRegion(m);
                    worksheet.Cells[region.FirstRow, region.FirstColumn, region.LastRow, region.LastColumn].Merge();
                }
                for (int c = 0; c <= lastColumn; c++)
                    if (sheet.GetColumnWidth(c) != sheet.DefaultColumnWidth * 256)
                        worksheet.ColumnWidths[c] = sheet.GetColumnWidth(c) / 256.0 * PixelsPerCharacter;
            }
            if (workbook.Worksheets.Count > 0)
                workbook.ActiveWorksheet = workbook.Worksheets[Math.Min(book.ActiveSheetIndex, workbook.Worksheets.Count - 1)];
            return workbook;
        }
    }
}
