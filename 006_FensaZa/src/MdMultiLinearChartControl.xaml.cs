/*
 * A control that draws several line series on the chart named ChartMain, one series per inner list
 * of the nested data. Setting Data copies every row into _dataCurrent, and the series bind to
 * those copies. Setting LineCombineMode rebuilds the series from those copies, so Data has to be
 * set before it. Most setters write each value both to the ChartProp bag and to the view model
 * taken from DataContext, and ChartProperties pushes a whole bag into that view model at once. The
 * control can also export the chart as a PNG file and resizes its legend scroller when its size
 * changes.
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
    /// Interaction logic for MdMultiLinearChartControl.xaml
    /// </summary>
    public partial class MdMultiLinearChartControl
    {
        // Private properties
        private bool _showLabel;
        private bool _horizonalBar;
        private string _fontFamily;
        private double _fontSize;
        private List<ChartSeries> _barSeries;

        private ChartPalette _palette;

        /// <summary>
        /// Cast from DataContext in the constructor and never replaced afterwards; every setter
        /// below that touches it needs it to be non-null.
        /// </summary>
        private readonly MdMultiLinearChartViewModel _viewModel;
        private List<List<BaseMultiData>> _data;
        /// <summary>
        /// Holds row-by-row copies of _data, and these copies are what the series bind to, so the
        /// lists the caller passes in are never bound directly.
        /// </summary>
        private List<List<BaseMultiData>> _dataCurrent;

        /// <summary>
        /// Settings bag that mirrors what the setters push to the view model; ChartProperties can
        /// replace it wholesale.
        /// </summary>
        private ChartProp _chartProp;

        public bool ShowLabel
        {
            get { return _showLabel; }
            set
            {
                // Only the series currently in ChartMain are updated; series built later by Data
                // or LineCombineMode start with labels on whatever this flag says. The cast
                // assumes each series is a LineSeries, which holds for every series this class
                // creates.
                _showLabel = value;
                foreach (var chartSeries in ChartMain.Series)
                {
                    ((LineSeries)chartSeries).ShowLabels = _showLabel;
                }
            }
        }


        public string AxisTitleVerical
        {
            get { return _viewModel.AxisTitleVerical; }
            set
            {
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        public string AxisTitleHorizontal
        {
            get { return _viewModel.AxisTitleHorizontal; }
            set
            {
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        public AxisLabelFitMode LabelFitMode
        {
            get { return _viewModel.LabelFitMode; }
            set
            {
                _chartProp.LabelFitMode = value;
                _viewModel.LabelFitMode = value;
            }
        }

        public ChartSeriesCombineMode LineCombineMode
        {
            // The getter reads the view model, so it reports the combine mode from the last
            // ChartProperties bag even if this setter was never called.
            get { return _viewModel.BarCombineMode; }
            set
            {
                _chartProp.BarCombineMode = value;
                _viewModel.BarCombineMode = value;

                // All series are thrown away and rebuilt from _dataCurrent, so any per-series
                // changes made earlier, such as ShowLabel, are lost.
                ChartMain.Series.Clear();
                for (var i = 0; i < _dataCurrent.Count; i++)
                {
                    var barSeries = new LineSeries();


                    barSeries.CategoryBinding = new PropertyNameDataPointBinding("RepresentativeName");
                    barSeries.ValueBinding = new PropertyNameDataPointBinding("Val");

                    barSeries.ShowLabels = true;
                    var definition = new ChartSeriesLabelDefinition();
                    definition.Format = "{0:n2}";

                    // Stacked lines get centred labels. Otherwise a horizontal chart puts labels
                    // to the right of the point, and a vertical chart puts them above it.
                    if (value == ChartSeriesCombineMode.Stack || value == ChartSeriesCombineMode.Stack100)
                    {
                        definition.HorizontalAlignment = HorizontalAlignment.Center;
                        definition.VerticalAlignment = VerticalAlignment.Center;
                    }
                    else
                        if (_horizonalBar)
                        {
                            definition.VerticalAlignment = VerticalAlignment.Center;
                            definition.HorizontalAlignment = HorizontalAlignment.Right;
                        }
                        else
                        {
                            definition.VerticalAlignment = VerticalAlignment.Top;
                            definition.HorizontalAlignment = HorizontalAlignment.Center;
                        }


                    barSeries.LabelDefinitions.Add(definition);

                    // The binding has no source, so it resolves against the series' DataContext,
                    // which ties each series' combine mode to the BarCombineMode property found
                    // there.
                    var bindingCombineMode = new Binding("BarCombineMode");

                    barSeries.SetBinding(CategoricalSeries.CombineModeProperty, bindingCombineMode);


                    barSeries.LegendSettings = new SeriesLegendSettings();

                    // The legend title comes from the first row's Criterion, so an empty inner
                    // list throws here.
                    barSeries.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);
                    barSeries.ItemsSource = _dataCurrent[i];
                    ChartMain.Series.Add(barSeries);
                }
            }
        }


        public bool HorizonalBar
        {
            get { return _horizonalBar; }
            set
            {
                // The change is computed before the field is overwritten, so setting the same
                // value twice does not swap the axes back.
                var changed = _horizonalBar != value;
                _horizonalBar = value;

                // The axes are swapped whenever the value changes, so they always match the
                // orientation flag.
                if (changed)
                {
                    var horizontalAxis = (CartesianAxis)ChartMain.HorizontalAxis;
                    var verticalAxis = (CartesianAxis)ChartMain.VerticalAxis;
                    // Both axis slots are cleared before reassigning, so neither axis is set into
                    // a slot while the other slot still holds it.
                    ChartMain.HorizontalAxis = null;
                    ChartMain.VerticalAxis = null;
                    ChartMain.HorizontalAxis = verticalAxis;
                    ChartMain.VerticalAxis = horizontalAxis;
                }

                // True maps to Horizontal orientation and false to Vertical; this runs even when
                // the value has not changed.
                if (value)
                {
                    _viewModel.ChartOrientation = System.Windows.Controls.Orientation.Horizontal;
                }
                else
                {
                    _viewModel.ChartOrientation = System.Windows.Controls.Orientation.Vertical;
                }
            }
        }


        public ChartPalette Palette
        {
            get { return _palette; }
            set { _palette = value;
                _viewModel.Palette = _palette;
            }
            
        }

        
        public ChartProp ChartProperties
        {
            get { return _chartProp; }
            set
            {
                // A null bag is ignored, so _chartProp and the view model keep their settings.
                if (value == null)
                    return;
                _chartProp = value;
                // The _viewModel check keeps the copy from throwing if DataContext was not a view
                // model; the bag itself is still stored either way.
                if (_chartProp != null && _viewModel != null)
                {
                    _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                    _viewModel.ChartOrientation = _chartProp.ChartOrientation;
                    _viewModel.GapLength = _chartProp.GapLength;
                    _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                    _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                    _viewModel.ShowLabels = _chartProp.ShowLabels;
                    _viewModel.LabelFitMode = _chartProp.LabelFitMode;
                    _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                    _viewModel.AxisStep = _chartProp.AxisStep;
                    _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                    _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                }
            }
        }


        public List<List<BaseMultiData>> Data
        {
            get { return _data; }
            set
            {
                // Only the reference is kept here; the rows are copied below into _dataCurrent, so
                // later edits to the caller's lists do not reach the chart. A null value throws at
                // the foreach, after the old series have already been cleared.
                _data = value;
                // Zkop√≠rovat

                _dataCurrent.Clear();
                ChartMain.Series.Clear();
                foreach (var criterion in _data)
                {
                    var newList = new List<BaseMultiData>();
                    foreach (var row in criterion)
                    {
                        var newRow = new BaseMultiData(row.RepresentativeName, row.Criterion, row.Val);
                        newList.Add(newRow);
                    }
                    _dataCurrent.Add(newList);
                }
                for (var i = 0; i < _dataCurrent.Count; i++)
                {
                    var barSeries = new LineSeries();


                    barSeries.CategoryBinding = new PropertyNameDataPointBinding("RepresentativeName");
                    barSeries.ValueBinding = new PropertyNameDataPointBinding("Val");

                    barSeries.ShowLabels = true;
                    var definition = new ChartSeriesLabelDefinition();
                    definition.Format = "{0:n2}";

                    // Unlike LineCombineMode, only the vertical alignment is set here, so the
                    // horizontal placement is left at its default until LineCombineMode is set.
                    definition.VerticalAlignment = VerticalAlignment.Center;


                    barSeries.LabelDefinitions.Add(definition);

                    var bindingCombineMode = new Binding("BarCombineMode");

                    barSeries.SetBinding(CategoricalSeries.CombineModeProperty, bindingCombineMode);


                    barSeries.LegendSettings = new SeriesLegendSettings();
                    barSeries.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);
                    barSeries.ItemsSource = _dataCurrent[i];
                    ChartMain.Series.Add(barSeries);
                }
                // Example: two inner lists of three rows each give two series of three points,
                // titled by each list's first Criterion.
                ChartMain.InvalidateVisual();
            }
        }

        
        public MdMultiLinearChartControl()
        {
            _showLabel = true;
            _fontFamily = "Arial";
            _fontSize = 10;

            // The fields above are set before InitializeComponent, and DataContext is read only
            // after it, so values assigned in markup are in place by then.
            InitializeComponent();

            _palette = ChartPalettes.Material;
            _chartProp = new ChartProp();
            _barSeries = null;
            _data = new List<List<BaseMultiData>>();
            _dataCurrent = new List<List<BaseMultiData>>();

            // If DataContext is some other type, this cast throws; if it is null, _viewModel stays
            // null.
            _viewModel = (MdMultiLinearChartViewModel)DataContext;
        }

        public void RedrawChart()
        {
            // Invalidating the palette makes each series pick up palette changes, such as a new
            // Palette pushed through the view model, without rebuilding the series.
            foreach(var chart in ChartMain.Series)
            {
                chart.InvalidatePalette();
                chart.InvalidateVisual();
            }
        }

        public void ExportToPng(string filename)
        {
            // FileMode.Create overwrites any existing file at that path, and the using block
            // closes the stream even when the export throws.
            using (var filestream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(filestream, new PngBitmapEncoder());
            }
        }


        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Adjust to the height
            ScrollLegend.Height = System.Math.Max(0, GridMain.ActualHeight - 29);
        }
    }
}
