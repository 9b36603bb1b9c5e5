// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.Model
// (workbook, worksheets, cell selections, styles, sizes): only the members the program calls. It keeps
// the workbook's sheets, names and styles, and each worksheet's cell values, merged ranges, column widths
// and row heights as the program writes them; it calculates no formula and draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
        }

        public WorksheetCollection Worksheets { get; }

        public Worksheet ActiveWorksheet { get; set; }

        public CellStyleCollection Styles { get; } = new CellStyleCollection();

        public WorkbookHistory History { get; } = new WorkbookHistory();

        public void SuspendLayoutUpdate() { }

        public void ResumeLayoutUpdate() { }
    }

    public class WorkbookHistory
    {
        public bool IsEnabled { get; set; } = true;
    }

    public abstract class FilteredSheetCollection<T> : IEnumerable<T> where T : Sheet
    {
        public abstract int Count { get; }

        public abstract IEnumerator<T> GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class WorksheetCollection : FilteredSheetCollection<Worksheet>
    {
        private readonly Workbook _workbook;
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
        }

        public override int Count => _sheets.Count;

        public Worksheet this[int index] => _sheets[index];

        public Worksheet Add()
        {
            var sheet = new Worksheet(_workbook) { Name = "Sheet" + (_sheets.Count + 1) };
            _sheets.Add(sheet);
            if (_workbook.ActiveWorksheet == null) _workbook.ActiveWorksheet = sheet;
            return sheet;
        }

        public bool Remove(string name) => _sheets.RemoveAll(s => s.Name == name) > 0;

        public void RemoveAt(int index) => _sheets.RemoveAt(index);

        public override IEnumerator<Worksheet> GetEnumerator() => _sheets.GetEnumerator();
    }

    public abstract class Sheet
    {
        public string Name { get; set; }

        public bool IsProtected { get; protected set; }
    }

    public class Worksheet : Sheet
    {
        // What the program writes: cell values by (row, column), merged ranges, column widths and row heights.
        internal readonly Dictionary<(int Row, int Column), ICellValue> Values = new Dictionary<(int Row, int Column), ICellValue>();
        internal readonly List<CellRange> MergedRanges = new List<CellRange>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();

        public Worksheet(Workbook workbook)
        {
            Workbook = workbook;
            Cells = new Cells(this);
            Columns = new Columns(this);
            Rows = new Rows(this);
        }

        public Workbook Workbook { get; }

        public Cells Cells { get; }

        public Columns Columns { get; }

        public Rows Rows { get; }

        public List<FloatingImage> Images { get; } = new List<FloatingImage>();

        public ShapeCollection Shapes { get; } = new ShapeCollection();

        // From the first cell to the last row and column that hold a value or a merged range.
        public CellRange UsedCellRange
        {
            get
            {
                int lastRow = 0, lastColumn = 0;
                foreach (var key in Values.Keys)
                {
                    lastRow = Math.Max(lastRow, key.Row);
                    lastColumn = Math.Max(lastColumn, key.Column);
                }
                foreach (var range in MergedRanges)
                {
                    lastRow = Math.Max(lastRow, range.ToIndex.RowIndex);
                    lastColumn = Math.Max(lastColumn, range.ToIndex.ColumnIndex);
                }
                return new CellRange(0, 0, lastRow, lastColumn);
            }
        }

        public WorksheetViewState ViewState { get; } = new WorksheetViewState();

        public void Protect(string password, WorksheetProtectionOptions options) => IsProtected = true;

        public bool Unprotect(string password)
        {
            IsProtected = false;
            return true;
        }

        public void SetStyleName(int rowIndex, int columnIndex, string styleName) => Cells[rowIndex, columnIndex].SetStyleName(styleName);

        public void SetValue(int rowIndex, int columnIndex, string value) => Cells[rowIndex, columnIndex].SetValue(value);

        public void SetValueAsText(int rowIndex, int columnIndex, string value) => Cells[rowIndex, columnIndex].SetValueAsText(value);

        public bool TrySetCellValue(int rowIndex, int columnIndex, string value)
        {
            Cells[rowIndex, columnIndex].SetValue(value);
            return true;
        }

        public void Merge(CellIndex fromIndex, CellIndex toIndex) => Cells[fromIndex, toIndex].Merge();

        public void MergeCells(CellIndex fromIndex, CellIndex toIndex) => Cells[fromIndex, toIndex].Merge();

        public void AutoFitWidth(int columnIndex) => Columns[columnIndex].AutoFitWidth();

        // The cell's value, or null when it holds none.
        internal ICellValue GetCellValue(int rowIndex, int columnIndex)
        {
            Values.TryGetValue((rowIndex, columnIndex), out ICellValue value);
            return value;
        }
    }

    public class WorksheetViewState
    {
        public Pane Pane { get; set; }

        public void FreezePanes(int frozenRowsCount, int frozenColumnsCount) { }
    }

    public class Pane { }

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

    public class CellRange
    {
        public CellRange(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            FromIndex = new CellIndex(Math.Min(fromRowIndex, toRowIndex), Math.Min(fromColumnIndex, toColumnIndex));
            ToIndex = new CellIndex(Math.Max(fromRowIndex, toRowIndex), Math.Max(fromColumnIndex, toColumnIndex));
        }

        public CellIndex FromIndex { get; }

        public CellIndex ToIndex { get; }

        public int RowCount => ToIndex.RowIndex - FromIndex.RowIndex + 1;

        public int ColumnCount => ToIndex.ColumnIndex - FromIndex.ColumnIndex + 1;

        internal bool Contains(int rowIndex, int columnIndex) =>
            rowIndex >= FromIndex.RowIndex && rowIndex <= ToIndex.RowIndex &&
            columnIndex >= FromIndex.ColumnIndex && columnIndex <= ToIndex.ColumnIndex;

        internal bool IntersectsWith(CellRange other) =>
            other.FromIndex.RowIndex <= ToIndex.RowIndex && other.ToIndex.RowIndex >= FromIndex.RowIndex &&
            other.FromIndex.ColumnIndex <= ToIndex.ColumnIndex && other.ToIndex.ColumnIndex >= FromIndex.ColumnIndex;
    }

    public class Cells
    {
        private readonly Worksheet _worksheet;

        internal Cells(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public CellSelection this[int rowIndex, int columnIndex] => this[rowIndex, columnIndex, rowIndex, columnIndex];

        public CellSelection this[int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex] =>
            this[new CellRange(fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex)];

        public CellSelection this[CellIndex fromIndex, CellIndex toIndex] =>
            this[fromIndex.RowIndex, fromIndex.ColumnIndex, toIndex.RowIndex, toIndex.ColumnIndex];

        public CellSelection this[CellRange cellRange] => new CellSelection(_worksheet, cellRange);
    }

    public abstract class SelectionBase
    {
        public void SetStyleName(string value) { }

        public void ClearStyleName() { }

        public void ClearBorders() { }

        public void ClearFill() { }

        public void ClearFormat() { }
    }

    // A rectangle of cells of one worksheet: values written through it are kept by the worksheet.
    public class CellSelection : SelectionBase
    {
        private readonly Worksheet _worksheet;
        private readonly CellRange _range;

        internal CellSelection(Worksheet worksheet, CellRange range)
        {
            _worksheet = worksheet;
            _range = range;
        }

        // A text that reads as a number is kept as a number, like a typed cell value.
        public void SetValue(string value)
        {
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                SetValue(number);
            else
                SetValueAsText(value);
        }

        public void SetValue(double value) => Fill(new NumberCellValue(value));

        public void SetValueAsText(string value) => Fill(new TextCellValue(value ?? string.Empty));

        public void SetValueAsFormula(string value) => Fill(new TextCellValue(value ?? string.Empty));

        public void SetFormat(CellValueFormat value) { }

        public void ClearValue()
        {
            foreach (var key in _worksheet.Values.Keys.Where(k => _range.Contains(k.Row, k.Column)).ToList())
                _worksheet.Values.Remove(key);
        }

        // A range that overlaps a merged range is not merged.
        public bool Merge()
        {
            if (_range.RowCount == 1 && _range.ColumnCount == 1) return false;
            if (_worksheet.MergedRanges.Any(r => r.IntersectsWith(_range))) return false;
            _worksheet.MergedRanges.Add(_range);
            return true;
        }

        public void Unmerge() => _worksheet.MergedRanges.RemoveAll(r => r.IntersectsWith(_range));

        // The value of the selection's first cell; an empty text when it holds none.
        public RangePropertyValue<ICellValue> GetValue() =>
            new RangePropertyValue<ICellValue>(_worksheet.GetCellValue(_range.FromIndex.RowIndex, _range.FromIndex.ColumnIndex)
                                               ?? new TextCellValue(string.Empty));

        private void Fill(ICellValue value)
        {
            for (int row = _range.FromIndex.RowIndex; row <= _range.ToIndex.RowIndex; row++)
                for (int column = _range.FromIndex.ColumnIndex; column <= _range.ToIndex.ColumnIndex; column++)
                    _worksheet.Values[(row, column)] = value;
        }
    }

    public class RangePropertyValue<T>
    {
        public RangePropertyValue(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public interface ICellValue
    {
        string RawValue { get; }
    }

    public class TextCellValue : ICellValue
    {
        public TextCellValue(string value)
        {
            RawValue = value;
        }

        public string RawValue { get; }
    }

    public class NumberCellValue : ICellValue
    {
        public NumberCellValue(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public string RawValue => Value.ToString(CultureInfo.InvariantCulture);
    }

    public class Columns
    {
        private readonly Worksheet _worksheet;

        internal Columns(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public ColumnSelection this[int index] => new ColumnSelection(_worksheet, index);
    }

    public class ColumnSelection : SelectionBase
    {
        // The width a column has until the program sets one, in device-independent pixels.
        internal const double DefaultWidth = 65;

        private readonly Worksheet _worksheet;
        private readonly int _index;

        internal ColumnSelection(Worksheet worksheet, int index)
        {
            _worksheet = worksheet;
            _index = index;
        }

        // Wide enough for the longest text of the column, at about 7 pixels a character.
        public void AutoFitWidth()
        {
            int longest = _worksheet.Values.Where(v => v.Key.Column == _index)
                .Select(v => v.Value.RawValue.Length).DefaultIfEmpty(0).Max();
            _worksheet.ColumnWidths[_index] = Math.Max(DefaultWidth, longest * 7 + 10);
        }

        public void SetWidth(ColumnWidth value) => _worksheet.ColumnWidths[_index] = value.Value;

        public RangePropertyValue<ColumnWidth> GetWidth() =>
            new RangePropertyValue<ColumnWidth>(new ColumnWidth(
                _worksheet.ColumnWidths.TryGetValue(_index, out double width) ? width : DefaultWidth, false));
    }

    public class Rows
    {
        private readonly Worksheet _worksheet;

        internal Rows(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public RowSelection this[int index] => new RowSelection(_worksheet, index);
    }

    public class RowSelection : SelectionBase
    {
        private readonly Worksheet _worksheet;
        private readonly int _index;

        internal RowSelection(Worksheet worksheet, int index)
        {
            _worksheet = worksheet;
            _index = index;
        }

        public void SetHeight(RowHeight value) => _worksheet.RowHeights[_index] = value.Value;
    }

    public class ColumnWidth
    {
        public ColumnWidth(double value, bool isCustom)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public class RowHeight
    {
        public RowHeight(double value, bool isCustom)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public enum CellStyleCategory { None, Custom }

    public class CellStyle
    {
        public CellStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ThemableFontFamily FontFamily { get; set; }

        public double FontSize { get; set; }

        public ThemableColor ForeColor { get; set; }

        public bool IsBold { get; set; }

        public bool IsWrapped { get; set; }

        public RadHorizontalAlignment HorizontalAlignment { get; set; }

        public RadVerticalAlignment VerticalAlignment { get; set; }

        public CellBorder LeftBorder { get; set; }

        public CellBorder RightBorder { get; set; }

        public CellBorder TopBorder { get; set; }

        public CellBorder BottomBorder { get; set; }

        public void BeginUpdate() { }

        public void EndUpdate() { }

        public void CopyPropertiesFrom(CellStyle other)
        {
            FontFamily = other.FontFamily;
            FontSize = other.FontSize;
            ForeColor = other.ForeColor;
            IsBold = other.IsBold;
            IsWrapped = other.IsWrapped;
            HorizontalAlignment = other.HorizontalAlignment;
            VerticalAlignment = other.VerticalAlignment;
            LeftBorder = other.LeftBorder;
            RightBorder = other.RightBorder;
            TopBorder = other.TopBorder;
            BottomBorder = other.BottomBorder;
        }
    }

    public class CellStyleCollection : IEnumerable<CellStyle>
    {
        private readonly List<CellStyle> _styles = new List<CellStyle>();

        public CellStyle this[string name] => GetByName(name);

        public CellStyle GetByName(string name) => _styles.FirstOrDefault(s => s.Name == name);

        public CellStyle Add(string name, CellStyleCategory category = CellStyleCategory.Custom, bool isRemovable = true)
        {
            var style = new CellStyle(name);
            _styles.Add(style);
            return style;
        }

        public IEnumerator<CellStyle> GetEnumerator() => _styles.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CellValueFormat { }

    public class CellBorder
    {
        public CellBorder(CellBorderStyle style, ThemableColor color)
        {
            Style = style;
            Color = color;
        }

        public CellBorderStyle Style { get; }

        public ThemableColor Color { get; }
    }

    public class ThemableColor
    {
        public ThemableColor(Color color) { }
    }

    public class ThemableFontFamily
    {
        public ThemableFontFamily(string familyName) { }
    }

    public enum CellBorderStyle { None, Thin }

    public enum RadHorizontalAlignment { Left, Center, Right }

    public enum RadVerticalAlignment { Center }
}
