using Telerik.Windows.Controls;

namespace yaanp.Controls
{
    // The diagram the control shows its weights in.
    public partial class WeightDistributionDiagramCtrl
    {
        public RadDiagram GetDiagram()
        {
            return DiagramMain;
        }
    }
}
