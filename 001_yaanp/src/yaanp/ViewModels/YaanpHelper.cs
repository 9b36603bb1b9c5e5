using System;
using System.Linq;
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

        /// <summary>
        /// Shows the program's window of that class name as a dialog (MainViewModel.56's group layout dialog); a name
        /// that no window of the program has shows nothing.
        /// </summary>
        public static void ShowDialog(string windowName)
        {
            var type = typeof(YaanpHelper).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == windowName && typeof(Window).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
            if (type == null) return;
            var window = (Window)Activator.CreateInstance(type);
            window.Owner = Application.Current?.MainWindow;
            window.ShowDialog();
        }
    }
}
