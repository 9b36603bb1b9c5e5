using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The kinds of shape that MainViewModel.54 counts before saving an ANP model (at least two clusters or nodes).
    /// </summary>
    public static class Enums
    {
        public enum DiagramShapeEnum
        {
            Container,
            Node
        }
    }

    /// <summary>
    /// The kind of a diagram shape (MainViewModel.54): a cluster is a container shape (ClusterShape), so a
    /// RadDiagramShape is a node.
    /// </summary>
    public static class DiagramShapeKind
    {
        public static Enums.DiagramShapeEnum ShapeType(this RadDiagramShape shape)
        {
            return Enums.DiagramShapeEnum.Node;
        }
    }
}
