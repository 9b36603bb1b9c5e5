/*
 * Static helpers wrap Telerik spreadsheet calls that write cells, merge ranges, size columns,
 * freeze panes and add or remove sheets. Most of them return without doing anything when the
 * worksheet or spreadsheet control passed in is null; AddSheet and RemoveSheet have no such check.
 * A null string passed to the text, value or formula setters writes an empty text value, which
 * clears the cell instead of leaving its old content.
 */
using System;
using System.Collections.Generic;

using Telerik.Windows.Controls.Spreadsheet.Worksheets;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    public partial class WorksheetHelper
    {
        public static void SetStyleName(Worksheet worksheet, int row, int column, String styleName)
        {
            if (worksheet == null)
            {
                return;
            }

            worksheet.Cells[row, column].SetStyleName(styleName);
        }

        public static void Merge(Worksheet worksheet, CellIndex beginCell, CellIndex endCell)
        {
            if (worksheet == null)
            {
                return;
            }

            // The range runs from beginCell to endCell inclusive and becomes one merged cell.
            worksheet.Cells[beginCell, endCell].Merge();
        }

        public static void SetValueAsText(Worksheet worksheet, int row, int column, String text)
        {
            if (worksheet == null)
            {
                return;
            }
            if (text == null)
            {
                worksheet.Cells[row, column].SetValueAsText("");
                return;
            }
            worksheet.Cells[row, column].SetValueAsText(text);
        }

        public static void SetValue(Worksheet worksheet, int row, int column, String text)
        {
            if (worksheet == null)
            {
                return;
            }
            // A null string is written as empty text, not passed on to SetValue.
            if (text == null)
            {
                worksheet.Cells[row, column].SetValueAsText("");
                return;
            }
            // This uses the string overload of SetValue, unlike SetValueAsText above, which stores
            // the string as literal text.
            worksheet.Cells[row, column].SetValue(text);
        }

        public static void SetValueAsDouble(Worksheet worksheet, int row, int column, double val)
        {
            if (worksheet == null)
            {
                return;
            }
            worksheet.Cells[row, column].SetValue(val);
        }

        public static void SetFormat(Worksheet worksheet, int row, int column, CellValueFormat text)
        {
            if (worksheet == null)
            {
                return;
            }
            worksheet.Cells[row, column].SetFormat(text);
        }

        public static void SetColumnWidth(Worksheet worksheet, int column, double width)
        {
            if (worksheet == null)
            {
                return;
            }
            // The column is auto-fitted first and then given the fixed width, so the final width
            // is always the width argument.
            worksheet.Columns[column].AutoFitWidth();
            worksheet.Columns[column].SetWidth(new ColumnWidth(width, false));
        }

        public static void AutoFitWidth(Worksheet worksheet, int column)
        {
            if (worksheet == null)
            {
                return;
            }
            worksheet.Columns[column].AutoFitWidth();

            // GetWidth returns a range property, and .Value.Value reads its number. If auto-fit
            // gives a width below 69, it is raised to 69. For example, a fitted width of 40
            // becomes 69, while 120 stays as it is.
            if (((ColumnSelection)worksheet.Columns[column]).GetWidth().Value.Value < 69)
            {
                worksheet.Columns[column].SetWidth(new ColumnWidth(69, false));
            }
        }

        public static void SetValueAsFormula(Worksheet worksheet, int row, int column, String text)
        {
            if (worksheet == null)
            {
                return;
            }
            if (text != null)
            {
                worksheet.Cells[row, column].SetValueAsFormula(text);
                return;
            }
            // A null formula clears the cell instead of writing a formula.
            worksheet.Cells[row, column].SetValueAsText("");
        }

        public static void Freeze(Telerik.Windows.Controls.RadSpreadsheet spreadsheet, int row, int column)
        {
            RadWorksheetEditor worksheetEditor;
            if (spreadsheet == null)
            {
                return;
            }
            // No editor is active, for example when no sheet is shown, so the method returns at
            // the next check.
            worksheetEditor = (RadWorksheetEditor)spreadsheet.ActiveWorksheetEditor;

            if (worksheetEditor == null)
            {
                return;
            }
            // Existing frozen panes are removed first, so only the panes at (row, column) stay
            // frozen.
            worksheetEditor.UnfreezePanes();
            worksheetEditor.FreezePanes(new CellIndex(row, column));
        }

        public static Worksheet AddSheet(Workbook workBook, String name)
        {
            // The new sheet is added to the workbook before it is named, and the caller gets it
            // back to fill.
            Worksheet sheet = workBook.Worksheets.Add();
            sheet.Name = name;
            return sheet;
        }

        public static void RemoveSheet(Workbook workBook, String name)
        {
            // The sheet to remove is found by its name.
            workBook.Worksheets.Remove(name);
        }
    }
}
