/*
 * Backs a dialog that pairs a survey metadata file with an exported .xlsx answer sheet and shows
 * what each one holds. SelectMetaDataFile loads the metadata into an FCEModel template and records
 * the single-testee flag and name. It lists the criteria of the first testee's first examiner,
 * shows the number of levels, and says whether the survey is weighted. SelectDataFile reads the
 * spreadsheet through GetWjxXlsxRowColumnInfo, shows its row and column counts and the cleaned
 * question headers, and enables completion only when at least one question column was found. Both
 * selection methods report failures in a message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.DataStructures;
using yaanp.Helper;

namespace yaanp.FunctionDialogs.ViewModels
{
    public partial class WindowImportWjxViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Buffer of criterion IDs that is reused between loads; it is cleared on each metadata
        /// load so a second selection does not append to the first.
        /// </summary>
        private List<string> _criteriaName = new List<string>();
        /// <summary>
        /// Stays null until a metadata file has been read successfully.
        /// </summary>
        private FCEModel _fceModelTemplate;
        private bool _isSingleTestee;
        private string _singleTesteeName;
        private string _wjxDataFilaname;

        /// <summary>
        /// These four setters raise no change notification, so a binding to them is not refreshed
        /// when they change.
        /// </summary>
        public FCEModel FceModelTemplate
        {
            get { return _fceModelTemplate; }
            set { _fceModelTemplate = value; }
        }

        public bool IsSingleTestee
        {
            get { return _isSingleTestee; }
            set { _isSingleTestee = value; }
        }

        public string SingleTesteeName
        {
            get { return _singleTesteeName; }
            set { _singleTesteeName = value; }
        }

        /// <summary>
        /// Set only after the spreadsheet has been parsed without error; a failed parse keeps the
        /// previous name.
        /// </summary>
        public string WjxDataFilaname
        {
            get { return _wjxDataFilaname; }
            set { _wjxDataFilaname = value; }
        }

        /// <summary>
        /// Turned on only by SelectDataFile, when a data file yields at least one question column,
        /// and turned off on any error there; loading metadata never changes it.
        /// </summary>
        private bool _canComplete;
        public bool CanComplete
        {
            get { return _canComplete; }
            set
            {
                _canComplete = value;
                OnPropertyChanged("CanComplete");
            }
        }

        /// <summary>
        /// Used as the owner of both file dialogs.
        /// </summary>
        private Window _mainWnd;
        public Window MainWnd
        {
            get { return _mainWnd; }
            set
            {
                _mainWnd = value;
                OnPropertyChanged("MainWnd");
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

        private string _surveyType = "";

        /// <summary>
        /// 问卷种类描述字符串
        /// </summary>
        public string SurveyType
        {
            get { return _surveyType; }
            set
            {
                _surveyType = value;
                OnPropertyChanged("SurveyType");
            }
        }

        private string _levelTypeNumberString;

        /// <summary>
        /// 评语等级数量字符串
        /// </summary>
        public string LevelTypeNumberString
        {
            get { return _levelTypeNumberString; }
            set
            {
                _levelTypeNumberString = value;
                OnPropertyChanged("LevelTypeNumberString");
            }
        }

        private string _rowNumberOfXlsx = "";

        /// <summary>
        /// 表格有多少行数据
        /// </summary>
        public string RowNumberOfXlsx
        {
            get { return _rowNumberOfXlsx; }
            set
            {
                _rowNumberOfXlsx = value;
                OnPropertyChanged("RowNumberOfXlsx");
            }
        }

        private string _columnNumberOfXlsx = "";

        /// <summary>
        /// 表格有多少列
        /// </summary>
        public string ColumnNumberOfXlsx
        {
            get { return _columnNumberOfXlsx; }
            set
            {
                _columnNumberOfXlsx = value;
                OnPropertyChanged("ColumnNumberOfXlsx");
            }
        }

        /// <summary>
        /// 第一个问题后第一个因素的名字
        /// </summary>
        private ObservableCollection<TextPair> _criteriaNames;
        public ObservableCollection<TextPair> CriteriaNames
        {
            get { return _criteriaNames; }
            set
            {
                _criteriaNames = value;
                OnPropertyChanged("CriteriaNames");
            }
        }

        /// <summary>
        /// 不同的列里分别含义是什么
        /// </summary>
        private ObservableCollection<TextPair> _columnNames;
        public ObservableCollection<TextPair> ColumnNames
        {
            get { return _columnNames; }
            set
            {
                _columnNames = value;
                OnPropertyChanged("ColumnNames");
            }
        }

        /// <summary>
        /// 选择问卷文件
        /// </summary>
        public void SelectMetaDataFile()
        {
            string eFilter = Application.Current.Resources["WjxMetaFilter"].ToString();
            // The survey wizards save the metadata under Const.WjxMetaDataExtName (the backstage wizard) and .xml (the ribbon's).
            string metaFiles = $"*{Const.WjxMetaDataExtName};*.xml;*.ini;*.txt";
            OpenFileDialog dlg = new OpenFileDialog { Filter = eFilter + $"({metaFiles})|{metaFiles}" };
            dlg.Title = Application.Current.Resources["TipsSelectFile"].ToString();
            dlg.Multiselect = false;
            // ShowDialog returns a nullable bool, and anything but true (cancel or no result)
            // leaves all state unchanged.
            bool? result = dlg.ShowDialog(_mainWnd);
            if (result != true)
            {
                return;
            }
            UIServices.SetBusyState();
            try
            {
            bool s;
            string h;
            // Any exception from reading the metadata lands in the catch below.
            FCEModel m = FceSurveyQuesGenerator.GetDataFromWjxMeta(dlg.FileName, out s, out h);
            // The template, flag and name are assigned before the criteria are read, so a later
            // failure leaves them updated while the shown criteria and type keep their old values.
            FceModelTemplate = m;
            IsSingleTestee = s;
            SingleTesteeName = h;
            _criteriaName.Clear();

            // Indexing the first testee and first examiner throws if either list is empty, and
            // that error is shown by the catch.
            foreach (Score sc in m.Testees[0].ExaminerScores[0].Scores)
            {
                _criteriaName.Add(sc.ID);
            }

            // Numbers the criteria from 1 in score order, e.g. IDs A, B and C become the pairs
            // (A,"1"), (B,"2") and (C,"3").
            List<TextPair> texts = new List<TextPair>(_criteriaName.Count);
            int i = 1;
            foreach (string s1 in _criteriaName)
            {
                TextPair tp = new TextPair(s1, i.ToString());
                texts.Add(tp);
                i++;
            }
            // Replacing the whole collection raises a single notification instead of one per item.
            CriteriaNames = new ObservableCollection<TextPair>(texts);

            LevelTypeNumberString = m.LevelTypes.Count.ToString();

            // Only a model type of "CFC" or of an AHP-weighted survey, compared after trimming and
            // upper-casing, counts as the weighted mode; every other value is shown as unweighted.
            var modelType = m.ModelType.Trim().ToUpper();
            if (!modelType.Equals("CFC") && !modelType.Equals(Constants.Ahp))  //没有权重的模式
            {
                SurveyType = Application.Current.Resources["TipsNoWeight"].ToString();
            }
            else  //有权重的模式
            {
                SurveyType = Application.Current.Resources["TipsHasWeight"].ToString();
            }
            }
            catch (Exception exception)
            {
                // The exception text is shown under a localized title.
                string title = Application.Current.Resources["Error"].ToString();
                MessageBox.Show(exception.Message, title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 选择问卷数据文件（*.xlsx）
        /// </summary>
        public void SelectDataFile()
        {
            string exFilter = Application.Current.Resources["XlsxFilter"].ToString();
            OpenFileDialog dlg = new OpenFileDialog { Filter = exFilter + @"(*.xlsx)|*.xlsx" };
            dlg.Multiselect = false;
            dlg.Title = Application.Current.Resources["TipsSelectFile"].ToString();
            bool? result = dlg.ShowDialog(_mainWnd);
            if (result != true) return;
            UIServices.SetBusyState();
            try
            {
                int rowNumber;
                // Throws with a localized message for any malformed workbook, so the lines below
                // run only on success.
                var columnClasses = GetWjxXlsxRowColumnInfo(dlg.FileName, out rowNumber);
                // The count excludes the header row.
                RowNumberOfXlsx = rowNumber.ToString();
                ColumnNumberOfXlsx = columnClasses.Count.ToString();
                ColumnNames = new ObservableCollection<TextPair>(columnClasses);
                WjxDataFilaname = dlg.FileName;
                if(columnClasses.Count>0)
                {
                    CanComplete = true;
                }
                else
                {
                    CanComplete = false;
                }
            }
            catch (Exception exception)
            {
                // Any failure disables completion, even if an earlier file had enabled it.
                CanComplete = false;
                string title = Application.Current.Resources["Error"].ToString();
                MessageBox.Show(exception.Message, title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the file read-only and imports it as an xlsx workbook, reading only the first
        /// worksheet. It locates the first header whose text contains "第一题" and returns one
        /// numbered, cleaned header per column from there to the end of the used range. Through
        /// rowNumber it reports the data rows below the header.
        /// </summary>
        private List<TextPair> GetWjxXlsxRowColumnInfo(string filename, out int rowNumber)
        {
            List<TextPair> result = new List<TextPair>();
            // The stream is closed once the import and header scan are done.
            using (FileStream inputStream = File.Open(filename, FileMode.Open, FileAccess.Read))
            {
                var provider = new XlsxFormatProvider();
                Workbook dataWorkbook = provider.Import(inputStream);
                if (dataWorkbook == null)
                {
                    throw new Exception(Application.Current.Resources["ErrorExcel1"].ToString());
                }
                if ((dataWorkbook.Worksheets == null) || (dataWorkbook.Worksheets.Count <= 0) ||
                    (dataWorkbook.Worksheets[0] == null))
                {
                    throw new Exception(Application.Current.Resources["ErrorExcel2"].ToString());
                }
                Worksheet dataSheet = dataWorkbook.Worksheets[0];

                // The used range decides both the row count and how far the header scan runs.
                CellRange dataRange = dataSheet.UsedCellRange;
                // A single used row would be only the header and no answers.
                if ((dataRange.RowCount < 2))
                {
                    throw new Exception(Application.Current.Resources["ErrorExcel3"].ToString());
                }
                // For example, a used range of 31 rows gives 30 answer rows.
                rowNumber = dataRange.RowCount - 1;

                // Sheets with fewer than 8 used columns are rejected before any header is
                // examined.
                if (dataRange.ColumnCount < 8)
                {
                    throw new Exception(Application.Current.Resources["ErrorExcel4"].ToString());
                }
                // -1 marks that no question column has been found yet.
                int wjxDataStarCol = -1;
                const int wjxDataStarRow = 0;
                // Scans row 0 left to right and stops at the first matching header.
                for (int i = 0; i < dataRange.ColumnCount; i++)
                {
                    try
                    {
                        // Any exception while reading a header cell is rethrown as the localized
                        // ErrorExcel5 message.
                        if (dataSheet.Cells[wjxDataStarRow, i, wjxDataStarRow, i].GetValue().Value.RawValue.IndexOf("第一题") >=
                            0)
                        {
                            wjxDataStarCol = i;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        throw new Exception(Application.Current.Resources["ErrorExcel5"].ToString());
                    }
                }
                if (wjxDataStarCol < 0)
                {
                    string s1 = Application.Current.Resources["ErrorExcel6"].ToString();
                    string s2 = Application.Current.Resources["ErrorHowToHandle1"].ToString();
                    // The problem and the advice for handling it are joined with "×" into a single
                    // message.
                    throw new Exception(s1 + "×" + s2);
                }
                // Question columns are numbered from 1, beginning at the column just found.
                int j = 1;
                for (int i = wjxDataStarCol; i < dataRange.ColumnCount; i++)
                {
                    try
                    {
                        string textThisTime = dataSheet.Cells[wjxDataStarRow, i, wjxDataStarRow, i].GetValue().Value.RawValue;
                        //取得最后一个指标的名字
                        int p = textThisTime.IndexOf("--");
                        // Only the first "--" is used, and one at position 0 is not cut, e.g.
                        // "Q1--Speed" becomes "Speed" and "a--b--c" becomes "b--c".
                        if (p > 0)
                        {
                            textThisTime = textThisTime.Substring(p + 2);
                        }
                        //去掉【单选题】【多选题】【判断题】等字样
                        p = textThisTime.IndexOf("【");
                        // Text from the first "【" on is dropped only when that bracket is not the
                        // first character, e.g. "Speed【单选题】" becomes "Speed".
                        if (p > 0)
                        {
                            textThisTime = textThisTime.Substring(0, p);
                        }

                        // Every "、" is removed wherever it appears, e.g. "3、Price" becomes
                        // "3Price".
                        textThisTime = textThisTime.Replace("、", "");
                        TextPair tp = new TextPair(textThisTime, j.ToString());
                        result.Add(tp);
                        j++;
                    }
                    catch (Exception)
                    {
                        // The error from one header stops the whole import; no partial list is
                        // returned.
                        throw new Exception(Application.Current.Resources["ErrorExcel5"].ToString());
                    }
                }
            }
            return result;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raises the event only when a handler is attached, so changes made before the view
            // binds are not reported.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members
    }
}
