/*
 * Shows one list of values as a single Telerik bar chart, one bar per element, with value labels,
 * bound axis titles and PNG export. The Data setter keeps the caller's list in _data and shows
 * copies of its items in _dataCurrent, and Sort and NoSort rebuild those copies from _data. Each
 * of these three paths clears the chart, builds a new bar series, adds a label definition and
 * reapplies ShowLabel, so any setting made on the old series is lost. Axis titles and label fit
 * mode go to both the view model, which the axis binds to, and _chartProp.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa {
    /// <summary>
    /// Interaction logic for MdSingleBarChartControl.xaml
    /// </summary>
    public partial class MdSingleBarChartControl : UserControl {
        public bool _showLabel;
        bool _horizonalBar;
        string _fontFamily;
        double _fontSize;
        private CartesianSeries _barSeries;
        private ChartPalette _palette;
        /// <summary>
        /// Taken from the DataContext that the markup sets. It is the binding source for the axis
        /// title and label fit mode.
        /// </summary>
        readonly MdSingleBarChartViewModel _viewModel;
        /// <summary>
        /// The caller's items in their given order. Sort and NoSort always copy from this list, so
        /// sorting never reorders it.
        /// </summary>
        List<BaseData> _data;
        /// <summary>
        /// Copies of the _data items that the chart actually draws. This list is replaced by Sort
        /// and NoSort and cleared by the Data setter.
        /// </summary>
        List<BaseData> _dataCurrent;
        /// <summary>
        /// Mirrors the values set through the axis title and fit mode properties, so
        /// ChartProperties returns the current state.
        /// </summary>
        ChartProp _chartProp;


        /// <summary>
        /// The value must not be null, because the copy loop would throw on it. Setting it replaces
        /// the displayed series and the category axis.
        /// </summary>
        public List<BaseData> Data {
            get { return _data; }
            set {
                _data = value;
                // Each item is copied with its last two constructor arguments reset to 0 and 0.0.
                // The chart then draws copies and never the caller's objects.
                _dataCurrent.Clear();
                foreach (BaseData item in _data) {
                    BaseData fromit = new BaseData(item.ElementName, item.ClusterName, item.NetworkName,
                        item.Val, item.ValOfCluster, item.Color, 0, 0.0);
                    _dataCurrent.Add(fromit);
                }


                // The old series is removed rather than updated, so its label definitions and
                // ShowLabels value do not carry over.
                ChartMain.Series.Clear();
                _barSeries = ResetBarSeries(_dataCurrent);
                ChartMain.Series.Add(_barSeries);

                _barSeries.DataContext = _dataCurrent;

                // The category axis runs along the bars' base, which is the vertical axis for
                // horizontal bars and the horizontal axis otherwise.
                if (_horizonalBar)
                    ChartMain.VerticalAxis = ResetAxis();
                else
                    ChartMain.HorizontalAxis = ResetAxis();

                // This label setup is repeated in Sort and NoSort, so a change to the label look
                // must be made in all three places.
                var lableDefinintion = new ChartSeriesLabelDefinition();
                
                var style = new Style(typeof (TextBlock));
                style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));

                style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));

                lableDefinintion.DefaultVisualStyle = style;
                // Two decimals, so a value of 3.14159 is shown as 3.14.
                lableDefinintion.Format = "{0:f2}";
                // For horizontal bars the label sits at the right of the point and is centred
                // vertically. For vertical bars it sits at the top and is centred horizontally.
                if (_horizonalBar) {
                    lableDefinintion.VerticalAlignment = VerticalAlignment.Center;
                    lableDefinintion.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else {
                    lableDefinintion.VerticalAlignment = VerticalAlignment.Top;
                    lableDefinintion.HorizontalAlignment = HorizontalAlignment.Center;
                }

                _barSeries.LabelDefinitions.Add(lableDefinintion);
                // Copies the stored flag onto the new series, so a label toggle made earlier
                // survives the rebuild.
                _barSeries.ShowLabels = ShowLabel;
                _barSeries.InvalidateVisual();
            }
        }

        /// <summary>
        /// Binds each bar's category to ElementName and its height or length to Val. Each call
        /// parses the template XAML again, so every series gets its own DataTemplate object.
        /// </summary>
        private CartesianSeries ResetBarSeries(System.Collections.IEnumerable dataSource) {
            BarSeries barSeries = new BarSeries();
            barSeries.CategoryBinding = new PropertyNameDataPointBinding("ElementName");
            barSeries.ValueBinding = new PropertyNameDataPointBinding("Val");
            barSeries.ItemsSource = dataSource;
            DataTemplate templateClusterBar =
                (DataTemplate) XamlReader.Load(
                    new MemoryStream(System.Text.Encoding.UTF8.GetBytes(BarTemplate.GetBarTemplateXaml())));
            barSeries.PointTemplate = templateClusterBar;
            return barSeries;
        }

        /// <summary>
        /// Builds a new category axis each time, bound to the view model, so later changes to the
        /// view model's titles or fit mode show without a rebuild.
        /// </summary>
        private CategoricalAxis ResetAxis() {
            var catAxis = new CategoricalAxis();
            Binding blindingWidthLableFit = new Binding("LabelFitMode");
            blindingWidthLableFit.Source = _viewModel;
            BindingOperations.SetBinding(catAxis, Axis.LabelFitModeProperty, blindingWidthLableFit);

            // The horizontal-bar axis is the vertical one, so it takes the vertical title.
            Binding blindingTitle = new Binding(_horizonalBar ? "AxisTitleVerical" : "AxisTitleHorizontal");
            blindingTitle.Source = _viewModel;
            BindingOperations.SetBinding(catAxis, Axis.TitleProperty, blindingTitle);

            return catAxis;
        }

        /// <summary>
        /// The setter writes to the current series at once. The next rebuild copies the stored
        /// value onto the new series.
        /// </summary>
        public bool ShowLabel {
            get { return _showLabel; }
            set {
                _showLabel = value;
                _barSeries.ShowLabels = _showLabel;
            }
        }

        /// <summary>
        /// Writing to both the view model and _chartProp keeps the bound axis title and
        /// ChartProperties in step.
        /// </summary>
        public string AxisTitleVerical {
            get { return _viewModel.AxisTitleVerical; }
            set {
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        public string AxisTitleHorizontal {
            get { return _viewModel.AxisTitleHorizontal; }
            set {
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        public Telerik.Charting.AxisLabelFitMode LabelFitMode {
            get { return _viewModel.LabelFitMode; }
            set {
                _chartProp.LabelFitMode = value;
                _viewModel.LabelFitMode = value;
            }
        }

        public bool HorizonalBar {
            get { return _horizonalBar; }
        }


        /// <summary>
        /// Colours the _data items in turn from the palette's global entries, wrapping with the
        /// modulo. For example, with 3 entries and 5 items, the items get entries 0, 1, 2, 0 and 1.
        /// An empty entry list would make the modulo throw DivideByZeroException. The chart series
        /// is not rebuilt here.
        /// </summary>
        public ChartPalette Palette {
            get { return _palette; }
            set {
                _viewModel.Palette = value;
                _palette = value;
                if (_data != null && _dataCurrent != null) {
                    int i = 0;
                    foreach (BaseData data  in _data) {
                        PaletteEntry entry = _palette.GlobalEntries[i%_palette.GlobalEntries.Count];
                        Brush fill = entry.Fill;
                        data.Color = fill;
                        i++;
                    }
                    // Both lists are recoloured so that NoSort and Sort, which copy from _data,
                    // keep the new colours.
                    // Each shown copy takes the colour of its own item in _data, so a sort does not
                    // change which colour an element has.
                    var used = new bool[_data.Count];
                    foreach (BaseData data  in _dataCurrent) {
                        // Each copy is matched to the first unused original whose element,
                        // cluster, network, Val and ValOfCluster are all equal. The used flags
                        // make two identical copies take two different originals instead of both
                        // taking the first one.
                        for (var j = 0; j < _data.Count; j++) {
                            var o = _data[j];
                            if (!used[j] && o.ElementName == data.ElementName && o.ClusterName == data.ClusterName &&
                                o.NetworkName == data.NetworkName && o.Val.Equals(data.Val) && o.ValOfCluster.Equals(data.ValOfCluster)) {
                                used[j] = true;
                                data.Color = o.Color;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes every stored property into the view model, so bindings on the chart pick up the
        /// new values.
        /// </summary>
        public ChartProp ChartProperties {
            get { return _chartProp; }
            set {
                if (_chartProp == null) return;
                _chartProp = value;
                if (_viewModel != null) {
                    _viewModel.AxisStep = _chartProp.AxisStep;
                    _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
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

        /// <summary>
        /// InitializeComponent must run first, because the view model and ChartMain.Series[0] both
        /// come from the loaded markup.
        /// </summary>
        public MdSingleBarChartControl() {
            InitializeComponent();
            _viewModel = (MdSingleBarChartViewModel) DataContext;
            _showLabel = true;
            _dataCurrent = new List<BaseData>();
            _palette = Telerik.Windows.Controls.ChartView.ChartPalettes.Material;
            _data = new List<BaseData>();
            // The markup must declare at least one series. It is used only until the first Data,
            // Sort or NoSort call replaces it.
            _barSeries = ChartMain.Series[0];
            _barSeries.ShowLabels = true;
            _barSeries.DataContext = _dataCurrent;
            _fontFamily = "Corbel";
            _fontSize = 10.0;
            _chartProp = new ChartProp();
        }

        /// <summary>
        /// Only true selects descending order. False and null both sort ascending.
        /// </summary>
        public void Sort(bool? descend = true) {
            if (_data == null) return;
            // Sorting happens on fresh copies, so _data keeps its input order for NoSort and
            // Palette.
            List<BaseData> listAwaited = new List<BaseData>(_data.Count);
            foreach (BaseData item in _data) {
                BaseData fromit = new BaseData(item.ElementName, item.ClusterName, item.NetworkName,
                    item.Val, item.ValOfCluster, item.Color, 0, 0.0);
                listAwaited.Add(fromit);
            }
            IComparer<BaseData> comparer;
            if (descend == true)
                comparer = new BaseDescentComparer();
            else
                comparer = new BaseAscentComparer();
            listAwaited.Sort(comparer);

            // The sorted copies become the displayed list. Unlike the Data setter, Sort and NoSort
            // keep the existing axis.
            _dataCurrent = listAwaited;

            _barSeries.DataContext = _dataCurrent;


            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);

            var lableDefinintion = new ChartSeriesLabelDefinition();
            var style = new Style(typeof (TextBlock));
            style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));

            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));

            lableDefinintion.DefaultVisualStyle = style;
            lableDefinintion.Format = "{0:f2}";
            if (_horizonalBar) {
                lableDefinintion.VerticalAlignment = VerticalAlignment.Center;
                lableDefinintion.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else {
                lableDefinintion.VerticalAlignment = VerticalAlignment.Top;
                lableDefinintion.HorizontalAlignment = HorizontalAlignment.Center;
            }

            _barSeries.LabelDefinitions.Add(lableDefinintion);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        /// <summary>
        /// Restores the chart to the order of _data with fresh copies, carrying over each item's
        /// current colour.
        /// </summary>
        public void NoSort() {
            if (_data == null) return;
            List<BaseData> listAwaited = new List<BaseData>(_data.Count);
            foreach (BaseData item in _data) {
                BaseData fromit = new BaseData(item.ElementName, item.ClusterName, item.NetworkName,
                    item.Val, item.ValOfCluster, item.Color, 0, 0.0);
                listAwaited.Add(fromit);
            }

            _dataCurrent = listAwaited;

            _barSeries.DataContext = _dataCurrent;

            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);

            var lableDefinintion = new ChartSeriesLabelDefinition();
            var style = new Style(typeof (TextBlock));
            style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));

            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));

            lableDefinintion.DefaultVisualStyle = style;
            lableDefinintion.Format = "{0:f2}";
            if (_horizonalBar) {
                lableDefinintion.VerticalAlignment = VerticalAlignment.Center;
                lableDefinintion.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else {
                lableDefinintion.VerticalAlignment = VerticalAlignment.Top;
                lableDefinintion.HorizontalAlignment = HorizontalAlignment.Center;
            }

            _barSeries.LabelDefinitions.Add(lableDefinintion);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file or creates a new one. The using block closes
        /// the stream even when the export throws.
        /// </summary>
        public void ExportToPng(string filename) {
            using (Stream stream = System.IO.File.Open(filename, FileMode.Create)) {
                this.ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }
    }
}
