/*
 * Shows a list of BaseData items as one Telerik bar series, with one bar per item: the category
 * comes from ElementName, the height from Val and the fill from each item's Color. The caller's
 * list is kept in _data, while the chart draws _dataCurrent, a field-by-field copy. Data, Sort and
 * NoSort rebuild that copy, then recreate the series and its label definition. Axis title and
 * label-fit mode reach the chart through bindings to the view model taken from DataContext. The
 * property setters write into both that view model and _chartProp, and Palette recolours both
 * lists, matching each displayed copy back to its source item so that sorting keeps colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Markup;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;
using Color = System.Windows.Media.Color;

namespace FensaZa
{
    /// <summary>
    ///     Interaction logic for MdSingleBarChartWithLegendControl.xaml
    /// </summary>
    
    
    public partial class MdSingleBarChartWithLegendControl : UserControl
    {
        /// <summary>
        /// Backs ShowLabel; it starts true, so series built by Data, Sort and NoSort show labels
        /// until this is turned off.
        /// </summary>
        public bool _showLabel = true;

        /// <summary>
        /// Chooses the bar layout. When true, the category axis goes on the vertical side and
        /// labels sit centred at the right of each bar. When false, the axis is horizontal and
        /// labels sit at the top centre.
        /// </summary>
        private bool _horizonalBar;
        private string _fontFamily = "Calibri";
        private double _fontSize = 10;
        /// <summary>
        /// The series currently in ChartMain; each rebuild replaces it, so ShowLabel writes to the
        /// series on screen.
        /// </summary>
        private CartesianSeries _barSeries;
        private ChartPalette _palette;

        /// <summary>
        /// Taken from DataContext in the constructor; the axis bindings and the property setters
        /// share it as common state.
        /// </summary>
        private readonly MdSingleBarChartWithLegendViewModel _viewModel;

        /// <summary>
        /// The caller's list itself, not a copy; Palette writes colours into its items, and Sort
        /// and NoSort read it as the source order.
        /// </summary>
        private List<BaseData> _data = new List<BaseData>();

        /// <summary>
        /// Copies of the _data items in display order; the bar series binds to these, so sorting
        /// never reorders the caller's list.
        /// </summary>
        private List<BaseData> _dataCurrent = new List<BaseData>();

        /// <summary>
        /// Starts as a new ChartProp, and ChartProperties ignores null, so the title and fit-mode
        /// setters can write into it.
        /// </summary>
        private ChartProp _chartProp;

        /// <summary>
        ///     data
        /// </summary>
        public List<BaseData> Data
        {
            get => _data;
            set
            {
                // Only the reference is stored; a null value throws in the copy loop below.
                _data = value;
                // Each item is copied, so later order or colour changes on the displayed list
                // leave the caller's objects untouched; Color is carried over, so each bar starts
                // with the colour its item arrived with.
                _dataCurrent.Clear();
                foreach (var cm in _data)
                {
                    var data = new BaseData(cm.ElementName, cm.ClusterName, cm.NetworkName, cm.Val, cm.ValOfCluster,
                        cm.Color);
                    _dataCurrent.Add(data);
                }

                // The series is recreated rather than rebound, so the label definition below has
                // to be built again for the new series.
                ChartMain.Series.Clear();
                _barSeries = ResetBarSeries(_dataCurrent);

                ChartMain.Series.Add(_barSeries);
                _barSeries.DataContext = _dataCurrent;

                // Only the category axis is replaced, on the side that matches the bar
                // orientation; the other axis stays as it was.
                if (_horizonalBar)
                {
                    ChartMain.VerticalAxis = ResetAxis();
                }
                else
                {
                    ChartMain.HorizontalAxis = ResetAxis();
                }


                // Label text style is 11.5 units, light weight and centred, applied to every bar
                // label.
                var barStyle = new Style
                {
                    TargetType = typeof(TextBlock)
                };
                barStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
                barStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                barStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));


                var l1 = new ChartSeriesLabelDefinition
                {
                    DefaultVisualStyle = barStyle, Format = "{0}"
                };

                if (_horizonalBar)
                {
                    l1.VerticalAlignment = VerticalAlignment.Center;
                    l1.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    l1.VerticalAlignment = VerticalAlignment.Top;
                    l1.HorizontalAlignment = HorizontalAlignment.Center;
                }


                _barSeries.LabelDefinitions.Add(l1);

                // Reapplies the current ShowLabel because the new series starts with its own
                // default.
                _barSeries.ShowLabels = ShowLabel;
                _barSeries.InvalidateVisual();
            }
        }


        /// <summary>
        /// Builds a bar series over dataSource with ElementName as the category and Val as the
        /// value. Its point template is parsed from inline XAML on every call: a rectangle filled
        /// from the item's Color property, with a drop shadow.
        /// </summary>
        private CartesianSeries ResetBarSeries(IEnumerable dataSource)
        {
            var barSeries = new BarSeries
            {
                CategoryBinding = new PropertyNameDataPointBinding("ElementName"),
                ValueBinding = new PropertyNameDataPointBinding("Val")
                , ItemsSource = dataSource
            };

            // XamlReader.Load needs the WPF presentation namespace declared inside the string so
            // that Rectangle and the bitmap effect resolve.
            var peerPerfReportTemplate = (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(@"<DataTemplate 
                                                     xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                                                     xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""
                                                 >
            <Rectangle Fill=""{Binding Color}"">
            <Rectangle.BitmapEffect>
            <DropShadowBitmapEffect Color=""Black"" Direction=""320"" ShadowDepth="" 0""
                                        Softness=""0.1"" Opacity=""0.5""/>
            </Rectangle.BitmapEffect>
            </Rectangle>
    </DataTemplate>")));

            barSeries.PointTemplate = peerPerfReportTemplate;
            return barSeries;
        }


        /// <summary>
        /// Returns a new categorical axis whose label-fit mode and title are bound to the view
        /// model's LabelFitMode and AxisTitleHorizontal. Later changes to either update the axis
        /// without rebuilding it.
        /// </summary>
        private CategoricalAxis ResetAxis()
        {
            var binding = new Binding("LabelFitMode");
            binding.Source = _viewModel;
            var horizontalAxis = new CategoricalAxis();
            horizontalAxis.SetBinding(Axis.LabelFitModeProperty, binding);

            var binding2 = new Binding("AxisTitleHorizontal");
            binding2.Source = _viewModel;
            horizontalAxis.SetBinding(Axis.TitleProperty, binding2);

            return horizontalAxis;
        }

        /// <summary>
        ///     show the label
        /// </summary>
        public bool ShowLabel
        {
            get => _showLabel;
            set
            {
                // Writes straight to the live series; the next rebuild reads this value again.
                _showLabel = value;
                _barSeries.ShowLabels = _showLabel;
            }
        }

        /// <summary>
        /// Assign or Retrieve the title of the chsrt's axis in the vertical
        /// </summary>
        public string AxisTitleVerical
        {
            get => _viewModel.AxisTitleVerical;
            set
            {
                // Stored in both places, so that ChartProperties readers and the view model see
                // the same title.
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        /// <summary>
        /// Assign or Retrieve the title of the chsrt's axis in the riztonal
        /// </summary>
        public string AxisTitleHorizontal
        {
            get => _viewModel.AxisTitleHorizontal;
            set
            {
                // The axis built by ResetAxis binds its title to this view-model property, so
                // setting it retitles the category axis in place.
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        /// <summary>
        /// Assign or retrieve the mode of displying axis's labels when the lables are too long
        /// </summary>
        public AxisLabelFitMode LabelFitMode
        {
            get => _viewModel.LabelFitMode;
            set
            {
                // ResetAxis binds the axis's LabelFitMode to this view-model value, so the change
                // shows without a rebuild.
                _chartProp.LabelFitMode = value;
                _viewModel.LabelFitMode = value;
            }
        }

        /// <summary>
        /// Retrieve information  about that the chart rendered as horizontal modee
        /// </summary>
        public bool HorizonalBar => _horizonalBar;

        /// <summary>
        /// Define or retrieve the palette user by the chart
        /// </summary>
        public ChartPalette Palette
        {
            set
            {
                _palette = value;

                _viewModel.Palette = value;


                // Colours are only set on items already present. Data set later copies the Color
                // of each new item as supplied. Entries repeat by position in the original list:
                // with 3 palette entries and 5 items, the items get entries 0, 1, 2, 0, 1.
                if (_data != null && _dataCurrent != null)
                {
                    // For each displayed copy, this loop finds the first unclaimed source item
                    // whose fields other than Color are equal. The copy then gets the colour of
                    // that source position. For example, after a descending sort with a 3-entry
                    // palette, a copy at display index 0 that came from _data[4] gets entry 4 % 3
                    // = 1, matching its source. The used flags map duplicate items to distinct
                    // sources.
                    var index = 0;
                    var used = new bool[_data.Count];
                    foreach (var i in _dataCurrent)
                    {
                        for (var j = 0; j < _data.Count; j++)
                        {
                            var o = _data[j];
                            if (!used[j] && object.Equals(o.ElementName, i.ElementName) &&
                                object.Equals(o.ClusterName, i.ClusterName) &&
                                object.Equals(o.NetworkName, i.NetworkName) &&
                                object.Equals(o.Val, i.Val) && object.Equals(o.ValOfCluster, i.ValOfCluster))
                            {
                                used[j] = true;
                                i.Color = _palette.GlobalEntries[j % _palette.GlobalEntries.Count].Fill;
                                break;
                            }
                        }
                    }

                    index = 0;
                    foreach (var i in _data)
                    {
                        // Source items get the same position-based colour, so a later Sort or
                        // NoSort copies these colours. An empty GlobalEntries list makes the
                        // modulo throw DivideByZeroException as soon as any item exists.
                        var color = _palette.GlobalEntries[index % _palette.GlobalEntries.Count].Fill;
                        i.Color = color;

                        index++;
                    }
                }
            }
            get => _palette;
        }

        /// <summary>
        ///  Define or retrieve the chartProp 
        /// </summary>
        public ChartProp ChartProperties
        {
            set
            {
                // Null is ignored, and the previous settings are kept.
                if (value == null)
                {
                    return;
                }

                _chartProp = value;

                // Copies each setting into the view model. _chartProp itself is kept by reference,
                // so the title and fit-mode setters later write into the caller's object.
                if (_viewModel != null)
                {
                    _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                    _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                    _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                    _viewModel.AxisStep = _chartProp.AxisStep;
                    _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                    _viewModel.ChartOrientation = _chartProp.ChartOrientation;
                    _viewModel.GapLength = _chartProp.GapLength;
                    _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                    _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                    _viewModel.ShowLabels = _chartProp.ShowLabels;
                    _viewModel.LabelFitMode = _chartProp.LabelFitMode;
                }
            }
            get => _chartProp;
        }

        /// <summary>
        /// Constractor
        /// </summary>
        public MdSingleBarChartWithLegendControl()
        {
            
            // InitializeComponent must run first so that ChartMain exists. The DataContext cast
            // throws InvalidCastException if the DataContext holds some other type.
            InitializeComponent();
            _viewModel = (MdSingleBarChartWithLegendViewModel)DataContext;


            // Default palette; it is not passed to the view model or to item colours until Palette
            // is set.
            _palette = ChartPalettes.Material;

            // Uses the first series already in the chart until Data, Sort or NoSort replaces it;
            // this throws if the chart has none.
            _barSeries = ChartMain.Series[0];
            _dataCurrent = new List<BaseData>();
            _data = new List<BaseData>();
            _chartProp = new ChartProp();

            _barSeries.ShowLabels = true;
            _barSeries.DataContext = _dataCurrent;
        }

        /// <summary>
        /// Sort the chat byThe value size in desent order(ofr checked as true) or asent order (for checked as false)
        /// </summary>
        /// <param name="descend">'true' for desent order and 'false' for asent order</param>
        public void Sort(bool? descend = true)
        {
            // Only null returns early; an empty list still rebuilds an empty series.
            if (_data == null)
                return;

            var l2 = new List<BaseData>(_data.Count);
            foreach (var i in _data)
            {
                var i2 = new BaseData(i.ElementName, i.ClusterName, i.NetworkName, i.Val, i.ValOfCluster, i.Color);
                l2.Add(i2);
            }

            // Only true picks descending order; false and null both sort ascending.
            IComparer<BaseData> comparer;
            if (descend == true)
            {
                comparer = new BaseDescentComparer();
            }
            else
            {
                comparer = new BaseAscentComparer();
            }

            // List.Sort is unstable, so items that compare equal may not keep their source order.
            l2.Sort(comparer);

            // Replaces the display list with sorted copies instead of sorting in place, leaving
            // _data in the caller's order for NoSort.
            _dataCurrent = l2;

            _barSeries.DataContext = _dataCurrent;

            // Rebuilt the same way as in the Data setter, except that the category axis is left as
            // it is.
            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);

            ChartMain.Series.Add(_barSeries);

            var barStyle = new Style
            {
                TargetType = typeof(TextBlock)
            };
            barStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            barStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            barStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));


            var l1 = new ChartSeriesLabelDefinition {DefaultVisualStyle = barStyle, Format = "{0}"};

            if (_horizonalBar)
            {
                l1.VerticalAlignment = VerticalAlignment.Center;
                l1.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                l1.VerticalAlignment = VerticalAlignment.Top;
                l1.HorizontalAlignment = HorizontalAlignment.Center;
            }


            _barSeries.LabelDefinitions.Add(l1);

            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        /// <summary>
        /// Sort  the chart to its original form (as sub ittad to the DataSource bu the caller
        /// </summary>
        public void NoSort()
        {
            if (_data == null)
            {
                return;
            }

            var l2 = new List<BaseData>(_data.Count);
            foreach (var i in _data)
            {
                var i2 = new BaseData(i.ElementName, i.ClusterName, i.NetworkName, i.Val, i.ValOfCluster, i.Color);
                l2.Add(i2);
            }

            // Fresh copies in source order; their colours come from _data, so any Palette set
            // since the last Data assignment carries over.
            _dataCurrent = l2;

            _barSeries.DataContext = _dataCurrent;

            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);

            ChartMain.Series.Add(_barSeries);

            var barStyle = new Style
            {
                TargetType = typeof(TextBlock)
            };
            barStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            barStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            barStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));


            var l1 = new ChartSeriesLabelDefinition {DefaultVisualStyle = barStyle, Format = "{0}"};

            if (_horizonalBar)
            {
                l1.VerticalAlignment = VerticalAlignment.Center;
                l1.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                l1.VerticalAlignment = VerticalAlignment.Top;
                l1.HorizontalAlignment = HorizontalAlignment.Center;
            }

            _barSeries.LabelDefinitions.Add(l1);


            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        public void ExportToPng(string filename)
        {
            // FileMode.Create overwrites an existing file, and the using block closes the stream
            // even if the export throws.
            using (var stream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }
       
    }
}
