/*
 * Hosts a pie chart whose single series is bound to a list of BaseData slices, and lets the user
 * pick how slice labels are placed. The Connect method in the other part of this class maps markup
 * elements to fields and wires each strategy radio button to a Click handler here; each handler
 * replaces the chart's SmartLabelsStrategy. Chart settings flow one way, from ChartProp into the
 * view model taken from DataContext. Assigning Data rebinds the series and resets labels to
 * SpiderAlignedInwards. SelectStrategyRadioButton does the reverse sync, from the current strategy
 * back to the radios. SetLanguage fills the radio captions from the current culture name.
 */
namespace FensaZa
{
    using Telerik.Charting;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    using Telerik.Windows.Media.Imaging;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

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
        /// Read from DataContext after InitializeComponent has loaded the markup. The cast throws
        /// if DataContext holds another type, and the field stays null if DataContext is null.
        /// </summary>
        private readonly MdPieChartViewModel _viewModel;
        private List<BaseData> _data;
        /// <summary>
        /// Holds the same list reference as _data, not a copy. It is set only by the Data setter
        /// and stays null after the three-argument constructor.
        /// </summary>
        private List<BaseData> _dataOri;
        private ChartProp _chartProp;

        /// <summary>
        ///     Shows the labels for each Pie slice.
        /// </summary>
        public bool ShowLabel
        {
            // Forwards straight to the series, so it relies on _pieSeries, which both constructors
            // set.
            get { return this._pieSeries.ShowLabels; }
            set { this._pieSeries.ShowLabels = value; }
        }

        /// <summary>
        ///     Palette that will change the color of each pie.
        /// </summary>
        public ChartPalette Palette
        {
            get { return _palette; }
            set
            {
                this._palette = value;
                // Only the view model receives the palette here. Colors already written to
                // BaseData.Color by the three-argument constructor are not recomputed.
                this._viewModel.Palette = value;
            }
        }

        /// <summary>
        /// chart Property
        /// </summary>
        public ChartProp ChartProperties
        {
            get
            {
                return this._chartProp;
            }
            set
            {
                // The new value is stored and pushed to the view model only when it is
                // not null, so assigning null is ignored.
                if (value != null)
                {
                    this._chartProp = value;
                    // The guard lets the property be set even when DataContext did not yield a
                    // view model. The chosen ChartProp is still kept in _chartProp.
                    if (this._viewModel != null)
                    {
                        // These eleven copies match the ones in the three-argument constructor, so
                        // a property added to one place needs adding to the other.
                        this._viewModel.AxisLabelFormat = this._chartProp.AxisLabelFormat;
                        this._viewModel.AxisMaxValue = this._chartProp.AxisMaxValue;
                        this._viewModel.AxisStep = this._chartProp.AxisStep;
                        this._viewModel.AxisTitleVerical = this._chartProp.AxisTitleV;
                        this._viewModel.AxisTitleHorizontal = this._chartProp.AxisTitleH;
                        this._viewModel.BarCombineMode = this._chartProp.BarCombineMode;
                        this._viewModel.ChartOrientation = this._chartProp.ChartOrientation;
                        this._viewModel.GapLength = this._chartProp.GapLength;
                        this._viewModel.IsShowLabelsEnabled = this._chartProp.IsShowLabelsEnabled;
                        this._viewModel.MajorLinesVisibility = this._chartProp.MajorLinesVisibility;
                        this._viewModel.ShowLabels = this._chartProp.ShowLabels;
                    }
                }
            }
        }

        /// <summary>
        /// data
        /// </summary>
        public List<BaseData> Data
        {
            get
            {
                return this._data;
            }
            set
            {
                // A null value is stored as is. It then becomes the series DataContext without any
                // check.
                this._data = value;
                this._dataOri = value;
                // Unlike the three-argument constructor, this path assigns no palette colors to
                // the items.
                if (this._pieSeries != null)
                {
                    this._pieSeries.DataContext = this._data;
                    this._pieSeries.InvalidateVisual();

                    // Every data change discards any label strategy the user picked and restores
                    // SpiderAlignedInwards.
                    ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy()
                    {
                        DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedInwards
                    };

                    // Setting IsChecked in code does not raise Click. The strategy is therefore
                    // assigned directly above, and the radio is only synced here.
                    RadioSpiderAlignedInwards.IsChecked = true;
                }
            }
        }

