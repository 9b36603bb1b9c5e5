// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.GridView (grid rows, cells,
// group descriptors and edit event arguments): only what the program calls, no behaviour of its own.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Data;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]

namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewEditAction { Commit }

    public enum GridViewNewRowPosition { None, Bottom }

    public enum GridViewEditMode { None, Inline }

    public class GridViewRow : Control
    {
        public object Item { get; set; }
    }

    public class GridViewCell : ContentControl
    {
        public object Value { get; set; }

        public GridViewRow ParentRow { get; set; }

        public GridViewDataControl DataControl { get; set; }

        public GridViewColumn Column { get; set; }
    }

    public class ColumnGroupDescriptor : IGroupDescriptor
    {
        public GridViewColumn Column { get; set; }
    }

    public class GridViewCellValidatingEventArgs : EventArgs
    {
        public GridViewCell Cell { get; set; }

        public object NewValue { get; set; }

        public bool IsValid { get; set; } = true;

        public string ErrorMessage { get; set; }
    }

    public class GridViewBeginningEditRoutedEventArgs : RoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public GridViewRow Row { get; set; }

        public bool? Cancel { get; set; }
    }

    public class GridViewAddingNewEventArgs : EventArgs
    {
        public object NewObject { get; set; }
    }
}
