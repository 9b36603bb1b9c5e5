/*
 * Displays several bar series in one chart, one series for each inner list of data, with labels,
 * legend titles, orientation and combine mode. Settings go to a view model taken from the
 * DataContext and also to a ChartProp object, so callers can read the current settings back
 * through ChartProperties. Setting Data copies the input into _dataCurrent and rebuilds every
 * series from that copy. Setting BarCombineMode rebuilds the series again, with label placement
 * chosen by mode and orientation. HorizonalBar swaps the two axis objects when its value changes,
 * and the chart can be redrawn or saved as PNG.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa
{
    /// <summary>
    /// Interaction logic for MdMultiBarChartControl.xaml
    /// </summary>
    public partial class MdMultiBarChartControl : UserControl
    {
        private bool _showLabel;
        private bool _horizonalBar;
        private string _fontFamily;
        private double _fontSize;
        private List<ChartSeries> _barSeries;
        private ChartPalette _palette;
        private readonly MdMultiBarChartViewModel _viewModel;
        /// <summary>
        /// Holds the caller's list as given, while _dataCurrent holds the copied items that the
        /// series actually use as ItemsSource.
        /// </summary>
        private List<List<BaseMultiData>> _data;
        private List<List<BaseMultiData>> _dataCurrent;
        private ChartProp _chartProp;
        #region Properties
        
        /// <summary>
        /// Only changes the series already in the chart and leaves _chartProp and the view model
        /// untouched, so a later rebuild by Data or BarCombineMode turns labels back on.
        /// </summary>
        public bool ShowLabel
        {
            get => _showLabel;
            set
            {
                _showLabel = value;
                foreach (var chartSeries in ChartMain.Series)
                    ((BarSeries)chartSeries).ShowLabels = _showLabel;
            }
        }

        public string AxisTitleVerical
        {
            get => _viewModel.AxisTitleVerical;
            set
            {
                // Writing to _chartProp as well as the view model keeps the ChartProperties getter
                // in step with this setter; the same pattern is used by the horizontal title and
                // LabelFitMode.
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        public string AxisTitleHorizontal
        {
            get => _viewModel.AxisTitleHorizontal;
            set
            {
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        public AxisLabelFitMode LabelFitMode
        {
            get => _viewModel.LabelFitMode;
            set
            {
                _chartProp.LabelFitMode = value; 
                _viewModel.LabelFitMode = value;
            }
        }

        public ChartSeriesCombineMode BarCombineMode
        {
            get => _viewModel.BarCombineMode;
            set
            {
                _chartProp.BarCombineMode = value;
                _viewModel.BarCombineMode = value;
                // Rebuilds from _dataCurrent, so this setter only shows bars after Data has been
                // set.
                ChartMain.Series.Clear();

                for (var n = 0; n < _dataCurrent.Count; n++)
                {
                    var s = new BarSeries
                    {
                        CategoryBinding = new PropertyNameDataPointBinding(StringLocalizer.P3872512()),
                        ValueBinding = new PropertyNameDataPointBinding("Count3267592"),
                        ShowLabels = true
                    };
                    var labelDefinition = new ChartSeriesLabelDefinition
                    {
                        Format = "{0}.0%"
                    };
                    // Stacked bars get centred labels; plain vertical bars put the label at the
                    // top centre; plain horizontal bars put it centred on the right.
                    if (value == ChartSeriesCombineMode.Stack || value == ChartSeriesCombineMode.Stack100)
                    {
                        labelDefinition.HorizontalAlignment = HorizontalAlignment.Center;
                        labelDefinition.VerticalAlignment = VerticalAlignment.Center;
                    }
                    else if (!_horizonalBar)
                    {
                        labelDefinition.VerticalAlignment = VerticalAlignment.Top;
                        labelDefinition.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                    else
                    {
                        labelDefinition.VerticalAlignment = VerticalAlignment.Center;
                        labelDefinition.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                    s.LabelDefinitions.Add(labelDefinition);
                    Binding binding = new Binding(StringLocalizer.P3872023());
                    s.SetBinding(CategoricalSeries.CombineModeProperty, binding);
                    s.LegendSettings = new SeriesLegendSettings();
                    // Each inner list needs at least one item, because the first item's Criterion
                    // becomes the legend title of that series.
                    s.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[n][0].Criterion);
                    s.ItemsSource = _dataCurrent[n];
                    ChartMain.Series.Add(s);
                }
            }
        }

        public bool HorizonalBar
        {
            get => _horizonalBar;
            set
            {
                // Compares before storing, so assigning the current value again only refreshes the
                // view-model orientation and keeps the axes where they are.
                var swapAxes = _horizonalBar != value;
                _horizonalBar = value;
                // The axes are swapped only when the setting actually changes.
                if (!swapAxes)
                {
                    _viewModel.ChartOrientation = _horizonalBar ? Orientation.Horizontal : Orientation.Vertical;
                    return;
                }

                var horizontalAxis = ChartMain.HorizontalAxis;
                var verticalAxis = ChartMain.VerticalAxis;
                // Both slots are emptied first so each axis object is detached before being
                // assigned to the other slot.
                ChartMain.HorizontalAxis = null;
                ChartMain.VerticalAxis = null;
                ChartMain.HorizontalAxis = verticalAxis;
                ChartMain.VerticalAxis = horizontalAxis;
                _viewModel.ChartOrientation = _horizonalBar ? Orientation.Horizontal : Orientation.Vertical;
            }
        }
        #endregion

        public ChartPalette Palette
        {
            get => _palette; 
            set
            {
                _palette = value;
                _viewModel.Palette = _palette;
            }
        }

        public ChartProp ChartProperties
        {
            get => _chartProp;

            set
            {
                // A null value is ignored, so the previous settings stay in place.
                if (value == null)
                    return;
                _chartProp = value;
                // The copy into the view model is skipped when no view model was found in the
                // DataContext at construction.
                if (_viewModel != null)
                {
                    _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                    _viewModel.AxisStep = _chartProp.AxisStep;
                    _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                    _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                    _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                    _viewModel.ChartOrientation = _chartProp.ChartOrientation;
                    _viewModel.GapLength = _chartProp.GapLength;
                    _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                    _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                    _viewModel.ShowLabels = _chartProp.ShowLabels;
                    _viewModel.LabelFitMode = _chartProp.LabelFitMode;
                }
            }
        }

        public List<List<BaseMultiData>> Data
        {
            get => _data;
            set
            {
                _data = value;
                // Each item is rebuilt from its RepresentativeName, Criterion and Val, so later
                // changes to the caller's item objects do not reach the chart.
                _dataCurrent.Clear();
                foreach (var item in _data)
                {
                    var list = new List<BaseMultiData>();
                    foreach (var barData in item)
                    {
                        var mData = new BaseMultiData(barData.RepresentativeName, barData.Criterion, barData.Val);
                        list.Add(mData);
                    }
                    _dataCurrent.Add(list);
                }

                ChartMain.Series.Clear();
#pragma warning disable 0219
                BarSeries s;
                ChartSeriesLabelDefinition l;
#pragma warning restore 0219
                for (int i = 0; i < _dataCurrent.Count; i++)
                {
                    s = new BarSeries
                    {
                        CategoryBinding = new PropertyNameDataPointBinding(StringLocalizer.P3872512()),
                        ValueBinding = new PropertyNameDataPointBinding("Count3267592"),
                        ShowLabels = true
                    };
                    // Unlike BarCombineMode, labels here are only centred vertically; the
                    // mode-specific placement comes back once BarCombineMode is set again.
                    l = new ChartSeriesLabelDefinition
                    {
                        Format = "{0}.0%",
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    s.LabelDefinitions.Add(l);
                    Binding binding = new Binding(StringLocalizer.P3872023());
                    s.SetBinding(CategoricalSeries.CombineModeProperty, binding);
                    s.LegendSettings = new SeriesLegendSettings();
                    s.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);
                    s.ItemsSource = _dataCurrent[i];
                    ChartMain.Series.Add(s);
                }
                ChartMain.InvalidateVisual();
            }
        }

        public MdMultiBarChartControl()
        {
            InitializeComponent();
            _showLabel = true;
            _fontFamily = StringLocalizer.P3872033();
            _fontSize = 10;
            _barSeries = null;
            _palette = ChartPalettes.Material;
            _data = new List<List<BaseMultiData>>();
            _dataCurrent = new List<List<BaseMultiData>>();
            _chartProp = new ChartProp();
            // Read once, after InitializeComponent has set up the XAML; a DataContext replaced
            // later is not seen by this field.
            _viewModel = (MdMultiBarChartViewModel)DataContext;
        }

        /// <summary>
        /// Forces every series to reapply its palette and redraw, for example after Palette has
        /// been changed.
        /// </summary>
        public void RedrawChart()
        {
            foreach (var series in ChartMain.Series)
            {
                series.InvalidatePalette();
                series.InvalidateVisual();
            }
        }

        public void ExportToPng(string filename)
        {
            // FileMode.Create overwrites an existing file, and the using block closes the stream
            // once the chart image is encoded.
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Leaves 29 units of the grid for other content and clamps at zero, so a grid 300 high
            // gives the legend 271, and one 20 high gives 0.
            ScrollLegend.Height = System.Math.Max(0, GridMain.ActualHeight - 29);
        }
    }
}
