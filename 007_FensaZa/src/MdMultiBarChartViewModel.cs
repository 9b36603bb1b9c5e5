/*
 * Holds the settings for a Telerik multi-series bar chart: series combine mode, orientation, axis
 * range, step, titles and label format, grid lines, data label toggles and palette. Each property
 * setter stores the value and raises OnPropertyChanged only when the new value differs from the
 * old one. Two setters also update other properties. Changing BarCombineMode resets the label
 * options and applies an axis preset for that mode. Changing ChartOrientation picks which axis
 * draws major grid lines. The constructor writes backing fields directly, so the only
 * notifications raised while constructing come from the palette setup.
 */
namespace FensaZa
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;


    using Telerik.Charting;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;

    public class MdMultiBarChartViewModel : ViewModelBase
    {
        /// <summary>
        /// Drives the label options and axis preset through the BarCombineMode setter.
        /// </summary>
        private ChartSeriesCombineMode _barCombineMode;
        private Orientation _chartOrientation;
        /// <summary>
        /// Controls whether the label toggle can be used; ShowLabels holds the toggle's actual
        /// state.
        /// </summary>
        private bool _isShowLabelsEnabled;
        /// <summary>
        /// Not set in the constructor, so it starts as false.
        /// </summary>
        private bool _showLabels;
        private double _gapLength;
        private double _axisMaxValue;
        private double _axisStep;
        private string _axisTitleHorizontal;
        /// <summary>
        /// Starts empty; only UpdateAxisConfiguration gives it a unit caption.
        /// </summary>
        private string _axisTitleVerical;
        private string _axisLabelFormat;
        private GridLineVisibility _majorLinesVisibility;
        private ChartPalette _palette;
        /// <summary>
        /// Built once by InitializePalettePresets and replaced only through the Palettes setter.
        /// </summary>
        private List<ChartPalette> _palettes;
        private AxisLabelFitMode _axisLabelFitMode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MdMultiBarChartViewModel()
        {
            // Vertical orientation goes with the GridLineVisibility.Y assigned below, the same
            // pairing UpdateMajorLinesVisibility gives. Assigning the field directly means that
            // method does not run here.
            this._chartOrientation = Orientation.Vertical;
            // Starts in Cluster mode, which these defaults and IsShowLabelsEnabled match.
            this._barCombineMode = ChartSeriesCombineMode.Cluster;
            this._isShowLabelsEnabled = true;
            this._axisLabelFitMode = AxisLabelFitMode.Rotate;
            // These match the Cluster preset in UpdateAxisConfiguration, except that the vertical
            // title below stays empty. The "(km)" caption therefore appears only after a mode
            // change back to Cluster.
            this._gapLength = 0.2;
            this._axisMaxValue = 20000;
            this._axisStep = 5000;
            this._axisTitleHorizontal = "";
            this._axisTitleVerical = "";
            // "N0" formats axis values as whole numbers with group separators, for example 15000
            // as "15,000" in an en-US culture.
            this._axisLabelFormat = "N0";
            this._majorLinesVisibility = GridLineVisibility.Y;

            // This goes through the public setters, so Palettes and Palette raise change
            // notifications even during construction.
            this.InitializePalettePresets();
        }

        public ChartSeriesCombineMode BarCombineMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._barCombineMode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the same mode again is a no-op, so it does not reset ShowLabels or
                // overwrite axis values the user may have changed.
                if (this._barCombineMode != value)
                {
                    this._barCombineMode = value;
                    // The notification for the mode fires before the dependent properties are
                    // updated. A listener reacting to it still sees the previous mode's labels and
                    // axis values.
                    this.OnPropertyChanged("BarCombineMode");
                    // Labels are reset before the axis preset is applied. Each dependent setter
                    // raises its own notification only if its value actually changes.
                    this.UpdateLabelsConfiguration(this._barCombineMode);
                    this.UpdateAxisConfiguration(this._barCombineMode);
                }
            }
        }

        public bool ShowLabels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._showLabels;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._showLabels != value)
                {
                    this._showLabels = value;
                    this.OnPropertyChanged("ShowLabels");
                }
            }
        }

        public AxisLabelFitMode LabelFitMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._axisLabelFitMode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._axisLabelFitMode != value)
                {
                    this._axisLabelFitMode = value;
                    this.OnPropertyChanged("LabelFitMode");
                }
            }
        }

        public bool IsShowLabelsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isShowLabelsEnabled;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._isShowLabelsEnabled != value)
                {
                    this._isShowLabelsEnabled = value;
                    this.OnPropertyChanged("IsShowLabelsEnabled");
                }
            }
        }

        public Orientation ChartOrientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._chartOrientation;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._chartOrientation != value)
                {
                    this._chartOrientation = value;
                    this.OnPropertyChanged("ChartOrientation");
                    // Only a real orientation change reaches here, so grid lines set by hand stay
                    // as they are until the orientation changes again.
                    this.UpdateMajorLinesVisibility(this._chartOrientation);
                }
            }
        }

        public double GapLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._gapLength;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Doubles are compared exactly, so any change in value, however small, raises a
                // notification.
                if (this._gapLength != value)
                {
                    this._gapLength = value;
                    this.OnPropertyChanged("GapLength");
                }
            }
        }

        public double AxisMaxValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._axisMaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._axisMaxValue != value)
                {
                    this._axisMaxValue = value;
                    this.OnPropertyChanged("AxisMaxValue");
                }
            }
        }

        public double AxisStep
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._axisStep;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._axisStep != value)
                {
                    this._axisStep = value;
                    this.OnPropertyChanged("AxisStep");
                }
            }
        }

        public string AxisTitleHorizontal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._axisTitleHorizontal;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // String inequality compares contents, so assigning an equal string does not raise
                // a notification.
                if (this._axisTitleHorizontal != value)
                {
                    this._axisTitleHorizontal = value;
                    this.OnPropertyChanged("AxisTitleHorizontal");
                }
            }
        }

        public string AxisTitleVerical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._axisTitleVerical;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._axisTitleVerical != value)
                {
                    this._axisTitleVerical = value;
                    this.OnPropertyChanged("AxisTitleVerical");
                }
            }
        }

        public string AxisLabelFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._axisLabelFormat;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._axisLabelFormat != value)
                {
                    this._axisLabelFormat = value;
                    this.OnPropertyChanged("AxisLabelFormat");
                }
            }
        }

        public GridLineVisibility MajorLinesVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._majorLinesVisibility;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._majorLinesVisibility != value)
                {
                    this._majorLinesVisibility = value;
                    this.OnPropertyChanged("MajorLinesVisibility");
                }
            }
        }

        public ChartPalette Palette
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._palette;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._palette != value)
                {
                    this._palette = value;
                    this.OnPropertyChanged("Palette");
                }
            }
        }

        public List<ChartPalette> Palettes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._palettes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // List<T> does not overload !=, so this compares references. Adding to or removing
                // from the current list in place raises no notification.
                if (this._palettes != value)
                {
                    this._palettes = value;
                    this.OnPropertyChanged("Palettes");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializePalettePresets()
        {
            // Twenty built-in presets are offered for selection. The order here is the order a
            // bound selector would show.
            this.Palettes = new List<ChartPalette>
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

            // Windows8 is one of the listed presets, so a selector bound to Palettes can show it
            // as the current item.
            this.Palette = ChartPalettes.Windows8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMajorLinesVisibility(Orientation chartOrientation)
        {
            // Horizontal orientation gets X grid lines and every other orientation gets Y. For
            // example, switching from Vertical to Horizontal changes MajorLinesVisibility from Y
            // to X.
            if (chartOrientation == Orientation.Horizontal)
            {
                this.MajorLinesVisibility = GridLineVisibility.X;
            }
            else
            {
                this.MajorLinesVisibility = GridLineVisibility.Y;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            // Every mode change clears ShowLabels. IsShowLabelsEnabled is true only for Cluster,
            // so in Stack and Stack100 labels end up both off and disabled. Returning to Cluster
            // re-enables the toggle but leaves it off.
            this.ShowLabels = false;
            this.IsShowLabelsEnabled = (mode == ChartSeriesCombineMode.Cluster);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {
            // Each mode applies a fixed axis preset through the public setters. Cluster uses a 0
            // to 20000 axis with a step of 5000, giving five gridlines at 0, 5000, 10000, 15000
            // and 20000.
            if (mode == ChartSeriesCombineMode.Cluster)
            {
                GapLength = 0.2;
                AxisMaxValue = 20000;
                AxisStep = 5000;
                AxisTitleVerical = "(km)";
                AxisLabelFormat = "N0";
                // Returning here skips the remaining mode checks once a preset has been applied.
                return;
            }

            if (mode == ChartSeriesCombineMode.Stack)
            {
                GapLength = 0.5;
                AxisMaxValue = 70000;
                // The step does not divide the maximum evenly. Ticks fall at 0, 16500, 33000,
                // 49500 and 66000, below the 70000 top.
                AxisStep = 16500;
                AxisTitleVerical = "(km)";
                AxisLabelFormat = "N0";
                return;
            }

            if (mode == ChartSeriesCombineMode.Stack100)
            {
                // Stack100 values are fractions of the whole, so the axis runs 0 to 1 in steps of
                // 0.25.
                GapLength = 0.5;
                AxisMaxValue = 1;
                AxisStep = 0.25;
                AxisTitleVerical = "(D/%100)";
                // "P0" multiplies by 100 and drops decimals, so 0.25 shows as "25 %" (the exact
                // form depends on culture). A mode other than the three handled here leaves all
                // axis values unchanged.
                AxisLabelFormat = "P0";
            }
        }

    }

}
