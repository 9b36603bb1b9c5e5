// Stand-in for Telerik UI for WPF, namespace Telerik.Charting (the chart engine's enums and data
// points): only what the project calls, no behaviour of its own.
namespace Telerik.Charting
{
    public enum ChartSeriesCombineMode { Cluster, Stack, Stack100 }

    public enum AxisLabelFitMode { None, Rotate }

    public enum AxisHorizontalLocation { Left, Right }

    /// <summary>A point of a series; DataItem is the bound item it stands for.</summary>
    public class DataPoint
    {
        public object DataItem { get; set; }
    }
}
