// Stand-in for Telerik Document Processing, namespace Telerik.Documents.SpreadsheetStreaming
// (streaming workbook export): only the members the program calls; it writes no real file format.
using System;
using System.IO;

namespace Telerik.Documents.SpreadsheetStreaming
{
    public enum SpreadDocumentFormat { Xlsx, Csv }

    public interface IWorkbookExporter : IDisposable { }

    public interface IWorksheetExporter : IDisposable { }

    public interface ICellExporter : IDisposable { }
}
