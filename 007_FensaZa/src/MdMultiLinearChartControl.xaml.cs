/*
 * Shows several data sets as line series in the Telerik chart ChartMain, one series per inner list
 * of BaseMultiData, and exposes its display settings as properties. The view model taken from
 * DataContext holds the chart-wide settings; the setters write each value both to _chartProp and
 * to that view model, so ChartProperties returns the current state. Setting Data copies the input
 * into _dataCurrent and rebuilds every series from it; setting LineCombineMode rebuilds them again
 * with label placement chosen by the combine mode and orientation. ChartProperties pushes a whole
 * ChartProp into the view model at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.IO;

using Telerik.Windows;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

// library (telerik)
using Telerik.Charting;

using FensaZa;

namespace FensaZa
{
    using LineSeries = Telerik.Windows.Controls.ChartView.LineSeries;

    /// <summary>
    /// Interaction logic for MdMultiLinearChartControl.xaml
    /// </summary>
    public partial class MdMultiLinearChartControl : UserControl
    {   
        List<ChartSeries> _barSeries;

        bool _showLabel;
        bool _horizonalBar;
        string _fontFamily;
        double _fontSize;
        ChartPalette _palette;

        readonly MdMultiLinearChartViewModel _viewModel;
        /// <summary>
        /// The list last given to Data, kept as the caller passed it; the getter returns this same
        /// reference.
        /// </summary>
        List<List<BaseMultiData>> _data;

        /// <summary>
        /// Per-series copies of the Data items; each inner list becomes the ItemsSource of one
        /// series, so the chart never binds to the caller's objects.
        /// </summary>
        List<List<BaseMultiData>> _dataCurrent;

        ChartProp _chartProp;

        public bool ShowLabel
        {
            get
            {
                // Returns the stored flag, which is not read back from the series.
                return this._showLabel;
            }

            set
            {
                this._showLabel = value;

                // Every series is cast to LineSeries here, which holds because both Data and
                // LineCombineMode add only LineSeries objects to ChartMain.Series.
                foreach (LineSeries barSeries in ChartMain.Series)
                {
                    barSeries.ShowLabels = this._showLabel;
                }
            }
        }

        public string AxisTitleVerical
        {
            get
            {
                return (string)_viewModel.AxisTitleVerical;
            }

            set
            {
                // Kept in _chartProp as well so that a later ChartProperties get or set carries
                // the same title.
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        public string AxisTitleHorizontal
        {
            get
            {
                // The title is read back from the view model, not from _chartProp.
                return (string)_viewModel.AxisTitleHorizontal;
            }

            set
            {
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        public AxisLabelFitMode LabelFitMode
        {
            get
            {
                return this._viewModel.LabelFitMode;
            }

            set
            {
                _chartProp.LabelFitMode = value;
                this._viewModel.LabelFitMode = value;
            }
        }

        public ChartSeriesCombineMode LineCombineMode
        {
            get
            {
                return this._viewModel.BarCombineMode;
            }

            set
            {
                _chartProp.BarCombineMode = value;
                this._viewModel.BarCombineMode = value;

                // Changing the combine mode throws away the existing series and builds new ones
                // from _dataCurrent, so any label settings made by ShowLabel since the last
                // rebuild are replaced by ShowLabels = true.
                ChartMain.Series.Clear();

                for (int i = 0; i < _dataCurrent.Count; i++)
                {
                    LineSeries barSeries = new LineSeries();

                    barSeries.CategoryBinding = new PropertyNameDataPointBinding("Criterion");
                    barSeries.ValueBinding = new PropertyNameDataPointBinding("Val");

                    
                    barSeries.ShowLabels = true;

                    ChartSeriesLabelDefinition labelDefin = new ChartSeriesLabelDefinition();

                    labelDefin.Format = "{0}";

                    // Stacked and Stack100 modes put labels at the center of the point; otherwise
                    // placement depends on orientation: vertical charts place labels top-center,
                    // horizontal charts center-right.
                    if (value == ChartSeriesCombineMode.Stack)
                    {
                        labelDefin.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        labelDefin.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    }
                    else if (value == ChartSeriesCombineMode.Stack100)
                    {
                        labelDefin.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        labelDefin.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    else
                    { 
                        if (!_horizonalBar)
                        {
                            labelDefin.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            
                            labelDefin.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                        else
                        {
                            labelDefin.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            labelDefin.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        }
                    }

                    barSeries.LabelDefinitions.Add(labelDefin);

                    
                    // The binding has no explicit source, so it resolves BarCombineMode against
                    // the inherited DataContext, that is the view model set just above.
                    Binding combineModeBinding = new Binding("BarCombineMode");
                    barSeries.SetBinding(Telerik.Windows.Controls.ChartView.CategoricalSeries.CombineModeProperty, combineModeBinding);

                    barSeries.LegendSettings = new SeriesLegendSettings();

                    // The legend title comes from the first item's Criterion, so every inner list
                    // must hold at least one item or this index fails.
                    barSeries.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);

                    barSeries.ItemsSource = _dataCurrent[i];

                    ChartMain.Series.Add(barSeries);
                }
            }
        }

        public bool HorizonalBar
        {
            get
            {
                return this._horizonalBar;
            }

            set
            {
                // Compared before the field is overwritten, so setting the same value twice does
                // not swap the axes back.
                bool changed = this._horizonalBar != value;
                this._horizonalBar = value;

                // The two axes are detached before being reassigned, so neither axis object is
                // attached to both slots at once. The axes are swapped only when the value changes.
                if (changed)
                {
                    CartesianAxis horizontalAxis = this.ChartMain.HorizontalAxis as CartesianAxis;

                    CartesianAxis verticalAxis = this.ChartMain.VerticalAxis as CartesianAxis;

                    ChartMain.HorizontalAxis = null;

                    ChartMain.VerticalAxis = null;

                    ChartMain.HorizontalAxis = verticalAxis;

                    ChartMain.VerticalAxis = horizontalAxis;
                }

                // The orientation is written to the view model on every set, even when the axes
                // were not swapped.
                if (_horizonalBar)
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
            get
            {
                return this._palette;
            }

            set
            {
                this._palette = value;

                // Stored both locally for the getter and in the view model, which the chart reads
                // the palette from.
                this._viewModel.Palette = this._palette;
            }
        }

        public ChartProp ChartProperties
        {
            get
            {
                return _chartProp;
            }

            set
            {
                // A null value is ignored, so _chartProp keeps its current settings.
                if (value == null)
                {
                    return;
                }

                _chartProp = value;

                // _viewModel is readonly and set only at the end of the constructor, so this check
                // matters only if the property is set before then.
                if (this._viewModel != null)
                {
                    _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                    _viewModel.AxisStep = _chartProp.AxisStep;
                    _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                    _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                    // This overwrites the combine mode in the view model directly; unlike the
                    // LineCombineMode setter it does not rebuild the series, so existing label
                    // alignments stay as they were.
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
            // Replacing the data clears ChartMain.Series and rebuilds every series from
            // _dataCurrent.
            get
            {
                return this._data;
            }

            set
            {
                // The caller's list is stored as is and must not be null, because it is enumerated
                // straight away.
                this._data = value;

                // _dataCurrent is cleared and refilled in place, so the list object itself stays
                // the same across data changes.
                _dataCurrent.Clear();
                foreach (List<BaseMultiData> aData in _data)
                {
                    List<BaseMultiData> newData = new List<BaseMultiData>();

                    foreach (BaseMultiData a in aData)
                    {
                        // Each item is rebuilt from its RepresentativeName, Criterion and Val, so
                        // later changes to the caller's objects do not reach the chart.
                        BaseMultiData  temp = new BaseMultiData(a.RepresentativeName, a.Criterion, a.Val);

                        newData.Add(temp);
                    }

                    _dataCurrent.Add(newData);
                }

                ChartMain.Series.Clear();

                // For example, Data holding three inner lists of five items yields three line
                // series of five points each, titled by each list's first Criterion.
                for (int i = 0; i < _dataCurrent.Count; i++)
                {
                    var barSeries = new LineSeries();

                    barSeries.CategoryBinding = new PropertyNameDataPointBinding("Criterion");
                    barSeries.ValueBinding = new PropertyNameDataPointBinding("Val");

                    barSeries.ShowLabels = true;

                    ChartSeriesLabelDefinition labelDefin = new ChartSeriesLabelDefinition();

                    labelDefin.Format = "{0}";
                    // Only vertical centering is set here; horizontal placement is left at the
                    // definition's default until LineCombineMode is set.
                    labelDefin.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    barSeries.LabelDefinitions.Add(labelDefin);

                    Binding combineModeBinding = new Binding("BarCombineMode");
                    barSeries.SetBinding(Telerik.Windows.Controls.ChartView.CategoricalSeries.CombineModeProperty, combineModeBinding);

                    barSeries.LegendSettings = new SeriesLegendSettings();

                    barSeries.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);
 
                    barSeries.ItemsSource = _dataCurrent[i];

                    ChartMain.Series.Add(barSeries);
                }

                // Asks WPF to re-render the chart after the series collection was replaced.
                ChartMain.InvalidateVisual();
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public MdMultiLinearChartControl()
        {
            // Set before InitializeComponent so the field has a defined value while the XAML is
            // being loaded.
            _horizonalBar = false;

            _barSeries = null;

            InitializeComponent();

            _showLabel = true;
            _fontFamily = "malgun gothic";
            _fontSize = 10;

            // Both lists start empty, so LineCombineMode can be set before Data and simply produce
            // no series.
            _data = new List<List<BaseMultiData>>();
            _dataCurrent = new List<List<BaseMultiData>>();

            _palette = ChartPalettes.Material;

            // Created before _viewModel is read, so every setter that writes to _chartProp has an
            // object to write to.
            _chartProp = new ChartProp();

            // Read after InitializeComponent so any DataContext assigned during component
            // initialization is in place; the cast throws if the DataContext is of another type.
            _viewModel = (MdMultiLinearChartViewModel)DataContext;
        }

        /// <summary>
        /// Redraw all series with colors from palette
        /// </summary>
        public void RedrawChart()
        {
            foreach (var series in ChartMain.Series)
            {
                // InvalidatePalette makes each series take its colors from the current palette
                // again, which matters after Palette has been changed.
                series.InvalidatePalette();
                series.InvalidateVisual();
            }

            return;
        }

        /// <summary>
        /// export chart to png file
        /// </summary>
        /// <param name="filename"></param>
        public void ExportToPng(string filename)
        {
            // FileMode.Create makes a new file or overwrites an existing one, and the using block
            // closes the stream once the image has been written.
            using (var stream = (System.IO.Stream)File.Open(filename, System.IO.FileMode.Create))
            {
                // The image is encoded as PNG from the chart's current rendering.
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }

        /// <summary>
        /// Handle resizing of control
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The legend scroller gets the grid's height less 29, never below zero: a 200 high
            // grid gives 171, and a 20 high grid gives 0 rather than a negative height.
            ScrollLegend.Height = Math.Max(0, GridMain.ActualHeight - 29);
        }
    }
}
