/*
 * Holds the settings a Telerik bar chart binds to (how series combine, orientation, gap,
 * value-axis range, step, titles, label format, grid lines, palette and legend items) and raises
 * PropertyChanged whenever one of them changes. Most setters store the value and notify only when
 * it differs. Three setters go further: BarCombineMode and ChartOrientation push dependent values
 * back through other public setters, so one change can raise several notifications in turn, while
 * LegendItems notifies even when the value is the same. The constructor writes fields directly and
 * then fills the palette list.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Windows.Controls;

using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Legend;
using Telerik.Windows.Controls.ChartView;

#endregion

namespace FensaZa
{
    public class MdLinerChartViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Starts as Cluster. The axis defaults set in the constructor equal those
        /// UpdateAxisConfiguration applies for Cluster, except the vertical title, which starts
        /// empty.
        /// </summary>
        private ChartSeriesCombineMode _barCombineMode;
        private Orientation _chartOrientation;

        /// <summary>
        /// Whether the show-labels option may be used; it is true only while the combine mode is
        /// Cluster once the mode has been changed.
        /// </summary>
        private bool _isShowLabelsEnabled;
        private bool _showLabels;

        private double _gapLength;
        private double _axisMaxValue;
        private double _axisStep;

        private string _axisTitleHorizontal;
        private string _axisTitleVerical;
        private string _axisLabelFormat;

        /// <summary>
        /// Kept in line with the orientation: Y for vertical bars and X for horizontal bars.
        /// </summary>
        private GridLineVisibility _majorLinesVisibility;

        private ChartPalette _palette;
        private List<ChartPalette> _palettes;

        private AxisLabelFitMode _axisLabelFitMode;
        /// <summary>
        /// Not set in the constructor, so it stays null until a caller assigns it.
        /// </summary>
        private LegendItemCollection _legendItems;
        #endregion

        #region Ctors

        /// <summary>
        /// Fields are assigned directly here, so none of these defaults raises PropertyChanged;
        /// only the palette setters called at the end notify.
        /// </summary>
        public MdLinerChartViewModel()
        {
            _barCombineMode = ChartSeriesCombineMode.Cluster;
            _chartOrientation = Orientation.Vertical;
            _isShowLabelsEnabled = true;
            _gapLength = 0.2;
            _axisMaxValue = 20000;
            _axisStep = 5000;
            _axisTitleHorizontal = "";
            _axisTitleVerical = "";
            _axisLabelFormat = "N0";
            _majorLinesVisibility = GridLineVisibility.Y;
            _axisLabelFitMode = AxisLabelFitMode.Rotate;
            InitializePalettePresets();
        }

        #endregion
        #region Properties

        public ChartSeriesCombineMode BarCombineMode
        {
            get
            {
                return _barCombineMode;
            }
            set
            {
                // Nothing below runs when the same mode is assigned again, so the label and axis
                // values keep any manual edits.
                if (_barCombineMode != value)
                {
                    _barCombineMode = value;
                    this.OnPropertyChanged(nameof(this.BarCombineMode));
                    // Labels are updated before the axis, and each nested setter raises its own
                    // notification only for values that actually change.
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
                    this.OnPropertyChanged(nameof(this.ShowLabels));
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
                    this.OnPropertyChanged(nameof(this.IsShowLabelsEnabled));
                }
            }
        }

        /// <summary>
        /// Orientation has two values; changing it sets MajorLinesVisibility through its setter, so
        /// listeners are told about the grid-line change as well.
        /// </summary>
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
                    this.OnPropertyChanged(nameof(this.ChartOrientation));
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
                // The comparison uses double inequality, so assigning NaN raises a notification
                // every time, because NaN never equals itself.
                if (_gapLength != value)
                {
                    _gapLength = value;
                    this.OnPropertyChanged(nameof(this.GapLength));
                }
            }
        }

        /// <summary>
        /// Together with AxisStep this sets the value-axis ticks; for example 20000 with step 5000
        /// gives 0, 5000, 10000, 15000, 20000.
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
                    this.OnPropertyChanged(nameof(this.AxisMaxValue));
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
                    this.OnPropertyChanged(nameof(this.AxisStep));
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
                // CompareOrdinal accepts null on either side, so null can be assigned and
                // null-to-null does not notify.
                if (String.CompareOrdinal(_axisTitleHorizontal, value) != 0)
                {
                    _axisTitleHorizontal = value;
                    this.OnPropertyChanged(nameof(this.AxisTitleHorizontal));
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
                if (String.CompareOrdinal(_axisTitleVerical, value) != 0)
                {
                    _axisTitleVerical = value;
                    this.OnPropertyChanged(nameof(this.AxisTitleVerical));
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
                    this.OnPropertyChanged(nameof(this.LabelFitMode));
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
                if (String.CompareOrdinal(_axisLabelFormat, value) != 0)
                {
                    _axisLabelFormat = value;
                    this.OnPropertyChanged(nameof(this.AxisLabelFormat));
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
                    this.OnPropertyChanged(nameof(this.MajorLinesVisibility));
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
                // Uses the != operator on ChartPalette, so equality is whatever that type defines.
                if (_palette != value)
                {
                    _palette = value;
                    this.OnPropertyChanged(nameof(this.Palette));
                }
            }
        }

        /// <summary>
        /// Replacing the whole list notifies; adding to or removing from the existing list raises
        /// nothing.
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
                    this.OnPropertyChanged(nameof(this.Palettes));
                }
            }
        }

        public LegendItemCollection LegendItems
        {
            get
            {
                return _legendItems;
            }
            set
            {
                // No equality check: every assignment, including the current instance, raises
                // PropertyChanged.
                _legendItems = value;
                this.OnPropertyChanged(nameof(this.LegendItems));
            }
        }

        #endregion

        /// <summary>
        /// Builds the list of 20 built-in Telerik palettes offered for selection and assigns it
        /// through the setter.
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
            // The default selection, Windows8, is one of the entries in the list, so a control
            // bound to Palettes can show it as selected.
            this.Palette = ChartPalettes.Windows8; 
        }

        /// <summary>
        /// Any orientation other than Horizontal, which in practice means Vertical, gets Y grid
        /// lines.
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
        /// Called only from the BarCombineMode setter.
        /// </summary>
        private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
        {
            // Labels are always switched off first, so a mode change never carries an earlier
            // ShowLabels choice into the new mode.
            this.ShowLabels = false;
            // Cluster enables the option; Stack, Stack100 and any other mode disable it.
            this.IsShowLabelsEnabled = (mode == ChartSeriesCombineMode.Cluster);
        }

        /// <summary>
        /// A mode other than Cluster, Stack or Stack100 matches no branch and leaves every axis
        /// value as it was.
        /// </summary>
        private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
        {
            if (mode == ChartSeriesCombineMode.Cluster)
            {               
                // These values equal the constructor defaults, so returning to Cluster restores
                // the starting axis.
                this.GapLength = 0.2;
                this.AxisMaxValue = 20000;
                this.AxisStep = 5000;
                this.AxisTitleVerical = "Тыс. ₽";
                this.AxisLabelFormat = "N0";
            }
            else if (mode == ChartSeriesCombineMode.Stack)
            {
                this.GapLength = 0.5;
                this.AxisMaxValue = 70000;
                // Ticks fall on multiples of 16500 up to 70000: 0, 16500, 33000, 49500, 66000.
                this.AxisStep = 16500;       
                this.AxisTitleVerical = "Тыс. ₽";
                this.AxisLabelFormat = "N0";
            }
            else if (mode == ChartSeriesCombineMode.Stack100)
            {
                this.GapLength = 0.5; 
                // The axis runs from 0 to 1, and with step 0.25 it gets five ticks: 0, 0.25, 0.5,
                // 0.75, 1.
                this.AxisMaxValue = 1;
                this.AxisStep = 0.25;           
                this.AxisTitleVerical = "Тыс. ₽";
                // P0 multiplies by 100 and shows no decimals, so the 0.25 tick appears as 25 %
                // (the exact spacing and symbol depend on the culture).
                this.AxisLabelFormat = "P0";
            }
        }
    }
}
