/*
 * Wraps Telerik's streaming spreadsheet exporters to add a worksheet, merge a range, freeze panes,
 * write text, number or formula values into a cell, and apply a named workbook style to a cell.
 * Callers get a worksheet exporter from AddSheet and then use the other methods on that sheet or
 * on its cell exporters. Every method except AddSheet does nothing when handed a null exporter.
 */
namespace dorsarix.XlsxHelper
{
    public class WorksheetSteamHelper
    {
        /// <summary>
        /// 设置样式
        /// </summary>
        /// <param name="workBook"></param>
        /// <param name="cell"></param>
        /// <param name="styleName"></param>
        public static void SetStyleName(Telerik.Documents.SpreadsheetStreaming.IWorkbookExporter workBook, Telerik.Documents.SpreadsheetStreaming.ICellExporter cell, string styleName)
        {
            // Nothing happens unless both exporters are present. The style must already exist in
            // the workbook's CellStyles under styleName, because the result of GetByName is cast
            // and used with no check.
            if (workBook != null && cell != null)
            {
                ////从Wookbook中获取相应名称的样式
                Telerik.Documents.SpreadsheetStreaming.SpreadCellStyle cellStyle = (Telerik.Documents.SpreadsheetStreaming.SpreadCellStyle)workBook.CellStyles.GetByName(styleName);
                //需要将NumberFormat属性设置为true
                cellStyle.ApplyNumberFormat = true;
                //将指定的cell设置为指定样式
                Telerik.Documents.SpreadsheetStreaming.SpreadCellFormat cellFormat = new Telerik.Documents.SpreadsheetStreaming.SpreadCellFormat();
                cellFormat.CellStyle = cellStyle;
                // A new SpreadCellFormat is built on each call and carries only the named style,
                // with ApplyNumberFormat switched on.
                cell.SetFormat(cellFormat);
            }
        }
        /// <summary>
        /// 合并相关区域
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="fromRowIndex"></param>
        /// <param name="fromColumnIndex"></param>
        /// <param name="toRowIndex"></param>
        /// <param name="toColumnIndex"></param>
        public static void Merge(Telerik.Documents.SpreadsheetStreaming.IWorksheetExporter worksheet, int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            if (worksheet != null)
            {
                // The four indexes go to MergeCells unchanged, and their order or range is not
                // checked here.
                worksheet.MergeCells(fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex);
            }
        }
        /// <summary>
        /// 设置值：string
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="text"></param>
        public static void SetValue(Telerik.Documents.SpreadsheetStreaming.ICellExporter cell, string text)
        {
            if (cell != null)
            {
                // A null text is written as an empty string, so the cell still receives a value
                // instead of being skipped.
                if (text != null)
                {
                    cell.SetValue(text);
                }
                else
                {
                    cell.SetValue("");
                }
            }
        }
        /// <summary>
        /// 设置值：double
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="val"></param>
        public static void SetValue(Telerik.Documents.SpreadsheetStreaming.ICellExporter cell, double val)
        {
            if (cell != null)
            {
                cell.SetValue(val);
            }
        }
        /// <summary>
        /// 设置公式
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="formula"></param>
        public static void SetValueAsFormula(Telerik.Documents.SpreadsheetStreaming.ICellExporter cell, string formula)
        {
            if (cell != null)
            {
                if (formula != null)
                {
                    cell.SetFormula(formula);
                }
                else
                {
                    // A null formula writes an empty text value rather than a formula.
                    cell.SetValue("");
                }
            }
        }
        /// <summary>
        /// 冻结工作表
        /// </summary>
        /// <param name="workSheet"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public static void Freeze(Telerik.Documents.SpreadsheetStreaming.IWorksheetExporter workSheet, int row, int column)
        {
            if (workSheet != null)
            {
                // The using block disposes the view exporter straight after the freeze is set,
                // even if SetFreezePanes throws.
                using (Telerik.Documents.SpreadsheetStreaming.IWorksheetViewExporter viewExporter = workSheet.CreateWorksheetViewExporter())
                {
                    viewExporter.SetFreezePanes(row, column);
                }
            }
        }
        /// <summary>
        /// 添加sheet
        /// </summary>
        /// <param name="workBook"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Telerik.Documents.SpreadsheetStreaming.IWorksheetExporter AddSheet(Telerik.Documents.SpreadsheetStreaming.IWorkbookExporter workBook, string name)
        {
            // Unlike the other methods, a null workBook is not guarded against, so calling this on
            // null throws a NullReferenceException.
            return workBook.CreateWorksheetExporter(name);
        }
    }
}
