/*
 * Hosts a Telerik chart that draws each RangeData item as a range bar from its Minmum to its
 * Maximum, using a custom marker template for each point. Callers pass the source list through
 * Data. The control keeps that list in _data and shows a separate copy in _dataCurrent, so sorting
 * reorders only the copy. Data, Sort and NoSort each clear the chart, build a new series with
 * ResetBarSeries and attach a new label definition; Data also replaces the categorical axis. Axis
 * titles, label fit mode and palette are written both to the ChartProp settings object and to the
 * MdSingleBarChartViewModel taken from DataContext, which the axis bindings read.
 */
using FensaZa.DataStructure;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using System.Collections.Generic;
using System;
using System.Windows.Media;
using System.Windows;
using Telerik.Charting;
using System.Windows.Media.Imaging;
using System.IO;
using Telerik.Windows.Media.Imaging;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Text;

namespace FensaZa
{
    public partial class MdRangeChartControl
    {
        public bool _showLabel;
        private bool _horizonalBar;
        private string _fontFamily = "Segoe UI";
        private double _fontSize = 10;
        private CartesianSeries _barSeries;
        private ChartPalette _palette;

        private readonly MdSingleBarChartViewModel _viewModel;

        private List<RangeData> _data = new List<RangeData>();
        /// <summary>
        /// Holds the copies that are bound to the chart. The constructor creates it, and the Data
        /// setter relies on it being non-null when it calls Clear.
        /// </summary>
        private List<RangeData> _dataCurrent;
        public List<RangeData> Data
        {
            get { return _data; }
            set
            {
                _data = value;
                _dataCurrent.Clear();

                // Each item is copied, so later sorting of the displayed list never changes the
                // order of the caller's list.
                foreach (RangeData data in _data)
                {
                    RangeData rangeData = new RangeData(data.Id, data.Name, data.Minmum, data.Maximum, data.Color);
                    _dataCurrent.Add(rangeData);
                }
                // The series is rebuilt rather than updated. This also removes any series defined
                // in XAML, including the one the constructor picked up.
                ChartMain.Series.Clear();
                _barSeries = ResetBarSeries(_dataCurrent);
                ChartMain.Series.Add(_barSeries);
                _barSeries.DataContext = _dataCurrent;
                // In horizontal mode the categories lie on the vertical axis, so the new
                // categorical axis replaces that axis; otherwise it replaces the horizontal axis.
                if(_horizonalBar)
                {
                    ChartMain.VerticalAxis = ResetAxis();
                }
                else
                {
                    ChartMain.HorizontalAxis = ResetAxis();
                }
                

                // A new series starts with no label definition, so one is added on every rebuild.
                // The same block is repeated in Sort and NoSort, so a style change must be made in
                // all three places.
                ChartSeriesLabelDefinition labelDefinition = new ChartSeriesLabelDefinition();
                Style style = new Style(typeof(TextBlock));
                style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
                style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty,TextAlignment.Center));
                style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
                labelDefinition.DefaultVisualStyle = style;

                labelDefinition.Format = "{1}";
                // Horizontal bars get labels centered vertically and aligned right. Vertical bars
                // get labels at the top, centered horizontally.
                if (_horizonalBar)
                {
                    labelDefinition.VerticalAlignment = VerticalAlignment.Center;
                    labelDefinition.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    labelDefinition.VerticalAlignment = VerticalAlignment.Top;
                    labelDefinition.HorizontalAlignment = HorizontalAlignment.Center;
                }
                
