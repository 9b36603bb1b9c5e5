// Stand-in for Telerik UI for WPF: the chart controls of namespace Telerik.Windows.Controls
// (RadCartesianChart, RadPieChart, RadLegend). Only what the project calls; properties that XAML
// binds are dependency properties; nothing draws a chart.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    [ContentProperty("Series")]
    public class RadCartesianChart : Control
    {
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", typeof(ChartPalette), typeof(RadCartesianChart));

        public RadCartesianChart()
        {
            Series = new PresenterCollection<CartesianSeries>();
            Behaviors = new ChartBehaviorCollection();
            LegendItems = new LegendItemCollection();
        }

        public ChartPalette Palette
        {
            get { return (ChartPalette)GetValue(PaletteProperty); }
            set { SetValue(PaletteProperty, value); }
        }

        public PresenterCollection<CartesianSeries> Series { get; }
        public CartesianAxis HorizontalAxis { get; set; }
        public CartesianAxis VerticalAxis { get; set; }
        public CartesianChartGrid Grid { get; set; }
        public ChartBehaviorCollection Behaviors { get; }
        public LegendItemCollection LegendItems { get; }
    }

    [ContentProperty("Series")]
    public class RadPieChart : Control
    {
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", typeof(ChartPalette), typeof(RadPieChart));

        public RadPieChart()
        {
            Series = new PresenterCollection<PieSeries>();
        }

        public ChartPalette Palette
        {
            get { return (ChartPalette)GetValue(PaletteProperty); }
            set { SetValue(PaletteProperty, value); }
        }

        public PresenterCollection<PieSeries> Series { get; }
        public ChartSmartLabelsStrategyBase SmartLabelsStrategy { get; set; }
    }

    public class RadLegend : Control
    {
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(LegendItemCollection), typeof(RadLegend));

        public LegendItemCollection Items
        {
            get { return (LegendItemCollection)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
    }
}
