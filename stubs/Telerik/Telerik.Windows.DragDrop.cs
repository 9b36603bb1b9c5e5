// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.DragDrop (drag-and-drop manager and
// its event arguments): only what the program calls, no behaviour of its own.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.DragDrop")]

namespace Telerik.Windows.DragDrop
{
    public class DragInitializeEventArgs : RoutedEventArgs
    {
        public DragDropEffects AllowedEffects { get; set; }

        public object Data { get; set; }

        public object DragVisual { get; set; }

        public Point DragVisualOffset { get; set; }

        public Point RelativeStartPoint { get; set; }
    }

    public class DragEventArgs : RoutedEventArgs
    {
        public object Data { get; set; }
    }

    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public static class DragDropManager
    {
        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler) { }

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler) { }

        public static readonly DependencyProperty AllowCapturedDragProperty =
            DependencyProperty.RegisterAttached("AllowCapturedDrag", typeof(bool), typeof(DragDropManager));

        public static bool GetAllowCapturedDrag(DependencyObject element) { return (bool)element.GetValue(AllowCapturedDragProperty); }

        public static void SetAllowCapturedDrag(DependencyObject element, bool value) { element.SetValue(AllowCapturedDragProperty, value); }
    }
}
