using Telerik.Windows.Controls;

namespace yaanp.Controls
{
    // The member only the 002 copy of WeightDistributionDiagramCtrl had (moved here; the 002 copy
    // stays out of the build as the second copy).
    public partial class WeightDistributionDiagramCtrl
    {
        public RadDiagram GetDiagram()
        {
            return DiagramMain;
        }
    }
}
