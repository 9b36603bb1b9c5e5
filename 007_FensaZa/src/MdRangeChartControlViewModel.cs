/*
 * Holds the settings of a bar-style chart as bindable properties, and each setter raises a change
 * notification only when the new value differs from the stored one. Changing BarCombineMode sets
 * off a cascade through other setters: label options are reset, and the gap, axis range, step,
 * title and format are reapplied for the chosen mode. Changing ChartOrientation moves the major
 * grid lines to the matching axis. The constructor starts from the Cluster preset and fills the
 * palette list with a selected default.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace FensaZa;

/// <summary>
///     View model for the range chart control.
/// </summary>
public class MdRangeChartControlViewModel : ViewModelBase
{
    /// <summary>
    /// Source of truth for the label and axis presets; it is only changed through BarCombineMode,
    /// which rewrites the dependent properties.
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
    /// Fields are assigned directly, so no change events fire and no setter side effects run. The
    /// values therefore have to match what the Cluster branch of UpdateAxisConfiguration and
    /// UpdateLabelsConfiguration would produce, or the first switch back to Cluster would show
    /// different settings.
    /// </summary>
    public MdRangeChartControlViewModel()
    {
        _barCombineMode = ChartSeriesCombineMode.Cluster;
        _chartOrientation = Orientation.Vertical;
        _isShowLabelsEnabled = true;
        _showLabels = false;
        _gapLength = 0.2;
        _axisMaxValue = 20000;
        _axisStep = 5000;
        _axisTitleHorizontal = "State";
        _axisTitleVerical = "Population";
        _axisLabelFormat = "#.##";
        _majorLinesVisibility = GridLineVisibility.Y;
        _axisLabelFitMode = AxisLabelFitMode.Rotate;
        InitializePalettePresets();
    }
    
    public ChartSeriesCombineMode BarCombineMode
    {
        get => _barCombineMode;
        set
        {
            // Selecting the mode that is already active returns here, so ShowLabels is not reset
            // and the axis is not recalculated.
            if (_barCombineMode != value)
            {
                _barCombineMode = value;
                OnPropertyChanged("BarCombineMode");
                // The BarCombineMode notification is raised before the dependent properties
                // change, so a handler for that event still reads the previous axis values.
                UpdateLabelsConfiguration(_barCombineMode);
                UpdateAxisConfiguration(_barCombineMode);
            }
        }
    }

    public bool ShowLabels
    {
        get => _showLabels;
        set
        {
            if (_showLabels != value)
            {
                _showLabels = value;
                OnPropertyChanged("ShowLabels");
            }
        }
    }

    public bool IsShowLabelsEnabled
    {
        get => _isShowLabelsEnabled;
        set
        {
            if (_isShowLabelsEnabled != value)
            {
                _isShowLabelsEnabled = value;
                OnPropertyChanged("IsShowLabelsEnabled");
            }
        }
    }

    public Orientation ChartOrientation
    {
        get => _chartOrientation;
        set
        {
            if (_chartOrientation != value)
            {
                _chartOrientation = value;
                OnPropertyChanged("ChartOrientation");
                // As in BarCombineMode, listeners to ChartOrientation are notified before
                // MajorLinesVisibility is updated.
                UpdateMajorLinesVisibility(_chartOrientation);
            }
        }
    }

    public double GapLength
    {
        get => _gapLength;
        set
        {
            if (_gapLength != value)
            {
                _gapLength = value;
                OnPropertyChanged("GapLength");
            }
        }
    }

    public double AxisMaxValue
    {
        get => _axisMaxValue;
        set
        {
            if (_axisMaxValue != value)
            {
                _axisMaxValue = value;
                OnPropertyChanged("AxisMaxValue");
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
                OnPropertyChanged("AxisStep");
            }
        }
    }

    public string AxisTitleHorizontal
    {
        get => _axisTitleHorizontal;
        set
        {
            // The getter returns the field, and string inequality compares contents, so assigning
            // an equal string raises no event.
            if (AxisTitleHorizontal != value)
            {
                _axisTitleHorizontal = value;
                OnPropertyChanged("AxisTitleHorizontal");
            }
        }
    }

    public string AxisTitleVerical
    {
        get => _axisTitleVerical;
        set
        {
            if (AxisTitleVerical != value)
            {
                _axisTitleVerical = value;
                OnPropertyChanged("AxisTitleVerical");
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
                // The event name raised here matches the property name, so bindings to
                // LabelFitMode are refreshed by it.
                OnPropertyChanged("LabelFitMode");
            }
        }
    }

    public string AxisLabelFormat
    {
        get => _axisLabelFormat;
        set
        {
            if (AxisLabelFormat != value)
            {
                _axisLabelFormat = value;
                OnPropertyChanged("AxisLabelFormat");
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
                OnPropertyChanged("MajorLinesVisibility");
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
                OnPropertyChanged("Palette");
            }
        }
    }

    public List<ChartPalette> Palettes
    {
        get => _palettes;
        set
        {
            if (_palettes != value)
            {
                _palettes = value;
                this.OnPropertyChanged(nameof (Palettes));
            }
        }
    }

    /// <summary>
    /// Builds twenty presets and assigns them through the property setters, so both change events
    /// are raised. Palettes is set before Palette, and Windows8 is in the list, so the selection is
    /// one of the listed items.
    /// </summary>
    private void InitializePalettePresets()
    {
        var chartPalettes = new List<ChartPalette>();
        chartPalettes.Add(ChartPalettes.Material);
        chartPalettes.Add(ChartPalettes.Office2016);
        chartPalettes.Add(ChartPalettes.Green);
        chartPalettes.Add(ChartPalettes.VisualStudio2013);
        chartPalettes.Add(ChartPalettes.Office2013);
        chartPalettes.Add(ChartPalettes.Windows8);
        chartPalettes.Add(ChartPalettes.Arctic);
        chartPalettes.Add(ChartPalettes.Autumn);
        chartPalettes.Add(ChartPalettes.Cold);
        chartPalettes.Add(ChartPalettes.Flower);
        chartPalettes.Add(ChartPalettes.Forest);
        chartPalettes.Add(ChartPalettes.Grayscale);
        chartPalettes.Add(ChartPalettes.Ground);
        chartPalettes.Add(ChartPalettes.Lilac);
        chartPalettes.Add(ChartPalettes.Natural);
        chartPalettes.Add(ChartPalettes.Pastel);
        chartPalettes.Add(ChartPalettes.Rainbow);
        chartPalettes.Add(ChartPalettes.Spring);
        chartPalettes.Add(ChartPalettes.Summer);
        chartPalettes.Add(ChartPalettes.Warm);
        Palettes = chartPalettes;
        Palette = ChartPalettes.Windows8;
    }

    /// <summary>
    /// Grid lines follow the value axis. For example, Horizontal gives X, while Vertical or any
    /// other value gives Y.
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
    /// Any mode change switches labels off. The toggle is enabled again only for Cluster, so after
    /// switching to Stack both ShowLabels and IsShowLabelsEnabled are false, and labels cannot be
    /// left on in a stacked view.
    /// </summary>
    private void UpdateLabelsConfiguration(ChartSeriesCombineMode mode)
    {
        ShowLabels = false;
        IsShowLabelsEnabled = mode == ChartSeriesCombineMode.Cluster;
    }

    /// <summary>
    /// Each branch sets the full group of values, even unchanged ones such as the title and format.
    /// The setters drop equal values, so only real changes raise events. A mode outside these three
    /// leaves the axis as it was.
    /// </summary>
    private void UpdateAxisConfiguration(ChartSeriesCombineMode mode)
    {
        if (mode == ChartSeriesCombineMode.Cluster)
        {
            GapLength = 0.2;
            AxisMaxValue = 20000;
            AxisStep = 5000;
            AxisTitleVerical = "Population";
            AxisLabelFormat = "#.##";
        }
        else if (mode == ChartSeriesCombineMode.Stack)
        {
            // Stacked bars add up, so the range is wider. With a step of 16500, ticks fall at 0,
            // 16500, 33000, 49500 and 66000, and the next tick, 82500, is past the 70000 maximum.
            GapLength = 0.5;
            AxisMaxValue = 70000;
            AxisStep = 16500;
            AxisTitleVerical = "Population";
            AxisLabelFormat = "#.##";
        }
        else if (mode == ChartSeriesCombineMode.Stack100)
        {
            // Stack100 plots shares of a whole, so the axis runs from 0 to 1. A step of 0.25 gives
            // five ticks, and the "#.##" format shows 0.25 as ".25".
            GapLength = 0.5;
            AxisMaxValue = 1;
            AxisStep = 0.25;
            AxisTitleVerical = "Population";
            AxisLabelFormat = "#.##";
        }
    }
}
