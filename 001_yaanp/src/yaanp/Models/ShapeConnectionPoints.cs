using System.Windows;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.87 (the structural-stability members): the point where a connection
    /// starts on its source shape. TransformedPoint is the point on the diagram, AttachedShape the shape it sits on
    /// and AssociatedConnector the connection it belongs to.
    /// </summary>
    public class SourceShapeConnectionPoint
    {
        public Point TransformedPoint { get; set; }
        public RadDiagramShapeBase AttachedShape { get; set; }
        public object AssociatedConnector { get; set; }
    }

    /// <summary>
    /// The point where a connection ends on its target shape (MainViewModel.87), as SourceShapeConnectionPoint.
    /// </summary>
    public class TargetShapeConnectionPoint
    {
        public Point TransformedPoint { get; set; }
        public RadDiagramShapeBase AttachedShape { get; set; }
        public object AssociatedConnector { get; set; }
    }
}
