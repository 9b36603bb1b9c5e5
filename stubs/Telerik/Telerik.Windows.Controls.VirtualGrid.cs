// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.VirtualGrid (virtual grid data
// provider, cell indexes and event arguments): only what the program calls, no behaviour of its own.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.VirtualGrid
{
    public enum VirtualGridOrientation { Horizontal, Vertical }

    public class DataProvider
    {
        protected virtual void OnHeaderValueNeeded(HeaderValueEventArgs e) { }
    }

    public class VirtualGridCellInfo
    {
        public int RowIndex { get; }

        public int ColumnIndex { get; }
    }

    public class CellValueEventArgs : EventArgs
    {
        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public object Value { get; set; }
    }

    public class HeaderValueEventArgs : EventArgs
    {
        public int Index { get; set; }

        public VirtualGridOrientation HeaderOrientation { get; set; }

        public VirtualGridOrientation Orientation { get; set; }

        public object Value { get; set; }
    }

    public class OverlayBrushesEventArgs : EventArgs
    {
        public IList<Brush> Brushes { get; } = new List<Brush>();
    }

    public class CellDecorationEventArgs : EventArgs
    {
        public VirtualGridCellInfo Cell { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public Brush Background { get; set; }

        public Brush Foreground { get; set; }

        public Brush OverlayBrush { get; set; }
    }

    public class EditorNeededEventArgs : EventArgs
    {
        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public FrameworkElement Editor { get; set; }

        public DependencyProperty EditorProperty { get; set; }
    }

    public class VirtualGridSelectedCellsChangingEventArgs : EventArgs
    {
        public IList<VirtualGridCellInfo> AddedCells { get; set; } = new List<VirtualGridCellInfo>();

        public bool Cancel { get; set; }
    }

    public class VirtualGridSelectedCellsChangedEventArgs : EventArgs { }

    public class VirtualGridCurrentCellChangedEventArgs : EventArgs { }
}
