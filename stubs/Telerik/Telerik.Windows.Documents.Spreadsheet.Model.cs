// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.Model
// (workbook, worksheets, cells, styles): only the members the program calls; it keeps no real
// spreadsheet engine.
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook { }

    public class Worksheet { }

    public class CellIndex
    {
        public CellIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; }

        public int ColumnIndex { get; }
    }

    public class CellStyle { }

    public class CellValueFormat
    {
        public CellValueFormat(string formatString) { FormatString = formatString; }

        public string FormatString { get; }
    }

    public enum CellBorderStyle { None, Thin, Medium, Thick, Dashed, Dotted, Double, Hair }

    public enum RadHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }

    public enum RadVerticalAlignment { Top, Center, Bottom, Justify, Distributed }
}
