using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa {
    /// <summary>
    /// Logic of the Multi Bar chart.
    /// </summary>
    public partial class MdMultiBarChartControl {
        private bool _showLabel;
        private bool _horizonalBar;
        private string _fontFamily;
        private double _fontSize;
        private List<ChartSeries> _barSeries;
        private ChartPalette _palette;
        private readonly MdMultiBarChartViewModel _viewModel;
        private List<List<BaseMultiData>> _data;
        private List<List<BaseMultiData>> _dataCurrent;
        private ChartProp _chartProp;

        /// <summary>
        /// Indicates display of labels.
        /// </summary>
        public bool ShowLabel {
            get { return _showLabel; }
            set {
                _showLabel = value;
#pragma warning disable CA1062
                // Every series in ChartMain is created as a BarSeries by Data or BarCombineMode,
                // which makes this cast hold.
                foreach (var series in ChartMain.Series) {
                    ((BarSeries) series).ShowLabels = _showLabel;
                }
#pragma warning restore CA1062
            }
        }

        /// <summary>
        /// A title for the vertical axis.
        /// </summary>
        public string AxisTitleVerical {
            get { return _viewModel.AxisTitleVerical; }
            set {
                // Writing to both _chartProp and the view model keeps ChartProperties in step with
                // the individual setters.
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        /// <summary>
        /// A title for the horizontal axis.
        /// </summary>
        public string AxisTitleHorizontal {
            get { return _viewModel.AxisTitleHorizontal; }
            set {
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        /// <summary>
        /// Sets how the axis labels will be fitted.
        /// </summary>
        public AxisLabelFitMode LabelFitMode {
            get { return _viewModel.LabelFitMode; }
            set {
                _chartProp.LabelFitMode = value;
                _viewModel.LabelFitMode = value;
            }
        }

        /// <summary>
        /// Combine two charts into one (type of settings chart).
        /// </summary>
        public ChartSeriesCombineMode BarCombineMode {
            get { return _viewModel.BarCombineMode; }
            set {
                _chartProp.BarCombineMode = value;
                _viewModel.BarCombineMode = value;
#pragma warning disable CA1062
                ChartMain.Series.Clear();
                // Each series binds its label position and combine mode to the current mode, so
                // every mode change discards and rebuilds all series from _dataCurrent instead of
                // updating them in place.
                for (var i = 0; i < _dataCurrent.Count; i++) {
                    var barSeries = new BarSeries {
                        CategoryBinding = new PropertyNameDataPointBinding("RepresentativeName"),
                        ValueBinding = new PropertyNameDataPointBinding("Val"),
                        ShowLabels = true
                    };
                    var labelDefinitions = new ChartSeriesLabelDefinition {
                        Format = "{0}"
                    };
                    // Stacked segments share one column, so labels are centred inside each
                    // segment; side-by-side bars put the label at the outer end: right for
                    // horizontal bars, top for vertical ones.
                    switch (value) {
                        case ChartSeriesCombineMode.Stack:
                            labelDefinitions.HorizontalAlignment = HorizontalAlignment.Center;
                            labelDefinitions.VerticalAlignment = VerticalAlignment.Center;
                            break;
                        case ChartSeriesCombineMode.Stack100:
                            labelDefinitions.HorizontalAlignment = HorizontalAlignment.Center;
                            labelDefinitions.VerticalAlignment = VerticalAlignment.Center;
                            break;
                        default:
                            // This reads _horizonalBar at rebuild time, so setting HorizonalBar
                            // after BarCombineMode leaves the label positions as they were.
                            labelDefinitions.HorizontalAlignment = _horizonalBar
                                ? HorizontalAlignment.Right
                                : HorizontalAlignment.Center;
                            labelDefinitions.VerticalAlignment = _horizonalBar
                                ? VerticalAlignment.Center
                                : VerticalAlignment.Top;
                            break;
                    }

                    barSeries.LabelDefinitions.Add(labelDefinitions);
                    var binding = new Binding("BarCombineMode");
                    // The path is resolved against the control's DataContext, so the series
                    // follows the view model's BarCombineMode rather than holding a fixed value.
                    barSeries.SetBinding(CategoricalSeries.CombineModeProperty, binding);
                    barSeries.LegendSettings = new SeriesLegendSettings();
                    // The legend title comes from the first item of each inner list, so every
                    // inner list must hold at least one item or this indexing throws.
                    barSeries.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);
                    barSeries.ItemsSource = _dataCurrent[i];
                    ChartMain.Series.Add(barSeries);
                }
#pragma warning restore CA1062
            }
        }

        /// <summary>
        /// Reverses the direction of the bars - we get the bars horizontally (Default: vertically).
        /// </summary>
        public bool HorizonalBar {
            get { return _horizonalBar; }
            set {
                var changed = _horizonalBar != value;
                _horizonalBar = value;
                // The axes are swapped whenever the orientation changes.
                if (changed) {
                    var a = (CartesianAxis) ChartMain.HorizontalAxis;
                    var t = (CartesianAxis) ChartMain.VerticalAxis;
                    // Both axes are detached before being reassigned, so neither axis instance is
                    // attached to two slots at once during the swap.
                    ChartMain.HorizontalAxis = null;
                    ChartMain.VerticalAxis = null;
                    ChartMain.HorizontalAxis = t;
                    ChartMain.VerticalAxis = a;
                }

                // The view model carries the orientation the series are drawn with; the axis swap
                // above only moves the categorical and linear axes to match.
                _viewModel.ChartOrientation = value ? Orientation.Horizontal : Orientation.Vertical;
            }
        }

        /// <summary>
        /// Defines which colors should be applied to the elements of the chart.
        /// The available options are:
        /// <list type="alist">
        /// <item>
        /// <description>Light</description>
        /// </item>
        /// <item>
        /// <description>Windows8</description>
        /// </item>
        /// <item>
        /// <description>Office_2013</description>
        /// </item>
        /// <item>
        /// <description>Metro</description>
        /// </item>
        /// <item>
        /// <description>Forest</description>
        /// </item>
        /// <item>
        /// <description>Dark</description>
        /// </item>
        /// <item>
        /// <description>Midsummer</description>
        /// </item>
        /// <item>
        /// <description>Grayscale</description>
        /// </item>
        /// </list>
        /// </summary>
        public ChartPalette Palette {
            get { return _palette; }
            set {
                _palette = value;
                _viewModel.Palette = _palette;
            }
        }

        /// <summary>
        /// Object with a list of chart properties.
        /// </summary>
        public ChartProp ChartProperties {
            get { return _chartProp; }
            set {
                // A null value is ignored, so _chartProp is never null after construction.
                if (value == null) {
                    return;
                }

                _chartProp = value;
                // _viewModel is assigned in the constructor, so this guard matters only if the
                // setter runs before that point.
                if (_viewModel == null) {
                    return;
                }

#pragma warning disable CA1062
                _viewModel.ChartOrientation = _chartProp.ChartOrientation;
#pragma warning restore CA1062
                _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                _viewModel.LabelFitMode = _chartProp.LabelFitMode;
                _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                _viewModel.ShowLabels = _chartProp.ShowLabels;
                _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                _viewModel.AxisStep = _chartProp.AxisStep;
                _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                // This changes the combine mode through the view model only; unlike the
                // BarCombineMode setter, it does not rebuild the series or their label positions.
                _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                _viewModel.GapLength = _chartProp.GapLength;
                _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
            }
        }

        /// <summary>
        /// Bar chart data.
        /// </summary>
        public List<List<BaseMultiData>> Data {
            get { return _data; }
            set {
                _data = value;
                // The caller's items are copied into _dataCurrent, so later edits to the caller's
                // objects do not reach the chart until Data is set again. A null value throws at
                // the loop below, after _data has already been replaced.
                _dataCurrent.Clear();
                foreach (var list in _data) {
                    var temp = new List<BaseMultiData>();
                    foreach (var multiData in list) {
                        var n = new BaseMultiData(multiData.RepresentativeName, multiData.Criterion, multiData.Val);
                        temp.Add(n);
                    }

                    _dataCurrent.Add(temp);
                }

                // These series get centred labels regardless of the current combine mode; the
                // mode-specific alignment is applied only when BarCombineMode is set.
                ChartMain.Series.Clear();
                for (var i = 0; i < _dataCurrent.Count; i++) {
                    var barSeries = new BarSeries {
                        CategoryBinding = new PropertyNameDataPointBinding("RepresentativeName"),
                        ValueBinding = new PropertyNameDataPointBinding("Val"),
                        ShowLabels = true
                    };
                    var labelDefinitions = new ChartSeriesLabelDefinition {
                        Format = "{0}",
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    barSeries.LabelDefinitions.Add(labelDefinitions);
                    var binding = new Binding("BarCombineMode");
                    barSeries.SetBinding(CategoricalSeries.CombineModeProperty, binding);
                    barSeries.LegendSettings = new SeriesLegendSettings();
                    // As in BarCombineMode, an empty inner list throws here.
                    barSeries.LegendSettings.SetValue(SeriesLegendSettings.TitleProperty, _dataCurrent[i][0].Criterion);
                    barSeries.ItemsSource = _dataCurrent[i];
                    ChartMain.Series.Add(barSeries);
                }

#pragma warning disable CA1062
                ChartMain.InvalidateVisual();
#pragma warning restore CA1062
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        #pragma warning disable CA1062
        public MdMultiBarChartControl() {
            // _chartProp is created first so that property setters reached during initialization
            // can write to it.
            _chartProp = new ChartProp();
            InitializeComponent();
            // The view model is created by the XAML DataContext, so it can only be read after
            // InitializeComponent.
            _viewModel = (MdMultiBarChartViewModel) DataContext;
            _showLabel = true; // Indicates display of labels.
            _fontFamily = "Microsoft Sans Serif"; // Font.
            _fontSize = 10; // Font factor.
            _palette =
                    ChartPalettes.Material; //Sets colors to be applied to the elements of the chart (Default: ChartPalettes.Material).
            _barSeries = null; // The bar that will be displayed on the chart.
            _data = new List<List<BaseMultiData>>(); // Bar chart data.
            // This must exist before Data or BarCombineMode is set, because both read it without a
            // null check.
            _dataCurrent = new List<List<BaseMultiData>>(); // Original bar chart data.
        }

        /// <summary>
        /// Redraws chart.
        /// </summary>
        public void RedrawChart() {
            foreach (var series in ChartMain.Series) {
                // Invalidating the palette makes each series pick up a changed Palette, which the
                // series do not do on their own.
                series.InvalidatePalette();
                series.InvalidateVisual();
            }
        }

        /// <summary>
        /// Saves chart as a picture.
        /// </summary>
        /// <param name="filename">Name of file.</param>
        public void ExportToPng(string filename) {
            // The file is created or overwritten at the given path, and the stream is disposed once the
            // image has been written.
            using (var stream = File.Open(filename, FileMode.Create)) {
#pragma warning disable CA1062
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
#pragma warning restore CA1062
            }
        }
#pragma warning restore CA1062

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
#pragma warning disable CA1062
            // The legend takes the grid height minus 29. For example, a grid of 400 gives a legend
            // of 371; a grid shorter than 29 gives a height of zero.
            ScrollLegend.Height = Math.Max(0, GridMain.ActualHeight - 29);
#pragma warning restore CA1062
        }
    }
}
