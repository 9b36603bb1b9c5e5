/*
 * Holds the display settings for a Telerik chart view as bindable properties. Every setter stores
 * the value and raises PropertyChanged only when the value actually differs. Two setters cascade
 * into other properties. Changing BarCombineMode resets the label options and applies an axis
 * preset for that mode. Changing ChartOrientation picks the major grid lines. The constructor
 * writes fields directly, so its defaults raise no notifications, apart from the palette setup,
 * which goes through the setters.
 */
namespace FensaZa
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    using Telerik.Charting;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;

    public class MdRangeChartControlViewModel : ViewModelBase
    {
        #region Plot Area fields

        /// <summary>
        /// Starts as Cluster, and the constructor's axis defaults match the Cluster branch of
        /// UpdateAxisConfiguration.
        /// </summary>
        private ChartSeriesCombineMode _barCombineMode;
        private Orientation _chartOrientation;
        /// <summary>
        /// Gates whether the user may toggle ShowLabels; it is true only while the combine mode is
        /// Cluster.
        /// </summary>
        private bool _isShowLabelsEnabled;
        private bool _showLabels;
        /// <summary>
        /// Fraction of each category slot left empty between bar groups: 0.2 for Cluster and 0.5
        /// for both stacked modes.
        /// </summary>
        private double _gapLength;
        private double _axisMaxValue;
        private double _axisStep;
        private string _axisTitleHorizontal;
        private string _axisTitleVerical;
        private string _axisLabelFormat;
        private GridLineVisibility _majorLinesVisibility;

        private ChartPalette _palette;
        /// <summary>
        /// Filled once by InitializePalettePresets; Palette is expected to be one of these entries.
        /// </summary>
        private List<ChartPalette> _palettes;

        private AxisLabelFitMode _axisLabelFitMode;

        #endregion Plot Area fields

        #region 构造器
        /// <summary>
        /// Sets each field to the state that the Cluster mode and Vertical orientation would
        /// produce through the setters. This avoids running the cascades during construction. If a
        /// default here changes, keep it consistent with UpdateAxisConfiguration and
        /// UpdateMajorLinesVisibility, or the first mode switch back to Cluster will show different
        /// values.
        /// </summary>
        public MdRangeChartControlViewModel()
        {
            _axisLabelFitMode = AxisLabelFitMode.Rotate;
            _isShowLabelsEnabled = true;
            _axisTitleVerical = "人";
            _barCombineMode = ChartSeriesCombineMode.Cluster;
            _chartOrientation = Orientation.Vertical;

            this.InitializePalettePresets();
            // Y matches what UpdateMajorLinesVisibility returns for the Vertical orientation set
            // above.
            _majorLinesVisibility = GridLineVisibility.Y;

            _gapLength = 0.2;
            _axisMaxValue = 20000;
            _axisStep = 5000;
            _axisTitleHorizontal = "百分点";
            _axisLabelFormat = "0.#";
        }
        #endregion

        #region PlotArea


        public ChartSeriesCombineMode BarCombineMode
        {
            get
            {
                return _barCombineMode;
            }
            set
            {
                // Each mode change below raises its own notification first, then the dependent
                // properties follow. Reassigning the current mode does nothing, so ShowLabels is
                // not reset.
                if (_barCombineMode != value)
                {
                    _barCombineMode = value;
                    this.OnPropertyChanged("BarCombineMode");

                    // Labels must be reset before the axis preset. Both run on every real change,
                    // including the switch back to Cluster.
                    this.UpdateLabelsConfiguration(_barCombineMode);
                    this.UpdateAxisConfiguration(_barCombineMode);
                }
            }
        }

        public bool ShowLabels
        {
            get
            {
                return _showLabels;
            }
            set
            {
                if (_showLabels != value)
                {
                    _showLabels = value;
                    this.OnPropertyChanged("ShowLabels");
                }
            }
        }

        public bool IsShowLabelsEnabled
        {
            get
            {
                return _isShowLabelsEnabled;
            }
            set
            {
                if (_isShowLabelsEnabled != value)
                {
                    _isShowLabelsEnabled = value;
                    this.OnPropertyChanged("IsShowLabelsEnabled");
                }
            }
        }

        public Orientation ChartOrientation
        {
            get
            {
                return _chartOrientation;
            }
            set
            {
                if (_chartOrientation != value)
                {
                    _chartOrientation = value;
                    this.OnPropertyChanged("ChartOrientation");

                    this.UpdateMajorLinesVisibility(_chartOrientation);
                }
            }
        }

        public double GapLength
        {
            get
            {
                return _gapLength;
            }
            set
            {
                // Doubles are compared exactly, so 0.2 and a value that differs only by rounding
                // still count as a change. Assigning NaN raises a notification every time, because
                // NaN != NaN is true.
                if (_gapLength != value)
                {
                    _gapLength = value;
                    this.OnPropertyChanged("GapLength");
                }
            }
        }

        #endregion

        #region Axis

        public double AxisMaxValue
        {
            get
            {
                return _axisMaxValue;
            }
            set
            {
                if (_axisMaxValue != value)
                {
                    _axisMaxValue = value;
                    this.OnPropertyChanged("AxisMaxValue");
                }
            }
        }

        public double AxisStep
        {
            get
            {
                return _axisStep;
            }
            set
            {
                if (_axisStep != value)
                {
                    _axisStep = value;
                    this.OnPropertyChanged("AxisStep");
                }
            }
        }

        public string AxisTitleHorizontal
        {
            get
            {
                return _axisTitleHorizontal;
            }
            set
            {
                if (_axisTitleHorizontal != value)
                {
                    _axisTitleHorizontal = value;
                    this.OnPropertyChanged("AxisTitleHorizontal");
                }
            }
        }

        public string AxisTitleVerical
        {
            get
            {
                return _axisTitleVerical;
            }
            set
            {
                if (_axisTitleVerical != value)
                {
                    _axisTitleVerical = value;
                    this.OnPropertyChanged("AxisTitleVerical");
                }
            }
        }
        /// <summary>
        /// The public name differs from the field and from the other Axis* properties. The string
        /// passed to OnPropertyChanged must match the property name, "LabelFitMode", for bindings
        /// to refresh.
        /// </summary>
        public AxisLabelFitMode LabelFitMode
        {
            get
            {
                return _axisLabelFitMode;
            }
            set
            {
                if (_axisLabelFitMode != value)
                {
                    _axisLabelFitMode = value;
                    this.OnPropertyChanged("LabelFitMode");
                }
            }
        }

        /// <summary>
        /// This is a .NET custom numeric format. "0.#" prints 12345 as "12345" and 2.56 as "2.6".
        /// The "0.#%" form used in Stack100 mode multiplies by 100, so 0.25 shows as "25%".
        /// </summary>
        public string AxisLabelFormat
        {
            get
            {
                return _axisLabelFormat;
            }
            set
            {
                if (_axisLabelFormat != value)
                {
                    _axisLabelFormat = value;
                    this.OnPropertyChanged("AxisLabelFormat");
                }
            }
        }

        public GridLineVisibility MajorLinesVisibility
        {
            get
            {
                return _majorLinesVisibility;
            }
            set
            {
                if (_majorLinesVisibility != value)
                {
                    _majorLinesVisibility = value;
                    this.OnPropertyChanged("MajorLinesVisibility");
                }
            }
        }

        #endregion

        #region 配色

        public ChartPalette Palette
        {
            get
            {
                return _palette;
            }
            set
            {
                // This is a reference comparison, so assigning the same palette instance is
                // ignored.
                if (_palette != value)
                {
                    _palette = value;
                    this.OnPropertyChanged("Palette");
                }
            }
        }

        public List<ChartPalette> Palettes
        {
            get
            {
                return _palettes;
            }
            set
            {
                if (_palettes != value)
                {
                    _palettes = value;
                    this.OnPropertyChanged("Palettes");
                }
            }
        }

        /// <summary>
        /// Builds the 20 preset palettes offered for selection. It assigns them through the public
        /// setters, so PropertyChanged fires for Palettes and Palette during construction.
        /// Windows8, which is also in the list, becomes the initial selection.
        /// </summary>
        private void InitializePalettePresets()
        {
            List<ChartPalette> palettes = new List<ChartPalette>();

            palettes.Add(ChartPalettes.Material);
            palettes.Add(ChartPalettes.Office2016);
            palettes.Add(ChartPalettes.Green);
            palettes.Add(ChartPalettes.VisualStudio2013);
            palettes.Add(ChartPalettes.Office2013);
            palettes.Add(ChartPalettes.Windows8);
            palettes.Add(ChartPalettes.Arctic);
            palettes.Add(ChartPalettes.Autumn);
            palettes.Add(ChartPalettes.Cold);
            palettes.Add(ChartPalettes.Flower);
            palettes.Add(ChartPalettes.Forest);
            palettes.Add(ChartPalettes.Grayscale);
            palettes.Add(ChartPalettes.Ground);
            palettes.Add(ChartPalettes.Lilac);
            palettes.Add(ChartPalettes.Natural);
            palettes.Add(ChartPalettes.Pastel);
            palettes.Add(ChartPalettes.Rainbow);
            palettes.Add(ChartPalettes.Spring);
            palettes.Add(ChartPalettes.Summer);
            palettes.Add(ChartPalettes.Warm);

            this.Palettes = palettes;

            this.Palette = ChartPalettes.Windows8;
        }

        /// <summary>
        /// Horizontal orientation shows X grid lines, and any other orientation shows Y. The
        /// MajorLinesVisibility setter then raises its own notification if the value changed.
        /// </summary>
        private void UpdateMajorLinesVisibility(Orientation chartOrientation)
        {
            this.MajorLinesVisibility = chartOrientation == Orientation.Horizontal ? GridLineVisibility.X : GridLineVisibility.Y;
        }

        #endregion

        #region 模式方法
        /// <summary>
        /// ShowLabels is turned off on every mode change. Because IsShowLabelsEnabled is true only
        /// for Cluster, a label toggle that was left on cannot stay on while its control is
        /// disabled. Stack, Stack100 and any other mode leave the labels off and locked.
        /// </summary>
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            this.ShowLabels = false;
            this.IsShowLabelsEnabled = mode == ChartSeriesCombineMode.Cluster;
        }

        /// <summary>
        /// Applies an axis preset per combine mode. Stack100 returns early. Modes other than
        /// Stack100, Stack and Cluster, such as None, leave every axis setting as the previous mode
        /// set it.
        /// </summary>
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {
            if (mode == ChartSeriesCombineMode.Stack100)
            {
                // Stack100 plots each stack as shares of 1, so the axis runs from 0 to 1 in
                // quarter steps. With the percent format, the labels read 0%, 25%, 50%, 75% and
                // 100%, assuming the axis starts at zero.
                this.GapLength = 0.5;
                this.AxisMaxValue = 1;
                this.AxisStep = 0.25;
                this.AxisTitleVerical = "百分点";
                this.AxisLabelFormat = "0.#%";
                return;
            }

            if (mode == ChartSeriesCombineMode.Stack)
            {
                this.GapLength = 0.5;
                // Stacked totals exceed the single bars, so the range grows to 70000. With step
                // 16500 and a zero start, the ticks fall at 0, 16500, 33000, 49500 and 66000. The
                // maximum is not a multiple of the step, so no tick is drawn at 70000.
                AxisMaxValue = 70000;
                AxisStep = 16500;
                this.AxisTitleVerical = "人";
                this.AxisLabelFormat = "0.#";
            }
            else if (mode == ChartSeriesCombineMode.Cluster)
            {
                // These values repeat the constructor defaults, so returning to Cluster restores
                // the initial axis.
                this.GapLength = 0.2;
                this.AxisMaxValue = 20000;
                this.AxisStep = 5000;
                this.AxisTitleVerical = "人";
                this.AxisLabelFormat = "0.#";
            }
        }
        #endregion
    }
}
