using System.Windows;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Util
{
    /// <summary>
    /// Left and top of a diagram item on the canvas, as MainViewModel.56 (RibbonMoveToOrigin) reads and shifts
    /// them: the item's position.
    /// </summary>
    public static class YaanpHelper
    {
        public static double getLeft(RadDiagramItem item)
        {
            return item.Position.X;
        }

        public static double getTop(RadDiagramItem item)
        {
            return item.Position.Y;
        }

        public static void setLeft(RadDiagramItem item, double left)
        {
            item.Position = new Point(left, item.Position.Y);
        }

        public static void setTop(RadDiagramItem item, double top)
        {
            item.Position = new Point(item.Position.X, top);
        }
    }
}
