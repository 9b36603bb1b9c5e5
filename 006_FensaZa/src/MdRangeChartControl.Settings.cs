using Telerik.Windows.Controls.ChartView;

namespace FensaZa
{
    /// <summary>
    /// Names the program's horizontal sensitivity analysis (WindowSensitiveAnalysis.8) sets the chart under:
    /// the palette, the chart settings, the labels and the unsorted order.
    /// </summary>
    public partial class MdRangeChartControl
    {
        public ChartPalette ColorPalette
        {
            get => Palette;
            set => Palette = value;
        }

        public ChartProp Prop
        {
            get => ChartProperties;
            set => ChartProperties = value;
        }

        public void ShowCoordinateLabels(bool show)
        {
            ShowLabel = show;
        }

        public void UnSort()
        {
            NoSort();
        }
    }
}
