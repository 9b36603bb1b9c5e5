// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.DragDrop (drag-and-drop manager and
// its event arguments): only what the program calls, no behaviour of its own.
using System.Windows;

namespace Telerik.Windows.DragDrop
{
    public class DragInitializeEventArgs : RoutedEventArgs { }

    public class DragEventArgs : RoutedEventArgs { }
}
