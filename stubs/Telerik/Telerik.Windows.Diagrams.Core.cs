// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Diagrams.Core (diagram model interfaces,
// tools, services, routing and layout settings): only what the program calls, no behaviour of its own.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Diagrams.Core")]

namespace Telerik.Windows.Diagrams.Core
{
    public interface IDiagramItem
    {
        object Content { get; set; }
        string Id { get; set; }
        bool IsInEditMode { get; set; }
        bool IsSelected { get; set; }
        Point Position { get; set; }
        int ZIndex { get; set; }
        Visibility Visibility { get; set; }
        Rect Bounds { get; }
    }

    public interface IShape : IDiagramItem
    {
        double Width { get; set; }
        double Height { get; set; }
        object GetValue(DependencyProperty dp);
        IList<object> ConnectionPoints { get; }
        object DataContext { get; set; }
    }

    public static class DiagramExtensions
    {
        public static Rect GetEnclosingBounds(this IEnumerable<IDiagramItem> items, bool includeInvisible = false, bool includeZeroSized = true)
        {
            var bounds = Rect.Empty;
            foreach (var item in items)
            {
                if (!includeInvisible && item.Visibility != Visibility.Visible) continue;
                if (!includeZeroSized && (item.Bounds.Width <= 0 || item.Bounds.Height <= 0)) continue;
                bounds = Utils.Union(bounds, item.Bounds);
            }
            return bounds;
        }

        public static Rect InflateRect(this Rect rect, double margin)
        {
            if (rect.IsEmpty) return rect;
            rect.Inflate(margin, margin);
            return rect;
        }

        public static bool IsValidBounds(this Rect rect) =>
            !rect.IsEmpty && !Utils.IsNanOrInfinity(rect.X) && !Utils.IsNanOrInfinity(rect.Y)
            && !Utils.IsNanOrInfinity(rect.Width) && !Utils.IsNanOrInfinity(rect.Height) && rect.Width > 0 && rect.Height > 0;

        public static Size ToSize(this Rect rect) => rect.IsEmpty ? Size.Empty : new Size(rect.Width, rect.Height);
    }

    public static class Utils
    {
        public static Rect Union(Rect first, Rect second)
        {
            if (first.IsEmpty) return second;
            if (second.IsEmpty) return first;
            return Rect.Union(first, second);
        }

        public static bool IsNanOrInfinity(double value) => double.IsNaN(value) || double.IsInfinity(value);
    }

    public interface IConnection : IDiagramItem
    {
        ConnectionType ConnectionType { get; set; }
        IShape Source { get; set; }
        IShape Target { get; set; }
        object GraphSource { get; set; }
        object GraphTarget { get; set; }
        IList<Point> ConnectionPoints { get; }
        void Update(bool isManipulating);
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }

    public interface IGroupable
    {
        object GetGroupID();

        int GetGroupZOrder();
    }

    public interface IGroup
    {
        IEnumerable<IGroupable> Items { get; }
    }

    public interface ISupportRotation
    {
        double RotationAngle { get; set; }
    }

    public enum MouseTool { PointerTool, PanTool, PencilTool, PathTool, TextTool, ConnectorTool }

    public enum ConnectionType { Spline, Directed, Reflexive, Undirected }

    public enum CapType { None, Arrow1Filled }

    public enum LayoutType { Sugiyama, Tree }

    public enum ManipulationStatus { Moving }

    public enum ExecuteAction { Execute }

    public interface ICommand
    {
        string Name { get; }
    }

    public interface IUndoRedoService
    {
        bool CanUndo { get; }
        bool CanRedo { get; }
        IEnumerable<ICommand> UndoStack { get; }
        void Clear();
    }

    public interface IRouter { }

    public interface IRoutingService
    {
        IRouter Router { get; set; }
    }

    public class AStarRouter : IRouter
    {
        public AStarRouter(RadDiagram diagram) { }

        public bool AvoidShapes { get; set; }

        public bool WallOptimization { get; set; }
    }

    public enum BridgeType { None, Bow, Gap }

    public enum Orientation { Horizontal, Vertical }

    public class SugiyamaSettings
    {
        public double HorizontalDistance { get; set; }

        public double VerticalDistance { get; set; }

        public Orientation Orientation { get; set; }
    }

    public enum TreeLayoutType { TreeDown, TreeUp, TreeLeft, TreeRight, TipOverTree, RadialTree, MindmapHorizontal, MindmapVertical }

    public class TreeLayoutSettings
    {
        public IList<IShape> Roots { get; } = new List<IShape>();

        public Thickness RootMargin { get; set; }

        public TreeLayoutType TreeLayoutType { get; set; }

        public double VerticalDistance { get; set; }
    }

    public static class DiagramConstants
    {
        public static double RoutingGridSize { get; set; }

        public static double ContainerMargin { get; set; }
    }

    public class SerializationInfo : Dictionary<string, object>
    {
        public string GetString() => string.Empty;

        public static explicit operator string(SerializationInfo info) => info?.GetString();
    }

    public class SerializationService
    {
        public static SerializationService Default { get; } = new SerializationService();

        public event EventHandler<SerializationEventArgs<IDiagramItem>> ItemSerializing;

        public SerializationInfo SerializeItems(IEnumerable<IDiagramItem> items) => new SerializationInfo();
    }

    public class SerializationEventArgs<T> : EventArgs
    {
        public T Entity { get; set; }

        public SerializationInfo SerializationInfo { get; } = new SerializationInfo();
    }

    public class DragItemsEventArgs : EventArgs
    {
        public IShape DragOverShape { get; set; }

        public IEnumerable<IDiagramItem> Items { get; set; } = new List<IDiagramItem>();
    }

    public class ShapeMouseEventArgs : RoutedEventArgs { }
}
