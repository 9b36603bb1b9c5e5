using System.Windows;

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
    }
}
