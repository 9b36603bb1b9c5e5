/*
 * Holds the settings a Telerik bar chart with a legend binds to: combine mode, orientation,
 * value-axis range, step, format and titles, grid lines, label switches and palette. Each setter
 * raises a change notification only when the value really changes. Two setters cascade. Changing
 * BarCombineMode resets the label switches and applies a per-mode axis preset. Changing
 * ChartOrientation moves the major grid lines. These cascades go through the public setters, so
 * each dependent property raises its own notification after the one that triggered it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace FensaZa
{
    public class MdSingleBarChartWithLegendViewModel : ViewModelBase
    {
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
        /// Palettes are set up first through the property setters. The remaining defaults are then
        /// written straight to the fields, so they raise no notifications. They match the Cluster
        /// preset in UpdateAxisConfiguration, and _showLabels keeps its default of false.
        /// </summary>
        public MdSingleBarChartWithLegendViewModel()
        {
            InitializePalettePresets();

            _barCombineMode = ChartSeriesCombineMode.Cluster;
            _chartOrientation = Orientation.Vertical;
            _isShowLabelsEnabled = true;
            _gapLength = 0.2;
            _axisMaxValue = 20000;
            _axisStep = 5000;
            _axisTitleHorizontal = "axis-horizontal";
            _axisTitleVerical = "Amount";
            _axisLabelFormat = "{0:N0}";

            _majorLinesVisibility = GridLineVisibility.Y;
            _axisLabelFitMode = AxisLabelFitMode.Rotate;
        }
        
        /// <summary>
        /// A real change raises this property's notification first, then clears and gates the
        /// labels, then rewrites the axis. For example, going from Cluster to Stack leaves
        /// ShowLabels false and IsShowLabelsEnabled false, and sets AxisMaxValue to 70000, AxisStep
        /// to 16500 and GapLength to 0.5.
        /// </summary>
        public ChartSeriesCombineMode BarCombineMode
        {
            get => _barCombineMode;
            set
            {
                if (_barCombineMode != value)
                {
                    _barCombineMode = value;
                    OnPropertyChanged(nameof(BarCombineMode));
                    UpdateLabelsConfiguration(_barCombineMode);
                    UpdateAxisConfiguration(_barCombineMode);
                }
            }
        }

        /// <summary>
        /// Starts false and is forced back to false on every combine-mode change, so a label choice
        /// does not carry over between modes.
        /// </summary>
        public bool ShowLabels
        {
            get => _showLabels;
            set
            {
                if (_showLabels != value)
                {
                    _showLabels = value;
                    OnPropertyChanged(nameof(ShowLabels));
                }
            }
        }

        /// <summary>
        /// When driven by BarCombineMode this is true only for Cluster; the constructor also starts
        /// it true to match the default Cluster mode.
        /// </summary>
        public bool IsShowLabelsEnabled
        {
            get => _isShowLabelsEnabled;
            set
            {
                if (_isShowLabelsEnabled != value)
                {
                    _isShowLabelsEnabled = value;
                    OnPropertyChanged(nameof(IsShowLabelsEnabled));
                }
            }
        }

        /// <summary>
        /// A real change also re-derives MajorLinesVisibility, which raises its own notification
        /// only if the grid-line axis actually flips.
        /// </summary>
        public Orientation ChartOrientation
        {
            get => _chartOrientation;
            set
            {
                if (_chartOrientation != value)
                {
                    _chartOrientation = value;
                    OnPropertyChanged(nameof(ChartOrientation));
                    UpdateMajorLinesVisibility(_chartOrientation);
                }
            }
        }

        /// <summary>
        /// The presets use 0.2 for Cluster and 0.5 for Stack and Stack100, so any value set by hand
        /// is overwritten on the next combine-mode change.
        /// </summary>
        public double GapLength
        {
            get => _gapLength;
            set
            {
                if (_gapLength != value)
                {
                    _gapLength = value;
                    OnPropertyChanged(nameof(GapLength));
                }
            }
        }

        /// <summary>
        /// Read together with AxisStep and AxisLabelFormat; the three are always replaced as a set
        /// by UpdateAxisConfiguration.
        /// </summary>
        public double AxisMaxValue
        {
            get => _axisMaxValue;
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
            get => _axisStep;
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
            get => _axisTitleHorizontal;
            set
            {
                if (_axisTitleHorizontal != value)
                {
                    _axisTitleHorizontal = value;
                    OnPropertyChanged(nameof(AxisTitleHorizontal));
                }
            }
        }

        /// <summary>
        /// Every preset writes "Amount" here, so in practice only an outside assignment changes
        /// this title.
        /// </summary>
        public string AxisTitleVerical
        {
            get => _axisTitleVerical;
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
            get => _axisLabelFitMode;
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
            get => _axisLabelFormat;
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
            get => _majorLinesVisibility;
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
            get => _palette;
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
        /// The inequality test compares list references, so adding to or removing from the existing
        /// list in place raises no notification.
        /// </summary>
        public List<ChartPalette> Palettes
        {
            get => _palettes;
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
        /// Builds 20 built-in palettes and selects Windows8, which is one of them. Both assignments
        /// go through the setters, so they notify even though they run inside the constructor.
        /// </summary>
        private void InitializePalettePresets()
        {
            List<ChartPalette> presets = new List<ChartPalette>();

            presets.Add(ChartPalettes.Material);
            presets.Add(ChartPalettes.Office2016);

            presets.Add(ChartPalettes.Green);

            presets.Add(ChartPalettes.VisualStudio2013);

            presets.Add(ChartPalettes.Office2013);

            presets.Add(ChartPalettes.Windows8);

            presets.Add(ChartPalettes.Arctic);
            presets.Add(ChartPalettes.Autumn);

            presets.Add(ChartPalettes.Cold);

            presets.Add(ChartPalettes.Flower);
            presets.Add(ChartPalettes.Forest);

            presets.Add(ChartPalettes.Grayscale);

            presets.Add(ChartPalettes.Ground);

            presets.Add(ChartPalettes.Lilac);

            presets.Add(ChartPalettes.Natural);

            presets.Add(ChartPalettes.Pastel);

            presets.Add(ChartPalettes.Rainbow);

            presets.Add(ChartPalettes.Spring);
            presets.Add(ChartPalettes.Summer);

            presets.Add(ChartPalettes.Warm);

            Palettes = presets;
            Palette = ChartPalettes.Windows8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            ShowLabels = false;
            IsShowLabelsEnabled = mode == ChartSeriesCombineMode.Cluster;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {
            // Same values as the constructor defaults: max 20000 with step 5000 gives ticks at 0,
            // 5000, 10000, 15000 and 20000.
            if (mode == ChartSeriesCombineMode.Cluster)
            {
                AxisMaxValue = 20000;
                AxisStep = 5000;
                AxisLabelFormat = "{0:N0}";
                AxisTitleVerical = "Amount";
                GapLength = 0.2;

                return;
            }

            if (mode == ChartSeriesCombineMode.Stack)
            {
                // 70000 is not a multiple of 16500, so the ticks fall at 0, 16500, 33000, 49500
                // and 66000 below the maximum.
                AxisMaxValue = 70000;
                AxisStep = 16500;
                AxisLabelFormat = "{0:N0}";
                AxisTitleVerical = "Amount";
                GapLength = 0.5;

                return;
            }

            if (mode == ChartSeriesCombineMode.Stack100)
            {
                // Values here are fractions of the whole. A max of 1 and step 0.25 with the p0
                // format give five ticks, from 0 % to 100 % in quarter steps.
                AxisMaxValue = 1;
                AxisStep = 0.25;
                AxisLabelFormat = "{0:p0}";
                AxisTitleVerical = "Amount";
                GapLength = 0.5;
            }
        }
    }
}
