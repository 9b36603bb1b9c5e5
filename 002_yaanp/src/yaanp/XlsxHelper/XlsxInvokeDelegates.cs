/*
 * Delegate signatures over Telerik spreadsheet types for workbook and cell operations: adding and
 * removing sheets by name, writing cell values, formats and styles, merging ranges, freezing
 * panes, fitting column widths and saving to a stream. Cells are addressed by integer row and
 * column, except in merges, which take begin and end CellIndex values.
 */
using System.IO;
using Telerik.Windows.Controls.Spreadsheet.Worksheets;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper {
    public delegate Worksheet AddSheetInvokeDelegate(Workbook workBook, string name);

    public delegate void AutoFitWidthInvokeDelegate(Worksheet worksheet, int column);

    public delegate void FreezeInvokeDelegate(RadWorksheetEditor spreadsheetEditor, Worksheet worksheet, int row, int column);

    public delegate void MergeInvokeDelegate(Worksheet worksheet, CellIndex beginCell, CellIndex endCell);

    public delegate void RemoveSheetInvokeDelegate(Workbook workBook, string name);

    public delegate void SaveWorkbookInvokeDelegate(Workbook workbook, Stream stream);

    public delegate void SetFormatInvokeDelegate(Worksheet worksheet, int row, int column, CellValueFormat text);

    public delegate void SetStyleNameInvokeDelegate(Worksheet worksheet, int row, int column, string styleName);

    public delegate void SetValueAsDoubleInvokeDelegate(Worksheet worksheet, int row, int column, double val);

    public delegate void SetValueAsFormulaInvokeDelegate(Worksheet worksheet, int row, int column, string text);

    public delegate void SetValueAsTextInvokeDelegate(Worksheet worksheet, int row, int column, string text);

    /// <summary>
    /// Has the same signature as the formula and text setters, so a method that fits one of the
    /// three fits all of them.
    /// </summary>
    public delegate void SetValueInvokeDelegate(Worksheet worksheet, int row, int column, string text);
}
