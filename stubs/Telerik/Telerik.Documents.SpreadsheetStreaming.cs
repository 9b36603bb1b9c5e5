// Stand-in for Telerik Document Processing, namespace Telerik.Documents.SpreadsheetStreaming (streaming
// workbook export): only the members the program calls. The exporters write the sheets, rows, cell values and
// merged ranges as XLSX through NPOI when the workbook exporter is disposed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Telerik.Documents.SpreadsheetStreaming
{
    public enum SpreadDocumentFormat { Xlsx }

    public interface IWorkbookExporter : IDisposable
    {
        SpreadCellStyleCollection CellStyles { get; }

        IWorksheetExporter CreateWorksheetExporter(string name);
    }

    public interface IWorksheetExporter : IDisposable
    {
        IRowExporter CreateRowExporter();

        IWorksheetViewExporter CreateWorksheetViewExporter();

        void SkipRows(int count);

        void MergeCells(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex);
    }

    public interface IWorksheetViewExporter : IDisposable
    {
        void SetFreezePanes(int rowsCount, int columnsCount);
    }

    public interface IRowExporter : IDisposable
    {
        ICellExporter CreateCellExporter();
    }

    public interface ICellExporter : IDisposable
    {
        void SetValue(string value);

        void SetValue(double value);

        void SetFormula(string value);

        void SetFormat(SpreadCellFormat cellFormat);
    }

    public class SpreadCellStyle
    {
        public SpreadCellStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool ApplyNumberFormat { get; set; }
    }

    public class SpreadCellStyleCollection
    {
        private readonly List<SpreadCellStyle> _styles = new List<SpreadCellStyle>();

        // The program asks for its styles by name without adding them: a style named once is the workbook's from then on.
        public SpreadCellStyle GetByName(string name)
        {
            var style = _styles.FirstOrDefault(s => s.Name == name);
            if (style == null)
                _styles.Add(style = new SpreadCellStyle(name));
            return style;
        }
    }

    public class SpreadCellFormat
    {
        public SpreadCellStyle CellStyle { get; set; }
    }

    public static class SpreadExporter
    {
        public static IWorkbookExporter CreateWorkbookExporter(SpreadDocumentFormat format, Stream stream) => new WorkbookExporter(stream);
    }

    public static class WorkbookExporterFactory
    {
        public static IWorkbookExporter Create(SpreadDocumentFormat format, Stream stream) => new WorkbookExporter(stream);
    }

    internal class WorkbookExporter : IWorkbookExporter
    {
        private readonly Stream _stream;
        private readonly XSSFWorkbook _book = new XSSFWorkbook();

        public WorkbookExporter(Stream stream)
        {
            _stream = stream;
        }

        public SpreadCellStyleCollection CellStyles { get; } = new SpreadCellStyleCollection();

        public IWorksheetExporter CreateWorksheetExporter(string name) =>
            new WorksheetExporter(_book.CreateSheet(WorkbookUtil.CreateSafeSheetName(name)));

        public void Dispose() => _book.Write(_stream, true);
    }

    // Rows are written one after another from the first; SkipRows leaves rows empty.
    internal class WorksheetExporter : IWorksheetExporter, IWorksheetViewExporter
    {
        private readonly ISheet _sheet;
        private int _nextRow;

        public WorksheetExporter(ISheet sheet)
        {
            _sheet = sheet;
        }

        public IRowExporter CreateRowExporter() => new RowExporter(_sheet.CreateRow(_nextRow++));

        public IWorksheetViewExporter CreateWorksheetViewExporter() => this;

        public void SkipRows(int count) => _nextRow += count;

        public void MergeCells(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex) =>
            _sheet.AddMergedRegion(new CellRangeAddress(fromRowIndex, toRowIndex, fromColumnIndex, toColumnIndex));

        public void SetFreezePanes(int rowsCount, int columnsCount) => _sheet.CreateFreezePane(columnsCount, rowsCount);

        public void Dispose() { }
    }

    // Cells are written one after another from the first column.
    internal class RowExporter : IRowExporter
    {
        private readonly IRow _row;
        private int _nextColumn;

        public RowExporter(IRow row)
        {
            _row = row;
        }

        public ICellExporter CreateCellExporter() => new CellExporter(_row.CreateCell(_nextColumn++));

        public void Dispose() { }
    }

    internal class CellExporter : ICellExporter
    {
        private readonly ICell _cell;

        public CellExporter(ICell cell)
        {
            _cell = cell;
        }

        public void SetValue(string value) => _cell.SetCellValue(value);

        public void SetValue(double value) => _cell.SetCellValue(value);

        public void SetFormula(string value) => _cell.SetCellValue(value);

        public void SetFormat(SpreadCellFormat cellFormat) { }

        public void Dispose() { }
    }
}