        public MdPieChartControl()
        {
            this._fontFamily = "楷体";
            this._fontSize = 10d;
            this.InitializeComponent();
            // Assumes the chart's markup declares at least one series; indexing an empty
            // collection throws.
            this._pieSeries = this.ChartMain.Series[0];
            this._data = new List<BaseData>();
            this._chartProp = new ChartProp();
            this._viewModel = (MdPieChartViewModel)this.DataContext;
            this._pieSeries.ShowLabels = true;
            this._pieSeries.DataContext = this._data;
            // Written to the field, not through Palette, so the view model receives no palette
            // from this constructor.
            this._palette = ChartPalettes.Material;

            // The culture name, for example "en-US", is passed on; SetLanguage upper-cases it
            // before comparing.
            string languageType = Thread.CurrentThread.CurrentCulture.Name;
            this.SetLanguage(languageType);
        }

        /// <summary>
        /// Creates the control with its data, palette and chart properties.
        /// </summary>
        /// <param name="data">slices to show</param>
        /// <param name="palette">palette that colors the slices</param>
        /// <param name="chartProp">chart properties</param>
        public MdPieChartControl(
            List<BaseData> data, ChartPalette palette, ChartProp chartProp)
        {
            this._fontFamily = "楷体";
            this._fontSize = 10d;
            this.InitializeComponent();
            this._viewModel = (MdPieChartViewModel)this.DataContext;

            // The check runs after InitializeComponent and the view model read. Those steps have
            // already happened when the exception is thrown.
            if (data == null)
            {
                throw new Exception("数据类型不能为空");
            }

            // _chartProp is assigned before its null check. A null chartProp therefore still
            // throws below.
            this._chartProp = chartProp;

            if (chartProp == null)
            {
                throw new Exception("chart的属性不能为空");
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
            // Zero palette entries make k % numBerOfColor divide by zero once data has any items.
            // A null palette fails here with a NullReferenceException.
            var numBerOfColor = this._palette.GlobalEntries.Count;

            // Colors cycle through the palette. With 3 entries and 5 items, items get entries 0,
            // 1, 2, 0, 1. The caller's BaseData objects are modified in place.
            for (int k = 0; k < data.Count; k++)
            {
                var fillBrush = this._palette.GlobalEntries[k % numBerOfColor].Fill;
                data[k].Color = fillBrush;
            }

            // Stores the caller's list itself, so later changes the caller makes to that list are
            // seen through Data.
            this._data = data;
            this._pieSeries.ShowLabels = true;
            this._pieSeries.DataContext = this._data;

            string languageType = Thread.CurrentThread.CurrentCulture.Name;
            this.SetLanguage(languageType);
        }

        /// <summary>
        /// export to png
        /// </summary>
        /// <param name="filename">path of the image file</param>
        public void ExportToPng(string filename)
        {
            // Create truncates an existing file, so no trailing bytes of an older image remain.
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                // The using block closes the file even if the export throws, which can leave a
                // partly written file.
                this.ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }

        /// <summary>
        /// set smart labels strategy
        /// </summary>
        public void SelectStrategyRadioButton()
        {
            // A null strategy means smart labels are off, which maps to the disable radio. That is
            // the state RadioButtonDisableSmartLabels_Click produces.
            if (this.ChartMain.SmartLabelsStrategy != null)
            {
                // Expects any non-null strategy to be a PieChartSmartLabelsStrategy. With `as`,
                // another type gives null, and reading DisplayMode then throws.
                var strategy = this.ChartMain.SmartLabelsStrategy as PieChartSmartLabelsStrategy;
                // At most one of these independent checks matches. A DisplayMode outside these
                // five leaves the radios unchanged.
                if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAlignedOutwards)
                {
                    this.RadioSpiderAlignedOutwards.IsChecked = true;
                }

                if (strategy.DisplayMode == PieChartLabelsDisplayMode.Default)
                {
                    this.RadioBasic.IsChecked = true;
                }

                if (strategy.DisplayMode == PieChartLabelsDisplayMode.Outside)
                {
                    this.RadioOutside.IsChecked = true;
                }

                if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAlignedInwards)
                {
                    this.RadioSpiderAlignedInwards.IsChecked = true;
                }

                if (strategy.DisplayMode == PieChartLabelsDisplayMode.SpiderUnaligned)
                {
                    this.RadioSpiderUnaligned.IsChecked = true;
                }
            }
            else
            {
                this.RadioDisableSmartLabel.IsChecked = true;
            }
        }

        /// <summary>
        /// reset radio button
        /// </summary>
        public void ResetStrategyRadioButton()
        {
            // Only the radio changes. The chart's current strategy is kept, because setting
            // IsChecked does not raise Click.
            this.RadioSpiderAlignedInwards.IsChecked = true;
        }

        /// <summary>
        /// Sets the captions of the label strategy controls for the given culture name.
        /// </summary>
        /// <param name="langString">culture name</param>
        public void SetLanguage(string langString)
        {
            // ToUpper uses the current culture. Any name that is not exactly one of the two tags
            // falls to the last branch.
            string tag = langString.ToUpper();
            if (tag == "LANGUAGE_B")
            {
                this.LabelStrategyTitle.Content = "STRATEGY_TITLE_B";
                this.RadioDisableSmartLabel.Content = "DISABLE_SMART_LABELS_B";
                this.RadioBasic.Content = "BASIC_A";
                this.RadioOutside.Content = "OUTSIDE_B";
                this.RadioSpiderUnaligned.Content = "SPIDER_UNALIGNED_B";
                this.RadioSpiderAlignedInwards.Content = "SPIDER_ALIGNED_INWARDS_B";
                this.RadioSpiderAlignedOutwards.Content = "SPIDER_ALIGNED_OUTWARDS_B";
            }
            else if (tag == "LANGUAGE_C")
            {
                this.LabelStrategyTitle.Content = "STRATEGY_TITLE_C";
                this.RadioDisableSmartLabel.Content = "DISABLE_SMART_LABELS_C";
                this.RadioBasic.Content = "BASIC_C";
                this.RadioOutside.Content = "OUTSIDE_C";
                this.RadioSpiderUnaligned.Content = "SPIDER_UNALIGNED_C";
                this.RadioSpiderAlignedInwards.Content = "SPIDER_ALIGNED_INWARDS_C";
                this.RadioSpiderAlignedOutwards.Content = "SPIDER_ALIGNED_OUTWARDS_C";
            }
            else
            {
                this.LabelStrategyTitle.Content = "STRATEGY_TITLE_A";
                this.RadioDisableSmartLabel.Content = "DISABLE_SMART_LABELS_A";
                this.RadioBasic.Content = "BASIC_A";
                this.RadioOutside.Content = "OUTSIDE_A";
                this.RadioSpiderUnaligned.Content = "SPIDER_UNALIGNED_A";
                this.RadioSpiderAlignedInwards.Content = "SPIDER_ALIGNED_INWARDS_A";
                this.RadioSpiderAlignedOutwards.Content = "SPIDER_ALIGNED_OUTWARDS_A";
            }
        }

        /// <summary>
        /// Event changes the DisplayMode to None.
        /// </summary>
        private void RadioButtonDisableSmartLabels_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the strategy turns smart label placement off entirely rather than picking a
            // mode.
            this.ChartMain.SmartLabelsStrategy = null;
        }

        /// <summary>
        /// Event changes the DisplayMode to Default.
        /// </summary>
        private void RadioButtonBasic_Click(object sender, RoutedEventArgs e)
        {
            // Each handler builds a new strategy object instead of changing the current one's
            // DisplayMode. SelectStrategyRadioButton maps the default mode back to RadioBasic.
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy();
        }

        /// <summary>
        /// Event changes the DisplayMode to Outside.
        /// </summary>
        private void RadioButtonOutside_Click(object sender, RoutedEventArgs e)
        {
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
            {
                DisplayMode = PieChartLabelsDisplayMode.Outside
            };
        }

        /// <summary>
        /// Event changes the DisplayMode to SpiderAlignedInwards.
        /// </summary>
        private void RadioButtonSpider_Click(object sender, RoutedEventArgs e)
        {
            // Connect wires this handler to RadioSpiderAlignedInwards. This is the same mode the
            // Data setter and ResetStrategyRadioButton treat as the default choice.
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
            {
                DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedInwards
            };
        }

        /// <summary>
        /// Event changes the DisplayMode to SpiderUnaligned.
        /// </summary>
        private void RadioButtonSpiderUnaligned_Click(object sender, RoutedEventArgs e)
        {
            // Mapped back to RadioSpiderUnaligned by SelectStrategyRadioButton.
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
            {
                DisplayMode = PieChartLabelsDisplayMode.SpiderUnaligned
            };
        }

        /// <summary>
        /// Event changes the DisplayMode to SpiderAlignedOutwards.
        /// </summary>
        private void RadioButtonSpiderAlignedOutwards_Click(object sender, RoutedEventArgs e)
        {
            // Mapped back to RadioSpiderAlignedOutwards by SelectStrategyRadioButton.
            this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
            {
                DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedOutwards
            };
        }
    }
}
