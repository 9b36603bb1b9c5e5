/*
 * Code-behind for a WPF user control that shows a Telerik pie chart and a set of radio buttons for
 * choosing how slice labels are placed. Both constructors load the XAML, take the chart's first
 * series and bind it to a list of data items; the parameterized one also colours the items from a
 * palette and copies a ChartProp into the view model found in DataContext. Each radio button's
 * Click handler replaces the chart's SmartLabelsStrategy. SelectStrategyRadioButton,
 * ResetStrategyRadioButton and the Data setter work the other way, setting which radio button is
 * checked. SetLanguage sets the button captions from a culture name, and ExportToPng saves the
 * rendered chart.
 */
namespace FensaZa
{
    #region

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    using Telerik.Windows.Media.Imaging;

    #endregion

    public partial class MdDoughnutChartCtrl : UserControl
    {
        #region Fields

        private string _fontFamily;

        private double _fontSize;

        /// <summary>
        /// First series declared on ChartMain in the XAML; its DataContext is the item list, so
        /// replacing the list means rebinding here.
        /// </summary>
        private ChartSeries _pieSeries;

        private ChartPalette _palette;

        /// <summary>
        /// Taken from DataContext after InitializeComponent, so the XAML must have set a
        /// MdDoughnutViewModel there; ChartProp values are copied into it field by field.
        /// </summary>
        private readonly MdDoughnutViewModel _viewModel;

        private List<BaseData> _data;

        private List<BaseData> _dataOri;

        private ChartProp _chartProp;

        #endregion

        #region Constructors and Destructors

        public MdDoughnutChartCtrl()
        {
            this._fontFamily = MdFontsName.Roboto.ToString();
            this._fontSize = 10d;
            this.InitializeComponent();

            this._palette = ChartPalettes.Material;

            this._chartProp = new ChartProp();
            // Series[0] requires the XAML chart to declare at least one series, otherwise this
            // throws.
            this._pieSeries = this.ChartMain.Series[0];
            this._data = new List<BaseData>();
            this._pieSeries.ShowLabels = true;
            this._pieSeries.DataContext = this._data;
            // The XAML DataContext is only available after InitializeComponent, so this cast must
            // follow it.
            this._viewModel = (MdDoughnutViewModel)this.DataContext;

            var curLangString = Thread.CurrentThread.CurrentCulture.Name;
            // Runs after InitializeComponent because it writes to the label and radio buttons the
            // XAML creates.
            this.SetLanguage(curLangString);
        }

