// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.Model
// (workbook, worksheets, cell selections, styles, sizes): only the members the program calls. It keeps
// the workbook's sheets, names and styles as plain objects; it holds no cell values, calculates nothing
// and lays nothing out.
using System;
using System.Collections.Generic;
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

        public Worksheet this[string name] => _sheets.FirstOrDefault(s => s.Name == name);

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
        public Worksheet(Workbook workbook)
        {
            Workbook = workbook;
        }

        public Workbook Workbook { get; }

        public Cells Cells { get; } = new Cells();

        public Columns Columns { get; } = new Columns();

        public Rows Rows { get; } = new Rows();

        public List<FloatingImage> Images { get; } = new List<FloatingImage>();

        public ShapeCollection Shapes { get; } = new ShapeCollection();

        public CellRange UsedCellRange { get; } = new CellRange(0, 0, 0, 0);

        public WorksheetViewState ViewState { get; } = new WorksheetViewState();

        public void Protect(string password, WorksheetProtectionOptions options) => IsProtected = true;

        public bool Unprotect(string password)
        {
            IsProtected = false;
            return true;
        }

        public void SetStyleName(int rowIndex, int columnIndex, string styleName) => Cells[rowIndex, columnIndex].SetStyleName(styleName);

        public void SetValue(int rowIndex, int columnIndex, string value) => Cells[rowIndex, columnIndex].SetValue(value);

        public void SetValue(int rowIndex, int columnIndex, double value) => Cells[rowIndex, columnIndex].SetValue(value);

        public void SetValueAsText(int rowIndex, int columnIndex, string value) => Cells[rowIndex, columnIndex].SetValueAsText(value);

        public bool TrySetCellValue(int rowIndex, int columnIndex, string value)
        {
            Cells[rowIndex, columnIndex].SetValue(value);
            return true;
        }

        public void Merge(CellIndex fromIndex, CellIndex toIndex) => Cells[fromIndex, toIndex].Merge();

        public void MergeCells(CellIndex fromIndex, CellIndex toIndex) => Cells[fromIndex, toIndex].Merge();

        public void AutoFitWidth(int columnIndex) => Columns[columnIndex].AutoFitWidth();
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
            FromIndex = new CellIndex(fromRowIndex, fromColumnIndex);
            ToIndex = new CellIndex(toRowIndex, toColumnIndex);
        }

        public CellIndex FromIndex { get; }

        public CellIndex ToIndex { get; }

        public int RowCount => ToIndex.RowIndex - FromIndex.RowIndex + 1;

        public int ColumnCount => ToIndex.ColumnIndex - FromIndex.ColumnIndex + 1;
    }

    public class Cells
    {
        public CellSelection this[int rowIndex, int columnIndex] => new CellSelection();

        public CellSelection this[int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex] => new CellSelection();

        public CellSelection this[CellIndex fromIndex, CellIndex toIndex] => new CellSelection();

        public CellSelection this[CellRange cellRange] => new CellSelection();
    }

    public abstract class SelectionBase
    {
        public void SetStyleName(string value) { }

        public void ClearStyleName() { }

        public void ClearBorders() { }

        public void ClearFill() { }

        public void ClearFormat() { }
    }

    public class CellSelection : SelectionBase
    {
        public void SetValue(string value) { }

        public void SetValue(double value) { }

        public void SetValueAsText(string value) { }

        public void SetValueAsFormula(string value) { }

        public void SetFormat(CellValueFormat value) { }

        public void ClearValue() { }

        public bool Merge() => true;

        public void Unmerge() { }

        public RangePropertyValue<ICellValue> GetValue() => new RangePropertyValue<ICellValue>(new TextCellValue(string.Empty));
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

    public class Columns
    {
        public ColumnSelection this[int index] => new ColumnSelection();
    }

    public class ColumnSelection : SelectionBase
    {
        public void AutoFitWidth() { }

        public void SetWidth(ColumnWidth value) { }

        public RangePropertyValue<ColumnWidth> GetWidth() => new RangePropertyValue<ColumnWidth>(new ColumnWidth(0, false));
    }

    public class Rows
    {
        public RowSelection this[int index] => new RowSelection();
    }

    public class RowSelection : SelectionBase
    {
        public void SetHeight(RowHeight value) { }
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

    public class CellValueFormat
    {
        public CellValueFormat(string formatString)
        {
            FormatString = formatString;
        }

        public string FormatString { get; }
    }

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
