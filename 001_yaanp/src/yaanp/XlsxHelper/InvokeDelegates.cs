/*
 * Delegate signatures for Telerik spreadsheet operations: adding and removing named sheets, saving
 * a workbook to a stream, and setting cell values, formats, styles, merges, widths and frozen
 * panes by row and column index.
 */
using System.IO;
using Telerik.Windows.Controls.Spreadsheet.Worksheets;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    public delegate Worksheet AddSheetInvokeDelegate(Workbook workBook, string name);

    public delegate void AutoFitWidthInvokeDelegate(Worksheet worksheet, int column);

    /// <summary>
    /// Unlike the other cell operations, which need only the Worksheet, freezing also takes the
    /// editor.
    /// </summary>
    public delegate void FreezeInvokeDelegate(RadWorksheetEditor spreadsheetEditor, Worksheet worksheet, int row, int column);

    public delegate void MergeInvokeDelegate(Worksheet worksheet, CellIndex beginCell, CellIndex endCell);

    public delegate void RemoveSheetInvokeDelegate(Workbook workBook, string name);

    public delegate void SaveWorkbookInvokeDelegate(Workbook workbook, Stream stream);

    public delegate void SetFormatInvokeDelegate(Worksheet worksheet, int row, int column, CellValueFormat text);

    public delegate void SetStyleNameInvokeDelegate(Worksheet worksheet, int row, int column, string styleName);

    public delegate void SetValueAsDoubleInvokeDelegate(Worksheet worksheet, int row, int column, double val);

    /// <summary>
    /// The formula, text and plain value setters share one signature, so only the delegate type
    /// tells them apart.
    /// </summary>
    public delegate void SetValueAsFormulaInvokeDelegate(Worksheet worksheet, int row, int column, string text);

    public delegate void SetValueAsTextInvokeDelegate(Worksheet worksheet, int row, int column, string text);

    public delegate void SetValueInvokeDelegate(Worksheet worksheet, int row, int column, string text);
}