        public MdDoughnutChartCtrl(List<BaseData> data, ChartPalette palette, ChartProp chartProp)
        {
            this._fontFamily = MdFontsName.Roboto.ToString();
            this._fontSize = 10d;
            this.InitializeComponent();
            this._viewModel = (MdDoughnutViewModel)this.DataContext;

            if (data == null)
            {
                throw new Exception("data is null");
            }

            this._chartProp = chartProp;
            if (chartProp == null)
            {
                throw new Exception("chartProp is null");
            }

            this._viewModel.AxisLabelFormat = chartProp.AxisLabelFormat;
            this._viewModel.AxisMaxValue = chartProp.AxisMaxValue;
            this._viewModel.AxisStep = chartProp.AxisStep;
            this._viewModel.AxisTitleVerical = this._chartProp.AxisTitleV;
            this._viewModel.AxisTitleHorizontal = this._chartProp.AxisTitleH;
            this._viewModel.BarCombineMode = chartProp.BarCombineMode;
            this._viewModel.ChartOrientation = chartProp.ChartOrientation;
            this._viewModel.GapLength = chartProp.GapLength;
            this._viewModel.IsShowLabelsEnabled = chartProp.IsShowLabelsEnabled;
            this._viewModel.MajorLinesVisibility = chartProp.MajorLinesVisibility;
            this._viewModel.ShowLabels = chartProp.ShowLabels;

            this._pieSeries = this.ChartMain.Series[0];
            this._palette = palette;

            // Colours cycle through the palette: with 10 entries and 12 items, item 10 gets entry
            // 0 and item 11 gets entry 1. A palette with no entries makes the modulo throw
            // DivideByZeroException once data has any item.
            var paletteColorCount = this._palette.GlobalEntries.Count;
            for (int i = 0; i < data.Count; i++)
            {
                var color = this._palette.GlobalEntries[i % paletteColorCount].Fill;
                // Writes into the caller's own items, so the list passed in comes back recoloured.
                data[i].Color = color;
            }

            this._data = data;
            this._pieSeries.ShowLabels = true;
            this._pieSeries.DataContext = this._data;

            var curLangString = Thread.CurrentThread.CurrentCulture.Name;
            this.SetLanguage(curLangString);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Passes straight through to the series, so it reads and writes the live chart state.
        /// </summary>
        public bool ShowLabel
        {
            get
            {
                return this._pieSeries.ShowLabels;
            }

            set
            {
                this._pieSeries.ShowLabels = value;
            }
        }
        public ChartPalette Palette
        {
            get
            {
                return this._palette;
            }

            // Updates the field and the view model only; items already coloured by the constructor
            // keep their colours.
            set
            {
                this._palette = value;
                this._viewModel.Palette = value;
            }
        }

        public ChartProp ChartProperties
        {
            get
            {
                return this._chartProp;
            }

            // The early return tests the stored ChartProp, not the incoming value; when a
            // ChartProp is already held, every listed field of the new value is copied to the view
            // model.
            set
            {
                if (this._chartProp == null)
                {
                    return;
                }

                this._chartProp = value;

                if (this._viewModel != null)
                {
                    this._viewModel.AxisLabelFormat = value.AxisLabelFormat;
                    this._viewModel.AxisMaxValue = value.AxisMaxValue;
                    this._viewModel.AxisStep = value.AxisStep;
                    this._viewModel.AxisTitleVerical = value.AxisTitleV;
                    this._viewModel.AxisTitleHorizontal = value.AxisTitleH;
                    this._viewModel.BarCombineMode = value.BarCombineMode;
                    this._viewModel.ChartOrientation = value.ChartOrientation;
                    this._viewModel.GapLength = value.GapLength;
                    this._viewModel.IsShowLabelsEnabled = value.IsShowLabelsEnabled;
                    this._viewModel.MajorLinesVisibility = value.MajorLinesVisibility;
                    this._viewModel.ShowLabels = value.ShowLabels;
                }
            }
        }

        public List<BaseData> Data
        {
            get
            {
                return this._data;
            }

            // Both fields end up referring to the same list instance.
            set
            {
                this._data = value;
                this._dataOri = value;
                if (this._pieSeries != null)
                {
                    // Rebinding the series to the new list makes the chart read the new items.
                    this._pieSeries.DataContext = this._data;

                    this._pieSeries.InvalidateVisual();
                    // Each data replacement sets the label strategy back to spider aligned,
                    // discarding any earlier choice.
                    this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.SpiderAligned };
                    // Setting IsChecked from code raises Checked rather than Click, so the
                    // handlers do not run; the strategy assigned just above is what takes effect.
                    this.RadioSpiderAlignedInwards.IsChecked = true;
                }
            }
        }
        #endregion

        #region Public Methods and Operators

        public void ExportToPng(string filename)
        {
            // Create truncates an existing file, so no trailing bytes of an older image remain.
            using (Stream fileStream = File.Open(filename, FileMode.Create))
            {
                this.ChartMain.ExportToImage(fileStream, new PngBitmapEncoder());
            }
        }

