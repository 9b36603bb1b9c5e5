/*
 * Holds the state behind a survey wizard whose data comes from either an Excel file or an online
 * questionnaire source, and each source has a quick mode and an advanced mode. Every property
 * wraps a plain field, and its setter raises PropertyChanged so that a bound view sees each
 * change. Some setters also announce derived read-only values, which keeps the single-respondent
 * flag and the summary text in step with the source and respondent settings. The class also stores
 * references to a window and to several Telerik controls, and outside code assigns them. The
 * constructor sets the defaults and reads string resources from the running application.
 */
using Telerik.Windows.Controls;
using Common;
using Common.DataStruct;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

using yaanp.DataStructures;

namespace yaanp.FunctionDialogs.ViewModels
{
    public class WindowFceSurveyWizardViewModel : INotifyPropertyChanged
    {
        private Window _windowMain;

        public void WindowClosing()
        {
        }

        public void WindowLoaded()
        {
        }


        /// <summary>
        /// The window is only stored and announced here. Nothing in this class calls into it.
        /// </summary>
        public Window WindowMain
        {
            get { return _windowMain; }
            set
            {
                _windowMain = value;
                OnPropertyChanged("WindowMain");
            }
        }

        /// <summary>
        /// The control properties give outside code direct access to the view's date picker, grid
        /// and list box. Each one stays null until something assigns it.
        /// </summary>
        private RadDatePicker _datePickerCustomDate;
        public RadDatePicker DatePickerCustomDate
        {
            get { return _datePickerCustomDate; }
            set
            {
                _datePickerCustomDate = value;
                OnPropertyChanged("DatePickerCustomDate");
            }
        }

        private RadGridView _gridViewFceLevelCustom;
        public RadGridView GridViewFceLevelCustom
        {
            get { return _gridViewFceLevelCustom; }
            set
            {
                _gridViewFceLevelCustom = value;
                OnPropertyChanged("GridViewFceLevelCustom");
            }
        }

        private RadListBox _listBoxFceLevelTypes;
        public RadListBox ListBoxFceLevelTypes
        {
            get { return _listBoxFceLevelTypes; }
            set
            {
                _listBoxFceLevelTypes = value;
                OnPropertyChanged("ListBoxFceLevelTypes");
            }
        }

        /// <summary>
        /// Data and the three collections below are not created in the constructor, so they are
        /// null until they are assigned from outside.
        /// </summary>
        private List<StringStringDoubleTriple> _data;
        public List<StringStringDoubleTriple> Data
        {
            get { return _data; }
            set
            {
                _data = value;
                OnPropertyChanged("Data");
            }
        }

        private Color _themeColor;
        public Color ThemeColor
        {
            get { return _themeColor; }
            set
            {
                _themeColor = value;
                OnPropertyChanged("ThemeColor");
            }
        }

        /// <summary>
        /// This is a plain index with no range check. The bound view decides which page it shows
        /// for each value.
        /// </summary>
        private int _selectedWizardPageIndex;
        public int SelectedWizardPageIndex
        {
            get { return _selectedWizardPageIndex; }
            set
            {
                _selectedWizardPageIndex = value;
                OnPropertyChanged("SelectedWizardPageIndex");
            }
        }

