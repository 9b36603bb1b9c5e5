using Telerik.Documents.SpreadsheetStreaming;

namespace yaanp.XlsxHelper
{
    /// <summary>
    /// The two writes the streamed report (ResultChartCtrl.5 GenFullDataViewNew) makes that the exporters
    /// have under other calls: a cell given a workbook style by name, and rows frozen at the top.
    /// </summary>
    public static class SpreadExporterExtensions
    {
        public static void WriteCell(this IWorkbookExporter exporter, ICellExporter cell, string styleName)
        {
            cell.SetFormat(new SpreadCellFormat { CellStyle = exporter.CellStyles.GetByName(styleName) });
        }

        public static void FreezePanes(this IWorksheetExporter worksheet, int rowsCount)
        {
            using (IWorksheetViewExporter view = worksheet.CreateWorksheetViewExporter())
            {
                view.SetFreezePanes(rowsCount, 0);
            }
        }
    }
}
