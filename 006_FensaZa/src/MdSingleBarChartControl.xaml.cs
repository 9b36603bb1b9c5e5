/*
 * Fills a bar chart from a list of BaseData. The Data setter keeps the caller's list and binds the
 * chart to copies of its items, replacing the bar series, the category axis and the value labels.
 * Sort and NoSort rebuild the series the same way from fresh copies, ordered by Val or left in the
 * caller's order, and keep the current axis. Palette recolours the caller's items by position and
 * then the shown copies by field match. The constructor needs InitializeComponent first, because
 * it takes the first series and the view model from the loaded XAML.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;
using TextAlignment = System.Windows.TextAlignment;

namespace FensaZa
{
    /// <summary>
    /// MdSingleBarChartControl.xaml 的交互逻辑
    /// </summary>
    public partial class MdSingleBarChartControl
    {
        #region Member Data

        /// <summary>
        /// Read and written through ShowLabel; every series rebuild copies it onto the new series,
        /// so the choice survives Data, Sort and NoSort.
        /// </summary>
        public  bool         _showLabel = true;
        /// <summary>
        /// When true, ResetAxis puts the category axis on the vertical side with the
        /// AxisTitleVerical title, and labels sit centred right of each bar; otherwise labels sit
        /// top-centred.
        /// </summary>
        private bool         _horizonalBar;
        private string       _fontFamily = "Segoe UI";
        private double       _fontSize = 10;
        /// <summary>
        /// The series currently in ChartMain; Data, Sort and NoSort each replace it, so ShowLabel
        /// only reaches the latest one.
        /// </summary>
        private CartesianSeries _barSeries;
        private ChartPalette _palette;
        private readonly MdSingleBarChartViewModel _viewModel;
        /// <summary>
        /// The caller's list itself, not a copy; Palette writes new colours into its items.
        /// </summary>
        private List<BaseData> _data;
        /// <summary>
        /// Copies of the caller's items that the chart binds to, so reordering them leaves the
        /// caller's list untouched.
        /// </summary>
        private List<BaseData> _dataCurrent;
        private ChartProp _chartProp;

        #endregion
        #region Properties 

        public List<BaseData> Data
        {
            get => _data;
            set
            {
                _data = value;
                _dataCurrent.Clear();
                foreach (var baseData in _data)
                {
                    // Each copy carries the item's current Color, so colours set earlier by
                    // Palette appear on the new bars.
                    var bdcurrent = new BaseData(baseData.ElementName,baseData.ClusterName,baseData.NetworkName,baseData.Val,baseData.ValOfCluster,baseData.Color,0,0);
                    _dataCurrent.Add(bdcurrent);
                }
                // Removing every series first leaves exactly one bar series, replacing the one
                // from the XAML or from an earlier call.
                ChartMain.Series.Clear();
                _barSeries = ResetBarSeries(_dataCurrent);
                ChartMain.Series.Add(_barSeries);
                _barSeries.DataContext = _dataCurrent;


                // The category axis goes where the element names are: the vertical side for
                // horizontal bars, the horizontal side otherwise.
                if (_horizonalBar)
                {
                    ChartMain.VerticalAxis = ResetAxis();

                }
                else
                {
                    ChartMain.HorizontalAxis = ResetAxis();

                }

                // Labels are rebuilt because the new series starts with no label definitions; the
                // {0} format prints the value as is.
                var defintion = new ChartSeriesLabelDefinition();

                var labelStyel = new Style(typeof (TextBlock));
                labelStyel.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
                labelStyel.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                labelStyel.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));

                defintion.DefaultVisualStyle =labelStyel;
                defintion.Format = "{0}";
                if (_horizonalBar)
                {
                    defintion.VerticalAlignment   = VerticalAlignment.Center;
                    defintion.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    defintion.VerticalAlignment   = VerticalAlignment.Top;
                    defintion.HorizontalAlignment = HorizontalAlignment.Center;

                }
                _barSeries.LabelDefinitions.Add(defintion);
                // The new series does not inherit the previous one's label setting, so it is read
                // again from ShowLabel.
                _barSeries.ShowLabels = ShowLabel;
                _barSeries.InvalidateVisual();
            }
        }

        /// <summary>
        /// Builds a fresh bar series that takes each bar's category from ElementName and its length
        /// from Val, bound by property name.
        /// </summary>
        private CartesianSeries ResetBarSeries(System.Collections.IEnumerable dataSource)
        {
             var barSeries = new BarSeries
                                  {
                                      CategoryBinding = new PropertyNameDataPointBinding("ElementName"),
                                      ValueBinding = new PropertyNameDataPointBinding("Val"),
                                      ItemsSource = dataSource
                                  };
        
            // The point template is parsed from text on each call, so every rebuilt series gets
            // its own instance. It binds the fill to Color and uses a VisibilityConverter resource
            // that it does not define itself.
            var xmlString =
@"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>
                      <Canvas>
                      <Path Data='M0.5,0.5 L0.5,0.5'
                        Stretch='Fill' StrokeThickness='2' 
                        Fill='{Binding Color}'
                        Visibility='{Binding IsMissing, Converter={StaticResource VisibilityConverter}}'/>
                      </Canvas>
                  </DataTemplate>";

            var stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString));
            // XamlReader resolves DataTemplate, Canvas and Path only because the string declares
            // the default WPF namespace.
            var template = (DataTemplate) XamlReader.Load(stream);
            barSeries.PointTemplate = template;


            return barSeries;
        }

        private CategoricalAxis ResetAxis()
        {
            // The axis is bound to the view model rather than given fixed values, so later
            // LabelFitMode or title changes reach it.
            CategoricalAxis axis =  new CategoricalAxis();
            var labelFitModeBinding = new Binding("LabelFitMode") { Source = _viewModel };
            axis.SetBinding(Axis.LabelFitModeProperty, labelFitModeBinding);
            // The title follows the bar direction. For example, horizontal bars put the categories
            // on the vertical axis and so use AxisTitleVerical.
            var axisTitleBinding = new Binding(_horizonalBar ? "AxisTitleVerical" : "AxisTitleHorizontal") { Source = _viewModel };
            axis.SetBinding(Axis.TitleProperty, axisTitleBinding);

            return axis;
        }

        public bool ShowLabel
        {
            get { return _showLabel; }
            set
            {
                _showLabel = value;
                // This works before any Data is set, because the constructor already takes the
                // XAML series.
                _barSeries.ShowLabels = _showLabel;
            }
        }

        public string AxisTitleVerical
        {
            get { return _viewModel.AxisTitleVerical; }
            set
            {
                // Writing to both keeps the ChartProp returned by ChartProperties in step with
                // what the chart shows.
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

        public bool HorizonalBar
        {
            get { return _horizonalBar; }
        }
        public ChartPalette Palette
        {
            get { return _palette; }
            set
            {
                _viewModel.Palette = value;
                _palette = value;
                if (_data != null && _dataCurrent != null)
                {
                    int i = 0;
                    foreach (var x in _data)
                    {
                        // Colours cycle through the palette by position; for example, five items
                        // with three entries get entries 0, 1, 2, 0, 1.
                        x.Color = _palette.GlobalEntries[i%_palette.GlobalEntries.Count].Fill;
                        i++;
                    }

                    // Each shown copy takes the colour of its own item in the caller's list, so a
                    // sort does not change which colour an element has.
                    var used = new bool[_data.Count];
                    foreach (var x in _dataCurrent)
                    {
                        for (var j = 0; j < _data.Count; j++)
                        {
                            var o = _data[j];
                            // All five fields must match, and used marks sources already taken, so
                            // duplicate items pair one to one in order instead of all taking the
                            // first match's colour.
                            if (!used[j] && o.ElementName == x.ElementName && o.ClusterName == x.ClusterName &&
                                o.NetworkName == x.NetworkName && o.Val.Equals(x.Val) && o.ValOfCluster.Equals(x.ValOfCluster))
                            {
                                used[j] = true;
                                x.Color = o.Color;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public ChartProp ChartProperties
        {
            get { return _chartProp; }
            set
            {
                // Assignments are ignored while no ChartProp is held; the constructor creates one,
                // so they take effect after construction.
                if (_chartProp == null) return;
                    _chartProp = value; 
                if (_viewModel != null)
                {
                    // Every setting is pushed to the view model that the chart's bindings read,
                    // including ones this class has no property for.
                    _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                    _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                    _viewModel.AxisStep = _chartProp.AxisStep;
                    _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                    _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                    _viewModel.ShowLabels = _chartProp.ShowLabels;
                    _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                    _viewModel.LabelFitMode = _chartProp.LabelFitMode;
                    _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    _viewModel.GapLength = _chartProp.GapLength;
                    _viewModel.ChartOrientation = _chartProp.ChartOrientation;
                    _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                }
            }
        }
        #endregion
        #region Construction
        public MdSingleBarChartControl()
        {
            // Required to initialize variables
            InitializeComponent();
            // Only the field is set here, not the Palette setter, so no item is recoloured until
            // Palette is assigned.
            _palette = ChartPalettes.Material;
            _chartProp = new ChartProp();
            // The first series declared in the XAML is used until Data replaces it; the cast
            // requires it to be a CartesianSeries.
            _barSeries = (CartesianSeries) ChartMain.Series[0];
            _data = new List<BaseData>();
            _dataCurrent = new List<BaseData>();
            _barSeries.ShowLabels = true;
            _barSeries.DataContext = _dataCurrent;
            // _viewModel is readonly, so the DataContext from the XAML is fixed here, and
            // ResetAxis binds against this object.
            _viewModel = (MdSingleBarChartViewModel) DataContext;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Only true sorts descending; false or null pick the ascending comparer.
        /// </summary>
        public void Sort(bool? descend = true)
        {
            if (_data == null) return;

            // Sorting fresh copies leaves the caller's list and its order unchanged.
            List<BaseData> dlist = new List<BaseData>(_data.Count);

            foreach (var y in _data)
            {
                var x = new BaseData(y.ElementName, y.ClusterName, y.NetworkName, y.Val, y.ValOfCluster, y.Color, 0, 0);
                dlist.Add(x);
            }
            System.Collections.Generic.IComparer<BaseData> comparer;
            if (descend == true)
                comparer = (System.Collections.Generic.IComparer<BaseData>) new BaseDescentComparer();
            else
                comparer = (System.Collections.Generic.IComparer<BaseData>) new BaseAscentComparer();
            // The descending comparer compares y.Val with x.Val, so values 3, 7, 5 come out as 7,
            // 5, 3. List.Sort is not stable, so items with equal Val may change places.
            dlist.Sort(comparer);
            // A new list replaces the old one rather than refilling it, so the series being
            // removed keeps its own items.
            _dataCurrent = dlist;
            _barSeries.DataContext = _dataCurrent;
            // The axis is not rebuilt here; the current axis stays, along with its view model
            // bindings.
            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);
            var defintion = new ChartSeriesLabelDefinition();

            var labelStyel = new Style(typeof(TextBlock));
            labelStyel.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            labelStyel.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            labelStyel.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));

            defintion.DefaultVisualStyle = labelStyel;
            defintion.Format = "{0}";
            if (_horizonalBar)
            {
                defintion.VerticalAlignment = VerticalAlignment.Center;
                defintion.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                defintion.VerticalAlignment = VerticalAlignment.Top;
                defintion.HorizontalAlignment = HorizontalAlignment.Center;

            }
            _barSeries.LabelDefinitions.Add(defintion);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        /// <summary>
        /// Restores the caller's order by taking fresh copies in the caller's sequence, followed by
        /// the same series and label rebuild as Sort.
        /// </summary>
        public void NoSort()
        {
            if (_data == null) return;

            List<BaseData> dlist = new List<BaseData>(_data.Count);

            foreach (var y in _data)
            {
                var x = new BaseData(y.ElementName, y.ClusterName, y.NetworkName, y.Val, y.ValOfCluster, y.Color, 0, 0);
                dlist.Add(x);
            }
            _dataCurrent = dlist;
            _barSeries.DataContext = _dataCurrent;
            ChartMain.Series.Clear();
            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);
            var defintion = new ChartSeriesLabelDefinition();

            var labelStyel = new Style(typeof(TextBlock));
            labelStyel.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            labelStyel.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            labelStyel.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));

            defintion.DefaultVisualStyle = labelStyel;
            defintion.Format = "{0}";
            if (_horizonalBar)
            {
                defintion.VerticalAlignment = VerticalAlignment.Center;
                defintion.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                defintion.VerticalAlignment = VerticalAlignment.Top;
                defintion.HorizontalAlignment = HorizontalAlignment.Center;

            }
            _barSeries.LabelDefinitions.Add(defintion);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }
        #endregion


        /// <summary>
        /// Create truncates any existing file, so a longer existing file keeps no trailing bytes
        /// after the new image.
        /// </summary>
        public void ExportToPng(string filename)
        {
            using (var stream = File.Open(filename, FileMode.Create))
            {
                // Renders the chart's current content as PNG into the open file; the using block
                // closes the file even if the export throws.
                ChartMain.ExportToImage(stream, new System.Windows.Media.Imaging.PngBitmapEncoder());
            }

        }
    }
}
