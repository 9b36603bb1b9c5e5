using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace FensaZa
{
    /// <summary>
    /// The settings of one chart, as a caller hands them to a chart control's ChartProperties; the
    /// control copies each of them into its view model. A new instance holds the settings the bar
    /// chart view model starts with (clustered vertical bars, value lines on Y), with empty titles.
    /// </summary>
    public class ChartProp
    {
        public ChartProp()
        {
            BarCombineMode = ChartSeriesCombineMode.Cluster;
            ChartOrientation = Orientation.Vertical;
            IsShowLabelsEnabled = true;
            ShowLabels = false;
            GapLength = 0.2;
            AxisTitleH = string.Empty;
            AxisTitleV = string.Empty;
            AxisLabelFormat = "n0";
            AxisStep = 5000;
            AxisMaxValue = 20000;
            MajorLinesVisibility = GridLineVisibility.Y;
            LabelFitMode = AxisLabelFitMode.Rotate;
        }

        public ChartSeriesCombineMode BarCombineMode { get; set; }
        public Orientation ChartOrientation { get; set; }
        public bool IsShowLabelsEnabled { get; set; }
        public bool ShowLabels { get; set; }
        public double GapLength { get; set; }
        public string AxisTitleH { get; set; }
        public string AxisTitleV { get; set; }
        public string AxisLabelFormat { get; set; }
        public double AxisStep { get; set; }
        public double AxisMaxValue { get; set; }
        public GridLineVisibility MajorLinesVisibility { get; set; }
        public AxisLabelFitMode LabelFitMode { get; set; }

        // Set by the program's sensitivity analysis before it hands the settings back.
        public string ChartTitle { get; set; }
        public Brush ChartBackground { get; set; }
    }
}
