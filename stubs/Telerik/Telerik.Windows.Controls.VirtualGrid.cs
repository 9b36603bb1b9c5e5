// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.VirtualGrid (virtual grid data
// provider and event arguments): only what the program calls, no behaviour of its own.
using System;
using System.Windows;

namespace Telerik.Windows.Controls.VirtualGrid
{
    public class DataProvider { }

    public enum VirtualGridOrientation { Horizontal, Vertical }

    public class CellValueEventArgs : EventArgs { }

    public class HeaderValueEventArgs : EventArgs { }

    public class OverlayBrushesEventArgs : EventArgs { }

    public class CellDecorationEventArgs : EventArgs { }

    public class EditorNeededEventArgs : EventArgs { }

    public class VirtualGridSelectedCellsChangingEventArgs : EventArgs { }

    public class VirtualGridSelectedCellsChangedEventArgs : EventArgs { }

    public class VirtualGridCurrentCellChangedEventArgs : EventArgs { }
}
