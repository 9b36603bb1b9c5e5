// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls (a control suite no served
// package provides). Each control derives from the nearest WPF type; members are plain properties,
// events and empty methods, only those the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadToggleButton : ToggleButton { }

    public class RadRadioButton : RadioButton { }

    public class RadListBox : ListBox { }

    public class RadListBoxItem : ListBoxItem { }

    public class Label : System.Windows.Controls.Label { }

    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register(nameof(BusyContent), typeof(object), typeof(RadBusyIndicator));

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public object BusyContent
        {
            get => GetValue(BusyContentProperty);
            set => SetValue(BusyContentProperty, value);
        }
    }

    public class RadTreeView : TreeView { }

    public class RadTabControl : TabControl { }

    public class RadTabItem : TabItem { }

    public class RadSlider : Slider { }

    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register(nameof(WatermarkContent), typeof(object), typeof(RadWatermarkTextBox));

        public object WatermarkContent
        {
            get => GetValue(WatermarkContentProperty);
            set => SetValue(WatermarkContentProperty, value);
        }

        public string CurrentText
        {
            get => Text;
            set => Text = value;
        }
    }

    public class RadDatePicker : DatePicker { }

    public class RadWindow : Window { }

    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent id, IList removedItems, IList addedItems) : base(id, removedItems, addedItems) { }
    }

    public abstract class Theme { }

    public class Office2016Theme : Theme { }

    public class Windows7Theme : Theme { }

    public class MaterialTheme : Theme { }

    public class FluentTheme : Theme { }

    public class GreenTheme : Theme { }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }

        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.RegisterAttached("Theme", typeof(Theme), typeof(StyleManager));

        public static Theme GetTheme(DependencyObject element) => (Theme)element.GetValue(ThemeProperty);

        public static void SetTheme(DependencyObject element, Theme value) => element.SetValue(ThemeProperty, value);
    }

    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; }

        public virtual string GetStringOverride(string key) => null;
    }

    public enum AlertScreenPosition { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    public class RadDesktopAlert : ContentControl { }

    public class RadDesktopAlertManager
    {
        public RadDesktopAlertManager() { }
        public RadDesktopAlertManager(AlertScreenPosition screenPosition, double alertsDistance) { }
    }

    public enum RadDiagramCopyFormat { Xml, Bitmap }

    public enum RadDiagramCopyPastePreview { None, Copy, Paste, Both }

    public class RadDiagram : ItemsControl
    {
        public string Id { get; set; }

        public MouseTool ActiveTool { get; set; }

        public bool AllowCopy { get; set; }

        public bool AllowCut { get; set; }

        public bool AllowDelete { get; set; }

        public bool AllowPaste { get; set; }

        public bool IsConnectorsManipulationEnabled { get; set; }

        public bool IsDraggingEnabled { get; set; }

        public bool IsEditable { get; set; }

        public bool IsResizingEnabled { get; set; }

        public bool IsRotationEnabled { get; set; }

        public Brush BackgroundBrush { get; set; }

        public double Zoom { get; set; } = 1d;

        public RadDiagramCopyFormat CopyFormat { get; set; }

        public RadDiagramCopyPastePreview CopyPastePreview { get; set; }

        public object SelectedItem { get; set; }

        public IList<object> SelectedItems { get; } = new List<object>();

        public IList<IShape> Shapes => Items.OfType<IShape>().ToList();

        public IList<IConnection> Connections => Items.OfType<IConnection>().ToList();

        public IEnumerable<IGroup> Groups => Items.OfType<IGroup>().ToList();

        public IRoutingService RoutingService { get; set; }

        public IUndoRedoService UndoRedoService { get; set; }

        public VirtualizationService VirtualizationService { get; } = new VirtualizationService();

        public Panel itemsHost { get; set; }

        public IShape AddShape(object shape, bool isUndoable = false)
        {
            Items.Add(shape);
            return shape as IShape;
        }

        public IConnection AddConnection(IConnection connection, bool isUndoable = false)
        {
            Items.Add(connection);
            return connection;
        }

        public void RemoveShape(IShape shape, bool isUndoable = false) => Items.Remove(shape);

        public IShape GetShapeById(string id) => Shapes.FirstOrDefault(s => s.Id == id);

        public void Clear() => Items.Clear();

        public void AutoFit() { }

        public string Copy() => null;

        public void Paste(string data) { }

        public void Delete() { }

        public void DeselectAll() => SelectedItems.Clear();

        public void Undo() { }

        public void Redo() { }

        public void Load(string serializationXml) { }

        public string Save() => string.Empty;

        public void ExportToImage(object exportArgument) { }
    }

    public class VirtualizationService
    {
        public void ForceRealization() { }

        public void Virtualize() { }
    }

    public class RadDiagramShape : RadDiagramShapeBase
    {
        public Brush Fill { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public class RadDiagramTextShape : RadDiagramShapeBase { }

    public class RadDiagramContainerShape : RadDiagramShapeBase
    {
        public IList<object> Items { get; } = new List<object>();

        public IList<object> Children { get; } = new List<object>();

        public object CollapsedContent { get; set; }

        public bool Locked { get; set; }

        public void FitToChildren() { }

        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) { }

        protected virtual void OnManagerDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e) { }

        protected virtual void OnDragEnter(DragItemsEventArgs args) { }

        protected virtual void OnDragLeave(DragItemsEventArgs args) { }

        protected virtual void OnDrop(DragItemsEventArgs args) { }
    }

    public static class ConnectorPosition
    {
        public const string Auto = "Auto";
        public const string Left = "Left";
        public const string Top = "Top";
        public const string Right = "Right";
        public const string Bottom = "Bottom";
    }

    public class RadDiagramConnection : RadDiagramItem, IConnection
    {
        public ConnectionType ConnectionType { get; set; }

        public IShape Source { get; set; }

        public IShape Target { get; set; }

        public string SourceConnectorPosition { get; set; }

        public string TargetConnectorPosition { get; set; }

        public CapType SourceCapType { get; set; }

        public CapType TargetCapType { get; set; }

        public CapType StartCapType { get; set; }

        public CapType EndCapType { get; set; }

        public Point StartPoint { get; set; }

        public Brush Stroke { get; set; }

        public Brush BidirectionalStroke { get; set; }

        public DoubleCollection StrokeDashArray { get; set; }

        public IList<Point> ConnectionPoints { get; } = new List<Point>();

        public RadDiagram Diagram { get; set; }
    }

    public class RadGridView : MultiSelector { }

    public class RadVirtualGrid : Control { }

    public class RadWizard : Control { }

    public class NavigationButtonsEventArgs : RoutedEventArgs { }

    public class SelectedPageChangingEventArgs : RoutedEventArgs { }

    public class GridViewCellEditEndedEventArgs : RoutedEventArgs { }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    public class SelectionChangingEventArgs : EventArgs { }

    public abstract class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    public enum WindowStartupLocation { Manual, CenterScreen, CenterOwner }

    public class RadMenuItem : MenuItem { }

    public class AutoGeneratingTileEventArgs : EventArgs { }

    public class RadRangeBaseValueChangedEventArgs : RoutedEventArgs { }

    public class RadSpreadsheet : Control { }
}