        /// <summary>
        /// The Excel source flag also announces IsSingleTestee and SingleTesteeSummaryString,
        /// because both read it. Nothing here clears WjxFceChecked, so both source flags can be
        /// true together if callers set them that way.
        /// </summary>
        private bool _excelFceChecked;
        public bool ExcelFceChecked
        {
            get { return _excelFceChecked; }
            set
            {
                _excelFceChecked = value;
                OnPropertyChanged("ExcelFceChecked");
                OnPropertyChanged("IsSingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }

        private bool _wjxFceChecked;
        public bool WjxFceChecked
        {
            get { return _wjxFceChecked; }
            set
            {
                _wjxFceChecked = value;
                OnPropertyChanged("WjxFceChecked");
                OnPropertyChanged("IsSingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }

        /// <summary>
        /// The four mode flags only store their value and notify. They trigger no derived updates,
        /// and nothing in this class keeps a source's quick and advanced flags exclusive.
        /// </summary>
        private bool _excelAdvModeChecked;
        public bool ExcelAdvModeChecked
        {
            get { return _excelAdvModeChecked; }
            set
            {
                _excelAdvModeChecked = value;
                OnPropertyChanged("ExcelAdvModeChecked");
            }
        }

        private bool _excelQuickModeChecked;
        public bool ExcelQuickModeChecked
        {
            get { return _excelQuickModeChecked; }
            set
            {
                _excelQuickModeChecked = value;
                OnPropertyChanged("ExcelQuickModeChecked");
            }
        }

        private bool _wjxAdvModeChecked;
        public bool WjxAdvModeChecked
        {
            get { return _wjxAdvModeChecked; }
            set
            {
                _wjxAdvModeChecked = value;
                OnPropertyChanged("WjxAdvModeChecked");
            }
        }

        private bool _wjxQuickModeChecked;
        public bool WjxQuickModeChecked
        {
            get { return _wjxQuickModeChecked; }
            set
            {
                _wjxQuickModeChecked = value;
                OnPropertyChanged("WjxQuickModeChecked");
            }
        }

        private ObservableCollection<FceLevel> _quickLevelsOfExcel;
        public ObservableCollection<FceLevel> QuickLevelsOfExcel
        {
            get { return _quickLevelsOfExcel; }
            set
            {
                _quickLevelsOfExcel = value;
                OnPropertyChanged("QuickLevelsOfExcel");
            }
        }

        private ObservableCollection<FceLevel> _quickLevelsOfWjx;
        public ObservableCollection<FceLevel> QuickLevelsOfWjx
        {
            get { return _quickLevelsOfWjx; }
            set
            {
                _quickLevelsOfWjx = value;
                OnPropertyChanged("QuickLevelsOfWjx");
            }
        }

        private ObservableCollection<CriterionOfFceSurvey> _criteriaOfSurvey;
        public ObservableCollection<CriterionOfFceSurvey> CriteriaOfSurvey
        {
            get { return _criteriaOfSurvey; }
            set
            {
                _criteriaOfSurvey = value;
                OnPropertyChanged("CriteriaOfSurvey");
            }
        }

        private string _excelSheetName;
        public string ExcelSheetName
        {
            get { return _excelSheetName; }
            set
            {
                _excelSheetName = value;
                OnPropertyChanged("ExcelSheetName");
            }
        }

        private string _excelSurveyTitle;
        public string ExcelSurveyTitle
        {
            get { return _excelSurveyTitle; }
            set
            {
                _excelSurveyTitle = value;
                OnPropertyChanged("ExcelSurveyTitle");
            }
        }

        private string _excelSurveyComment;
        public string ExcelSurveyComment
        {
            get { return _excelSurveyComment; }
            set
            {
                _excelSurveyComment = value;
                OnPropertyChanged("ExcelSurveyComment");
            }
        }

        /// <summary>
        /// The setter also rewrites the backing field of ExcelSurveyCustomDateStr and announces it.
        /// The text uses the current culture's short date pattern, so the same date can appear
        /// differently on differently configured machines.
        /// </summary>
        private DateTime _excelSurveyCustomDate;
        public DateTime ExcelSurveyCustomDate
        {
            get { return _excelSurveyCustomDate; }
            set
            {
                _excelSurveyCustomDate = value;
                OnPropertyChanged("ExcelSurveyCustomDate");
                _excelSurveyCustomDateStr = _excelSurveyCustomDate.ToShortDateString();
                OnPropertyChanged("ExcelSurveyCustomDateStr");
            }
        }

        /// <summary>
        /// This property is read-only. Only the date setter above and the constructor change it, so
        /// writing _excelSurveyCustomDate directly would leave this text out of date.
        /// </summary>
        private string _excelSurveyCustomDateStr;
        public string ExcelSurveyCustomDateStr
        {
            get { return _excelSurveyCustomDateStr; }
        }

        /// <summary>
        /// Text for the single-respondent summary. The outer test requires the mode flag and its
        /// matching single-respondent flag to agree, and the inner branch returns the Excel
        /// respondent name only when the Excel source is checked and its flag is set; otherwise
        /// the online respondent name is returned.
        /// </summary>
        public string SingleTesteeSummaryString
        {
            get
            {
                // Whenever the outer test passes, one of the two inner branches always matches, so
                // an empty string is never returned from that path.
                string result = "";
                if ((ExcelFceChecked && IsExcelSingleTestee) || (WjxFceChecked && IsWjxSingleTestee))
                {
                    // Excel is tested first, so its name wins when both sources are checked and
                    // both flags are set. Example: Excel checked with its flag off and the online
                    // source checked with its flag on. The outer test passes on its second half,
                    // this branch fails, and the else branch returns WjxSurveySingleTestee.
                    if (ExcelFceChecked && IsExcelSingleTestee)
                    {
                        result = ExcelSurveySingleTestee;
                    }
                    else if (IsWjxSingleTestee)
                    {
                        result = WjxSurveySingleTestee;
                    }
                }
                else
                {
                    // This fallback is used when neither source is checked together with its own
                    // single-respondent flag. It looks up the SingleTesteeWith key in the
                    // application-wide resources at the moment the getter runs.
                    result = ((System.Windows.ResourceDictionary)(Application.Current.Resources))["SingleTesteeWith"].ToString();
                }
                return result;
            }
        }

        private string _excelSurveySingleTestee;
        public string ExcelSurveySingleTestee
        {
            get { return _excelSurveySingleTestee; }
            set
            {
                // The summary returns this name directly, so changing the name must also refresh
                // the summary.
                _excelSurveySingleTestee = value;
                OnPropertyChanged("ExcelSurveySingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }

        private string _wjxSurveySingleTestee;
        public string WjxSurveySingleTestee
        {
            get { return _wjxSurveySingleTestee; }
            set
            {
                _wjxSurveySingleTestee = value;
                OnPropertyChanged("WjxSurveySingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }
        
        private bool _isPromptEditable;
        public bool IsPromptEditable
        {
            get { return _isPromptEditable; }
            set
            {
                _isPromptEditable = value;
                OnPropertyChanged("IsPromptEditable");
            }
        }

        private bool _isCustomDate;
        public bool IsCustomDate
        {
            get { return _isCustomDate; }
            set
            {
                _isCustomDate = value;
                OnPropertyChanged("IsCustomDate");
            }
        }

        private bool _isExcelSingleTestee;
        public bool IsExcelSingleTestee
        {
            get { return _isExcelSingleTestee; }
            set
            {
                // Both derived values read this flag, so they are announced together with it.
                _isExcelSingleTestee = value;
                OnPropertyChanged("IsExcelSingleTestee");
                OnPropertyChanged("IsSingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }

        private bool _isWjxSingleTestee;
        public bool IsWjxSingleTestee
        {
            get { return _isWjxSingleTestee; }
            set
            {
                _isWjxSingleTestee = value;
                OnPropertyChanged("IsWjxSingleTestee");
                OnPropertyChanged("IsSingleTestee");
                OnPropertyChanged("SingleTesteeSummaryString");
            }
        }

        public bool IsSingleTestee
        {
            get
            {
                // ExcelFceChecked and WjxFceChecked notify IsSingleTestee and
                // SingleTesteeSummaryString, so switching the source alone refreshes these
                // two derived values on screen.
                if (ExcelFceChecked == true)
                {
                    // Excel with its flag set returns true at once. If Excel is checked but its
                    // flag is off, the code falls through so that a checked online source can
                    // still decide. Example: Excel on with flag off, online on with flag on gives
                    // true.
                    if (IsExcelSingleTestee == true)
                    {
                        return true;
                    }
                }
                if (WjxFceChecked == true)
                {
                    if (IsWjxSingleTestee == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                // This line is reached when the online source is unchecked and Excel did not
                // return true, including when neither source is checked.
                return false;
            }
        }


        private string _excelSurveyFilename;
        public string ExcelSurveyFilename
        {
            get { return _excelSurveyFilename; }
            set
            {
                _excelSurveyFilename = value;
                OnPropertyChanged("ExcelSurveyFilename");
                // The hyperlink text is built from the filename, so both are announced together.
                OnPropertyChanged("ExcelSurveyFilenameHyperLink");
            }
        }
        public string ExcelSurveyFilenameHyperLink
        {
            // The result is a fixed label, a CR LF line break and a space, followed by the
            // filename. An empty filename yields only the label and the break.
            get { return "递阶层次结构模型数据文件：\r\n "+ _excelSurveyFilename; }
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

        /// <summary>
        /// This holds the status text for saving the online data. It is only stored and announced,
        /// and starts empty.
        /// </summary>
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
        /// The auto-save flag starts true in the constructor and is otherwise only stored and
        /// announced.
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
        #region INotifyPropertyChanged接口实现
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // When no view has subscribed, the event is not raised. Setters raise it even when the
            // new value equals the old one, so bound views may refresh without a real change.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public WindowFceSurveyWizardViewModel()
        {
            // Strings start empty rather than null, so bound text boxes show a blank and the
            // hyperlink text never contains a null filename.
            _excelSurveyTitle = "";
            _excelSurveyComment = "";
            // The date and its text each read the clock at construction. The text is set directly
            // because the setter is not used here.
            _excelSurveyCustomDate = System.DateTime.Now;
            _excelSurveyCustomDateStr = System.DateTime.Now.ToShortDateString();
            // The default sheet name is read from the resource key 90000. This step, like the
            // summary fallback, depends on Application.Current, so the view model has to be built
            // inside a running WPF application.
            _excelSheetName = ((System.Windows.ResourceDictionary)(Application.Current.Resources))["90000"].ToString();
            _excelSurveySingleTestee = "";
            _wjxSurveySingleTestee = "";
            _wjxSurveyCreateText = "";
            _wjxMetaDataText = "";
            _wjxMetaDataFilename = "";
            _isPromptEditable = true;
            _excelSurveyFilename = "";
            _fceWjxMetaDataPromptString = "";
            _fceWjxDataXmlSaveStatusString = "";

            // The defaults select the Excel source and quick mode for both sources. The online
            // source flag and both advanced flags stay false. These lines assign fields directly,
            // so construction raises no change notifications.
            _excelFceChecked = true;
            _excelQuickModeChecked = true;
            _wjxQuickModeChecked = true;
            _isWjxAutoSaveOk = true;

        }
    }
}
