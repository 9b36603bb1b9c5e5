/*
 * Static helpers over the Telerik SpreadsheetStreaming exporters that write cell text, numbers,
 * formulas and named styles, merge ranges, freeze panes and add worksheets. Each helper except
 * AddSheet returns without effect when its workbook, sheet or cell argument is null. Sheets come
 * from AddSheet, and the cells taken from them are passed to the setters.
 */
namespace dorsarix.XlsxHelper
{
    using System.Runtime.CompilerServices;

    using Telerik.Documents.SpreadsheetStreaming;

    public class WorksheetSteamHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetStyleName(IWorkbookExporter workBook, ICellExporter cell, string styleName)
        {
            if (workBook == null || cell == null)
            {
                return;
            }

            // The style is looked up by name in the workbook's own style collection, so it must be
            // defined there first.
            var cellStyle = workBook.CellStyles.GetByName(styleName);
            // This flag is set before the style is wrapped in a format, so that the style's number
            // format is applied to the cell.
            cellStyle.ApplyNumberFormat = true;
            var format = new SpreadCellFormat();
            format.CellStyle = cellStyle;
            cell.SetFormat(format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Merge(IWorksheetExporter worksheet, int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            // The four indices go through unchanged, so their meaning and range are those of
            // MergeCells.
            worksheet?.MergeCells(fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetValue(ICellExporter cell, string text)
        {
            if (cell == null)
            {
                return;
            }

            // A null text is written as an empty string, so the cell still gets a value.
            if (text != null)
            {
                cell.SetValue(text);
            }
            else
            {
                cell.SetValue("");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetValue(ICellExporter cell, double val)
        {
            cell?.SetValue(val);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetValueAsFormula(ICellExporter cell, string formula)
        {
            if (cell == null)
            {
                return;
            }

            if (formula != null)
            {
                cell.SetFormula(formula);
            }
            else
            {
                // A null formula writes empty text in place of a formula.
                cell.SetValue("");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Freeze(IWorksheetExporter workSheet, int row, int column)
        {
            if (workSheet == null)
            {
                return;
            }

            using (var viewExporter = workSheet.CreateWorksheetViewExporter())
            {
                viewExporter.SetFreezePanes(row, column);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IWorksheetExporter AddSheet(IWorkbookExporter workBook, string name)
        {
            // The name is passed straight to the exporter.
            return workBook.CreateWorksheetExporter(name);
        }
    }
}
