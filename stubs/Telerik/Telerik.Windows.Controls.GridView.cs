// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.GridView (grid columns,
// cells and edit event arguments): only what the program calls, no behaviour of its own.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]

namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewEditAction { Commit, Cancel }

    public class GridViewCellValidatingEventArgs : EventArgs { }

    public class GridViewBeginningEditRoutedEventArgs : RoutedEventArgs { }

    public class GridViewAddingNewEventArgs : EventArgs { }
}
