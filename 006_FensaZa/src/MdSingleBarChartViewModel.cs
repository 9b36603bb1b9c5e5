/*
 * Holds the display settings of a single bar chart built with Telerik ChartView, and raises a
 * property-change notification whenever a setting actually changes value. The constructor writes
 * the backing fields directly with values that match the Cluster preset and a vertical
 * orientation, so only the palette setup raises notifications during construction. Changing
 * BarCombineMode resets the label switches and then applies a per-mode axis preset. Changing
 * ChartOrientation moves the major grid lines. These follow-up updates go through the public
 * setters, so bound views get one notification for each dependent setting that differs.
 */
namespace FensaZa
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    using Telerik.Charting;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;

    public class MdSingleBarChartViewModel : ViewModelBase
    {
        /// <summary>
        /// Outside the constructor these fields are written only through their properties, so every
        /// later change passes the equality guard and notifies.
        /// </summary>
        private ChartSeriesCombineMode _barCombineMode;
        private Orientation _chartOrientation;

        private bool _isShowLabelsEnabled;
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
        /// The seeded values equal what the update helpers would produce for Cluster and Vertical:
        /// labels off but enabled, Y grid lines, gap 0.2, step 5000 and max 20000. The first real
        /// mode or orientation change therefore starts from a consistent state.
        /// </summary>
        public MdSingleBarChartViewModel()
        {
            _barCombineMode = ChartSeriesCombineMode.Cluster;
            _chartOrientation = Orientation.Vertical;

            _isShowLabelsEnabled = true;
            _showLabels = false;

            _gapLength = 0.2;

            _axisTitleHorizontal = string.Empty;
            _axisTitleVerical = "Bank";
            _axisLabelFormat = "n0";
            _axisStep = 5000;
            _axisMaxValue = 20000;

            _majorLinesVisibility = GridLineVisibility.Y;

            _axisLabelFitMode = AxisLabelFitMode.Rotate;

            // This goes through the property setters, so Palettes and Palette each raise a
            // notification during construction.
            this.InitializePalettePresets();
        }

        public ChartSeriesCombineMode BarCombineMode
        {
            get
            {
                return _barCombineMode;
            }

            set
            {
                // Assigning the current mode again does nothing, so the preset is not reapplied
                // and ShowLabels is not cleared.
                if (_barCombineMode != value)
                {
                    _barCombineMode = value;

                    this.OnPropertyChanged("BarCombineMode");

                    // Labels are reset before the axis preset, and both run after the
                    // BarCombineMode notification. Listeners therefore see the new mode first,
                    // then each dependent property that changed.
                    this.UpdateLabelsConfiguration(this._barCombineMode);
                    this.UpdateAxisConfiguration(this._barCombineMode);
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

                    // Only a real orientation change reaches this call, and it keeps
                    // MajorLinesVisibility in step with the new orientation.
                    this.UpdateMajorLinesVisibility(this._chartOrientation);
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
                // Exact double comparison: setting 0.2 while the value is already 0.2 raises
                // nothing, which the presets rely on to avoid redundant notifications.
                if (_gapLength != value)
                {
                    _gapLength = value;
                    this.OnPropertyChanged("GapLength");
                }
            }
        }

        /// <summary>
        /// The presets pair this with AxisStep. Cluster gives 20000 / 5000 = 4 steps, and Stack100
        /// gives 1 / 0.25 = 4 steps.
        /// </summary>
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
                // C# string inequality compares text, so assigning equal text held in a different
                // string instance raises no notification.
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
                // List<T> does not overload the operator, so this compares references. A new list
                // with the same contents still notifies, while adding to or removing from the
                // current list in place raises nothing.
                if (_palettes != value)
                {
                    _palettes = value;
                    this.OnPropertyChanged("Palettes");
                }
            }
        }

        /// <summary>
        /// Builds the 20 preset palettes offered for selection, then selects Windows8, which is
        /// among them. A selector bound to both properties can therefore show the current choice.
        /// Palettes is assigned first so the list exists before the selection notification arrives.
        /// </summary>
        private void InitializePalettePresets()
        {
            List<ChartPalette> chartPalettes = new List<ChartPalette>
                                                   {
                                                       ChartPalettes.Material,
                                                       ChartPalettes.Office2016,
                                                       ChartPalettes.Green,
                                                       ChartPalettes.VisualStudio2013,
                                                       ChartPalettes.Office2013,
                                                       ChartPalettes.Windows8,
                                                       ChartPalettes.Arctic,
                                                       ChartPalettes.Autumn,
                                                       ChartPalettes.Cold,
                                                       ChartPalettes.Flower,
                                                       ChartPalettes.Forest,
                                                       ChartPalettes.Grayscale,
                                                       ChartPalettes.Ground,
                                                       ChartPalettes.Lilac,
                                                       ChartPalettes.Natural,
                                                       ChartPalettes.Pastel,
                                                       ChartPalettes.Rainbow,
                                                       ChartPalettes.Spring,
                                                       ChartPalettes.Summer,
                                                       ChartPalettes.Warm
                                                   };
            this.Palettes = chartPalettes;
            this.Palette = ChartPalettes.Windows8;
        }

        /// <summary>
        /// Horizontal gives X grid lines. Every other value, including Vertical, gives Y, which
        /// matches the constructor's default.
        /// </summary>
        private void UpdateMajorLinesVisibility(Orientation chartOrientation)
        {
            if (chartOrientation == Orientation.Horizontal)
            {
                this.MajorLinesVisibility = GridLineVisibility.X;
            }
            else
            {
                this.MajorLinesVisibility = GridLineVisibility.Y;
            }
        }

        /// <summary>
        /// Always switches labels off, and allows them only in Cluster mode. Switching to Stack
        /// leaves ShowLabels false and disabled. Switching back to Cluster enables the option again
        /// but leaves the labels off until the user turns them on.
        /// </summary>
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            this.ShowLabels = false;
            this.IsShowLabelsEnabled = mode == ChartSeriesCombineMode.Cluster;
        }

        /// <summary>
        /// Each preset resets the gap, title, label format, step and maximum together. A mode with
        /// no case here leaves the axis settings as they were, although the labels are still
        /// disabled for it.
        /// </summary>
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {
            switch (mode)
            {
                case ChartSeriesCombineMode.Cluster:
                {
                    this.GapLength = 0.2;
                    this.AxisTitleVerical = "Bank";
                    this.AxisLabelFormat = "n0";
                    this.AxisStep = 5000;
                    this.AxisMaxValue = 20000;
                    break;
                }

                // Full-stack mode shows shares: "p0" formats 0.25 as 25%, so the axis reads 0% to
                // 100% in 25% steps. The wider 0.5 gap is shared with Stack.
                case ChartSeriesCombineMode.Stack100:
                {
                    this.GapLength = 0.5;
                    this.AxisTitleVerical = "Bank";
                    this.AxisLabelFormat = "p0";

                    this.AxisStep = 0.25;
                    this.AxisMaxValue = 1;
                    break;
                }

                // Stacked totals need a taller axis than Cluster, so the maximum rises to 70000
                // with a step of 16500.
                case ChartSeriesCombineMode.Stack:
                {
                    this.GapLength = 0.5;
                    this.AxisTitleVerical = "Bank";
                    this.AxisLabelFormat = "n0";

                    this.AxisStep = 16500;
                    this.AxisMaxValue = 70000;
                    break;
                }
            }
        }
    }
}