                _barSeries.LabelDefinitions.Add(labelDefinition);
                // ShowLabel is applied again because the new series does not take the setting from
                // the series it replaces.
                _barSeries.ShowLabels = ShowLabel;
                _barSeries.InvalidateVisual();
            }
        }

        /// <summary>
        /// Builds a RangeBarSeries over dataSource. The category comes from each item's Name, and
        /// the low and high ends come from Minmum and Maximum. These names are resolved at run
        /// time, so renaming those properties breaks the bars without a compile error.
        /// </summary>
        private CartesianSeries ResetBarSeries(System.Collections.IEnumerable dataSource)
        {
            var rbs = new RangeBarSeries
                                {
                                    CategoryBinding = new PropertyNameDataPointBinding("Name"),
                                    HighBinding = new PropertyNameDataPointBinding("Maximum"),
                                    LowBinding = new PropertyNameDataPointBinding("Minmum"),
                                    ItemsSource = dataSource
                                };

            var dataTemplate = Encoding.UTF8.GetBytes(@"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" 
                                                   xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""

                                                   xmlns:ChartView=""clr-namespace:Telerik.Windows.Controls.ChartView;assembly=Telerik.Windows.Controls.Chart""
                                                   xmlns:DataControls=""clr-namespace:Telerik.Windows.Controls;assembly=Telerik.Windows.Controls"">
                                            <StackPanel>
                                                 <Line DataControls:RadToolTipService.ToolTipContent=""{Binding ToolTipContent}"" X1=""0"" Y1=""0"" X2=""0"" Y2=""29"" Stroke=""Black"" StrokeThickness=""3"" ChartView:ChartArea.ClipToPlotArea=""False""/>
                                                  <Polygon DataControls:RadToolTipService.ToolTipContent=""{Binding ToolTipContent}"" Points=""-6,0 6,0 0,8"" Fill=""{Binding Color}"" Stroke=""{Binding Color}""/>
                                            </StackPanel>
                                          </DataTemplate>");

          // The text is parsed again on every call, so each rebuilt series gets its own
          // DataTemplate instance.
          var dt = (DataTemplate)XamlReader.Load(new MemoryStream(dataTemplate));
           rbs.PointTemplate = dt;
          return rbs;
        }

        /// <summary>
        /// Creates a categorical axis whose label fit mode and title are bound to the view model,
        /// so later changes reach the axis without a rebuild. The title binds to
        /// AxisTitleHorizontal whichever axis slot the Data setter places the axis in.
        /// </summary>
        private CategoricalAxis ResetAxis()
        {

            var cataxis = new CategoricalAxis();
            Binding labelfitBinding = new Binding("LabelFitMode");
            labelfitBinding.Source = _viewModel;
            cataxis.SetBinding(Axis.LabelFitModeProperty, labelfitBinding);
           

            Binding titleBinding = new Binding("AxisTitleHorizontal");
            titleBinding.Source = _viewModel;
            cataxis.SetBinding(Axis.TitleProperty, titleBinding);

            return cataxis;
        }

        public bool ShowLabel
        {
            get { return _showLabel; }
            // Applies at once to the current series. The rebuild methods read this property too,
            // so the choice survives Data, Sort and NoSort.
            set
            {
                _showLabel = value;
                _barSeries.ShowLabels = _showLabel;
            }
        }
        public string AxisTitleVerical
        {
            get { return _viewModel.AxisTitleVerical; }
            set
            {
                // ChartProperties returns the _chartProp object, so this line writes into the
                // shared settings object as well as the view model.
                ChartProperties.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        public string AxisTitleHorizontal
        {
            get { return _viewModel.AxisTitleHorizontal; }
            set
            {
                ChartProperties.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value; }
        }
        public AxisLabelFitMode LabelFitMode
        {
            get { return _viewModel.LabelFitMode; }
            set {
                ChartProperties.LabelFitMode = value;
                _viewModel.LabelFitMode = value; }
        }

        public bool HorizonalBar
        {
            get
            {
                return _horizonalBar;
            }

        }

        /// <summary>
        /// Recolors items by position, cycling through the palette's global entries. With 8
        /// entries, items 0 to 7 take entries 0 to 7 and item 8 wraps back to entry 0. The caller's
        /// list is recolored too, because Sort and NoSort make new copies from _data and carry over
        /// its colors.
        /// </summary>
        public ChartPalette Palette
        {
            get
            {
                return _palette;
            }
            set
            {
                _palette = value;
                _viewModel.Palette = value;
                // With no source list there is nothing to recolor, but the palette is still stored
                // for later use.
                if (_data == null)
                    return;
                if (_dataCurrent != null)
                {
                    var index = 0;
                    foreach (var item in _data)
                    {
                        var brush = _palette.GlobalEntries[index % _palette.GlobalEntries.Count].Fill;
                        item.Color = brush;
                        index++;
                    }
                    index = 0;
                    foreach (var xitem in _dataCurrent)
                    {
                        var brushx = _palette.GlobalEntries[index % _palette.GlobalEntries.Count].Fill;
                        xitem.Color = brushx;
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// The setter copies every axis, bar and label setting from the ChartProp into the view
        /// model. It does nothing until _chartProp exists, which the constructor ensures, and it
        /// skips the copy while _viewModel is null.
        /// </summary>
        public ChartProp ChartProperties
        {
            get { return _chartProp; }
            set
            {
                if (_chartProp == null)
                    return;
                _chartProp = value;
                if (_viewModel == null)
                    return;
                _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                _viewModel.AxisStep = _chartProp.AxisStep;
                _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                _viewModel.ChartOrientation = _chartProp.ChartOrientation;

                _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                _viewModel.GapLength = _chartProp.GapLength;
                _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                _viewModel.ShowLabels = _chartProp.ShowLabels;
                _viewModel.LabelFitMode = _chartProp.LabelFitMode;
            }
        }

        private ChartProp _chartProp;

        /// <summary>
        /// Order matters here. InitializeComponent must run before ChartMain.Series[0] is read, and
        /// _chartProp and _dataCurrent must exist before any property setter uses them. The cast of
        /// DataContext throws if it holds another type.
        /// </summary>
        public MdRangeChartControl()
        {
            _showLabel = true;

            InitializeComponent();
            _palette = ChartPalettes.Material;
            _chartProp = new ChartProp();
            _barSeries = ChartMain.Series[0];
            _dataCurrent = new List<RangeData>();
            _barSeries.ShowLabels = true;
            _barSeries.DataContext = _dataCurrent;
            _viewModel = (MdSingleBarChartViewModel)DataContext;
        }

        /// <summary>
        /// Rebuilds the chart from new copies of _data, sorted with the range comparers, and leaves
        /// _data itself in caller order. Only true selects the descending comparer; false and null
        /// both sort ascending, so Sort(null) behaves like Sort(false).
        /// </summary>
        public void Sort(bool? descend = true)
        {
            // With no source list the method returns and the chart is left unchanged.
            if (_data == null) return;
            var data = new List<RangeData>(_data.Count);
            foreach (var rangeData in _data)
            {
                var r = new RangeData(rangeData.Id, rangeData.Name, rangeData.Minmum, rangeData.Maximum, rangeData.Color);
                data.Add(r);
            }
            IComparer<RangeData> comparer;
            if(descend== true)
            {
                comparer = new RangeDescentComparer();
            }
            else
            {
                comparer = new RangeAscentComparer();
            }
            
            data.Sort(comparer);
            _dataCurrent = data;
            _barSeries.DataContext = _dataCurrent;
            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);
            ChartSeriesLabelDefinition labelDefinition = new ChartSeriesLabelDefinition();
            Style style = new Style(typeof(TextBlock));
            style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            labelDefinition.DefaultVisualStyle = style;

            labelDefinition.Format = "{1}";
            if (_horizonalBar)
            {
                labelDefinition.VerticalAlignment = VerticalAlignment.Center;
                labelDefinition.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                labelDefinition.VerticalAlignment = VerticalAlignment.Top;
                labelDefinition.HorizontalAlignment = HorizontalAlignment.Center;
            }

            _barSeries.LabelDefinitions.Add(labelDefinition);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        /// <summary>
        /// Restores caller order by copying _data into a new list and rebuilding the series and its
        /// labels. The axis is left as it is.
        /// </summary>
        public void NoSort()
        {
            if (_data == null)
                return;

            var data = new List<RangeData>(_data.Count);
            foreach (var rangeData in _data)
            {
                var r = new RangeData(rangeData.Id, rangeData.Name, rangeData.Minmum, rangeData.Maximum, rangeData.Color);
                data.Add(r);
            }
            _dataCurrent = data;
          
            _barSeries.DataContext = _dataCurrent;
            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);
            
           var labelDefinition = new ChartSeriesLabelDefinition();
            var style = new Style(typeof(TextBlock));
            style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            labelDefinition.DefaultVisualStyle = style;

            labelDefinition.Format = "{1}";
            if (_horizonalBar)
            {
                labelDefinition.VerticalAlignment = VerticalAlignment.Center;
                labelDefinition.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                labelDefinition.VerticalAlignment = VerticalAlignment.Top;
                labelDefinition.HorizontalAlignment = HorizontalAlignment.Center;
            }

            _barSeries.LabelDefinitions.Add(labelDefinition);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. The using block closes the stream after the
        /// chart renders itself into it as PNG, even if the export throws.
        /// </summary>
        public void ExportToPng(string filename)
        {
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }
    }
}
