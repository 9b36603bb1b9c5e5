/*
 * Holds the bindable state of a sensitivity-analysis window: message strings, chart and table
 * collections, the sampling choice with its derived step, and the chart palette choice. Almost
 * every setter raises PropertyChanged so bound views refresh. Choosing SamplingNumber rewrites
 * StepOfSensitive. The four numeric results (integrated value, base value, best-alternative flag,
 * change-point count) are stored silently, so views show them only through their paired string
 * properties, which the caller must set as well. The constructor seeds fields directly and fills
 * the palette presets.
 */
using Caliburn.Micro;
using FensaZa;
using FensaZa.DataStructure;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Windows.Controls.ChartView;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.FunctionDialogs.ViewModels
{
    public partial class WindowSensitiveAnalysisViewModel : INotifyPropertyChanged
    {
        string _messageStringVertical;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the new string equals the old one.
        /// Only Palette and Palettes guard against repeats.
        /// </summary>
        public string MessageStringVertical 
        { 
            get => _messageStringVertical;
            set 
            {
                _messageStringVertical = value;
                OnPropertyChanged(nameof(MessageStringVertical));
            } 
        }

        string _messageStringHorizal;
        public string MessageStringHorizal 
        { 
            get => _messageStringHorizal;
            set 
            {
                _messageStringHorizal = value;
                OnPropertyChanged(nameof(MessageStringHorizal));
            } 
        }

        int _samplingNumber;
        public int SamplingNumber 
        {
            get=>_samplingNumber;
            set 
            {
                // The value is stored before the mapping runs, so the getter is already current
                // when StepOfSensitive's notification fires.
                _samplingNumber = value;
                // Maps index 0, 1 and 2 to steps of 100, 1000 and 10000. Any other value is stored
                // and notified but leaves StepOfSensitive unchanged. For example, setting 2 raises
                // StepOfSensitive (now 10000) first, then SamplingNumber.
                if (_samplingNumber == 0)
                {
                    StepOfSensitive = 100;
                }
                else if(_samplingNumber == 1)
                {
                    StepOfSensitive = 1000;
                }
                else if(_samplingNumber == 2)
                {
                    StepOfSensitive = 10000;
                }
                OnPropertyChanged(nameof(SamplingNumber));
            }
        }
        /// <summary>
        /// Starts at 100 through the constructor, which matches the mapping for the default
        /// SamplingNumber of 0. It can also be assigned directly, and the new value holds until
        /// SamplingNumber is next set to 0, 1 or 2.
        /// </summary>
        int _stepOfSensitive;
        public int StepOfSensitive
        {
            get => _stepOfSensitive;
            set
            {
                _stepOfSensitive = value;
                OnPropertyChanged(nameof(StepOfSensitive));
            }
        }

        /// <summary>
        /// Notifies only when the whole collection is replaced. Adds and removes inside an
        /// ObservableCollection raise their own collection-changed events instead.
        /// </summary>
        ObservableCollection<MatrixItemOfTree> _matricesData;
        public ObservableCollection<MatrixItemOfTree> MatricesData 
        {
            get=>_matricesData;
            set 
            {
                _matricesData = value;
                OnPropertyChanged(nameof(MatricesData));
            }
        }

        /// <summary>
        /// Holds the vertical chart's series points. Replacing the instance rebinds the chart,
        /// while editing it in place updates the existing binding.
        /// </summary>
        ObservableCollection<BaseData> _data4VerticalChart;
        public ObservableCollection<BaseData> Data4VerticalChart 
        {
            get=>_data4VerticalChart;
            set 
            {
                _data4VerticalChart = value;
                OnPropertyChanged(nameof(Data4VerticalChart));
            } 
        }

        ObservableCollection<string> _alternatives;
        public ObservableCollection<string> Alternatives 
        { 
            get => _alternatives;
            set 
            {
                _alternatives = value;
                OnPropertyChanged(nameof(Alternatives));
            } 
        }

        ChartPalette _palette;
        public ChartPalette Palette
        {
            get => _palette;
            set
            {
                // Palette is a class, so this is a reference comparison. Assigning the same
                // instance raises no event.
                if (_palette == value)
                {
                    return;
                }
                _palette = value;
                OnPropertyChanged(nameof(Palette));
            }
        }

        List<ChartPalette> _palettes;
        public List<ChartPalette> Palettes
        {
            get => _palettes;
            set
            {
                // Raises no event when the same list instance is assigned again. Mutating the list
                // in place raises nothing either, because List has no change events.
                if (_palettes != value)
                {
                    _palettes = value;
                    OnPropertyChanged(nameof(Palettes));
                }
            }
        }

        /// <summary>
        /// Builds all twenty presets in a local list and assigns Palettes once, so only one change
        /// notification is raised. The list order is the order in which the presets enumerate.
        /// </summary>
        void InitializePalettePresets()
        {
            var tempPalettes = new List<ChartPalette>();
            tempPalettes.Add(ChartPalettes.Material);
            tempPalettes.Add(ChartPalettes.Office2016);
            tempPalettes.Add(ChartPalettes.Green);
            tempPalettes.Add(ChartPalettes.VisualStudio2013);
            tempPalettes.Add(ChartPalettes.Office2013);
            tempPalettes.Add(ChartPalettes.Windows8);
            tempPalettes.Add(ChartPalettes.Arctic);
            tempPalettes.Add(ChartPalettes.Autumn);
            tempPalettes.Add(ChartPalettes.Cold);
            tempPalettes.Add(ChartPalettes.Flower);
            tempPalettes.Add(ChartPalettes.Forest);
            tempPalettes.Add(ChartPalettes.Grayscale);
            tempPalettes.Add(ChartPalettes.Ground);
            tempPalettes.Add(ChartPalettes.Lilac);
            tempPalettes.Add(ChartPalettes.Natural);
            tempPalettes.Add(ChartPalettes.Pastel);
            tempPalettes.Add(ChartPalettes.Rainbow);
            tempPalettes.Add(ChartPalettes.Spring);
            tempPalettes.Add(ChartPalettes.Summer);
            tempPalettes.Add(ChartPalettes.Warm);
            Palettes = tempPalettes;
            // Resets the choice to Material after Palettes is filled, so the current selection is
            // one of the listed presets.
            Palette = ChartPalettes.Material;
        }

        /// <summary>
        /// Raises no PropertyChanged when set. Views see this value only through
        /// IntegrateSensitiveValueString, which must be set separately.
        /// </summary>
        double _integrateSensitiveValue;
        public double IntegrateSensitiveValue
        {
            get => _integrateSensitiveValue;
            set
            {
                _integrateSensitiveValue = value;
            }
        }
        string _integrateSensitiveValueString;
        public string IntegrateSensitiveValueString
        {
            get => _integrateSensitiveValueString;
            set
            {
                _integrateSensitiveValueString = value;
                OnPropertyChanged(nameof(IntegrateSensitiveValueString));
            }
        }

        /// <summary>
        /// Stored silently, like IntegrateSensitiveValue. BaseSensitiveValueString carries the
        /// displayed form.
        /// </summary>
        double _baseSensitiveValue;
        public double BaseSensitiveValue
        {
            get => _baseSensitiveValue;
            set
            {
                _baseSensitiveValue = value;
            }
        }
        string _baseSensitiveValueString;
        public string BaseSensitiveValueString
        {
            get => _baseSensitiveValueString;
            set
            {
                _baseSensitiveValueString = value;
                OnPropertyChanged(nameof(BaseSensitiveValueString));
            }
        }

        /// <summary>
        /// Raises no notification when set. IsBestAlternativeChangedString is the bindable text for
        /// it.
        /// </summary>
        bool _isBestAlternativeChanged;
        public bool IsBestAlternativeChanged
        {
            get => _isBestAlternativeChanged;
            set
            {
                _isBestAlternativeChanged = value;
            }
        }
        string _isBestAlternativeChangedString;
        public string IsBestAlternativeChangedString
        {
            get => _isBestAlternativeChangedString;
            set
            {
                _isBestAlternativeChangedString = value;
                OnPropertyChanged(nameof(IsBestAlternativeChangedString));
            }
        }

        /// <summary>
        /// Not linked to ChangePointNumberString. Changing the count leaves the displayed text as
        /// it was until that string is assigned too.
        /// </summary>
        int _changePointNumber;
        public int ChangePointNumber
        {
            get => _changePointNumber;
            set
            {
                _changePointNumber = value;
            }
        }
        string _changePointNumberString;
        public string ChangePointNumberString
        {
            get => _changePointNumberString;
            set
            {
                _changePointNumberString = value;
                OnPropertyChanged(nameof(ChangePointNumberString));
            }
        }

        /// <summary>
        /// Text describing the weight changes, shown alongside WeightChangesOfSensitive.
        /// </summary>
        string _weightChangeComment;
        public string WeightChangeComment 
        {
            get => _weightChangeComment;
            set
            {
                _weightChangeComment = value;
                OnPropertyChanged(nameof(WeightChangeComment));
            }
        }

        string _sortChangeComment;
        public string SortChangeComment 
        {
            get => _sortChangeComment;
            set
            {
                _sortChangeComment = value;
                OnPropertyChanged(nameof(SortChangeComment));
            }
        }

        string _horizalChangeComment;
        public string HorizalChangeComment 
        {
            get => _horizalChangeComment;
            set
            {
                _horizalChangeComment = value;
                OnPropertyChanged(nameof(HorizalChangeComment));
            }
        }


        /// <summary>
        /// The table of weight changes. Like the other collections, it notifies only on
        /// replacement.
        /// </summary>
        ObservableCollection<WeightChangeOfSensitive> _weightChangesOfSensitive;
        public ObservableCollection<WeightChangeOfSensitive> WeightChangesOfSensitive
        {
            get => _weightChangesOfSensitive;
            set
            {
                _weightChangesOfSensitive = value;
                OnPropertyChanged(nameof(WeightChangesOfSensitive));
            }
        }

        ObservableCollection<SortChangeOfSensitive> _sortChangesOfSensitive;
        public ObservableCollection<SortChangeOfSensitive> SortChangesOfSensitive
        {
            get => _sortChangesOfSensitive;
            set
            {
                _sortChangesOfSensitive = value;
                OnPropertyChanged(nameof(SortChangesOfSensitive));
            }
        }

        /// <summary>
        /// The range data for the horizontal view. It stays null until assigned, because the
        /// constructor does not create it.
        /// </summary>
        ObservableCollection<RangeData> _rangeDataOfHorizal;
        public ObservableCollection<RangeData> RangeDataOfHorizal
        {
            get => _rangeDataOfHorizal;
            set
            {
                _rangeDataOfHorizal = value;
                OnPropertyChanged(nameof(RangeDataOfHorizal));
            }
        }

        public WindowSensitiveAnalysisViewModel()
        {
            // Writing the fields, not the properties, gives the display strings empty starting
            // values without raising events. No handler can be attached yet anyway.
            _integrateSensitiveValueString = "";
            _baseSensitiveValueString = "";
            _isBestAlternativeChangedString = "";
            // Selects a palette before the presets exist. InitializePalettePresets assigns
            // Material again right after.
            Palette = ChartPalettes.Material;

            InitializePalettePresets();
            // Seeded through the fields, so no notifications are raised. The count and its display
            // text are set independently, because neither setter updates the other.
            _stepOfSensitive = 100;
            _changePointNumber = 100;
            _changePointNumberString = "改变点：10%";
        }

        #region 属性更改通知
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional call skips raising the event when nothing has subscribed. The
        /// delegate is read once, so a handler removed at the same moment cannot cause a null call.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
