/*
 * A view model that holds the bindable settings for a Telerik bar chart with a legend: how bars
 * combine, the chart orientation, the bar gap, the value axis range and step, the axis titles and
 * label format, grid lines and the colour palette. Each property setter raises PropertyChanged
 * only when the new value differs from the stored one. Setting BarCombineMode clears the labels
 * toggle and rewrites the axis settings through their own setters, so each setting that actually
 * changes raises its own notification. Setting ChartOrientation picks which axis draws major grid
 * lines. The constructor writes the Cluster-mode defaults straight into the fields without raising
 * notifications, and then builds the palette list.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace FensaZa
{
    public class MdSingleBarChartWithLegendViewModel : ViewModelBase
    {
        /// <summary>
        /// Drives both the labels toggle and the axis settings whenever it is changed through
        /// BarCombineMode.
        /// </summary>
        private ChartSeriesCombineMode _barCombineMode;
        private Orientation _chartOrientation;
        /// <summary>
        /// After any mode change this is true only for Cluster mode, so the labels toggle can be
        /// used only while bars are clustered.
        /// </summary>
        private bool _isShowLabelsEnabled;
        /// <summary>
        /// Not set in the constructor, so labels start hidden (false).
        /// </summary>
        private bool _showLabels;
        private double _gapLength;
        private double _axisMaxValue;
        private double _axisStep;
        private string _axisTitleHorizontal;
        private string _axisTitleVerical;
        private string _axisLabelFormat;
        private GridLineVisibility _majorLinesVisibility;
        private ChartPalette _palette;
        private List<ChartPalette> _palettes;
        private AxisLabelFitMode _axisLabelFitMode;

        /// <summary>
        /// The fields are assigned directly, so these defaults raise no PropertyChanged events.
        /// They match the values UpdateAxisConfiguration uses for Cluster mode, except the vertical
        /// title: it starts empty here but becomes "Domicile" after any mode change.
        /// </summary>
        public MdSingleBarChartWithLegendViewModel()
        {
            _barCombineMode = ChartSeriesCombineMode.Cluster;

            _chartOrientation = Orientation.Vertical;
            _isShowLabelsEnabled = true;

            _axisMaxValue = 20000;
            _axisStep = 5000;
            _axisTitleHorizontal = "% Payment";
            _axisTitleVerical = "";
            // N0 formats numbers with group separators and no decimals, so 15000 shows as "15,000"
            // in an English culture.
            _axisLabelFormat = "{}{0:N0}";
            _majorLinesVisibility = GridLineVisibility.Y;

            _gapLength = 0.2;  //whitespace

            _axisLabelFitMode = AxisLabelFitMode.Rotate;

            // Runs last and assigns through the Palettes and Palette setters, so those two
            // properties do raise notifications.
            InitializePalettePresets();
        }

        public ChartSeriesCombineMode BarCombineMode
        {
            get
            {
                return _barCombineMode;
            }
            set
            {
                if (_barCombineMode != value)
                {
                    _barCombineMode = value;

                    // The mode change is announced before the dependent properties are rewritten.
                    OnPropertyChanged(nameof(BarCombineMode));

                    // Labels are reset first, then the axis settings are reapplied for the new
                    // mode.
                    UpdateLabelsConfiguration(_barCombineMode);
                    UpdateAxisConfiguration(_barCombineMode);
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
                    OnPropertyChanged(nameof(ShowLabels));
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
                    OnPropertyChanged(nameof(IsShowLabelsEnabled));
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

                    OnPropertyChanged(nameof(ChartOrientation));

                    // Keeps the grid lines in step with the new orientation. Changing the
                    // orientation alone leaves every other setting as it is.
                    UpdateMajorLinesVisibility(_chartOrientation);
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
                if (_gapLength != value)
                {
                    _gapLength = value;
                    OnPropertyChanged(nameof(GapLength));
                }
            }
        }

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
                    OnPropertyChanged(nameof(AxisMaxValue));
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
                    OnPropertyChanged(nameof(AxisStep));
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
                    OnPropertyChanged(nameof(AxisTitleHorizontal));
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
                    OnPropertyChanged(nameof(AxisTitleVerical));
                }
            }
        }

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
                    OnPropertyChanged(nameof(LabelFitMode));
                }
            }
        }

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
                    OnPropertyChanged(nameof(AxisLabelFormat));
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
                    OnPropertyChanged(nameof(MajorLinesVisibility));
                }
            }
        }

        public ChartPalette Palette
        {
            get
            {
                return _palette;
            }
            set
            {
                if (_palette != value)
                {
                    _palette = value;
                    OnPropertyChanged(nameof(Palette));
                }
            }
        }

        /// <summary>
        /// Assigning a new list raises a notification, but adding to or removing from the existing
        /// List&lt;T&gt; does not, because List&lt;T&gt; raises no collection events.
        /// </summary>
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
                    OnPropertyChanged(nameof(Palettes));
                }
            }
        }

        /// <summary>
        /// Builds 20 built-in Telerik presets in a fixed order. It then selects Windows8, which is
        /// one of the listed entries, so a selector bound to Palettes can show it as chosen.
        /// </summary>
        private void InitializePalettePresets()
        {
            var palettes = new List<ChartPalette>();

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

            // The whole list is assigned at once, after it is filled, so bindings see the finished
            // list in a single notification.
            Palettes = palettes;

            Palette = ChartPalettes.Windows8;
        }

        /// <summary>
        /// Horizontal orientation shows major lines for the X axis. Any other orientation shows
        /// them for the Y axis, which matches the constructor's default for Vertical.
        /// </summary>
        private void UpdateMajorLinesVisibility(Orientation chartOrientation)
        {
            if (chartOrientation == Orientation.Horizontal)
            {
                MajorLinesVisibility = GridLineVisibility.X;
            }
            else
            {
                MajorLinesVisibility = GridLineVisibility.Y;
            }
        }

        /// <summary>
        /// Called on every mode change. It always turns labels off first, even when the new mode is
        /// Cluster, so switching from Stack back to Cluster leaves the toggle enabled but
        /// unchecked.
        /// </summary>
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            this.ShowLabels = false;
            this.IsShowLabelsEnabled = mode == ChartSeriesCombineMode.Cluster;
        }

        /// <summary>
        /// Applies the gap, axis range, tick step, vertical title and label format for the three
        /// handled modes. Any other combine mode matches no branch and leaves the previous settings
        /// in place.
        /// </summary>
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {   
            if (mode == ChartSeriesCombineMode.Cluster)
            {
                this.GapLength = 0.2;
                // With a maximum of 20000 and a step of 5000, ticks fall at 0, 5000, 10000, 15000
                // and 20000.
                this.AxisMaxValue = 20000;
                this.AxisStep = 5000;

                this.AxisTitleVerical = "Domicile";
                this.AxisLabelFormat = "{}{0:N0}";

                return;
            }

            if (mode == ChartSeriesCombineMode.Stack)
            {
                // Stacked bars get a wider gap (0.5) and a larger range, since stacked totals
                // grow. With a step of 16500, ticks fall at 0, 16500, 33000, 49500 and 66000, and
                // 70000 is not itself a multiple of the step.
                this.GapLength = 0.5;
                this.AxisMaxValue = 70000;
                this.AxisStep = 16500;

                this.AxisTitleVerical = "Domicile";
                this.AxisLabelFormat = "{}{0:N0}";

                return;
            }

            if (mode == ChartSeriesCombineMode.Stack100)
            {
                this.GapLength = 0.5;
                // The axis runs from 0 to 1 because each stack is shown as a fraction of its
                // total.
                this.AxisMaxValue = 1;
                this.AxisStep = 0.25;

                this.AxisTitleVerical = "Domicile";
                // P0 multiplies by 100 and adds a percent sign, so the 0.25 steps read as 0%, 25%,
                // 50%, 75% and 100% (spacing depends on culture).
                this.AxisLabelFormat = "{}{0:P0}";
            }
        }
    }
}
