/*
 * Code-behind for a pie chart control built on the Telerik ChartView. Its constructors take the
 * first series of ChartMain as the pie series, bind it to a list of BaseData, and either read the
 * view model from DataContext or also copy chart settings into it. The three-argument constructor
 * also colors each item from the palette. A row of radio buttons switches the chart's smart-label
 * strategy. SelectStrategyRadioButton syncs the buttons back from the current strategy.
 * SetLanguage relabels the buttons from the thread culture name, and ExportToPng renders the chart
 * to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa
{
    /// <summary>
    ///     MdPieChartControl.xaml 的交互逻辑
    /// </summary>
    public partial class MdPieChartControl
    {
        private string _fontFamily;
        private double _fontSize;
        private ChartSeries _pieSeries;
        private ChartPalette _palette;
        /// <summary>
        /// Read from DataContext in both constructors, so it exists only if DataContext already
        /// holds an MdPieChartViewModel when InitializeComponent returns; otherwise the cast
        /// throws.
        /// </summary>
        private readonly MdPieChartViewModel _viewModel;
        private List<BaseData> _data;
        /// <summary>
        /// Receives the same list reference as _data in the Data setter, not a copy.
        /// </summary>
        private List<BaseData> _dataOri;
        private ChartProp _chartProp;

        public bool ShowLabel
        {
            // Reads through _pieSeries, so it throws until a constructor has assigned the series.
            get => _pieSeries.ShowLabels;
            set => _pieSeries.ShowLabels = value;
        }
        public ChartPalette Palette
        {
            get => _palette;
            set
            {
                _palette = value;
                // Forwards the palette to the view model but does not recolor existing data items;
                // colors are assigned per item only in the three-argument constructor.
                _viewModel.Palette = value;
            }
        }

        public ChartProp ChartProperties
        {
            get => _chartProp;
            set
            {
                // A null value is ignored and the previous settings stay in place.
                if (null == value) return;
                _chartProp = value;
                // If the view model is missing, the new settings are stored but not pushed to it.
                if (null == _viewModel) return;

                // Each of the following view-model properties is overwritten from _chartProp,
                // since _chartProp is non-null at this point.
                _viewModel.AxisLabelFormat = null == _chartProp
                    ? _viewModel.AxisLabelFormat
                    : _chartProp.AxisLabelFormat;

                _viewModel.AxisMaxValue = null == _chartProp
                    ? _viewModel.AxisMaxValue
                    : _chartProp.AxisMaxValue;

                _viewModel.AxisStep = null == _chartProp
                    ? _viewModel.AxisStep
                    : _chartProp.AxisStep;

                _viewModel.AxisTitleVerical = null == _chartProp
                    ? _viewModel.AxisTitleVerical
                    : _chartProp.AxisTitleV;

                _viewModel.AxisTitleHorizontal = null == _chartProp
                    ? _viewModel.AxisTitleHorizontal
                    : _chartProp.AxisTitleH;

                _viewModel.BarCombineMode = null == _chartProp
                    ? _viewModel.BarCombineMode
                    : _chartProp.BarCombineMode;

                _viewModel.ChartOrientation = null == _chartProp
                    ? _viewModel.ChartOrientation
                    : _chartProp.ChartOrientation;

                _viewModel.GapLength = null == _chartProp
                    ? _viewModel.GapLength
                    : _chartProp.GapLength;

                _viewModel.IsShowLabelsEnabled = null == _chartProp
                    ? _viewModel.IsShowLabelsEnabled
                    : _chartProp.IsShowLabelsEnabled;

                _viewModel.MajorLinesVisibility = null == _chartProp
                    ? _viewModel.MajorLinesVisibility
                    : _chartProp.MajorLinesVisibility;

                _viewModel.ShowLabels = null == _chartProp
                    ? _viewModel.ShowLabels
                    : _chartProp.ShowLabels;
            }
        }
        public List<BaseData> Data
        {
            get => _data;
            set
            {
                _data = value;
                _dataOri = value;

                // Before the series exists, only the fields are updated.
                if (null == _pieSeries) return;
                // Rebinding the DataContext makes the series pick up the new list.
                _pieSeries.DataContext = _data;
                _pieSeries.InvalidateVisual();

                // Each data assignment resets the label strategy to Spider and checks the matching
                // radio button, discarding the user's earlier choice.
                ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
                {
                    DisplayMode = PieChartLabelsDisplayMode.Spider
                };

                RadioSpiderAlignedInwards.IsChecked = true;
            }
        }

        public MdPieChartControl()
        {
            _fontFamily = "Microsoft YaHei";
            _fontSize = 10;
            InitializeComponent();
            _palette = ChartPalettes.Material;
            _chartProp = new ChartProp();
            // Throws InvalidCastException if the first series declared for ChartMain is not a
            // PieSeries.
            _pieSeries = (PieSeries)ChartMain.Series[0];
            _data = new List<BaseData>();
            // Must come after _pieSeries is assigned, because the ShowLabel setter dereferences
            // it.
            ShowLabel = true;
            _pieSeries.DataContext = _data;
            _viewModel = (MdPieChartViewModel)this.DataContext;

            SetLanguage(Thread.CurrentThread.CurrentCulture.Name);
        }

        public MdPieChartControl(List<BaseData> data, ChartPalette palette, ChartProp chartProp)
        {
            _fontFamily = "Microsoft YaHei";
            _fontSize = 10;

            InitializeComponent();

            // The check runs after InitializeComponent, so the visual tree is already built when a
            // null argument throws.
            if (data == null) throw new Exception("数据不能为空");

            _chartProp = chartProp ?? throw new Exception("数据不能为空");
            // Settings are copied directly rather than through the ChartProperties setter.
            _viewModel = (MdPieChartViewModel)DataContext;
            _viewModel.AxisLabelFormat = chartProp.AxisLabelFormat;
            _viewModel.AxisMaxValue = chartProp.AxisMaxValue;
            _viewModel.AxisStep = chartProp.AxisStep;
            _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
            _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
            _viewModel.BarCombineMode = chartProp.BarCombineMode;
            _viewModel.ChartOrientation = chartProp.ChartOrientation;
            _viewModel.GapLength = chartProp.GapLength;
            _viewModel.IsShowLabelsEnabled = chartProp.IsShowLabelsEnabled;
            _viewModel.MajorLinesVisibility = chartProp.MajorLinesVisibility;
            _viewModel.ShowLabels = chartProp.ShowLabels;

            _pieSeries = (PieSeries)ChartMain.Series[0];
            _palette = palette;
            // A null palette throws here. An empty GlobalEntries makes i % count throw
            // DivideByZeroException once data has any item.
            var count = _palette.GlobalEntries.Count;
            for (var i = 0; i < data.Count; i++)
            {
                // Colors cycle through the palette. For example, with 5 entries and 7 items, items
                // 5 and 6 reuse entries 0 and 1.
                var entry = _palette.GlobalEntries[i % count];
                var brush = entry.Fill;
                // Writes Color onto the caller's own BaseData objects, so the passed-in items are
                // changed in place.
                data[i].Color = brush;
            }
            _data = data;

            _pieSeries.ShowLabels = true;
            _pieSeries.DataContext = _data;

            /*根据区域动态选择图表语言*/
            var currentLanguage = Thread.CurrentThread.CurrentCulture.Name;
            SetLanguage(currentLanguage);
        }

        /// <summary>
        ///     导出为Png图片
        /// </summary>
        /// <param name="filename"></param>
        public void ExportToPng(string filename)
        {
            // FileMode.Create overwrites an existing file. The using block closes the stream even
            // if the export throws.
            using (var stream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }

        }

        /// <summary>
        ///     根据当前标签策略选中对应的RadioBtn
        /// </summary>
        public void SelectStrategyRadioButton()
        {
            // A null strategy means smart labels are off, which RadioDisableSmartLabel represents.
            if (ChartMain.SmartLabelsStrategy == null)
            {
                RadioDisableSmartLabel.IsChecked = true;
                return;
            }
            // Assumes any non-null strategy is a PieChartSmartLabelsStrategy; any other type makes
            // this cast throw.
            var strategy = (PieChartSmartLabelsStrategy)ChartMain.SmartLabelsStrategy;

            // The checks are independent, but a single DisplayMode value matches at most one of
            // them. A mode not listed leaves every button as it was.
            if (strategy.DisplayMode == PieChartLabelsDisplayMode.Basic)
                RadioBasic.IsChecked = true;

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.Outside)
                RadioOutside.IsChecked = true;

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.Spider)
                RadioSpiderAlignedInwards.IsChecked = true;

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderUnaligned)
                RadioSpiderUnaligned.IsChecked = true;

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAlignedOutwards)
                RadioSpiderAlignedOutwards.IsChecked = true;
        }
        /// <summary>
        ///     重置为默认值Spider
        /// </summary>
        public void ResetStrategyRadioButton()
        {
            // Only the button is checked; the chart's SmartLabelsStrategy is not changed here.
            RadioSpiderAlignedInwards.IsChecked = true;
        }

        /// <summary>
        ///     根据当前区域语言代码,设置界面语言
        /// </summary>
        /// <param name="langString"></param>
        public void SetLanguage(string langString)
        {
            // Upper-casing makes the match case-insensitive, so "en-us" and "en-US" both select
            // English.
            var lang = langString.ToUpper();
            if (lang == "EN-US")
            {
                RadioBasic.Content = "CLOSE";
                LabelStrategyTitle.Content = "LABEL OPTIONS";
                RadioDisableSmartLabel.Content = "SMART LABEL";
                RadioSpiderUnaligned.Content = "UNALIGNED";
                RadioOutside.Content = "OUTSIDE";
                RadioSpiderAlignedOutwards.Content = "ALIGNED OUTWARDS";
                RadioSpiderAlignedInwards.Content = "ALIGNED INWARDS";
            }
            else if (lang == "ZH-TW")
            {
                RadioBasic.Content = "关闭";
                LabelStrategyTitle.Content = "標簽選項";
                RadioDisableSmartLabel.Content = "智能標簽";
                RadioSpiderUnaligned.Content = "非對齐";
                RadioOutside.Content = "外側";
                RadioSpiderAlignedOutwards.Content = "向外對齊";
                RadioSpiderAlignedInwards.Content = "內側對齊";
            }
            else
            {
                RadioBasic.Content = "关闭";
                LabelStrategyTitle.Content = "标签选项";
                RadioDisableSmartLabel.Content = "智能标签";
                RadioSpiderUnaligned.Content = "非对齐";
                RadioOutside.Content = "外侧";
                RadioSpiderAlignedOutwards.Content = "向外对齐";
                RadioSpiderAlignedInwards.Content = "内侧对齐";
            }

        }


        /// <summary>
        /// Each handler replaces the chart's strategy with a new instance matching the clicked
        /// button.
        /// </summary>
        private void RadioButtonDisableSmartLabels_Click(object sender, RoutedEventArgs e)
        {
            // Null turns smart labels off entirely.
            ChartMain.SmartLabelsStrategy = null;
        }
        private void RadioButtonBasic_Click(object sender, RoutedEventArgs e)
        {
            // No DisplayMode is set, so the strategy keeps its default mode.
            ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy();
        }
        private void RadioButtonOutside_Click(object sender, RoutedEventArgs e)
        {
            var strategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.Outside };
            ChartMain.SmartLabelsStrategy = strategy;
        }
        private void RadioButtonSpider_Click(object sender, RoutedEventArgs e)
        {
            var strategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.Spider };
            ChartMain.SmartLabelsStrategy = strategy;
        }
        private void RadioButtonSpiderUnaligned_Click(object sender, RoutedEventArgs e)
        {
            var strategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.SpiderUnaligned };
            ChartMain.SmartLabelsStrategy = strategy;
        }
        private void RadioButtonSpiderAlignedOutwards_Click(object sender, RoutedEventArgs e)
        {
            var strategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedOutwards };
            ChartMain.SmartLabelsStrategy = strategy;
        }
    }
}
