#pragma warning disable 1591

namespace yaanp.ViewModels
{
    /// <summary>
    /// Members that the 002 MainViewModel pieces (the FCE side) and the dorsarix pieces use and no piece
    /// declares, written from their callers.
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Whether the full FCE report is being generated (002 .11 IsGenFullReport; set by the report and
        /// import workers of .11, .12, .15, .16, cleared by .13).
        /// </summary>
        private bool _isGenFullReport;

        /// <summary>
        /// Switches the touch (large-density) variant of the theme on or off; the 002 theme setters (.20)
        /// turn it off with every theme change. The Telerik stand-ins have no touch variant, so there is
        /// nothing more to switch here.
        /// </summary>
        private void SetTouchMode(bool isTouchMode)
        {
        }

        /// <summary>
        /// The brushes of the maximum-membership grid (002 .7: overlay brushes, and the cell decorations:
        /// light blue for a normal cell, green with orange text for the level of maximum membership, light grey
        /// with red text for the second header row).
        /// </summary>
        private static System.Windows.Media.Brush MaxMemLightBlueBrushIns() => System.Windows.Media.Brushes.LightBlue;

        private static System.Windows.Media.Brush MaxMemGreenBrushIns() => System.Windows.Media.Brushes.Green;

        private static System.Windows.Media.Brush MaxMemOrangeBrushIns() => System.Windows.Media.Brushes.Orange;

        private static System.Windows.Media.Brush MaxMemLightGreyBrushIns() => System.Windows.Media.Brushes.LightGray;

        private static System.Windows.Media.Brush MaxMemRedBrushIns() => System.Windows.Media.Brushes.Red;

        /// <summary>
        /// The UI-string lookup of the dorsarix pieces (001 dorsarix MainViewModel.cs: rm.GetString(key)); the same
        /// lookup the 001 pieces reach as UiLanguageResourceManager.ResourceManager.
        /// </summary>
        private static System.Resources.ResourceManager rm => UiLanguageResourceManager.ResourceManager;

        /// <summary>
        /// Number of the cluster's shapes that are in the visual tree (dorsarix .4: a cluster without any gets no
        /// outline entry; the shapes counted are the ones its outline entry lists).
        /// </summary>
        private static int GetVisibleDiagramItemCountOfCluster(Telerik.Windows.Controls.RadDiagramContainerShape cluster)
        {
            int count = 0;
            foreach (var item in cluster.Items)
            {
                if (item is Telerik.Windows.Controls.Diagrams.RadDiagramShapeBase shape && shape.IsInVisualTree)
                    count++;
            }
            return count;
        }
    }
}
