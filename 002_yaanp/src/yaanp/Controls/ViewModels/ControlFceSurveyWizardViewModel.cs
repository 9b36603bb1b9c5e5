/*
 * Backs a survey-creation wizard: the user edits a list of weighted criteria, and the code then
 * writes either a workbook survey file or Wjx survey text with its metadata. Criterion rows live
 * in Data; adding a row, removing a row or committing a weight edit recomputes each row's
 * NormalizedValue as its share of the total weight. After a weight edit, a timer reassigns Data
 * once the grid has left edit mode. Both outputs go through GetSurveyCriteria: advanced mode reads
 * CriteriaOfSurvey with a level type per criterion, while quick mode reads Data with one quick
 * level list. The view must hand over its grid and list box controls through properties before the
 * commands that use them run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Common;
using Common.DataStruct;
using JetBrains.Annotations;
using Telerik.Windows.Controls.Diagrams;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Fce.Common;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;

namespace yaanp.Controls.ViewModels
{
    public class ControlFceSurveyWizardViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Digit count appended to the "C" format specifier in DataFormatStringOfWeights; the
        /// constructor sets it to 6.
        /// </summary>
        private int _digitalNumberOfDouble;
        private bool _withYaanp;
        /// <summary>
        /// The view's controls are stored so that commands can read the grid selection, the grid's
        /// edit state and the level-type list box items directly.
        /// </summary>
        private System.Windows.Window _windowMain;
        private Telerik.Windows.Controls.RadDatePicker _datePickerCustomDate;
        private Telerik.Windows.Controls.RadGridView _gridViewFceLevelCustom;
        private Telerik.Windows.Controls.RadGridView _gridViewCriteria;
        private Telerik.Windows.Controls.RadListBox _listBoxFceLevelTypes;

        /// <summary>
        /// Criterion rows (name, comment, weight) shared by row editing, advanced-criteria creation
        /// and quick-mode generation; replaced as a whole collection rather than edited in place
        /// when rows are added or removed.
        /// </summary>
        private ObservableCollection<StringStringDoubleTriple> _data;

        private System.Windows.Media.Color _themeColor;
        private int _selectedWizardPageIndex;

        private bool _excelFceChecked;
        private bool _wjxFceChecked;

        private bool _excelAdvModeChecked;
        private bool _excelQuickModeChecked;
        private bool _wjxAdvModeChecked;
        private bool _wjxQuickModeChecked;

        /// <summary>
        /// Levels used in quick mode, one list per output kind; only their names reach the
        /// generated survey.
        /// </summary>
        private ObservableCollection<FceLevel> _quickLevelsOfExcel;
        private ObservableCollection<FceLevel> _quickLevelsOfWjx;

        /// <summary>
        /// Criteria for advanced mode, each carrying its own weight and chosen level-type index;
        /// built by NewCriteriaOfSurvey from Data.
        /// </summary>
        private ObservableCollection<CriterionOfFceSurvey> _criteriaOfSurvey;

        private string _excelSheetName;
        private string _excelSurveyTitle;
        private string _excelSurveyComment;

        /// <summary>
        /// The date and its short-date string are kept together by the ExcelSurveyCustomDate
        /// setter; the string has no setter of its own.
        /// </summary>
        private DateTime _excelSurveyCustomDate;
        private string _excelSurveyCustomDateStr;
        private string _excelSurveySingleTestee;
        private string _wjxSurveySingleTestee;
        private bool _isPromptEditable;
        private bool _isCustomDate;
        private bool _isExcelSingleTestee;
        private bool _isWjxSingleTestee;
        private string _excelSurveyFilename;

        /// <summary>
        /// Non-null only while a grid refresh is pending after a committed weight edit; cleared by
        /// UpdateOutlineTimerOnTick once the refresh runs.
        /// </summary>
        private DispatcherTimer _updateCriteriaGridviewTimer;
        #region 模型权重数据的操作
        /// <summary>
        /// Sets each row's NormalizedValue to Value divided by the sum of all Values, e.g. weights
        /// 3 and 1 give 0.75 and 0.25; a null or empty list is left alone. The weights are expected
        /// to be positive, which GridViewCriteriaOnCellValidating enforces for edited cells.
        /// </summary>
        private void NormalizeWeights(List<StringStringDoubleTriple> data)
        {
            if (data != null && data.Count > 0)
            {
                double sum = 0;
                foreach (StringStringDoubleTriple dataTriple in data)
                {
                    sum += dataTriple.Value;
                }

                foreach (StringStringDoubleTriple dataTriple in data)
                {
                    dataTriple.NormalizedValue = dataTriple.Value / sum;
                }
            }
        }


        /// <summary>
        /// Same computation as the List overload, used directly on the bound collection after a
        /// cell edit so that the rows shown in the grid are updated in place.
        /// </summary>
        private void NormalizeWeights(ObservableCollection<StringStringDoubleTriple> data)
        {
            if (data != null && data.Count > 0)
            {
                double sum = 0;
                foreach (StringStringDoubleTriple dataTriple in data)
                {
                    sum += dataTriple.Value;
                }

                foreach (StringStringDoubleTriple dataTriple in data)
                {
                    dataTriple.NormalizedValue = dataTriple.Value / sum;
                }
            }
        }
        #endregion
        #region 显示状态与变量
        public bool WithYaanp
        {
            get { return _withYaanp; }
            set { _withYaanp = value; OnPropertyChanged("WithYaanp"); }
        }

        public Window WindowMain
        {
            get { return _windowMain; }
            set { _windowMain = value; OnPropertyChanged("WindowMain"); }
        }

        public Telerik.Windows.Controls.RadDatePicker DatePickerCustomDate
        {
            get { return _datePickerCustomDate; }
            set { _datePickerCustomDate = value; OnPropertyChanged("DatePickerSurveyDate"); }
        }

        public Telerik.Windows.Controls.RadGridView GridViewFceLevelCustom
        {
            get { return _gridViewFceLevelCustom; }
            set { _gridViewFceLevelCustom = value; OnPropertyChanged("GridViewSurveyLevel"); }
        }
        public Telerik.Windows.Controls.RadGridView GridViewCriteria
        {
            get { return _gridViewCriteria; }
            set { _gridViewCriteria = value; OnPropertyChanged("GridViewCriteria"); }
        }
        public Telerik.Windows.Controls.RadListBox ListBoxFceLevelTypes
        {
            get { return _listBoxFceLevelTypes; }
            set { _listBoxFceLevelTypes = value; OnPropertyChanged("ListBoxSurveyLevelTypes"); }
        }

        public ObservableCollection<StringStringDoubleTriple> Data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged("Data"); }
        }

        /// <summary>
        /// Yields "C" followed by the digit count, so with the default of 6 the grid formats
        /// weights with the standard currency specifier "C6".
        /// </summary>
        public string DataFormatStringOfWeights
        {
            get { return "C" + _digitalNumberOfDouble; }
        }


        public System.Windows.Media.Color ThemeColor
        {
            get { return _themeColor; }
            set { _themeColor = value; OnPropertyChanged("ThemeColor"); }
        }

        public int SelectedWizardPageIndex
        {
            get { return _selectedWizardPageIndex; }
            set { _selectedWizardPageIndex = value; OnPropertyChanged("SelectedWizardPageIndex"); }
        }

        /// <summary>
        /// Changing which output is selected also changes which single-testee name applies, so both
        /// derived properties are re-announced.
        /// </summary>
        public bool ExcelFceChecked
        {
            get { return _excelFceChecked; }
            set { _excelFceChecked = value; OnPropertyChanged("ExcelFceChecked");
                OnPropertyChanged("SingleTesteeSummaryString");
                OnPropertyChanged("IsSingleTestee");
            }
        }

        public bool WjxFceChecked
        {
            get { return _wjxFceChecked; }
            set { _wjxFceChecked = value; OnPropertyChanged("WjxFceChecked");
                OnPropertyChanged("SingleTesteeSummaryString");
                OnPropertyChanged("IsSingleTestee");
            }
        }
      
        public bool ExcelAdvModeChecked
        {
            get { return _excelAdvModeChecked; }
            set { _excelAdvModeChecked = value; OnPropertyChanged("ExcelAdvModeChecked"); }
        }

        public bool ExcelQuickModeChecked
        {
            get { return _excelQuickModeChecked; }
            set { _excelQuickModeChecked = value; OnPropertyChanged("ExcelQuickModeChecked"); }
        }

        public bool WjxAdvModeChecked
        {
            get { return _wjxAdvModeChecked; }
            set { _wjxAdvModeChecked = value; OnPropertyChanged("WjxAdvModeChecked"); }
        }


        public bool WjxQuickModeChecked
        {
            get { return _wjxQuickModeChecked; }
            set { _wjxQuickModeChecked = value; OnPropertyChanged("WjxQuickModeChecked"); }
        }

        public ObservableCollection<FceLevel> QuickLevelsOfExcel
        {
            get { return _quickLevelsOfExcel; }
            set { _quickLevelsOfExcel = value; OnPropertyChanged("QuickLevelsOfExcel"); }
        }

        public ObservableCollection<FceLevel> QuickLevelsOfWjx
        {
            get { return _quickLevelsOfWjx; }
            set { _quickLevelsOfWjx = value; OnPropertyChanged("QuickLevelsOfWjx"); }
        }  
        public ObservableCollection<CriterionOfFceSurvey> CriteriaOfSurvey
        {
            get { return _criteriaOfSurvey; }
            set { _criteriaOfSurvey = value; OnPropertyChanged("CriteriaOfSurvey"); }
        }
        public string ExcelSheetName
        {
            get { return _excelSheetName; }
            set { _excelSheetName = value; OnPropertyChanged("ExcelSheetName"); }
        }
        public string ExcelSurveyTitle
        {
            get { return _excelSurveyTitle; }
            set { _excelSurveyTitle = value; OnPropertyChanged("ExcelSurveyTitle"); }
        }

        public string ExcelSurveyComment
        {
            get { return _excelSurveyComment; }
            set { _excelSurveyComment = value; OnPropertyChanged("ExcelSurveyComment"); }
        }

        /// <summary>
        /// Only a real change updates the field, rebuilds the cached string with the current
        /// culture's short date format and notifies both properties; assigning the same date does
        /// nothing.
        /// </summary>
        public DateTime ExcelSurveyCustomDate
        {
            get { return _excelSurveyCustomDate; }
            set
            {
                if (value != _excelSurveyCustomDate)
                {
                    _excelSurveyCustomDate = value;
                    _excelSurveyCustomDateStr = _excelSurveyCustomDate.ToShortDateString();
                    OnPropertyChanged("ExcelSurveyCustomDate");
                    OnPropertyChanged("ExcelSurveyCustomDateStr");
                }
            }
        }

        public string ExcelSurveyCustomDateStr
        {
            get { return _excelSurveyCustomDateStr; }
        }
        /// <summary>
        /// Excel takes precedence: when both outputs are selected with a single testee, the Excel
        /// name is shown. If neither selected output has a single testee, a text from the
        /// application resources is shown instead. The else-if branch can test IsWjxSingleTestee
        /// alone because reaching it means the outer condition held through its Wjx half.
        /// </summary>
        public string SingleTesteeSummaryString
        {
            get
            {
                string str = "";
                if ((ExcelFceChecked && IsExcelSingleTestee) || (WjxFceChecked && IsWjxSingleTestee))
                {
                    if (ExcelFceChecked && IsExcelSingleTestee)
                    {
                        str = ExcelSurveySingleTestee;
                    }
                    else if (IsWjxSingleTestee)
                    {
                        str = WjxSurveySingleTestee;
                    }
                }
                else
                {
                    str = ((ResourceDictionary)Application.Current.Resources)["Wizard_NoSingleTesteeText"].ToString();
                }
                return str;
            }
        }
        public string ExcelSurveySingleTestee
        {
            get { return _excelSurveySingleTestee; }
            set { _excelSurveySingleTestee = value; OnPropertyChanged("ExcelSurveySingleTestee");
            OnPropertyChanged("SingleTesteeSummaryString");   }
        }

        public string WjxSurveySingleTestee
        {
            get { return _wjxSurveySingleTestee; }
            set { _wjxSurveySingleTestee = value; OnPropertyChanged("WjxSurveySingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }
        public bool IsPromptEditable
        {
            get { return _isPromptEditable; }
            set { _isPromptEditable = value; OnPropertyChanged("IsPromptEditable"); }
        }
        public bool IsCustomDate
        {
            get { return _isCustomDate; }
            set { _isCustomDate = value; OnPropertyChanged("IsCustomDate"); }
        }
        /// <summary>
        /// Each single-testee flag feeds both SingleTesteeSummaryString and IsSingleTestee, so both
        /// are re-announced alongside the flag itself.
        /// </summary>
        public bool IsExcelSingleTestee
        {
            get { return _isExcelSingleTestee; }
            set
            {
                _isExcelSingleTestee = value;OnPropertyChanged("IsExcelSingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
                OnPropertyChanged("IsSingleTestee");
            }
        }
        public bool IsWjxSingleTestee
        {
            get { return _isWjxSingleTestee; }
            set
            {
                _isWjxSingleTestee = value;
                OnPropertyChanged("SingleTesteeSummaryString");
                OnPropertyChanged("IsWjxSingleTestee");
                OnPropertyChanged("IsSingleTestee");

            }
        }

        /// <summary>
        /// True when at least one selected output has its single-testee flag set; a flag whose
        /// output is unchecked is ignored.
        /// </summary>
        public bool IsSingleTestee
        {
            get
            {

                if (ExcelFceChecked)
                {
                    if (IsExcelSingleTestee)
                    {
                        return true;
                    }
                }

                if (WjxFceChecked)
                {
                    if (IsWjxSingleTestee)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        public string ExcelSurveyFilename
        {
            get { return _excelSurveyFilename; }
            set
            {
                _excelSurveyFilename = value;
                OnPropertyChanged("ExcelSurveyFilename");
                OnPropertyChanged("ExcelSurveyFilenameHyperLink");
            }
        }
        /// <summary>
        /// Prepends the fixed "talker:File" prefix to the current filename; the filename setter
        /// re-announces this property so the link follows edits.
        /// </summary>
        public string ExcelSurveyFilenameHyperLink
        {
            get { return "talker:File" + _excelSurveyFilename; }
        }

        private string _wjxSurveyCreateText;
        public string WjxSurveyCreateText
        {
            get { return _wjxSurveyCreateText; }
            set
            {
                _wjxSurveyCreateText = value;
                OnPropertyChanged("WjxSurveyCreateText");
            }
        }
        private string _wjxMetaDataText;
        public string WjxMetaDataText
        {
            get { return _wjxMetaDataText; }
            set
            {
                _wjxMetaDataText = value;
                OnPropertyChanged("WjxMetaDataText");
            }
        }
        private string _wjxMetaDataFilename;
        public string WjxMetaDataFilename
        {
            get { return _wjxMetaDataFilename; }
            set
            {
                _wjxMetaDataFilename = value;
                OnPropertyChanged("WjxMetaDataFilename");
            }
        }

        private string _fceWjxDataXmlSaveStatusString;
        public string FceWjxDataXmlSaveStatusString
        {
            get { return _fceWjxDataXmlSaveStatusString; }
            set
            {
                _fceWjxDataXmlSaveStatusString = value;
                OnPropertyChanged("FceWjxDataXmlSaveStatusString");
            }
        }

        private string _fceWjxMetaDataPromptString;
        public string FceWjxMetaDataPromptString
        {
            get { return _fceWjxMetaDataPromptString; }
            set
            {
                _fceWjxMetaDataPromptString = value;
                OnPropertyChanged("FceWjxMetaDataPromptString");
            }
        }

        /// <summary>
        /// Starts out true in the constructor.
        /// </summary>
        private bool _isWjxAutoSaveOk;
        public bool IsWjxAutoSaveOk
        {
            get { return _isWjxAutoSaveOk; }
            set
            {
                _isWjxAutoSaveOk = value;
                OnPropertyChanged("IsWjxAutoSaveOk");
            }
        }
        #endregion

        #region 视图数据绑定
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null test and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region 模型数据的操作
        /// <summary>
        /// 模型数据增加一行
        /// </summary>
        public void AddCriteriaForGenSurvey()
        {
            // Works on a copy of the rows and assigns a new collection at the end, so bound views
            // receive a whole new ItemsSource rather than a single insert.
            List<StringStringDoubleTriple> dataList;
            if (_data == null)
            {
                dataList = new List<StringStringDoubleTriple>();
            }
            else
            {
                dataList = new List<StringStringDoubleTriple>(_data);
                NormalizeWeights(dataList);
            }

            // A new row gets a weight of 1 before renormalizing. For example, existing weights 2
            // and 2 plus the new 1 give a sum of 5 and normalized values 0.4, 0.4 and 0.2.
            var dataTriple = new StringStringDoubleTriple(FceDefaultText.DefaultCriterionName, FceDefaultText.DefaultCriterioComment, 1);
            dataList.Add(dataTriple);
            NormalizeWeights(dataList);
            Data = new ObservableCollection<StringStringDoubleTriple>(dataList);
        }


        /// <summary>
        /// 模型数据删除选中行
        /// </summary>
        public void RemoveCriteriaForGenSurvey()
        {
            // Requires GridViewCriteria and Data to be set. Nothing happens when no row is
            // selected or the selection is not a criterion row. Removing the last row leaves an
            // empty collection, which NormalizeWeights skips.
            if (_gridViewCriteria.SelectedItem != null && _gridViewCriteria.SelectedItem is StringStringDoubleTriple)
            {

                var selectStringStringDoubleTriple = (StringStringDoubleTriple)_gridViewCriteria.SelectedItem;
                var dataList = new List<StringStringDoubleTriple>(_data);
                dataList.Remove(selectStringStringDoubleTriple);
                NormalizeWeights(dataList);
                Data = new ObservableCollection<StringStringDoubleTriple>(dataList);
            }
        }
        #endregion

        #region 根据模型数据内容动态生成问卷文本

        /// <summary>
        /// Columns are identified by display position, not by name: position 0 is checked as the
        /// criterion name and position 2 as the weight. Edits in other columns, or values of
        /// another type, leave e.IsValid as it was.
        /// </summary>
        public void GridViewCriteriaOnCellValidating(GridViewCellValidatingEventArgs e)
        {
            if (e.Cell.Column.DisplayIndex == 0)
            {
                if (e.NewValue is string)
                {
                    String str = (string)e.NewValue;
                    // A name containing the Consts.EnterNewLineChars sequence is rejected, which
                    // keeps each criterion name on one line.
                    if (str.IndexOf(Consts.EnterNewLineChars) >= 0)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = ((ResourceDictionary)Application.Current.Resources)["CriterionNameInvalidErrorStr"].ToString();
                    }
                    else
                    {
                        e.IsValid = true;
                    }
                }
            }
            else if (e.Cell.Column.DisplayIndex == 2)
            {
                if (e.NewValue is double)
                {
                    double value = (double)e.NewValue;
                    // Rejects negative weights and any value within 1e-08 of zero, e.g. 1e-09
                    // fails and 0.5 passes. This keeps the sum used by NormalizeWeights positive.
                    if (Math.Abs(value) < 1e-08 || value < 0)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = ((ResourceDictionary)Application.Current.Resources)["CriterionWeightIsZeroErrorStr"].ToString();
                    }
                    else
                    {
                        e.IsValid = true;
                    }

                }

            }

        }
        /// <summary>
        /// Only a committed edit of the weight column triggers work: the rows are renormalized in
        /// place, then a timer is started so that the grid is refreshed after
        /// Const.UpdateCriteriaGridViewSecond seconds.
        /// </summary>
        public void GridViewCriteriaOnCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            if (e.EditAction == GridViewEditAction.Commit)
            {
                if (e.Cell.Column.DisplayIndex == 2)
                {
                    NormalizeWeights(_data);
                    _updateCriteriaGridviewTimer = new DispatcherTimer();
                    _updateCriteriaGridviewTimer.Tick += UpdateOutlineTimerOnTick;
                    _updateCriteriaGridviewTimer.Interval = new TimeSpan(0, 0, Const.UpdateCriteriaGridViewSecond);
                    _updateCriteriaGridviewTimer.Start();
                }
            }
        }

        /// <summary>
        /// Runs on each tick until the grid has no row in edit mode. It then stops the timer and
        /// assigns Data to null and back to the same collection, so bindings drop and re-read the
        /// rows and show the NormalizedValue values changed in place.
        /// </summary>
        private void UpdateOutlineTimerOnTick(object sender, EventArgs e)
        {

            if (_updateCriteriaGridviewTimer != null)
            {
                // When the gridView is on editing, don't update.
                if (_gridViewCriteria.RowInEditMode == null)
                {
                    _updateCriteriaGridviewTimer.Stop();
                    var tmpData = Data;
                    Data = null;
                    Data = tmpData;

                    _updateCriteriaGridviewTimer = null;
                }
            }
        }

        #endregion

        #region 生成问卷调查表
        /// <summary>
        /// 把问卷写入 ExcelSurveyFilename（程序当前的 V2 格式，导入时读回）
        /// </summary>
        public void WriteExcelSurvey()
        {
            // Uses the Excel-specific mode flag and quick levels; the criteria list, the
            // level-type list box and Data are shared with the Wjx path.
            var weights = GetSurveyCriteria(_excelAdvModeChecked, _quickLevelsOfExcel, _criteriaOfSurvey, _listBoxFceLevelTypes, _data,
                out var levelTypes, out var levelTypeOfCriterion);
            // Writes with the V2 header constant. The single-testee name is passed only when the
            // Excel single-testee flag is on, otherwise an empty string.
            FceSurveyWorkbook.Write(_excelSurveyFilename, Const.FceSurveyHeaderV2, _excelSheetName, _excelSurveyTitle,
                _isExcelSingleTestee ? _excelSurveySingleTestee : "", weights, levelTypes, levelTypeOfCriterion);
        }

        /// <summary>
        /// 问卷星问卷：生成问卷文本与元数据（导入时 WindowImportWjx 由 FceSurveyQuesGenerator.GetDataFromWjxMeta 读回）
        /// </summary>
        public void CreateWjxSurveyText()
        {
            // Same criteria selection as WriteExcelSurvey but with the Wjx mode flag and Wjx quick
            // levels.
            var weights = GetSurveyCriteria(_wjxAdvModeChecked, _quickLevelsOfWjx, _criteriaOfSurvey, _listBoxFceLevelTypes, _data,
                out var levelTypes, out var levelTypeOfCriterion);
            // The survey text and the metadata text are both built from this one template, so the
            // two outputs agree on criteria, weights and level types.
            var template = FceSurveyQuesGenerator.GetWjxModelTemplate(weights, levelTypes, levelTypeOfCriterion);
            WjxSurveyCreateText = FceSurveyQuesGenerator.GetWjxSurveyText(template, _isWjxSingleTestee);
            WjxMetaDataText = FceSurveyQuesGenerator.GetWjxMetaText(template, _isWjxSingleTestee, _isWjxSingleTestee ? _wjxSurveySingleTestee : "");
        }

        /// <summary>
        /// 高级模式的指标：模型数据的每一行一个指标（名称、权重），等级类型取等级类型列表的第一项；
        /// 列表框显示同一个等级类型列表，双击即为选中的指标设置等级类型
        /// </summary>
        internal static ObservableCollection<CriterionOfFceSurvey> NewCriteriaOfSurvey(IEnumerable<StringStringDoubleTriple> data,
            Telerik.Windows.Controls.RadListBox listBoxFceLevelTypes, bool withYaanp)
        {
            // The level types are sorted by Index, and the same list instance becomes the list box
            // items and each criterion's level list. Every criterion starts on the first sorted
            // type, so the list must contain at least one entry. Each criterion takes its name and
            // raw weight from a data row, with an empty comment.
            var levelTypes = yaanp.Helper.FceLvlsTypeHelper.GetFceLevelSettings(withYaanp);
            levelTypes.Sort((x, y) => x.Index.CompareTo(y.Index));
            listBoxFceLevelTypes.ItemsSource = levelTypes;
            return new ObservableCollection<CriterionOfFceSurvey>(
                data.Select(d => new CriterionOfFceSurvey(d.Text1, "", false, levelTypes[0].Index, levelTypes, d.Value)));
        }

        /// <summary>
        /// 问卷的指标、等级类型与权重：高级模式取设置了等级类型的指标，快速模式取模型数据的指标与快速等级；
        /// 权重按指标权重归一化；levelTypeOfCriterion 是每个指标所用等级类型的名称。两个问卷向导共用
        /// </summary>
        internal static AHPWeights GetSurveyCriteria(bool advModeChecked, IEnumerable<FceLevel> quickLevels,
            ICollection<CriterionOfFceSurvey> criteriaOfSurvey, Telerik.Windows.Controls.RadListBox listBoxFceLevelTypes,
            IEnumerable<StringStringDoubleTriple> data, out List<EvalLevelTypes> levelTypes, out string[] levelTypeOfCriterion)
        {
            // The identifier is a fresh GUID on each call, and every weight vector added below
            // also gets its own GUID.
            var weights = new AHPWeights(Guid.NewGuid().ToString(), 3, 0);
            levelTypes = new List<EvalLevelTypes>();
            var typeOfCriterion = new List<string>();
            // Advanced mode is used only when it is selected and there is at least one criterion;
            // otherwise the quick branch runs, even with advanced mode selected, and reads Data
            // instead.
            if (advModeChecked && criteriaOfSurvey != null && criteriaOfSurvey.Count > 0)
            {
                // Weights are normalized against this total. For example, criterion weights 3 and
                // 1 become 0.75 and 0.25.
                var sum = criteriaOfSurvey.Sum(c => c.Weight);
                foreach (var criterion in criteriaOfSurvey)
                {
                    // The list box items are preferred when they can be read as level settings;
                    // otherwise the criterion's own list is used. First throws if no entry has the
                    // criterion's index.
                    var allTypes = listBoxFceLevelTypes?.ItemsSource as IEnumerable<AFceLevel> ?? criterion.FceLevelsList;
                    var levelType = allTypes.First(t => t.Index == criterion.LevelTypeIndexOfInLevelList);
                    // Level types are deduplicated by name, so two criteria sharing a type add it
                    // once, while typeOfCriterion still records one name per criterion.
                    if (levelTypes.All(t => t.Name != levelType.LevelsName))
                    {
                        levelTypes.Add(new EvalLevelTypes(levelType.LevelsName, levelType.FceLevels.Select(l => l.Name).ToArray()));
                    }
                    weights.AddWeightVector(Guid.NewGuid().ToString(), criterion.Name, criterion.Weight / sum);
                    typeOfCriterion.Add(levelType.LevelsName);
                }
            }
            else
            {
                // Quick mode builds a single level type under this fixed name from the quick level
                // names, and every criterion refers to it.
                var levelTypeName = "评语等级";
                levelTypes.Add(new EvalLevelTypes(levelTypeName, quickLevels.Select(l => l.Name).ToArray()));
                // Uses the raw Value column, not NormalizedValue. For example, Values 2, 2 and 1
                // become weights 0.4, 0.4 and 0.2.
                var sum = data.Sum(d => d.Value);
                foreach (var dataTriple in data)
                {
                    weights.AddWeightVector(Guid.NewGuid().ToString(), dataTriple.Text1, dataTriple.Value / sum);
                    typeOfCriterion.Add(levelTypeName);
                }
            }
            // The array lists criteria in the same order as the weight vectors were added, which
            // is what the workbook writer and the template generator receive together.
            levelTypeOfCriterion = typeOfCriterion.ToArray();
            return weights;
        }
        #endregion

        /// <summary>
        /// Fields are set directly so no per-property notifications fire during construction. The
        /// call at the end then raises a single notification for all properties.
        /// </summary>
        [UsedImplicitly]
        public ControlFceSurveyWizardViewModel()
        {
            // The sheet name is read from the application resources, so Application.Current must
            // exist when the view model is created.
            _excelSheetName = ((ResourceDictionary)Application.Current.Resources)["ExcelFceSheetName"].ToString();
            _excelSurveyTitle = "";
            _excelSurveyComment = "";
            _excelSurveyCustomDate = DateTime.Now;
            _excelSurveyCustomDateStr = DateTime.Now.ToShortDateString();
            _excelSurveyFilename = "";
            _excelSurveySingleTestee = "";
            _wjxSurveySingleTestee = "";
            _isPromptEditable = true;
            _digitalNumberOfDouble = 6;


            _wjxSurveyCreateText = "";
            _wjxMetaDataText = "";
            _wjxMetaDataFilename = "";
            // Defaults: the Excel output is selected and both outputs start in quick mode.
            _excelFceChecked = true;
            _wjxQuickModeChecked = true;
            _excelQuickModeChecked = true;
            _fceWjxDataXmlSaveStatusString = "";
            _fceWjxMetaDataPromptString = "";
            _isWjxAutoSaveOk = true;
            OnPropertyChanged(string.Empty);

        }

    }
}
