// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.ChartView (chart series,
// axes, grid, behaviours, palettes, label settings): only what the project calls. Properties that
// XAML binds are dependency properties; nothing draws a chart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Charting;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]

namespace Telerik.Windows.Controls.ChartView
{
    public class PresenterCollection<T> : Collection<T>
    {
    }

    public abstract class ChartSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ChartSeries));

        public ChartSeries()
        {
            LabelDefinitions = new Collection<ChartSeriesLabelDefinition>();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public bool ShowLabels { get; set; }
        public Collection<ChartSeriesLabelDefinition> LabelDefinitions { get; }
        public SeriesLegendSettings LegendSettings { get; set; }
        public DataTemplate TrackBallInfoTemplate { get; set; }

        public void InvalidatePalette()
        {
        }
    }

    public abstract class PointTemplateSeries : ChartSeries
    {
        public DataTemplate PointTemplate { get; set; }
    }

    public abstract class CartesianSeries : PointTemplateSeries
    {
        public CartesianAxis VerticalAxis { get; set; }
    }

    public abstract class CategoricalSeries : CartesianSeries
    {
        public static readonly DependencyProperty CombineModeProperty =
            DependencyProperty.Register("CombineMode", typeof(ChartSeriesCombineMode), typeof(CategoricalSeries));

        public DataPointBinding CategoryBinding { get; set; }
        public DataPointBinding ValueBinding { get; set; }
    }

    public class BarSeries : CategoricalSeries
    {
    }

    public class LineSeries : CategoricalSeries
    {
    }

    public class RangeBarSeries : CartesianSeries
    {
        public DataPointBinding CategoryBinding { get; set; }
        public DataPointBinding HighBinding { get; set; }
        public DataPointBinding LowBinding { get; set; }
    }

    public class PieSeries : ChartSeries
    {
    }

    public class DoughnutSeries : PieSeries
    {
    }

    public abstract class Axis : Control
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Axis));

        public static readonly DependencyProperty LabelFitModeProperty =
            DependencyProperty.Register("LabelFitMode", typeof(AxisLabelFitMode), typeof(Axis));

        public static readonly DependencyProperty LabelFormatProperty =
            DependencyProperty.Register("LabelFormat", typeof(string), typeof(Axis));

        public static readonly DependencyProperty LabelTemplateSelectorProperty =
            DependencyProperty.Register("LabelTemplateSelector", typeof(DataTemplateSelector), typeof(Axis));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public AxisLabelFitMode LabelFitMode
        {
            get { return (AxisLabelFitMode)GetValue(LabelFitModeProperty); }
            set { SetValue(LabelFitModeProperty, value); }
        }

        public string LabelFormat
        {
            get { return (string)GetValue(LabelFormatProperty); }
            set { SetValue(LabelFormatProperty, value); }
        }
    }

    public abstract class CartesianAxis : Axis
    {
        public AxisHorizontalLocation HorizontalLocation { get; set; }
    }

    public class CategoricalAxis : CartesianAxis
    {
    }

    public class LinearAxis : CartesianAxis
    {
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(LinearAxis));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(LinearAxis));

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }
    }

    public enum GridLineVisibility { None, X, Y }

    public class CartesianChartGrid : Control
    {
        public static readonly DependencyProperty MajorLinesVisibilityProperty =
            DependencyProperty.Register("MajorLinesVisibility", typeof(GridLineVisibility), typeof(CartesianChartGrid));

        public GridLineVisibility MajorLinesVisibility
        {
            get { return (GridLineVisibility)GetValue(MajorLinesVisibilityProperty); }
            set { SetValue(MajorLinesVisibilityProperty, value); }
        }
    }

    public abstract class ChartBehavior : DependencyObject
    {
    }

    public class ChartBehaviorCollection : Collection<ChartBehavior>
    {
    }

    public class ChartTrackBallBehavior : ChartBehavior
    {
        public event EventHandler<TrackBallInfoEventArgs> TrackInfoUpdated;
    }

    public class DataPointInfo
    {
        public DataPoint DataPoint { get; set; }
    }

    public class ChartDataContext
    {
        public List<DataPointInfo> DataPointInfos { get; }
    }

    public class TrackBallInfoEventArgs : EventArgs
    {
        public ChartDataContext Context { get; }
    }

    /// <summary>A binding that reads a value from each item; XAML gives it as the property name.</summary>
    [TypeConverter(typeof(DataPointBindingConverter))]
    public abstract class DataPointBinding
    {
    }

    public class PropertyNameDataPointBinding : DataPointBinding
    {
        public PropertyNameDataPointBinding(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }
    }

    public class DataPointBindingConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var name = value as string;
            return name != null ? new PropertyNameDataPointBinding(name) : base.ConvertFrom(context, culture, value);
        }
    }

    public class ChartSeriesLabelDefinition
    {
        public string Format { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Style DefaultVisualStyle { get; set; }
    }

    public class SeriesLegendSettings : DependencyObject
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(SeriesLegendSettings));
    }

    public abstract class ChartSmartLabelsStrategyBase
    {
    }

    public enum PieChartLabelsDisplayMode { Basic, Outside, Spider, SpiderAligned, SpiderUnaligned, SpiderAlignedOutwards }

    public class PieChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        public PieChartLabelsDisplayMode DisplayMode { get; set; }
    }

    public class PaletteEntry
    {
        public PaletteEntry(Brush fill)
        {
            Fill = fill;
            Stroke = fill;
        }

        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
    }

    public class ChartPalette
    {
        public ChartPalette()
        {
            GlobalEntries = new Collection<PaletteEntry>();
        }

        public string Name { get; set; }
        public Collection<PaletteEntry> GlobalEntries { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The named palettes the project offers. Each stand-in palette is a short cycle of named WPF
    /// colours, so that code colouring items by index has entries to take.
    /// </summary>
    public static class ChartPalettes
    {
        private static readonly Dictionary<string, ChartPalette> Palettes = new Dictionary<string, ChartPalette>();

        private static ChartPalette Get(string name, params Color[] colors)
        {
            lock (Palettes)
            {
                ChartPalette palette;
                if (!Palettes.TryGetValue(name, out palette))
                {
                    palette = new ChartPalette { Name = name };
                    foreach (var color in colors)
                    {
                        var brush = new SolidColorBrush(color);
                        brush.Freeze();
                        palette.GlobalEntries.Add(new PaletteEntry(brush));
                    }
                    Palettes.Add(name, palette);
                }
                return palette;
            }
        }

        public static ChartPalette Material { get { return Get("Material", Colors.DodgerBlue, Colors.OrangeRed, Colors.SeaGreen, Colors.Gold, Colors.MediumPurple, Colors.Teal); } }
        public static ChartPalette Office2016 { get { return Get("Office2016", Colors.SteelBlue, Colors.DarkOrange, Colors.Gray, Colors.Goldenrod, Colors.RoyalBlue, Colors.ForestGreen); } }
        public static ChartPalette Green { get { return Get("Green", Colors.DarkGreen, Colors.ForestGreen, Colors.SeaGreen, Colors.MediumSeaGreen, Colors.YellowGreen, Colors.PaleGreen); } }
        public static ChartPalette VisualStudio2013 { get { return Get("VisualStudio2013", Colors.DodgerBlue, Colors.MediumPurple, Colors.Crimson, Colors.DarkOrange, Colors.SeaGreen, Colors.SlateGray); } }
        public static ChartPalette Office2013 { get { return Get("Office2013", Colors.CornflowerBlue, Colors.Tomato, Colors.DarkGray, Colors.Orange, Colors.SteelBlue, Colors.YellowGreen); } }
        public static ChartPalette Windows8 { get { return Get("Windows8", Colors.DeepSkyBlue, Colors.DarkOrange, Colors.LimeGreen, Colors.Crimson, Colors.MediumOrchid, Colors.Gold); } }
        public static ChartPalette Arctic { get { return Get("Arctic", Colors.LightSteelBlue, Colors.SkyBlue, Colors.CadetBlue, Colors.LightSlateGray, Colors.PowderBlue, Colors.SteelBlue); } }
        public static ChartPalette Autumn { get { return Get("Autumn", Colors.Sienna, Colors.DarkOrange, Colors.Goldenrod, Colors.Firebrick, Colors.Peru, Colors.OliveDrab); } }
        public static ChartPalette Cold { get { return Get("Cold", Colors.MidnightBlue, Colors.SteelBlue, Colors.DarkCyan, Colors.SlateBlue, Colors.CadetBlue, Colors.LightBlue); } }
        public static ChartPalette Flower { get { return Get("Flower", Colors.HotPink, Colors.Orchid, Colors.Gold, Colors.MediumVioletRed, Colors.Plum, Colors.LightCoral); } }
        public static ChartPalette Forest { get { return Get("Forest", Colors.DarkOliveGreen, Colors.SaddleBrown, Colors.ForestGreen, Colors.DarkKhaki, Colors.Olive, Colors.Peru); } }
        public static ChartPalette Grayscale { get { return Get("Grayscale", Colors.Black, Colors.DimGray, Colors.Gray, Colors.DarkGray, Colors.Silver, Colors.LightGray); } }
        public static ChartPalette Ground { get { return Get("Ground", Colors.SaddleBrown, Colors.Tan, Colors.RosyBrown, Colors.Sienna, Colors.BurlyWood, Colors.Chocolate); } }
        public static ChartPalette Lilac { get { return Get("Lilac", Colors.MediumPurple, Colors.Thistle, Colors.Orchid, Colors.SlateBlue, Colors.Plum, Colors.DarkMagenta); } }
        public static ChartPalette Natural { get { return Get("Natural", Colors.OliveDrab, Colors.Peru, Colors.CadetBlue, Colors.DarkKhaki, Colors.IndianRed, Colors.SandyBrown); } }
        public static ChartPalette Pastel { get { return Get("Pastel", Colors.LightPink, Colors.LightBlue, Colors.PaleGreen, Colors.PeachPuff, Colors.Lavender, Colors.LemonChiffon); } }
        public static ChartPalette Rainbow { get { return Get("Rainbow", Colors.Red, Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Colors.Indigo, Colors.Violet); } }
        public static ChartPalette Spring { get { return Get("Spring", Colors.LawnGreen, Colors.Pink, Colors.LightSkyBlue, Colors.Yellow, Colors.MediumSpringGreen, Colors.Violet); } }
        public static ChartPalette Summer { get { return Get("Summer", Colors.Gold, Colors.DeepSkyBlue, Colors.Coral, Colors.LimeGreen, Colors.Turquoise, Colors.Orange); } }
        public static ChartPalette Warm { get { return Get("Warm", Colors.Firebrick, Colors.DarkOrange, Colors.Gold, Colors.Tomato, Colors.Chocolate, Colors.Crimson); } }
    }
}
