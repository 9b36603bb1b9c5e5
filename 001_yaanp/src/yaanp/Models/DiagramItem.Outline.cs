using System.Windows;
using System.Windows.Media;

namespace yaanp.Models
{
    /// <summary>
    /// What the outline (dorsarix MainViewModel.4 UpdateDiagramOutlineByCluster) keeps of each diagram item besides
    /// its text and colours: the item's Tag, by which shapes already listed under a cluster are recognised, and its
    /// position on the canvas.
    /// </summary>
    public partial class DiagramItem
    {
        public object Tag { get; set; }
        public Point Position { get; set; }

        /// <summary>
        /// The group (stack) an outline item belongs to, and its indent by z-order (MainViewModel.62 UpdateDiagramOutline).
        /// </summary>
        public object StackId { get; set; }
        public Thickness Margin { get; set; }

        public void SetText(string text) => Text = text;

        public void SetStackId(object stackId) => StackId = stackId;

        public void SetMargin(int zOrder) => Margin = new Thickness(zOrder, 0, 0, 0);

        /// <summary>
        /// The item's colours, given as a colour or as #AARRGGBB text.
        /// </summary>
        public void SetBackroundBrush(Color color) => BkgColor = color;
        public void SetBackroundBrush(string color) => BkgColor = (Color)ColorConverter.ConvertFromString(color);
        public void SetForegroundBrush(Color color) => TextColor = color;
        public void SetForegroundBrush(string color) => TextColor = (Color)ColorConverter.ConvertFromString(color);
        public void SetBorderBrush(Color color) => BorderColor = color;
        public void SetBorderBrush(string color) => BorderColor = (Color)ColorConverter.ConvertFromString(color);
    }
}
