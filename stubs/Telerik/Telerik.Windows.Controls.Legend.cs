// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Legend (the items a chart
// hands to RadLegend): only what the project calls, no behaviour of its own.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.Legend
{
    public class LegendItemCollection : ObservableCollection<object>
    {
    }
}
