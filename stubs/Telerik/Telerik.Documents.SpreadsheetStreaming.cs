// Stand-in for Telerik Document Processing, namespace Telerik.Documents.SpreadsheetStreaming (streaming
// workbook export): only the members the program calls. The exporters accept the calls and write
// nothing to the stream; no file format is produced.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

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

        public SpreadCellStyle GetByName(string name) => _styles.FirstOrDefault(s => s.Name == name);

        public SpreadCellStyle Add(string name)
        {
            var style = new SpreadCellStyle(name);
            _styles.Add(style);
            return style;
        }
    }

    public class SpreadCellFormat
    {
        public SpreadCellStyle CellStyle { get; set; }
    }

    public static class SpreadExporter
    {
        public static IWorkbookExporter CreateWorkbookExporter(SpreadDocumentFormat format, Stream stream) => new WorkbookExporter();
    }

    public static class WorkbookExporterFactory
    {
        public static IWorkbookExporter Create(SpreadDocumentFormat format, Stream stream) => new WorkbookExporter();
    }

    internal class WorkbookExporter : IWorkbookExporter, IWorksheetExporter, IWorksheetViewExporter, IRowExporter, ICellExporter
    {
        public SpreadCellStyleCollection CellStyles { get; } = new SpreadCellStyleCollection();

        public IWorksheetExporter CreateWorksheetExporter(string name) => this;

        public IRowExporter CreateRowExporter() => this;

        public IWorksheetViewExporter CreateWorksheetViewExporter() => this;

        public ICellExporter CreateCellExporter() => this;

        public void SkipRows(int count) { }

        public void MergeCells(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex) { }

        public void SetFreezePanes(int rowsCount, int columnsCount) { }

        public void SetValue(string value) { }

        public void SetValue(double value) { }

        public void SetFormula(string value) { }

        public void SetFormat(SpreadCellFormat cellFormat) { }

        public void Dispose() { }
    }
}
