/*
 * Holds the bindable settings for a multi-series bar chart: series combine mode, orientation, bar
 * gap, numeric axis range and step, axis titles and label format, grid lines, label toggles and
 * palette choice. Every property setter stores the value and raises a change notification only
 * when the new value differs from the stored one. Two setters cascade: changing BarCombineMode
 * resets the label state and rewrites the axis settings for that mode, and changing
 * ChartOrientation moves the major grid lines. The constructor writes fields directly, so the
 * starting state matches the Cluster and Vertical cases without raising notifications, then fills
 * the palettes through the properties.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace FensaZa
{
    public class MdMultiLinearChartViewModel : ViewModelBase
    {
        private ChartSeriesCombineMode _barCombineMode;
        private Orientation _chartOrientation;
        /// <summary>
        /// Decides whether the labels toggle can be used; after any combine-mode change it is true
        /// only for Cluster.
        /// </summary>
        private bool _isShowLabelsEnabled;
        /// <summary>
        /// Starts false by default and is forced back to false on every combine-mode change.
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
        /// Field values here mirror what UpdateAxisConfiguration sets for Cluster and what
        /// UpdateMajorLinesVisibility sets for Vertical, so the first real change of mode or
        /// orientation starts from a consistent state.
        /// </summary>
        public MdMultiLinearChartViewModel()
        {
            // nameof yields the property name as text, so the vertical title starts as
            // "AxisTitleVerical"; every branch of UpdateAxisConfiguration reapplies that same
            // string, and the same holds for the label format.
            _axisTitleVerical = nameof(AxisTitleVerical);
            _majorLinesVisibility = GridLineVisibility.Y;
            _barCombineMode = ChartSeriesCombineMode.Cluster;
            _gapLength = 0.2;
            _isShowLabelsEnabled = true;
            // A maximum of 20000 with a step of 5000 gives four intervals, the same pair the
            // Cluster branch sets.
            _axisMaxValue = 20000;
            _axisStep = 5000;
            _axisTitleHorizontal = nameof(AxisTitleHorizontal);
            _axisLabelFormat = nameof(AxisLabelFormat);

            _axisLabelFitMode = AxisLabelFitMode.Rotate;

            _chartOrientation = Orientation.Vertical;
            // Runs last and goes through the public setters, so Palettes and Palette raise
            // notifications even during construction.
            InitializePalettePresets();
        }

        public ChartSeriesCombineMode BarCombineMode
        {
            get { return _barCombineMode; }
            set
            {
                // Because of this guard, reassigning the current mode reruns neither the label nor
                // the axis updates.
                if (_barCombineMode != value)
                {
                    _barCombineMode = value;
                    OnPropertyChanged(nameof(BarCombineMode));
                    // Each dependent setter raises its own notification only if its value really
                    // changes. Example: going from Cluster to Stack sets ShowLabels false,
                    // IsShowLabelsEnabled false, GapLength 0.2 to 0.5, AxisMaxValue 20000 to 70000
                    // and AxisStep 5000 to 16500.
                    UpdateLabelsConfiguration(_barCombineMode);
                    UpdateAxisConfiguration(_barCombineMode);
                }
            }
        }

        public bool ShowLabels
        {
            get { return _showLabels; }
            set
            {
                if (_showLabels != value)
                {
                    _showLabels = value;
                    OnPropertyChanged(nameof(ShowLabels));
                }
            }
        }

        public AxisLabelFitMode LabelFitMode
        {
            get { return _axisLabelFitMode; }
            set
            {
                if (_axisLabelFitMode != value)
                {
                    _axisLabelFitMode = value;
                    OnPropertyChanged(nameof(LabelFitMode));
                }
            }
        }

        public bool IsShowLabelsEnabled
        {
            get { return _isShowLabelsEnabled; }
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
            get { return _chartOrientation; }
            set
            {
                if (_chartOrientation != value)
                {
                    _chartOrientation = value;
                    OnPropertyChanged(nameof(ChartOrientation));
                    // Keeps the major grid lines on the value axis: Horizontal moves them to X,
                    // any other orientation puts them on Y.
                    UpdateMajorLinesVisibility(_chartOrientation);
                }
            }
        }

        public double GapLength
        {
            get { return _gapLength; }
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
            get { return _axisMaxValue; }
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
            get { return _axisStep; }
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
            get { return _axisTitleHorizontal; }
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
            get { return _axisTitleVerical; }
            set
            {
                if (_axisTitleVerical != value)
                {
                    _axisTitleVerical = value;
                    OnPropertyChanged(nameof(AxisTitleVerical));
                }
            }
        }

        public string AxisLabelFormat
        {
            get { return _axisLabelFormat; }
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
            get { return _majorLinesVisibility; }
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
            get { return _palette; }
            set
            {
                if (_palette != value)
                {
                    _palette = value;
                    OnPropertyChanged(nameof(Palette));
                }
            }
        }

        public List<ChartPalette> Palettes
        {
            get { return _palettes; }
            set
            {
                // List does not overload the equality operator, so this compares references;
                // adding to or removing from the current list in place raises no notification.
                if (_palettes != value)
                {
                    _palettes = value;
                    OnPropertyChanged(nameof(Palettes));
                }
            }
        }

        /// <summary>
        /// Builds a fresh list of twenty built-in chart palettes and selects one of them as the
        /// current palette.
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

            this.Palettes = palettes;
            // Windows8 is one of the entries added above, so the selected palette is present in
            // the list bound to Palettes.
            this.Palette = ChartPalettes.Windows8;
        }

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
        /// Labels are switched off for every mode, and the toggle stays enabled only for Cluster,
        /// so stacked modes start with labels hidden and cannot turn them on.
        /// </summary>
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            this.ShowLabels = false;
            this.IsShowLabelsEnabled = (mode == ChartSeriesCombineMode.Cluster);
        }

        /// <summary>
        /// Only Cluster, Stack and Stack100 are handled; any other combine mode leaves the gap,
        /// range, step, title and format as they were.
        /// </summary>
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {
            if (mode == ChartSeriesCombineMode.Cluster)
            {
                this.GapLength = 0.2;
                this.AxisMaxValue = 20000;
                this.AxisStep = 5000;
                this.AxisTitleVerical = nameof(AxisTitleVerical);
                this.AxisLabelFormat = nameof(AxisLabelFormat);
            }
            else if (mode == ChartSeriesCombineMode.Stack)
            {
                // Stacked bars get a wider gap than clustered ones, 0.5 against 0.2, and a range
                // of 70000 in steps of 16500.
                this.GapLength = 0.5;
                this.AxisMaxValue = 70000;
                this.AxisStep = 16500;
                this.AxisTitleVerical = nameof(AxisTitleVerical);
                this.AxisLabelFormat = nameof(AxisLabelFormat);
            }
            else if (mode == ChartSeriesCombineMode.Stack100)
            {
                this.GapLength = 0.5;
                // Stack100 shows each bar as a share of its total, so the axis runs from 0 to 1 in
                // steps of 0.25, giving five marks: 0, 0.25, 0.5, 0.75 and 1.
                this.AxisMaxValue = 1;
                this.AxisStep = 0.25;
                this.AxisTitleVerical = nameof(AxisTitleVerical);
                this.AxisLabelFormat = nameof(AxisLabelFormat);
            }
        }
    }
}
