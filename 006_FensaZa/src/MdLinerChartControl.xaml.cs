/*
 * Hosts a chart that draws one line series per inner list of BaseData, colours each list from a
 * palette and builds a matching vertical legend. Assigning Data copies the incoming lists into a
 * working set, which becomes the set of series, while Palette recolours both the incoming and
 * copied items and rebuilds the legend. Axis titles, label fit mode and other chart settings are
 * written both to a ChartProp and to the view model taken from the DataContext in the constructor.
 * The constructor must finish before Data, Palette or the axis title properties are used, because
 * they depend on the lists, palette and view model it sets up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using FensaZa.DataStructure;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa
{
    /// <summary>
    /// Interaction logic for MdLinerChartControl.xaml
    /// </summary>
    public partial class MdLinerChartControl : UserControl
    {
        /// <summary>
        /// Mirrors the ShowLabel property; each series built by the Data setter copies this value.
        /// </summary>
        public bool _showLabel;
        bool _reverseXyAxis;
        string _fontFamily = "Segoe UI";
        double _fontSize = 10;
        CartesianSeries _barSeries;
        ChartPalette _palette;
        /// <summary>
        /// Taken from DataContext once at construction, so a DataContext assigned later is not seen
        /// by the members that use this field.
        /// </summary>
        readonly MdLinerChartViewModel _viewModel;
        /// <summary>
        /// The lists exactly as the caller assigned them; the Data setter writes palette colours
        /// into these items.
        /// </summary>
        List<List<BaseData>> _data;
        /// <summary>
        /// Copies of the items in _data, one inner list per series; these are the objects the chart
        /// series are bound to.
        /// </summary>
        List<List<BaseData>> _dataCurrent;
        /// <summary>
        /// Holds the values last pushed to the view model, so ChartProperties returns the current
        /// axis titles and fit mode.
        /// </summary>
        ChartProp _chartProp;

        /// <summary>
        /// 取得或設定資料繫集
        /// </summary>
        public List<List<BaseData>> Data
        {
            get { return _data; }
            set
            {
                // A null value makes the foreach below throw before anything is cleared from the
                // chart.
                _data = value;
                // The working lists are cleared, not replaced, so any series that already uses
                // _dataCurrent as its DataContext keeps the same list object.
                _dataCurrent.Clear();
                int index = 0;
                foreach (var items in _data)
                {
                    // Colours repeat across the palette: with 10 global entries, inner list 0 gets
                    // entry 0 and inner list 12 gets entry 2. A palette with no entries makes the
                    // modulo throw DivideByZeroException.
                    var rColor = _palette.GlobalEntries[index % _palette.GlobalEntries.Count].Fill;
                    var i = new List<BaseData>();
                    foreach (var item in items)
                    {
                        // The colour is written into the caller's own item as well, so _data and
                        // the copies agree until Palette is next set.
                        item.Color = rColor;
                        // Each copy is built from the recoloured source item, so the copy takes
                        // the palette colour for its list.
                        var it = new BaseData(item.ElementName, item.ClusterName,
                            item.NetworkName, item.Val, item.ValOfCluster, item.Color, 0, item.XAxisVal);
                        i.Add(it);
                    }
                    ++index;
                    _dataCurrent.Add(i);
                }

                // All series are dropped, including the one defined in XAML, and one new series is
                // added per working list.
                ChartMain.Series.Clear();
                // 資料項目
                foreach (var nv in _dataCurrent)
                {
                    // _barSeries ends up holding only the series for the last list.
                    _barSeries = ResetLinearSeries(nv);
                    _barSeries.ShowLabels = _showLabel;

                    ChartMain.Series.Add(_barSeries);
                    _barSeries.DataContext = nv;
                    // The legend is rebuilt from every working list on each pass of the outer
                    // loop, so the final call reflects all lists.
                    var tempData = new List<LegendItemData>();
                    foreach (var item1 in _dataCurrent)
                    {
                        if (item1 != null)
                        {
                            var t = item1;
                            if (t != null && t.Count > 0)
                            {
                                // An entry takes the colour and NetworkName of the first item,
                                // which stands for the whole list; empty lists get no entry.
                                var ld = new LegendItemData(t[0].Color, "", t[0].NetworkName);
                                tempData.Add(ld);
                            }
                        }
                    }
                    LegendVerticalAnaChart.InitLegend(tempData);
                }
                // Forces each series to redraw once all series have been added.
                foreach (var series in ChartMain.Series)
                {
                    series.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Builds a line series whose categories come from each item's ElementName and values from
        /// Val; a null source gives a bare LineSeries with no bindings or trackball template.
        /// </summary>
        private CartesianSeries ResetLinearSeries(System.Collections.IEnumerable dataSource)
        {
            var ls = new LineSeries();

            if (dataSource != null)
            {
                ls.CategoryBinding = new PropertyNameDataPointBinding("ElementName");
                ls.ValueBinding = new PropertyNameDataPointBinding("Val");
                ls.ItemsSource = dataSource;
                // The trackball popup is parsed from inline XAML at run time and shows the item's
                // ElementName, NetworkName and ValString on a white panel.
                var template =
                    (DataTemplate)
                        XamlReader.Load(
                            new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                                    "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" >" +
                                    "<Border Background=\"White\" Padding=\"5\">" +
                                    "<StackPanel>" +
                                    "<TextBlock Foreground=\"Black\" Text=\"{Binding ElementName}\" />" +
                                    "<TextBlock Foreground=\"Black\" Text=\"{Binding NetworkName}\" />" +
                                    "<TextBlock Foreground=\"Black\" Text=\"{Binding ValString}\"/>" +
                                    "</StackPanel>" +
                                    "</Border>" +
                                    "</DataTemplate>")));
                ls.TrackBallInfoTemplate = template;
            }
            return ls;
        }

        /// <summary>
        /// Sets the horizontal title on the current DataContext rather than on the cached view
        /// model, and does nothing if the DataContext is some other type.
        /// </summary>
        public void SetHorizalTitle(string title)
        {
            if (DataContext is MdLinerChartViewModel)
            {
                ((MdLinerChartViewModel) DataContext).AxisTitleHorizontal = title;
            }
        }
        /// <summary>
        ///
        /// 初始化 CategoricalAxis
        /// </summary>
        private CategoricalAxis ResetAxis()
        {
            // Builds a categorical axis whose title follows the view model's AxisTitleVerical
            // through a binding whose source is the view model itself.
            var axis = new CategoricalAxis();
            var binding = new System.Windows.Data.Binding("AxisTitleVerical") { Source = _viewModel };
            axis.SetBinding(Axis.TitleProperty, binding);
            // This binding has no explicit source, so it resolves against the axis's own
            // DataContext.
            var bindingT = new System.Windows.Data.Binding("ZeroOneTemplateSelector");
            var zeroOneTemplateSelector = new ZeroOneTemplateSelector();
            // Normal label template: the category text turned 45 degrees by a layout transform, so
            // surrounding layout gives room to the rotated text.
            var dataTemplate =
                (DataTemplate)
                    XamlReader.Load(
                        new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                                "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" >" +
                                "<Border Background=\"White\" Padding=\"5\">" +
                                "<StackPanel>" +
                                "<TextBlock Foreground=\"Black\" Text=\"{Binding}\">" +
                                "<TextBlock.LayoutTransform>" +
                                "<RotateTransform Angle=\"45\" />" +
                                "</TextBlock.LayoutTransform>" +
                                "</TextBlock>" +
                                "</StackPanel>" +
                                "</Border>" +
                                "</DataTemplate>")));
            // Second template, meant to show a label with empty text.
            var dataTemplate2 =
                (DataTemplate)
                    XamlReader.Load(
                        new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                                "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" >" +
                                "<Border Background=\"White\" Padding=\"5\">" +
                                "<StackPanel>" +
                                "<TextBlock Foreground=\"Black\" Text=\"\">" +
                                "</StackPanel>" +
                                "</Border>" +
                                "</DataTemplate>")));
            // The two templates are stored on a local selector instance.
            zeroOneTemplateSelector.TemplateNormal = dataTemplate;
            zeroOneTemplateSelector.TemplateTransparent = dataTemplate2;
            axis.SetBinding(Axis.LabelTemplateSelectorProperty, bindingT);

            return axis;
        }

        public bool ShowLabel
        {
            get { return _showLabel; }
            set
            {
                // Only series already in the chart are updated; series built later by the Data
                // setter read _showLabel.
                _showLabel = value;
                // Labels are changed on every series shown in the chart.
                foreach (var series in ChartMain.Series)
                {
                    series.ShowLabels = _showLabel;
                }
            }
        }
        /// <summary>
        /// 垂直軸單位名稱
        /// </summary>
        public string AxisTitleVerical
        {
            get { return (string)_viewModel.AxisTitleVerical; }
            set
            {
                // Writing to _chartProp as well keeps ChartProperties in step, so a later
                // reassignment of ChartProperties keeps this title.
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        /// <summary>
        /// 水平軸單位名稱
        /// </summary>
        public string AxisTitleHorizontal
        {
            get { return (string)_viewModel.AxisTitleHorizontal; }
            set
            {
                _chartProp.AxisTitleH = value;

                _viewModel.AxisTitleHorizontal = value;
            }
        }
        /// <summary>
        /// 水平軸標籤擬合模式
        /// </summary>
        public Telerik.Charting.AxisLabelFitMode LabelFitMode
        {
            get { return _viewModel.LabelFitMode; }
            set
            {
                _chartProp.LabelFitMode = value;
                _viewModel.LabelFitMode = value;
            }
        }
        public bool ReverseXYAxis
        {
            get { return _reverseXyAxis; }
        }

        /// <summary>
        /// 色盤
        /// </summary>
        public ChartPalette Palette
        {
            get { return _palette; }
            set
            {
                _palette = value;
                _viewModel.Palette = value;
                // Both _data and _dataCurrent are recoloured with the same modulo rule as the Data
                // setter, so list n keeps the same colour in both.
                int index = 0;
                if (_data != null && _dataCurrent != null)
                {
                    // 色盤顏色誥知
                    foreach (var nv in _data)
                    {
                        var paletteEntry = _palette.GlobalEntries[index % _palette.GlobalEntries.Count];
                        var rColor = paletteEntry.Fill;
                        foreach (var items in nv)
                        {
                            items.Color = rColor;
                        }
                        ++index;
                    }
                    // Restarts the count so the copied lists get the same colours as the source
                    // lists they were copied from.
                    index = 0;
                    foreach (var nv in _dataCurrent)
                    {
                        var paletteEntry = _palette.GlobalEntries[index % _palette.GlobalEntries.Count];
                        var rColor = paletteEntry.Fill;
                        foreach (var items in nv)
                        {
                            items.Color = rColor;
                        }
                        ++index;
                    }
                    // 圖例設定
                    foreach (var items in _dataCurrent)
                    {
                        // The legend is built from every working list on each outer pass; only the
                        // colour and NetworkName of each list's first item are used.
                        var tempData = new List<LegendItemData>();
                        foreach (var item1 in _dataCurrent)
                        {
                            if (item1 != null)
                            {
                                var t = item1;
                                if (t != null && t.Count > 0)
                                {
                                    var ld = new LegendItemData(t[0].Color, "", t[0].NetworkName);
                                    tempData.Add(ld);
                                }
                            }
                        }
                        LegendVerticalAnaChart.InitLegend(tempData);
                    }
                }
            }
        }

        /// <summary>
        /// 圖表設定
        /// </summary>
        public ChartProp ChartProperties
        {
            get { return _chartProp; }
            set
            {
                var chartProp = value;
                // A null assignment is ignored and the previous settings stay in place.
                if (chartProp == null)
                {
                    return;
                }
                _chartProp = chartProp;
                // Settings are stored even without a view model, but are then not pushed to the
                // chart.
                if (_viewModel == null)
                {
                    return;
                }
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

        public MdLinerChartControl()
        {
            // Must run first: ChartMain and its XAML series exist only after the markup is loaded.
            InitializeComponent();
            _palette = ChartPalettes.Material;
            _chartProp = new ChartProp();
            // Takes the first series declared in XAML, so the markup has to define at least one
            // series.
            _barSeries = ChartMain.Series[0];
            _data = new List<List<BaseData>>();
            _dataCurrent = new List<List<BaseData>>();
            // Goes through the property, which sets ShowLabels to false on every XAML series.
            ShowLabel = false;
            _barSeries.DataContext = _dataCurrent;
            // The cast throws if the DataContext set by the markup is some other type; a null
            // DataContext leaves _viewModel null.
            _viewModel = (MdLinerChartViewModel)DataContext;
        }
        /// <summary>
        /// 匯出圖片
        /// </summary>
        public void ExportToPng(String filename)
        {
            // FileMode.Create overwrites an existing file, and the using block closes the file
            // even if the export throws.
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }
        private void ChartSeries_OnDataBindingComplete(object sender, EventArgs e)
        {
            if (sender is LineSeries)
            {
                // Each line series that finishes binding gets its own right-hand linear axis.
                var la = new LinearAxis();
                // The range is copied from the chart's vertical axis once, at this moment; the
                // casts throw if that axis is not a LinearAxis.
                la.Maximum = ((LinearAxis)ChartMain.VerticalAxis).Maximum;
                la.Minimum = ((LinearAxis)ChartMain.VerticalAxis).Minimum;
                la.HorizontalLocation = Telerik.Charting.AxisHorizontalLocation.Right;
                ((LineSeries)sender).VerticalAxis = la;
            }
        }
        /// <summary>
        /// 資料探索
        /// </summary>
        private void ChartTrackBallBehavior_TrackInfoUpdated(object sender, Telerik.Windows.Controls.ChartView.TrackBallInfoEventArgs e)
        {
            // Walks the data points under the trackball and joins their network name and value
            // text with br separators.
            var points = e.Context.DataPointInfos;
            var sb = new StringBuilder();

            var isFirstDataPoint = true;
            foreach (var info in points)
            {
                // The separator goes before every point except the first, and is added even when
                // the point's item is not a BaseData.
                if (isFirstDataPoint)
                {
                    isFirstDataPoint = false;
                }
                else
                {
                    sb.Append("<br>");
                }
                if (!(info.DataPoint.DataItem is BaseData))
                {
                    continue;
                }
                var b = (BaseData)info.DataPoint.DataItem;
                // Example: items with NetworkName A, ValString 5 and NetworkName B, ValString 7
                // give "A <br>5<br>B <br>7".
                sb.Append(b.NetworkName + " <br>" + b.ValString);
            }
        }
    }
}
