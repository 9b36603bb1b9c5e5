// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Diagrams (diagram item base
// classes, diagram commands and event arguments): only what the program calls. Each item gets its own id
// when it is made, as the diagram gives its items; a shape's node index (SetNodeIndex) is its sort index.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Diagrams.Core;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Diagrams")]

namespace Telerik.Windows.Controls.Diagrams
{
    public class RadDiagramItem : ContentControl, IDiagramItem, IGroupable
    {
        // Load gives back the id an item was saved with.
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public bool IsInEditMode { get; set; }

        public bool IsSelected { get; set; }

        public Point Position { get; set; }

        public int ZIndex { get; set; }

        public bool IsInVisualTree { get; set; }

        public Geometry Geometry { get; set; }

        public RadDiagram ParentDiagram { get; set; }

        public RadDiagram Diagram => ParentDiagram;

        public RadDiagramContainerShape ParentDiagramShape { get; set; }

        public int TypeNumber { get; set; }

        public Rect Bounds { get; set; }

        public Rect ActualBounds => Bounds;

        // The node index (SetNodeIndex) is the item's sort index: one value under both names.
        public int ModelIndex
        {
            get => SortIndex;
            set => SortIndex = value;
        }

        public int SortIndex { get; set; }

        public object Note { get; set; }

        // The item's type number, read and set under both names the program uses.
        public int GetItemType() => TypeNumber;

        public void SetItemType(int itemType) => TypeNumber = itemType;

        public int GetTypeNumber() => TypeNumber;

        public object GetText() => Content;

        public Brush GetBackground() => Background;

        public Brush GetBorder() => BorderBrush;

        public Brush GetForeground() => Foreground;

        public object GetGroupID() => null;

        public int GetGroupZOrder() => 0;
    }

    public class RadDiagramShapeBase : RadDiagramItem, IShape, ISupportRotation
    {
        public ConnectorCollection Connectors { get; } = new ConnectorCollection();

        public double RotationAngle { get; set; }

        public object ContentElement { get; set; }

        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }

        public void SetNodeIndex(int nodeIndex) => SortIndex = nodeIndex;

        /// <summary>
        /// The points where connections meet the shape, as the program gives them.
        /// </summary>
        public IList<object> ConnectionPoints { get; } = new List<object>();
    }

    public class DiagramDropInfo
    {
        public DiagramDropInfo(Size size, SerializationInfo info)
        {
            Size = size;
            Info = info;
        }

        public Size Size { get; }

        public SerializationInfo Info { get; }
    }

    public class RadDiagramConnector : Control
    {
        public new string Name { get; set; }
    }

    public class ConnectorCollection : List<RadDiagramConnector>
    {
        public RadDiagramConnector this[string name] => Find(c => c.Name == name);
    }

    public enum CommonShapeType { RectangleShape, EllipseShape }

    public static class ShapeFactory
    {
        public static IDictionary<CommonShapeType, Geometry> CommonGeometries { get; } = new Dictionary<CommonShapeType, Geometry>
        {
            { CommonShapeType.RectangleShape, new RectangleGeometry(new Rect(0, 0, 1, 1)) },
            { CommonShapeType.EllipseShape, new EllipseGeometry(new Rect(0, 0, 1, 1)) },
        };

        public static Geometry GetShapeGeometry(CommonShapeType shapeType) => CommonGeometries[shapeType];
    }

    public static class DiagramCommands
    {
        public static RoutedUICommand Copy { get; } = new RoutedUICommand();
        public static RoutedUICommand Cut { get; } = new RoutedUICommand();
        public static RoutedUICommand Paste { get; } = new RoutedUICommand();
        public static RoutedUICommand Delete { get; } = new RoutedUICommand();
        public static RoutedUICommand Undo { get; } = new RoutedUICommand();
        public static RoutedUICommand Redo { get; } = new RoutedUICommand();
        public static RoutedUICommand Snap { get; } = new RoutedUICommand();
    }

    public class DiagramItemsChangedEventArgs : EventArgs
    {
        public NotifyCollectionChangedAction Action { get; set; }

        public IEnumerable<object> NewItems { get; set; } = new List<object>();

        public object Source { get; set; }
    }

    public class DiagramItemsChangingEventArgs : EventArgs
    {
        public object Container { get; set; }
    }

    public class ShapeSerializationRoutedEventArgs : RoutedEventArgs
    {
        public IShape Shape { get; set; }

        public SerializationInfo SerializationInfo { get; set; } = new SerializationInfo();
    }

    public class ConnectionSerializationRoutedEventArgs : RoutedEventArgs
    {
        public IConnection Connection { get; set; }

        public SerializationInfo SerializationInfo { get; set; } = new SerializationInfo();
    }

    public class ManipulationRoutedEventArgs : RoutedEventArgs
    {
        public IConnection Connection { get; set; }

        public ManipulationStatus ManipulationStatus { get; set; }
    }

    public class CommandRoutedEventArgs : RoutedEventArgs
    {
        public Telerik.Windows.Diagrams.Core.ICommand Command { get; set; }

        public ExecuteAction ExecuteAction { get; set; }
    }

    public class AdditionalContentActivatedEventArgs : RoutedEventArgs
    {
        public object DiagramHost { get; set; }
    }

    public class ShapeRoutedEventArgs : RoutedEventArgs
    {
        public IShape Shape { get; set; }
    }

    public static class BackgroundGrid
    {
        public static readonly DependencyProperty LineStrokeProperty =
            DependencyProperty.RegisterAttached("LineStroke", typeof(Brush), typeof(BackgroundGrid));

        public static void SetLineStroke(DependencyObject element, Brush value) => element.SetValue(LineStrokeProperty, value);
    }
}
