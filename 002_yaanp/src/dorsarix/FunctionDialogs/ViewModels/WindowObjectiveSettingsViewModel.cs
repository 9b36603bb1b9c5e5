/*
 * Edits per-criterion objective scalarization settings for a dialog, keeping its own list of
 * ObjectiveCriterionSetting objects built from Clone() results and picking the active one by
 * comparing each Name with CurrentCriterion. Most bound setters store their value and then write
 * it through to the active setting. This write-through is skipped while _isSwitchCriterion is
 * true, which GridViewObjectiveCriteriaSelectionChanged sets around RefreshSettingsUi so that
 * loading a newly selected criterion into the properties does not write back into the settings. A
 * list of RadSlider controls has its range kept in step with the fuzzy min and max values, and its
 * selections are loaded from the criterion's FuzzySettings. Grid selection changes are vetoed
 * while formula mode is on and the last lost-focus check found the formula invalid.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using AnpLib.FormulaRelated;
using Application = System.Windows.Application;

namespace yaanp.FunctionDialogs.ViewModels
{
    public class WindowObjectiveSettingsViewModel : INotifyPropertyChanged
    {
        private  Window    _mainWnd;
        /// <summary>
        /// Sliders for the fuzzy ranges. Every slider's Minimum and Maximum follow
        /// CurrentCriterionMinValue and CurrentCriterionMaxValue, and RefreshSettingsUi fills
        /// slider i's selection from FuzzySettings[i].
        /// </summary>
        List<RadSlider>    _sliders;
        private Color      _themeColor;

        /// <summary>
        /// The settings being edited, one per criterion, located by Name. Write-through from the
        /// property setters goes into these objects.
        /// </summary>
        private List<ObjectiveCriterionSetting> _objectiveCriterionSettings;
        /// <summary>
        /// Bound collection for the criteria grid. This class only stores it and raises the
        /// notification; nothing here keeps it in sync with _objectiveCriterionSettings.
        /// </summary>
        private ObservableCollection<ObjectiveCriterionSetting> _objectiveCriteria;

        /// <summary>
        /// Name of the selected criterion, used as the lookup key by GetCurrentCriterionSetting and
        /// RefreshSettingsUi.
        /// </summary>
        private string _currentCriterion;

        /*** 右侧视图标量化方式选项卡状态 ***/
        private bool _isStandardType;

        // Standardization Settings

        private int  _transTypeSelectedTabIndex;

        //隶属度最大最小可赋初值
        private double _currentCriterionMinValue;
        /// <summary>
        /// Both bounds are pushed to every slider's range as well as to the setting's fuzzy
        /// min/max.
        /// </summary>
        private double _currentCriterionMaxValue;

        /// <summary>
        /// Set only for the duration of RefreshSettingsUi inside
        /// GridViewObjectiveCriteriaSelectionChanged. While it is true, setters update the
        /// view-model fields and raise notifications but leave the settings objects alone.
        /// </summary>
        private bool _isSwitchCriterion; // 切换指标中时置于 true

        // ZERO-ONE setting
        private double _maxValueOfZeroOneTrans;
        private double _minValueOfZeroOneTrans;
        private bool _isZeroOneBenifit;

        // LINEAR setting
        private double _maxValueOfLinearTrans;
        private double _minValueOfLinearTrans;
        private bool _isLinearBenifit;

        // OPTIMAL setting
        private double _optimalIntervalTmax;
        private double _optimalIntervalTmin;
        private double _optimalIntervalBmax;
        private double _optimalIntervalBmin;

        // _isFormulaTrans setting
        private string _customFormulaText;
        private int _numberDecimalDigitasOfFuzzy;

        /*** Fuzzy 分级隶属函数 ***/
        private string _fuzzySettingMaxMinGroupTitle;

        private bool _isZeroOneTrans;
        private bool _isLinearTrans;
        private bool _isBestRangeTrans;
        private bool _isFormulaTrans;
        /// <summary>
        /// Result of the last formula check on lost focus. It starts true and is read by
        /// GridViewObjectiveCriteriaSelectionChanging to veto a selection change.
        /// </summary>
        private bool _isFormulaOk;

        public Window MainWnd
        {
            get => _mainWnd;
            set
            {
                _mainWnd = value;
                OnPropertyChanged(nameof(MainWnd));
            }
        }

        public List<RadSlider> Sliders
        {
            get => _sliders;
            // No change notification is raised, so the view must hand over its slider instances
            // directly. Replacing the list affects only later min/max updates and refreshes.
            set => _sliders = value;
        }

        public Color ThemeColor
        {
            get => _themeColor;
            set
            {
                _themeColor = value;
                OnPropertyChanged(nameof(ThemeColor));
            }
        }

        public List<ObjectiveCriterionSetting> ObjectiveCriterionSettings
        {
            get => _objectiveCriterionSettings;
            // Stores a new list made of each incoming entry's Clone() result instead of the
            // caller's list, so edits made through this view model land on those clones. Null is
            // stored unchanged. No PropertyChanged is raised.
            set
            {
                if (value != null)
                {
                    var temp = new List<ObjectiveCriterionSetting>();
                    foreach (var t in value)
                    {
                        temp.Add(t.Clone());
                    }

                    _objectiveCriterionSettings = temp;
                }
                else
                    _objectiveCriterionSettings = value;

            }
        }

        public ObservableCollection<ObjectiveCriterionSetting> ObjectiveCriteria
        {
            get => _objectiveCriteria;
            set
            {
                _objectiveCriteria = value;
                OnPropertyChanged(nameof(ObjectiveCriteria));
            }
        }

        public string CurrentCriterion
        {
            get => _currentCriterion;
            set
            {
                _currentCriterion = value;
                OnPropertyChanged(nameof(CurrentCriterion));

            }
        }


        /// <summary>
        /// Chooses between the standard tab (true, tab index 0) and the fuzzy tab (false, tab index
        /// 1).
        /// </summary>
        public bool IsStandardType
        {
            get => _isStandardType;
            set
            {
                // Only on a false-to-true change is zero-one selected as the default standard
                // method. Outside a switch, that IsZeroOneTrans write sets the setting's TransType
                // to Std01. Re-assigning true when already true leaves the sub-type alone.
                if (value && value != _isStandardType)
                    IsZeroOneTrans = true;

                _isStandardType = value;
                TransTypeSelectedTabIndex = _isStandardType ? 0 : 1;

                // Turning the standard type off outside a switch marks the current setting as
                // Fuzzy. For example, checking the fuzzy radio button leads here through
                // FuzzyTypeClicked and sets tab index 1 and TransType Fuzzy. Turning it on does
                // not pick a TransType here; that happens through IsZeroOneTrans above or through
                // whichever method radio sets itself true next.
                if (!_isSwitchCriterion && !_isStandardType)
                {
                    ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                    if (settings != null)
                        settings.TransType = ObjectiveTransType.Fuzzy;
                }

                OnPropertyChanged(nameof(IsStandardType));
            }
        }
        public int TransTypeSelectedTabIndex
        {
            get => _transTypeSelectedTabIndex;
            set
            {
                _transTypeSelectedTabIndex = value;
                OnPropertyChanged(nameof(TransTypeSelectedTabIndex));
            }
        }

        public double CurrentCriterionMinValue
        {
            get => _currentCriterionMinValue;
            // The slider range is updated even during a criterion switch, because the sliders must
            // match the newly loaded criterion. Only the write into the setting's MinValueForFuzzy
            // is skipped then.
            set
            {   
                _currentCriterionMinValue = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.MinValueForFuzzy = _currentCriterionMinValue;
                }
                if (_sliders != null)
                {
                    if (_sliders.Count > 0)
                    {
                        foreach (RadSlider t in _sliders)
                        {
                            t.Minimum = _currentCriterionMinValue;
                        }
                    }

                }
                OnPropertyChanged(nameof(CurrentCriterionMinValue));
            }
        }
        public double CurrentCriterionMaxValue
        {
            get => _currentCriterionMaxValue;
            // Mirrors CurrentCriterionMinValue: it always updates every slider's Maximum, and it
            // writes MaxValueForFuzzy only when no switch is in progress.
            set
            {
                _currentCriterionMaxValue = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.MaxValueForFuzzy = _currentCriterionMaxValue;
                }
                if (_sliders != null)
                {
                    if (_sliders.Count > 0)
                    {
                        foreach (RadSlider t in _sliders)
                        {
                            t.Maximum = _currentCriterionMaxValue;
                        }

                    }
                }
                OnPropertyChanged(nameof(CurrentCriterionMaxValue));
            }

        }
        /// <summary>
        /// Read-only, so the switch flag can be set only by
        /// GridViewObjectiveCriteriaSelectionChanged.
        /// </summary>
        public bool IsSwitchCriterion
        {
            get
            {
                return _isSwitchCriterion;
            }
        }
        // ZERO-ONE setting
        public double MaxValueOfZeroOneTrans
        {
            get => _maxValueOfZeroOneTrans;
            // This and the following numeric and benefit setters share one pattern. Each stores
            // the field, finds the active setting, copies the value into that setting's matching
            // member unless a switch is running, and then notifies. When there is no active
            // setting, only the view model changes.
            set
            {
                _maxValueOfZeroOneTrans = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.MaxZeroOne = _maxValueOfZeroOneTrans;
                }
                OnPropertyChanged(nameof(MaxValueOfZeroOneTrans));
            }
        }

        public double MinValueOfZeroOneTrans
        {
            get => _minValueOfZeroOneTrans;
            set
            {
                _minValueOfZeroOneTrans = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.MinZeroOne = _minValueOfZeroOneTrans;
                }
                OnPropertyChanged(nameof(MinValueOfZeroOneTrans));
            }
        }

        public bool IsZeroOneBenifit
        {
            get => _isZeroOneBenifit;
            set
            {
                _isZeroOneBenifit = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.IsBenifitZeroOne = _isZeroOneBenifit;
                }
                OnPropertyChanged(nameof(IsZeroOneBenifit));
            }
        }

        // LINEAR setting
        public double MaxValueOfLinearTrans
        {
            get => _maxValueOfLinearTrans;
            set
            {
                _maxValueOfLinearTrans = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.MaxLinear = _maxValueOfLinearTrans;
                }
                OnPropertyChanged(nameof(MaxValueOfLinearTrans));
            }
        }

        public double MinValueOfLinearTrans
        {
            get => _minValueOfLinearTrans;
            set
            {
                _minValueOfLinearTrans = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.MinLinear = _minValueOfLinearTrans;
                }
                OnPropertyChanged(nameof(MinValueOfLinearTrans));
            }
        }

        public bool IsLinearBenifit
        {
            get => _isLinearBenifit;
            set
            {
                _isLinearBenifit = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.IsBenifitLinear = _isLinearBenifit;
                }
                OnPropertyChanged(nameof(IsLinearBenifit));
            }
        }

        // OPTIMAL setting
        public double OptimalIntervalTmax
        {
            get => _optimalIntervalTmax;
            set
            {
                // The tolerable interval (T) and the best interval (B) are stored in
                // TolerateMax/TolerateMin and BestMax/BestMin. No ordering between them is
                // enforced here; for example, a Bmax above Tmax is accepted as is.
                _optimalIntervalTmax = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.TolerateMax = _optimalIntervalTmax;
                }
                OnPropertyChanged(nameof(OptimalIntervalTmax));
            }
        }

        public double OptimalIntervalTmin
        {
            get => _optimalIntervalTmin;
            set
            {
                _optimalIntervalTmin = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.TolerateMin = _optimalIntervalTmin;
                }
                OnPropertyChanged(nameof(OptimalIntervalTmin));
            }
        }

        public double OptimalIntervalBmax
        {
            get => _optimalIntervalBmax;
            set
            {
                _optimalIntervalBmax = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.BestMax = _optimalIntervalBmax;
                }
                OnPropertyChanged(nameof(OptimalIntervalBmax));
            }
        }

        public double OptimalIntervalBmin
        {
            get => _optimalIntervalBmin;
            set
            {
                _optimalIntervalBmin = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.BestMin = _optimalIntervalBmin;
                }
                OnPropertyChanged(nameof(OptimalIntervalBmin));
            }
        }

        // _isFormulaTrans setting
        public string CustomFormulaText
        {
            get => _customFormulaText;
            // The raw text is always kept for display, but it is copied into the setting, trimmed,
            // only when FormulaHelper accepts it. An invalid edit therefore leaves the setting
            // holding its last accepted formula.
            set
            {
                _customFormulaText = value;
                if (!_isSwitchCriterion)
                {
                    ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                    if (settings != null && FormulaHelper.FormulaStringCheck(_customFormulaText.Trim(), out _))
                        settings.Formula = _customFormulaText.Trim();
                }
                OnPropertyChanged(nameof(CustomFormulaText));
            }
        }

        public int NumberDecimalDigitasOfFuzzy
        {
            get => _numberDecimalDigitasOfFuzzy;
            set
            {
                // Copied into the setting's DoubleFormatorDigit. No range check is made here, so a
                // negative count would be stored as well.
                _numberDecimalDigitasOfFuzzy = value;
                ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                if (!_isSwitchCriterion)
                {
                    if (settings != null)
                        settings.DoubleFormatorDigit = _numberDecimalDigitasOfFuzzy;
                }
                OnPropertyChanged(nameof(NumberDecimalDigitasOfFuzzy));
            }

        }

        /*** Fuzzy 分级隶属函数 ***/
        public string FuzzySettingMaxMinGroupTitle
        {
            get => _fuzzySettingMaxMinGroupTitle;
            set
            {
                _fuzzySettingMaxMinGroupTitle = value;
                OnPropertyChanged(nameof(FuzzySettingMaxMinGroupTitle));
            }
        }

        public bool IsZeroOneTrans
        {
            get => _isZeroOneTrans;
            // This and the other method radio setters write a TransType only when set to true. The
            // false writes from the radio buttons being unchecked therefore cannot overwrite the
            // method just chosen.
            set
            {
                _isZeroOneTrans = value;
                if (!_isSwitchCriterion && _isZeroOneTrans)
                {
                    ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                    if (settings != null)
                        settings.TransType = ObjectiveTransType.Std01;
                }
                OnPropertyChanged(nameof(IsZeroOneTrans));
            }
        }

        public bool IsLinearTrans
        {
            get => _isLinearTrans;
            set
            {
                _isLinearTrans = value;
                if (!_isSwitchCriterion && _isLinearTrans)
                {
                    ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                    if (settings != null)
                        settings.TransType = ObjectiveTransType.Linear;
                }
                OnPropertyChanged(nameof(IsLinearTrans));
            }
        }

        public bool IsBestRangeTrans
        {
            get => _isBestRangeTrans;
            set
            {
                _isBestRangeTrans = value;
                if (!_isSwitchCriterion && _isBestRangeTrans)
                {
                    ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                    if (settings != null)
                        settings.TransType = ObjectiveTransType.OptimalInterval;
                }
                OnPropertyChanged(nameof(IsBestRangeTrans));
            }
        }

        public bool IsFormulaTrans
        {
            get => _isFormulaTrans;
            set
            {
                _isFormulaTrans = value;
                if (!_isSwitchCriterion && _isFormulaTrans)
                {
                    ObjectiveCriterionSetting settings = GetCurrentCriterionSetting();
                    if (settings != null)
                        settings.TransType = ObjectiveTransType.CustomFormula;
                }
                OnPropertyChanged(nameof(IsFormulaTrans));
            }
        }
        
        /// <summary>
        /// Defaults are assigned to the fields directly, so construction raises no notifications
        /// and writes nothing to any setting. The ranges default to 0–100, with the best interval
        /// at 50–80.
        /// </summary>
        public WindowObjectiveSettingsViewModel()
        {
            _sliders = new List<RadSlider>();

            _optimalIntervalTmax = 100;
            _currentCriterionMaxValue = 100;
            _maxValueOfZeroOneTrans = 100;
            _optimalIntervalBmax = 80;

            _isZeroOneBenifit = true;
            _maxValueOfLinearTrans = 100;
            _isLinearBenifit = true;

            _optimalIntervalBmin = 50;

            // The default formula is a logistic curve in %%1, Min and Max, centred at the midpoint
            // of Min and Max. For example, with Min 0 and Max 100 and %%1 = 50, the exponent is
            // -10*0 = 0, which gives 1/(1+1) = 0.5.
            _customFormulaText = @"1/(1+Exp(-10*((%%1-Min/2-Max/2)/(Max-Min))))";
            _numberDecimalDigitasOfFuzzy = 2;
            _isZeroOneTrans = true;
            _isFormulaOk = true;

            _isStandardType = true;
        }

        /// <summary>
        /// Linear search that returns the first setting whose Name equals CurrentCriterion. It
        /// returns null when no list is assigned or no name matches, and every caller in this class
        /// tests for null before writing.
        /// </summary>
        public ObjectiveCriterionSetting GetCurrentCriterionSetting()
        {
            if (_objectiveCriterionSettings == null) return null;
            foreach (var t in _objectiveCriterionSettings)
            {
                if (t.Name.Equals(CurrentCriterion)) return t;
            }

            return null;

        }

        public void ButtonFuzzyTypeHelpClicked()
        {
            // Shows the localized help text taken from the application resources, with no owner
            // window.
            MessageBox.Show(Application.Current.Resources["ObjectiveFunctionDialog_Message_FuzzyTypeHelpClicked"].ToString());
        }

        /// <summary>
        /// Checks the trimmed formula in three outcomes. Empty text shows an error box owned by the
        /// main window. A valid formula shows a non-blocking desktop alert. An invalid one shows an
        /// error box that appends the parser's message from IsCustomFormulaValidate.
        /// </summary>
        public void CheckFormulaClicked()
        {
            if (CustomFormulaText.Trim().Length <= 0)
            {
                string error = Application.Current.Resources["Lable_0000_Error"].ToString();
                string message =
                    Application.Current.Resources["Lable_0050_InputFormulaForCriterion"].ToString();

                MessageBox.Show(_mainWnd, message, error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            else if (IsCustomFormulaValidate(CustomFormulaText.Trim(), out string errorMsg))
            {
                string title = Application.Current.Resources["Lable_0001_Info"].ToString();
                string content = Application.Current.Resources["Lable_0049_CheckValidOk"].ToString();

                UiUtilities.UiUtilities.ShowDesktopAlert(title, content);
            }
            else
            {

                string error = Application.Current.Resources["Lable_0000_Error"].ToString();
                string message = Application.Current.Resources["Lable_0048_CheckValidError"].ToString();
                string tValid = Application.Current.Resources["Lable_0042_FunctionFormulaError"].ToString();

                // The box text is the check-failed label, the error label, and then, on new lines,
                // the formula-error label and the parser message.
                MessageBox.Show(_mainWnd, message + error + "\n" + tValid + "\n" + errorMsg, error,
                                MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// Runs before the grid changes selection. Cancelling here keeps the current criterion
        /// selected, so an invalid formula cannot be left behind by moving to another row.
        /// </summary>
        public void GridViewObjectiveCriteriaSelectionChanging(SelectionChangingEventArgs e)
        {
            // _isFormulaOk is refreshed only by FormulaTextEditorOnLostFocus. If the text was
            // changed without the editor losing focus, this test uses the previous result.
            if (IsFormulaTrans && !_isFormulaOk)
            {
                string error   = Application.Current.Resources["Lable_0000_Error"].ToString();
                string message = Application.Current.Resources["Lable_0048_CheckValidError"].ToString();
                string tValid  = Application.Current.Resources["Lable_0042_FunctionFormulaError"].ToString();
                string error2  = message + error + "\n" + tValid;

                MessageBox.Show(_mainWnd, error2, error, MessageBoxButton.OK, MessageBoxImage.Hand);

                e.Cancel = true;
            }

        }

        /// <summary>
        /// Reacts only when exactly one item was added and it is an ObjectiveCriterionSetting. A
        /// deselection, or a multiple selection, leaves the current criterion unchanged.
        /// </summary>
        public void GridViewObjectiveCriteriaSelectionChanged(SelectionChangeEventArgs e)
        {
            ObjectiveCriterionSetting settings;
            if (e.AddedItems != null)
            {
                if (e.AddedItems.Count == 1)
                {
                    if (e.AddedItems[0] is ObjectiveCriterionSetting)
                    {
                        settings = (ObjectiveCriterionSetting)e.AddedItems[0];
                        CurrentCriterion = settings.Name;
                        string index2 = Application.Current.Resources["Lable_0004_Index2"].ToString();
                        string param = Application.Current.Resources["Lable_0010_Param"].ToString();
                        // The fuzzy group title is built as the index label, then the criterion
                        // name, then the parameter label.
                        FuzzySettingMaxMinGroupTitle = index2 + _currentCriterion + param;
                        // The flag has to wrap the refresh. Without it, each property assignment
                        // in RefreshSettingsUi would write back into the setting, and the
                        // IsStandardType transition could overwrite TransType along the way.
                        _isSwitchCriterion = true;
                        RefreshSettingsUi();
                        _isSwitchCriterion = false;
                    }
                }
            }


        }

        /// <summary>
        /// Loads the setting whose Name matches CurrentCriterion into the bound properties and
        /// sliders. When assignSettingsData is true and a list is given, that list is first stored
        /// through ObjectiveCriterionSettings, which keeps clones. A settings list must already be
        /// assigned before this is called. If no name matches, nothing is changed.
        /// </summary>
        public void RefreshSettingsUi(List<ObjectiveCriterionSetting> objectiveCriterionSettings = null,
                                      bool                             assignSettingsData    = false)
        {
            if (objectiveCriterionSettings != null && assignSettingsData)
                ObjectiveCriterionSettings = objectiveCriterionSettings;

            foreach (var t in _objectiveCriterionSettings)
            {
                if (t.Name.Equals(CurrentCriterion))
                {
                    var transType = t.TransType;
                    switch (transType)
                    {
                        case ObjectiveTransType.Std01:
                            // In each case IsStandardType is assigned before the method flags.
                            // When it is called without the switch flag, the false-to-true
                            // transition sets TransType to Std01 via IsZeroOneTrans, and the later
                            // true flag (for example, IsLinearTrans) then restores the setting's
                            // own type.
                            IsStandardType         = true;
                            IsZeroOneTrans         = true;
                            IsLinearTrans          = false;
                            IsBestRangeTrans       = false;
                            IsFormulaTrans         = false;
                            break;
                        case ObjectiveTransType.Linear:
                            IsStandardType         = true;
                            IsZeroOneTrans         = false;
                            IsLinearTrans          = true;
                            IsBestRangeTrans       = false;
                            IsFormulaTrans         = false;
                            break;
                        case ObjectiveTransType.OptimalInterval:
                            IsStandardType         = true;
                            IsZeroOneTrans         = false;
                            IsLinearTrans          = false;
                            IsBestRangeTrans       = true;
                            IsFormulaTrans         = false;
                            break;
                        case ObjectiveTransType.CustomFormula:
                            IsStandardType         = true;
                            IsZeroOneTrans         = false;
                            IsLinearTrans          = false;
                            IsBestRangeTrans       = false;
                            IsFormulaTrans         = true;
                            break;
                        case ObjectiveTransType.Fuzzy:
                            // Fuzzy is the only case with IsStandardType false, which selects tab
                            // index 1.
                            IsStandardType         = false;
                            IsZeroOneTrans         = false;
                            IsLinearTrans          = false;
                            IsBestRangeTrans       = false;
                            IsFormulaTrans         = false;
                            break;
                        // An unrecognized type is shown as zero-one standardization. Outside a
                        // switch, this also writes Std01 into the setting.
                        default:
                            IsStandardType         = true;
                            IsZeroOneTrans         = true;
                            IsLinearTrans          = false;
                            IsBestRangeTrans       = false;
                            IsFormulaTrans         = false;
                            break;
                    }

                    IsZeroOneBenifit      = t.IsBenifitZeroOne;
                    IsLinearBenifit       = t.IsBenifitLinear;
                    MaxValueOfZeroOneTrans  = t.MaxZeroOne;
                    MinValueOfZeroOneTrans  = t.MinZeroOne;
                    MaxValueOfLinearTrans   = t.MaxLinear;
                    MinValueOfLinearTrans   = t.MinLinear;
                    OptimalIntervalTmax     = t.TolerateMax;
                    OptimalIntervalTmin     = t.TolerateMin;
                    OptimalIntervalBmax     = t.BestMax;
                    OptimalIntervalBmin     = t.BestMin;
                    CustomFormulaText       = t.Formula;
                    NumberDecimalDigitasOfFuzzy= t.DoubleFormatorDigit;
                    // Max is set before Min, and each setter also resizes every slider's range to
                    // these bounds.
                    CurrentCriterionMaxValue = t.MaxValueForFuzzy;
                    CurrentCriterionMinValue = t.MinValueForFuzzy;
                    if (_sliders != null)
                    {
                        if (t.FuzzySettings != null)
                        {
                            // Slider i is paired with FuzzySettings[i] only when the counts agree.
                            // Otherwise the slider selections are left as they were, although
                            // their range has already been updated above.
                            if (_sliders.Count == t.FuzzySettings.Count)
                            {
                                for (int i = 0; i < _sliders.Count; i++)
                                {
                                    _sliders[i].Maximum        = t.MaxValueForFuzzy;
                                    _sliders[i].Minimum        = t.MinValueForFuzzy;
                                    _sliders[i].SelectionEnd   = t.FuzzySettings[i].Max;
                                    _sliders[i].SelectionStart = t.FuzzySettings[i].Min;
                                }
                            }
                        }
                    }

                    // Stops after the first setting whose name matches.
                    break;
                }
            }
        }

        /// <summary>
        /// Ignores anything that is not a RadRadioButton. A null IsChecked counts as unchecked and
        /// sets the fuzzy type.
        /// </summary>
        public void StdTypeClicked(object sender)
        {
            if (sender == null) return;

            if (!(sender is RadRadioButton radRadioButton)) return;
            if (radRadioButton.IsChecked == true)
                IsStandardType = true;
            else
                IsStandardType = false;

        }

        /// <summary>
        /// This is the inverse of StdTypeClicked: a checked fuzzy button turns the standard type
        /// off, and anything else turns it back on.
        /// </summary>
        public void FuzzyTypeClicked(object sender)
        {
            if (sender == null) return;

            if (!(sender is RadRadioButton radRadioButton)) return;
            if (radRadioButton.IsChecked == true)
                IsStandardType = false;
            else
                IsStandardType = true;

        }
        /// <summary>
        /// Records whether the trimmed formula parses. GridViewObjectiveCriteriaSelectionChanging
        /// uses this result to veto leaving the row while formula mode is on.
        /// </summary>
        public void FormulaTextEditorOnLostFocus()
        {
            _isFormulaOk = FormulaHelper.FormulaStringCheck(CustomFormulaText.Trim(), out _);
        }
        /// <summary>
        /// Thin wrapper over FormulaHelper.FormulaStringCheck. It passes through the parser's error
        /// text on failure and returns an empty message on success.
        /// </summary>
        public bool IsCustomFormulaValidate(string formula, out string errMsg)
        {
            string errMessage;
            if (!FormulaHelper.FormulaStringCheck(formula, out errMessage))
                { errMsg = errMessage; return false; }

            errMsg = "";
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name. The event is raised even when the new value
        /// equals the old one, because no setter here compares values first.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
