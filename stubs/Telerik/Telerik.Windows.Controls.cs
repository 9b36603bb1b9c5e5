// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls (a control suite no served
// package provides). Each control derives from the nearest WPF type; members are plain properties,
// events and empty methods, only those the program calls. RadDiagram keeps the shapes and connections
// the program gives it: Save writes them as plain XML (each item's type, type number, Content, Name, Id,
// Tag, sort index and note; a shape's position, size and container; a connection's source and target
// shapes) and Load clears the diagram and makes them again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Controls.Wizard;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Controls.Spreadsheet.Worksheets;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Diagrams.Core;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadToggleButton : ToggleButton { }

    public class RadRadioButton : RadioButton { }

    public class RadListBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride() { return new RadListBoxItem(); }
    }

    public class RadListBoxItem : ListBoxItem { }

    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match) yield return match;
                foreach (var descendant in child.ChildrenOfType<T>()) yield return descendant;
            }
        }
    }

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

    public class RadTreeView : TreeView
    {
        public new object SelectedItem { get; set; }

        public IList SelectedItems { get; } = new List<object>();

        public event RadSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SelectedItem = e.NewValue;
            var removed = e.OldValue == null ? new List<object>() : new List<object> { e.OldValue };
            var added = e.NewValue == null ? new List<object>() : new List<object> { e.NewValue };
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
        }
    }

    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    public class RadTabControlBase : TabControl
    {
        public new event RadSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Raised by this tab control itself: its source and original source are the control.
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.RoutedEvent, e.RemovedItems, e.AddedItems) { Source = this });
        }
    }

    public class RadTabControl : RadTabControlBase { }

    public class RadTabItem : TabItem { }

    public class RadSlider : Slider
    {
        public bool EnableSideTicks { get; set; }

        public event RadRoutedEventHandler SelectionChanged;
    }

    public class RadRangeBase : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadRangeBase));

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;
    }

    public class RadNumericUpDown : RadRangeBase
    {
        public static readonly DependencyProperty NumberDecimalDigitsProperty =
            DependencyProperty.Register("NumberDecimalDigits", typeof(int), typeof(RadNumericUpDown));

        public object ContentText => Value?.ToString();
    }

    public class RadProgressBar : ProgressBar { }

    public class RadExpander : Expander { }

    public class RadColorEditor : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(RadColorEditor));

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }
    }

    public enum ColorPreset { Flow, Concourse }

    public class RadColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(RadColorPicker));

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public ColorPreset MainPalette { get; set; }

        public ColorPreset StandardPalette { get; set; }
    }

    public class RadSplitButton : ToggleButton { }

    public class RadContextMenu : ContextMenu { }

    public class RadPanelBarItem : HeaderedItemsControl { }

    public class RadTileView : ItemsControl { }

    public class RadTileViewItem : HeaderedContentControl { }

    public enum TileType { Double }

    public class TileGroup
    {
        public int DisplayIndex { get; set; }
    }

    public class Tile : ListBoxItem
    {
        public TileType TileType { get; set; }

        public TileGroup Group { get; set; } = new TileGroup();
    }

    public class RadTileList : ListBox
    {
        public string GroupMember { get; set; }

        public event EventHandler<AutoGeneratingTileEventArgs> AutoGeneratingTile;
    }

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

    public class RadDatePicker : DatePicker
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDatePicker));

        public DateTime? SelectedValue
        {
            get => (DateTime?)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }
    }

    public class DialogParameters
    {
        public object Content { get; set; }

        public object Header { get; set; }
    }

    public class WindowBase : Window { }

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class RadComboBox : ComboBox { }

    public class RadPanelBar : Selector { }

    public class RadWindow : WindowBase
    {
        public object Header
        {
            get => Title;
            set => Title = value?.ToString();
        }

        public static void Alert(object content) => MessageBox.Show(content?.ToString());

        public static void Alert(DialogParameters dialogParameters) => MessageBox.Show(dialogParameters.Content?.ToString(), dialogParameters.Header?.ToString());
    }

    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent id, IList removedItems, IList addedItems) : base(id, removedItems, addedItems) { }
    }

    public abstract class Theme { }

    public class Office2016Theme : Theme { }

    public class Windows7Theme : Theme { }

    public class MaterialTheme : Theme { }

    public class FluentTheme : Theme { }

    public class Office2016Palette
    {
        public static Office2016Palette Palette { get; } = new Office2016Palette();

        public Color MainColor { get; set; }

        public Color AccentColor { get; set; }

        public Color AccentFocusedColor { get; set; }

        public Color AccentMouseOverColor { get; set; }

        public Color AccentPressedColor { get; set; }
    }

    public class FluentPalette
    {
        public enum ColorVariation { Light, Dark }

        public static void LoadPreset(ColorVariation preset) { }
    }

    public class GreenPalette
    {
        public enum ColorVariation { Light, Dark }

        public static void LoadPreset(ColorVariation preset) { }
    }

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

    public enum AlertScreenPosition { TopLeft, BottomRight }

    public class RadDesktopAlert : ContentControl
    {
        public object Header { get; set; }

        public object Icon { get; set; }

        public int ShowDuration { get; set; }

        public bool CanAutoClose { get; set; }

        public bool CanMove { get; set; }

        public event RadRoutedEventHandler Click;
    }

    public class RadDesktopAlertManager
    {
        public RadDesktopAlertManager(AlertScreenPosition screenPosition, double alertsDistance) { }

        public Window AppWindow { get; set; }

        public void ShowAlert(RadDesktopAlert alert, bool useAnimation) { }
    }

    public enum RadDiagramCopyFormat { Bitmap }

    public enum RadDiagramCopyPastePreview { Both }

    public class RadDiagram : ItemsControl
    {
        public string Id { get; set; }

        public object ContainerGenerator { get; set; }

        public event EventHandler<Telerik.Windows.Controls.Diagrams.CommandRoutedEventArgs> CommandExecuted;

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

        public bool IsReadOnly { get; set; }

        public bool SnapDiagramToGrid { get; set; }

        public bool SnapDiagramToItem { get; set; }

        public void ZoomIn() { }

        public void ZoomOut() { }

        public void ZoomIn(double zoomFactor, Point? zoomPoint = null, bool animate = false) { }

        public void ZoomOut(double zoomFactor, Point? zoomPoint = null, bool animate = false) { }

        public RadDiagramCopyFormat CopyFormat { get; set; }

        public RadDiagramCopyPastePreview CopyPastePreview { get; set; }

        public object SelectedItem { get; set; }

        public IList<object> SelectedItems { get; } = new List<object>();

        public ReadOnlyCollection<IShape> Shapes => Items.OfType<IShape>().ToList().AsReadOnly();

        public ReadOnlyCollection<IConnection> Connections => Items.OfType<IConnection>().ToList().AsReadOnly();

        public IEnumerable<IGroup> Groups => Items.OfType<IGroup>().ToList();

        public IRoutingService RoutingService { get; set; } = new DiagramRoutingService();

        public IUndoRedoService UndoRedoService { get; set; } = new DiagramUndoRedoService();

        public VirtualizationService VirtualizationService { get; } = new VirtualizationService();

        public Panel itemsHost { get; set; }

        public IShape AddShape(object shape, bool isUndoable = false)
        {
            Items.Add(shape);
            if (shape is RadDiagramItem item) item.ParentDiagram = this;
            return shape as IShape;
        }

        public IShape AddShape(object shape, Point? position, bool isUndoable)
        {
            if (position.HasValue && shape is IShape positioned) positioned.Position = position.Value;
            return AddShape(shape, isUndoable);
        }

        public Rect Viewport { get; set; }

        public void BringIntoView(Rect bounds, bool animate = true) { }

        public void BringIntoView(object item, double zoom, bool animate) { }

        public object GraphSource { get; set; }

        public IConnection AddConnection(IConnection connection, bool isUndoable = false)
        {
            Items.Add(connection);
            if (connection is RadDiagramItem item) item.ParentDiagram = this;
            return connection;
        }

        public void RemoveShape(IShape shape, bool isUndoable = false) => Items.Remove(shape);

        public void RemoveConnection(IConnection connection, bool isUndoable = false) => Items.Remove(connection);

        public IShape GetShapeById(string id) => Shapes.FirstOrDefault(s => s.Id == id);

        public void Clear() => Items.Clear();

        public void AutoFit() { }

        public string Copy() => null;

        public virtual void Paste() { }

        public void Paste(string data) { }

        // Removes the selected items from the diagram, as the delete command does.
        public void Delete()
        {
            foreach (var item in SelectedItems.ToList()) Items.Remove(item);
            SelectedItems.Clear();
        }

        public void DeselectAll() => SelectedItems.Clear();

        public void Undo() { }

        public void Redo() { }

        // Load clears the diagram and makes again the shapes and connections that Save wrote.
        public void Load(string serializationXml)
        {
            Clear();
            if (string.IsNullOrEmpty(serializationXml)) return;
            var root = XElement.Parse(serializationXml);
            var shapes = root.Elements("Shape").Select(e => (RadDiagramShapeBase)CreateItem(e, typeof(RadDiagramShapeBase), typeof(RadDiagramShape))).ToList();
            var index = 0;
            foreach (var element in root.Elements("Shape"))
            {
                var shape = shapes[index++];
                shape.Position = new Point((double)element.Attribute("X"), (double)element.Attribute("Y"));
                shape.Width = (double)element.Attribute("Width");
                shape.Height = (double)element.Attribute("Height");
                if (ShapeAt(shapes, (int)element.Attribute("Container")) is RadDiagramContainerShape container)
                {
                    container.Items.Add(shape);
                    shape.ParentDiagramShape = container;
                }
                if ((bool)element.Attribute("InDiagram")) AddShape(shape);
            }
            foreach (var element in root.Elements("Connection"))
            {
                var connection = (RadDiagramConnection)CreateItem(element, typeof(RadDiagramConnection), typeof(RadDiagramConnection));
                connection.Source = ShapeAt(shapes, (int)element.Attribute("Source"));
                connection.Target = ShapeAt(shapes, (int)element.Attribute("Target"));
                AddConnection(connection);
            }
        }

        // Save writes the shapes (the diagram's own and those inside its containers) and the connections as plain XML.
        public string Save()
        {
            var shapes = new List<RadDiagramShapeBase>();
            foreach (var shape in Items.OfType<RadDiagramShapeBase>()) CollectShape(shape, shapes);
            var root = new XElement("Diagram");
            foreach (var shape in shapes)
            {
                var container = shapes.OfType<RadDiagramContainerShape>().FirstOrDefault(c => c.Items.Contains(shape)) ?? shape.ParentDiagramShape;
                root.Add(ItemElement("Shape", shape,
                    new XAttribute("X", shape.Position.X), new XAttribute("Y", shape.Position.Y),
                    new XAttribute("Width", shape.Width), new XAttribute("Height", shape.Height),
                    new XAttribute("Container", shapes.IndexOf(container)), new XAttribute("InDiagram", Items.Contains(shape))));
            }
            foreach (var connection in Items.OfType<RadDiagramConnection>())
                root.Add(ItemElement("Connection", connection,
                    new XAttribute("Source", shapes.IndexOf(connection.Source as RadDiagramShapeBase)),
                    new XAttribute("Target", shapes.IndexOf(connection.Target as RadDiagramShapeBase))));
            return root.ToString();
        }

        private static void CollectShape(RadDiagramShapeBase shape, List<RadDiagramShapeBase> shapes)
        {
            if (shapes.Contains(shape)) return;
            shapes.Add(shape);
            if (shape is RadDiagramContainerShape container)
                foreach (var child in container.Items.OfType<RadDiagramShapeBase>()) CollectShape(child, shapes);
        }

        private static RadDiagramShapeBase ShapeAt(List<RadDiagramShapeBase> shapes, int index) =>
            index >= 0 && index < shapes.Count ? shapes[index] : null;

        private static XElement ItemElement(string name, RadDiagramItem item, params XAttribute[] attributes)
        {
            var element = new XElement(name, new XAttribute("Type", item.GetType().AssemblyQualifiedName),
                new XAttribute("TypeNumber", item.TypeNumber), attributes);
            if (item.Content != null) element.Add(new XAttribute("Content", item.Content.ToString()));
            if (!string.IsNullOrEmpty(item.Name)) element.Add(new XAttribute("Name", item.Name));
            if (item.Id != null) element.Add(new XAttribute("Id", item.Id));
            if (item.Tag != null) element.Add(new XAttribute("Tag", item.Tag.ToString()));
            element.Add(new XAttribute("SortIndex", item.SortIndex));
            if (item.Note != null) element.Add(new XAttribute("Note", item.Note.ToString()));
            return element;
        }

        // The item's own type when it is still there, else the plain fallback.
        private static RadDiagramItem CreateItem(XElement element, Type kind, Type fallback)
        {
            var type = Type.GetType((string)element.Attribute("Type"), false);
            var item = (RadDiagramItem)Activator.CreateInstance(type != null && kind.IsAssignableFrom(type) ? type : fallback);
            item.TypeNumber = (int)element.Attribute("TypeNumber");
            item.Content = (string)element.Attribute("Content");
            item.Id = (string)element.Attribute("Id");
            item.Tag = (string)element.Attribute("Tag");
            item.SortIndex = (int?)element.Attribute("SortIndex") ?? 0;
            item.Note = (string)element.Attribute("Note");
            var name = (string)element.Attribute("Name");
            if (name != null) item.Name = name;
            return item;
        }

        public void ExportToImage(Stream stream, BitmapEncoder encoder = null, Rect? enclosingBounds = null, Size? returnImageSize = null,
            Brush backgroundBrush = null, Thickness margin = default(Thickness), double dpi = 96d) { }

        public void SelectAll() { }

        public void ClearSelection() => SelectedItems.Clear();

        public void RefreshGraphics() { }

        public Point PointToDocument(Point point) => point;

        public BridgeType ConnectionBridge { get; set; }

        public void Layout(LayoutType type, object settings) { }

        public event EventHandler<ShapeSerializationRoutedEventArgs> ShapeSerialized;

        public event EventHandler<ShapeSerializationRoutedEventArgs> ShapeDeserialized;

        public event EventHandler<ConnectionSerializationRoutedEventArgs> ConnectionSerialized;

        public event EventHandler<ConnectionSerializationRoutedEventArgs> ConnectionDeserialized;

        public event EventHandler<DiagramItemsChangedEventArgs> ItemsChanged;

        public event EventHandler<DiagramItemsChangingEventArgs> ItemsChanging;

        public event EventHandler<ManipulationRoutedEventArgs> ConnectionManipulationCompleted;

        public event EventHandler<AdditionalContentActivatedEventArgs> AdditionalContentActivated;

        public event SelectionChangedEventHandler PreviewSelectionChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        public bool CanAddBkLines { get; set; }
        public bool CanAddCrossWord { get; set; }
        public bool CanAddNote { get; set; }
        public bool CanAddTextInTextAreaDirectly { get; set; }
        public bool CanChangeModelName { get; set; }
        public bool CanChangeModelWeight { get; set; }
        public bool CanEditConnectors { get; set; }

        public void Refresh() { }

        /// <summary>
        /// The diagram itself, whose default shape mouse events the image export of MainViewModel.85 joins.
        /// </summary>
        public RadDiagram Diagram => this;

        public event EventHandler<ShapeMouseEventArgs> ShapeDefaultMouseEnter;

        public event EventHandler<ShapeMouseEventArgs> ShapeDefaultMouseLeave;
    }

    // The diagram's router holder and undo history: the stand-in routes nothing and records no commands.
    public class DiagramRoutingService : IRoutingService
    {
        public IRouter Router { get; set; }
    }

    public class DiagramUndoRedoService : IUndoRedoService
    {
        public bool CanUndo => false;

        public bool CanRedo => false;

        public IEnumerable<Telerik.Windows.Diagrams.Core.ICommand> UndoStack { get; } = new List<Telerik.Windows.Diagrams.Core.ICommand>();

        public void Clear() { }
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
        public bool IsCollapsible { get; set; }

        public IList<object> Items { get; } = new List<object>();

        public IList<object> Children { get; } = new List<object>();

        public object CollapsedContent { get; set; }

        public bool Locked { get; set; }

        public bool IsDropEnabled { get; set; }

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
    }

    public class RadDiagramConnection : RadDiagramItem, IConnection
    {
        public ConnectionType ConnectionType { get; set; }

        public bool ShouldRoute { get; set; }

        public IShape Source { get; set; }

        public IShape Target { get; set; }

        public object GraphSource { get; set; }

        public object GraphTarget { get; set; }

        public void Update(bool isManipulating) { }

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
    }

    public class DataControl : MultiSelector
    {
        public DataControl()
        {
            CanSelectMultipleItems = true;
        }

        public void Rebind() => Items.Refresh();
    }

    public class GridViewDataControl : DataControl
    {
        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.AddedItems.Cast<object>().ToList(), e.RemovedItems.Cast<object>().ToList()));
        }

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        public ObservableCollection<IGroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<IGroupDescriptor>();

        public GridViewRow RowInEditMode { get; set; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool CanUserDeleteRows { get; set; }

        public bool CanUserInsertRows { get; set; }

        public bool IsReadOnly { get; set; }

        public bool ShowGroupPanel { get; set; }

        public Visibility RowIndicatorVisibility { get; set; }

        public DataGridLength ColumnWidth { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public GridViewNewRowPosition AddNewRowPosition { get; set; }

        public GridViewEditMode UserEditMode { get; set; }

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public void Refresh() => Items.Refresh();
    }

    public class RadGridView : GridViewDataControl { }

    public class GridViewColumn : FrameworkContentElement
    {
        public int DisplayIndex { get; set; }

        public object Header { get; set; }

        public string UniqueName { get; set; }

        public bool IsReadOnly { get; set; }

        public DataGridLength Width { get; set; }

        public bool IsVisible { get; set; } = true;
    }

    public class GridViewBoundColumnBase : GridViewColumn
    {
        public BindingBase DataMemberBinding { get; set; }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public DataTemplate CellEditTemplate { get; set; }

        public Type DataType { get; set; }
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn> { }

    public class GridViewCellEditEndedEventArgs : RoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public GridViewEditAction EditAction { get; set; }

        public object NewData { get; set; }
    }

    public class RadVirtualGrid : Control
    {
        public int InitialRowCount { get; set; }

        public int InitialColumnCount { get; set; }

        public int FrozenColumnCount { get; set; }

        public double ColumnWidth { get; set; }

        public double RowHeight { get; set; }

        public double MinColumnWidth { get; set; }

        public double MinRowHeight { get; set; }

        public double RowMinHeight { get; set; }

        public double ColumnDecorationHeight { get; set; }

        public double RowDecorationWidth { get; set; }

        public void ResetColumnCount(int columnCount) { }

        public void ResetRowCount(int rowCount) { }

        public void Refresh() { }

        public event EventHandler<CellValueEventArgs> CellValueNeeded;

        public event EventHandler<CellValueEventArgs> EditorValueChanged;

        public event EventHandler<HeaderValueEventArgs> HeaderValueNeeded;

        public event EventHandler<CellDecorationEventArgs> CellDecorationsNeeded;

        public event EventHandler<OverlayBrushesEventArgs> OverlayBrushesNeeded;

        public event EventHandler<EditorNeededEventArgs> EditorNeeded;

        public event EventHandler<VirtualGridSelectedCellsChangingEventArgs> SelectedCellsChanging;

        public event EventHandler<VirtualGridSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public event EventHandler<VirtualGridCurrentCellChangedEventArgs> CurrentCellChanged;

        public void Reset() { }

        public void RefreshData() { }

        public void FitColumnWidthToContent(int columnIndex) { }

        public void PinColumnLeft(int columnIndex) { }

        public void UnpinColumn(int columnIndex) { }

        public void ScrollRowIndexIntoView(int rowIndex) { }

        public void ScrollColumnIndexIntoView(int columnIndex) { }

        public void PushCellValue(int rowIndex, int columnIndex, object value) { }

        public void CancelEdit() { }
    }

    public class WizardPage : ContentControl
    {
        public Visibility HelpButtonVisibility { get; set; }
    }

    public class WelcomeWizardPage : WizardPage { }

    public class CompletionWizardPage : WizardPage { }

    public class GenericContainerGenerator<T>
    {
        public void Refresh() { }
    }

    public interface IWizard
    {
        void Close(int result);
    }

    [ContentProperty(nameof(WizardPages))]
    public class RadWizard : Control, IWizard
    {
        // The pages join the logical tree and are listed as the wizard's logical children, so their content takes
        // the wizard's DataContext, also when it is set after the pages.
        public RadWizard()
        {
            WizardPages.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (var page in e.OldItems)
                        RemoveLogicalChild(page);
                if (e.NewItems != null)
                    foreach (var page in e.NewItems)
                        AddLogicalChild(page);
            };
        }

        protected override IEnumerator LogicalChildren => WizardPages.GetEnumerator();

        public void Close(int result) { }

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register(nameof(SelectedPageIndex), typeof(int), typeof(RadWizard));

        public int SelectedPageIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public ObservableCollection<WizardPage> WizardPages { get; } = new ObservableCollection<WizardPage>();

        public event EventHandler<NavigationButtonsEventArgs> Next;

        public event EventHandler<NavigationButtonsEventArgs> Previous;

        public event EventHandler<NavigationButtonsEventArgs> Cancel;

        public event EventHandler<NavigationButtonsEventArgs> Help;

        public event EventHandler<WizardCompletedEventArgs> Completed;

        public event EventHandler<SelectedPageChangingEventArgs> SelectionChanging;
    }

    public class NavigationButtonsEventArgs : RoutedEventArgs
    {
        public int PageIndex { get; set; }

        public int SelectedPageIndex { get; set; }

        public bool CanGoBack { get; set; }
    }

    public class SelectedPageChangingEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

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

    public class SelectionChangingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public abstract class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression) =>
            OnPropertyChanged(((System.Linq.Expressions.MemberExpression)propertyExpression.Body).Member.Name);
    }

    public class RadMenuItem : MenuItem
    {
        public new event RadRoutedEventHandler Click;

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new RadRoutedEventArgs(MenuItem.ClickEvent, this));
        }
    }

    public class AutoGeneratingTileEventArgs : EventArgs
    {
        public Tile Tile { get; set; }
    }

    public class RadRangeBaseValueChangedEventArgs : RoutedEventArgs { }

    public class RadPdfViewer : Control
    {
        public PdfDocumentSource DocumentSource { get; set; }

        public FormatProviderSettings DefaultFormatProviderSettings { get; set; }

        public void GoToPage(int pageNo) { }

        public void FitToWidth() { }

        public void FitToPage() { }
    }

    public class RadSpreadsheet : Control
    {
        private Workbook _workbook;

        // A spreadsheet control starts with a workbook of one sheet.
        public Workbook Workbook
        {
            get
            {
                if (_workbook == null)
                {
                    _workbook = new Workbook();
                    _workbook.Worksheets.Add();
                }
                return _workbook;
            }
            set => _workbook = value;
        }

        public Workbook ActiveWorkbook => Workbook;

        public Worksheet ActiveWorksheet => ActiveSheet as Worksheet ?? Workbook.ActiveWorksheet;

        public Sheet ActiveSheet { get; set; }

        public RadWorksheetEditor ActiveWorksheetEditor { get; } = new RadWorksheetEditor();

        public RadContextMenu WorksheetEditorContextMenu { get; set; }

        public RadContextMenu SheetSelectorContextMenu { get; set; }

        public event EventHandler ActiveSheetChanged;

        public event EventHandler<MessageShowingEventArgs> MessageShowing;
    }
}