        /// <summary>
        /// Makes the radio buttons match the current strategy, for example after code has set
        /// SmartLabelsStrategy directly. A null strategy maps to the disable option.
        /// </summary>
        public void SelectStrategyRadioButton()
        {
            if (this.ChartMain.SmartLabelsStrategy == null)
            {
                this.RadioDisableSmartLabel.IsChecked = true;
                return;
            }

            // The cast throws InvalidCastException if the chart holds a strategy of another type.
            // Since DisplayMode has one value, at most one of the checks below matches; a mode
            // with no matching button leaves the selection unchanged.
            var strategy = (PieChartSmartLabelsStrategy)this.ChartMain.SmartLabelsStrategy;
            if (strategy.DisplayMode == PieChartLabelsDisplayMode.Basic)
            {
                this.RadioBasic.IsChecked = true;
            }

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.Outside)
            {
                this.RadioOutside.IsChecked = true;
            }

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAligned)
            {
                this.RadioSpiderAlignedInwards.IsChecked = true;
            }

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderUnaligned)
            {
                this.RadioSpiderUnaligned.IsChecked = true;
            }

            if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAlignedOutwards)
            {
                this.RadioSpiderAlignedOutwards.IsChecked = true;
            }
        }

        /// <summary>
        /// Changes only the checked button; the chart's SmartLabelsStrategy is left as it is.
        /// </summary>
        public void ResetStrategyRadioButton()
        {
            this.RadioSpiderAlignedInwards.IsChecked = true;
        }

        public void SetLanguage(string langString)
        {
            // The upper-cased name is matched whole or by its region part against the enum names, so
            // CN and zh-CN give Chinese, JP and ja-JP Japanese; any other falls through to English.
            string lang = langString.ToUpper();

            // Prefixing both sides with a hyphen means "JP" matches whole and "ja-JP" matches on
            // its region part, but a name like "XJP" does not.
            if (("-" + lang).EndsWith("-" + MdLanguage.Jp.ToString().ToUpper()))
            {
                this.LabelStrategyTitle.Content = "スマート・ラベル形式";
                this.RadioDisableSmartLabel.Content = "スマート・ラベル形式を無効";
                this.RadioSpiderAlignedInwards.Content = "直線状で内向き表示";
                this.RadioOutside.Content = "外部";
                this.RadioBasic.Content = "Basic";
                this.RadioSpiderUnaligned.Content = "線で繋がった形式";
                this.RadioSpiderAlignedOutwards.Content = "スポーク上に外向き表示";
                // Returning here keeps the English captions below from overwriting the Japanese
                // ones.
                return;
            }

            if (("-" + lang).EndsWith("-" + MdLanguage.Cn.ToString().ToUpper()))
            {
                this.LabelStrategyTitle.Content = "标签位置";
                this.RadioDisableSmartLabel.Content = "禁用标签";
                this.RadioSpiderAlignedInwards.Content = "图表内";
                this.RadioOutside.Content = "图表外";
                this.RadioBasic.Content = "默认";
                this.RadioSpiderUnaligned.Content = "蜘蛛状";
                this.RadioSpiderAlignedOutwards.Content = "图表外呈蜘蛛状";
                return;
            }

            // Reached for every culture name that matched neither check above, including an empty
            // string.
            this.LabelStrategyTitle.Content = "Smart label strategy";
            this.RadioDisableSmartLabel.Content = "Disable Smart Label";
            this.RadioSpiderAlignedInwards.Content = "Spider aligned inwards";
            this.RadioOutside.Content = "Outside";
            this.RadioBasic.Content = "Basic";
            this.RadioSpiderUnaligned.Content = "Spider unaligned";
            this.RadioSpiderAlignedOutwards.Content = "Spider aligned outwards";
        }
        #endregion

        #region Methods

        private void RadioButtonDisableSmartLabels_Click(object sender, RoutedEventArgs e)
        {
            // A null strategy turns smart labels off; SelectStrategyRadioButton reads null back as
            // this option.
            this.ChartMain.SmartLabelsStrategy = null;
        }

        private void RadioButtonBasic_Click(object sender, RoutedEventArgs e)
        {
            // No DisplayMode is set, so the strategy keeps the library's default mode.
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy();
        }

        private void RadioButtonOutside_Click(object sender, RoutedEventArgs e)
        {
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.Outside };
        }

        private void RadioButtonSpider_Click(object sender, RoutedEventArgs e)
        {
            // This handler is wired to the spider aligned inwards button and sets the same mode
            // that the Data setter selects.
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.SpiderAligned };
        }

        private void RadioButtonSpiderUnaligned_Click(object sender, RoutedEventArgs e)
        {
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.SpiderUnaligned };
        }

        private void RadioButtonSpiderAlignedOutwards_Click(object sender, RoutedEventArgs e)
        {
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy { DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedOutwards };
        }
        #endregion
    }
}
