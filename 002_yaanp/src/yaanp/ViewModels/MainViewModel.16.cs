/*
 * Loads survey answers from the first worksheet of an .xlsx file into one FCEModel per data row,
 * running on a BackgroundWorker and then closing the busy and progress UI on the main window's
 * dispatcher. WorkerImportWjxDataDoWork reads the shared fields _filenameOfToImport and
 * _fceModelTemplate, calls ImportWjx, and stores the outcome in _models and _errors. ImportWjx
 * opens the file, runs a size check, and hands the sheet to ImportFromSheet, which builds the
 * models row by row. Pausing goes through _manualReset and stopping goes through the worker's
 * CancellationPending flag. The completion handler picks the cancelled or the normal ending, and
 * the normal ending hands the results to PostImportProcess.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Collections.Generic;
using System.ComponentModel;
using Caliburn.Micro;
using Common.WjxSurvey;
using FuzzyComprehensiveEvaluation.Model;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.Forms.DataFormats;
using DataObject = System.Windows.DataObject;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Thickness = System.Windows.Thickness;
using FuzzyComprehensiveEvaluation;
using MessageBox = System.Windows.MessageBox;
using Rect = System.Windows.Rect;
using Win = System.Windows;
using WinInput = System.Windows.Input;
using WinForms = System.Windows.Forms;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Methods

        #region Workers


        // 导入WJX的逻辑.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerImportWjxDataDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. If the file name or the template is missing, it returns
            // before assigning _models or _errors, so both keep whatever values they already had.
            if (_filenameOfToImport == null)
            {
                return;
            }

            if (_fceModelTemplate == null)
            {
                return;
            }

            // ImportWjx returns null whenever a check or read fails, so _models can be null here
            // while _errors holds the messages that PostImportShowErrors later lists.
            _models = ImportWjx(_filenameOfToImport, _fceModelTemplate, _isSingleTestee, _singleTesteeName, e,
                out _errors);

            // Blocks while the shared _manualReset event is unsignalled, so a paused import waits
            // here, and cancellation is only checked after it resumes.
            _manualReset.WaitOne();

            if (_workerImportWjx.CancellationPending)
            {
                e.Cancel = true;
                string busyContentString = Application.Current.Resources["任务已取消"].ToString();
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    // Invoke is synchronous, so the cancelled text is set before the sleep and
                    // before DoWork returns and the completion handler runs.
                    _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText),
                        busyContentString);
                }

                // Keeps the cancelled message visible for a moment before the completion handler
                // resets the indicator.
                Thread.Sleep(300);
            }
            else
            {
                // The row loop stops short of 100 (four data rows give 20, 40, 60 and 80), so the
                // final value is pushed here.
                double progress = 100;
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<int>(SetProgressValue), (int)progress);
                }
                string busyContentString = Application.Current.Resources["导入完成"].ToString();
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText),
                        busyContentString);
                }
            }
        }

        /// <summary>
        /// 从WJX中导入数据
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="modelTemplate">模板</param>
        /// <param name="isSingleTestee">是否只有一个被测评组</param>
        /// <param name="singleTesteeName">单一测评组的名称</param>
        /// <param name="errors">错误消息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FCEModel> ImportWjx(string filename,
            FCEModel modelTemplate,
            bool isSingleTestee,
            string singleTesteeName,
            DoWorkEventArgs eventArgs,
            out List<string> errors)
        {
            // errors is always non-null on return, even when the result is null.
            errors = new List<string>();
            if (filename == null)
            {
                errors.Add("没有设置稍后要导入的文件名");
                return null;
            }

            if (!File.Exists(filename))
            {
                errors.Add("在指定位置 " + filename + " 没有找到要导入的文件");
                return null;
            }

            List<FCEModel> ret = null;
            // Opened read-only, and the using block disposes the stream on every return path
            // inside it.
            using (
                FileStream stream = File.Open(filename,
                    FileMode.Open,
                    FileAccess.Read))
            {
                // The Telerik XLSX provider parses the whole workbook, and only Worksheets[0] is
                // used.
                IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
                Workbook book = formatProvider.Import(stream);
                if (book == null)
                {
                    string message = System.Windows.Application.Current.Resources["未正确导入电子表格文件"].ToString();
                    errors.Add(message);
                    return null;
                }

                if (book.Worksheets == null ||
                    book.Worksheets.Count <= 0 ||
                    book.Worksheets[0] == null)
                {
                    string message = System.Windows.Application.Current.Resources["可能没有打开一个有效的电子表格文件"].ToString();
                    errors.Add(message);
                    return null;
                }

                Worksheet sheet = book.Worksheets[0];
                // When the check fails, the first message is copied and null is returned at once.
                if (!CheckFceSurvey(sheet, out List<string> checkingErrors))
                {
                    foreach (var chk in checkingErrors)
                    {
                        errors.Add(chk);
                        return null;
                    }
                }

                // A non-empty importErrors list makes the whole import return null, even if some
                // rows were parsed. A null ret with no messages, as after cancellation, skips the
                // loop and also returns null with errors empty.
                ret = ImportFromSheet(sheet, modelTemplate, isSingleTestee, singleTesteeName, eventArgs, out List<string> importErrors);
                if (ret == null || importErrors.Count > 0)
                {
                    foreach (string err in importErrors)
                    {
                        errors.Add(err);
                        return null;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 检查电子表格文件中的列是否是调查问卷星的数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="errors"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckFceSurvey(Worksheet sheet, out List<string> errors)
        {
            // The used range must hold a header row plus at least one data row, and at least 8
            // columns. Both failures report the same message.
            errors = new List<string>();
            CellRange range = sheet.UsedCellRange;
            if (range.RowCount < 2)
            {
                string errr = Application.Current.Resources["Excel电子表格中没有检测和解析到任何数据"].ToString();
                errors.Add(errr);
                return false;
            }
            if (range.ColumnCount < 8)
            {
                string errr = Application.Current.Resources["Excel电子表格中没有检测和解析到任何数据"].ToString();
                errors.Add(errr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 从电子表格Sheet中导入标度个数，因素个数评语以及其他参数等用于构造出评价模型
        /// </summary>
        /// <param name="worksheet">电子表格Sheet</param>
        /// <param name="modelTemplate">用于评价的模型模板</param>
        /// <param name="isSingleTestee">是否只有一个被测评组</param>
        /// <param name="singleTesteeName">单一测评组的名称</param>
        /// <param name="eventArgs"></param>
        /// <param name="errors">错误消息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<FCEModel> ImportFromSheet(Worksheet worksheet,
            FCEModel modelTemplate,
            bool isSingleTestee,
            string singleTesteeName,
            DoWorkEventArgs eventArgs,
            out List<string> errors)
        {
            string message;
            var ret = new List<FCEModel>();
            var errs = new List<string>();
            // Cells are addressed from row and column 0, with row 0 as the header.
            CellRange range = worksheet.UsedCellRange;

            // 行号为0的，是表头，其他的是各个专家的非定量评分
            if (range.RowCount < 2)
            {
                message = Application.Current.Resources["Excel电子表格中没有检测和解析到任何数据"].ToString();
                errs.Add(message);
                errors = errs;
                return null;
            }

            if (range.ColumnCount < 8)
            {
                message = Application.Current.Resources["Excel电子表格中没有检测和解析到任何数据"].ToString();
                errs.Add(message);
                errors = errs;
                return null;
            }

            // The template must have exactly one testee with exactly one examiner score and a
            // non-empty Scores array, because each row fills that single slot in its own copy.
            if (modelTemplate == null ||
                modelTemplate.Testees == null ||
                modelTemplate.Testees.Length != 1 ||
                modelTemplate.Testees[0].ExaminerScores == null ||
                modelTemplate.Testees[0].ExaminerScores.Length != 1 ||
                modelTemplate.Testees[0].ExaminerScores[0] == null ||
                modelTemplate.Testees[0].ExaminerScores[0].Scores == null ||
                modelTemplate.Testees[0].ExaminerScores[0].Scores.Length == 0)
            {
                message = Application.Current.Resources["提供的模型结构不正确"].ToString();
                errs.Add(message);
                errors = errs;
                return null;
            }

            // Finds the first header cell containing the marker text "非定量评分". That column and
            // every column to its right are treated as score columns.
            int columnFirst = -1;
            for (int column = 0; column < range.ColumnCount; column++)
            {
                try
                {
                    // An empty header cell or any other read failure lands in the catch and aborts
                    // the whole import.
                    if (worksheet.Cells[0, column, 0, column].GetValue().Value.RawValue.IndexOf("非定量评分") >=
                        0)
                    {
                        columnFirst = column;
                        break;
                    }
                }
                catch (Exception)
                {
                    message = Application.Current.Resources["读取电子表格数据产生异常"].ToString();
                    errs.Add(message);
                    errors = errs;
                    return null;
                }
            }

            if (columnFirst < 0)
            {
                string message1 = Application.Current.Resources["电子表格中没有检测到定量打分的数据"].ToString();
                string message2 = Application.Current.Resources["请确认至少有一个“非定量评分”列"].ToString();
                message = message1 + "，" + message2;
                errs.Add(message);
                errors = errs;
                return null;
            }

            // Maps each cleaned header text to its column offset from columnFirst, and the offset
            // is stored as the pair's Comment.
            List<TextPair> _columnHeaders = new List<TextPair>();
            int index = 0;
            for (int column = columnFirst; column < range.ColumnCount; column++)
            {
                try
                {
                    string str = worksheet.Cells[0, column, 0, column].GetValue().Value.RawValue;
                    // Example: "Q1_:Speed主观打分" has "_" at 2, so Substring(4) gives "Speed主观打分",
                    // and the cut at "主观打分" leaves "Speed". A header ending in "_" makes Substring
                    // throw, which is caught below.
                    int ind = str.IndexOf("_");
                    if (ind > 0)
                    {
                        str = str.Substring(ind + 2);
                    }

                    ind = str.IndexOf("主观打分");
                    if (ind > 0)
                    {
                        str = str.Substring(0, ind);
                    }

                    // Removes the marker wherever it occurs, so the remaining text can be compared
                    // with score IDs.
                    str = str.Replace("非定量评分", "");
                    TextPair tp = new TextPair(str, index.ToString());
                    _columnHeaders.Add(tp);
                    index++;
                }
                catch (Exception)
                {
                    message = Application.Current.Resources["读取电子表格数据产生异常"].ToString();
                    errs.Add(message);
                    errors = errs;
                    return null;
                }
            }

            // A single counter is shared by all duplicate expert names.
            int testeeNumber = 0;
            var names = new List<string>();
            double progress = 0.0;
            // Example: RowCount 5 (a header and 4 data rows) gives a step of 20 per row.
            double stepProgress = (double)(100.0 / range.RowCount); // 这个是总体的进度
            // Each data row yields at most one model, made from a fresh clone of the template.
            for (int rowIndx = 1; rowIndx < range.RowCount; rowIndx++)
            {
                _manualReset.WaitOne();

                if (_workerImportWjx.CancellationPending)
                {
                    eventArgs.Cancel = true;
                    message = Application.Current.Resources["任务已取消"].ToString();

                    if (_model.AppWindowMain.Dispatcher != null)
                    {
                        _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText),
                            message);
                    }

                    Thread.Sleep(300);
                    errors = errs;
                    return null;
                }

                progress += stepProgress;
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<int>(SetProgressValue), (int)progress);
                }

                string excelRows = Application.Current.Resources["excelRows"].ToString();
                string currentRow = Application.Current.Resources["currentRow"].ToString();
                string progressDesc = Application.Current.Resources["progressDesc"].ToString();
                message = excelRows + " " + rowIndx + " " + currentRow + " " + (range.RowCount - 1) + " " + progressDesc;
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText),
                        message);
                }

                FCEModel model = modelTemplate.Clone(true);

                string expert;
                string testee;
                try
                {
                    expert = worksheet.Cells[rowIndx, WjxConsts.ExpertColumnIndex,
                        rowIndx, WjxConsts.ExpertColumnIndex].GetValue().Value.RawValue;
                    // Repeats get the next counter value. The names A, A, B, A become A, A_1, B,
                    // A_2, and because the suffixed form is added to names, later repeats of the
                    // bare name still collide.
                    if (names.Contains(expert))
                    {
                        expert = expert + "_" + ++testeeNumber;
                    }

                    names.Add(expert);
                    if (isSingleTestee)
                    {
                        testee = singleTesteeName;
                    }
                    else
                    {
                        testee = worksheet.Cells[rowIndx, WjxConsts.TesteeNameColumnIndex,
                            rowIndx, WjxConsts.TesteeNameColumnIndex].GetValue().Value.RawValue;
                    }
                }
                catch (Exception)
                {
                    message = Application.Current.Resources["读取Excel数据出错"].ToString();
                    errs.Add(message + rowIndx);
                    // A row whose names cannot be read is skipped, with the row index appended to
                    // the message. Any such message still makes ImportWjx return null.
                    continue;
                }

                Testee testee2Model = model.Testees[0];
                // New GUIDs give each row's testee and examiner score their own IDs instead of the
                // template's.
                testee2Model.ID = Guid.NewGuid().ToString();
                model.Testees[0].Name = testee;
                ExaminerScore examinerScore2Model = model.Testees[0].ExaminerScores[0];
                examinerScore2Model.ID = Guid.NewGuid().ToString();
                model.Testees[0].ExaminerScores[0].Name = expert;

                // Counts the scores whose IsObjective is false. That number is the target the
                // matches below must reach.
                int countObjective = 0;
                foreach (Score sc in model.Testees[0].ExaminerScores[0].Scores)
                {
                    if (!sc.IsObjective)
                    {
                        countObjective++;
                    }
                }

                int nonObjectiveInputed = 0;
                // A score is matched to a column when a header text equals its ID exactly. If two
                // headers are identical, the first one wins.
                foreach (Score sc in model.Testees[0].ExaminerScores[0].Scores)
                {
                    string scoreID = sc.ID;
                    int index2 = -1;
                    foreach (TextPair tp in _columnHeaders)
                    {
                        if (tp.Name.Equals(scoreID))
                        {
                            index2 = Convert.ToInt32(tp.Comment);
                            // Counted when the header matches, before the cell is read.
                            nonObjectiveInputed++;
                            break;
                        }
                    }

                    if (index2 >= 0)
                    {
                        int row = rowIndx;
                        int column = columnFirst + index2;
                        // A cell that is not an integer is reported with its row number.
                        int scoreValue;
                        try
                        {
                            scoreValue = Convert.ToInt32(worksheet.Cells[row, column, row, column].GetValue().Value.RawValue);
                        }
                        catch (Exception)
                        {
                            message = Application.Current.Resources["读取Excel数据出错"].ToString();
                            errs.Add(message + rowIndx);
                            // Moves on to the next score. This score keeps its cloned value, and
                            // its match has already been counted.
                            continue;
                        }
                        // Zero and negative answers are stored as -1, so "0" becomes -1 while "3"
                        // stays 3.
                        if (scoreValue <= 0)
                        {
                            scoreValue = -1;
                        }

                        sc.Value = scoreValue;
                    }
                }

                // A row is kept only if the number of matched score IDs equals the count of
                // non-objective scores. With three non-objective scores and only two matching
                // headers, every row is dropped without a message.
                if (countObjective == nonObjectiveInputed)
                {
                    ret.Add(model);
                }
            }

            errors = errs;
            return ret;
        }

        // 导入xls的任务的收尾工作.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerImportXlsDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both outcomes are marshalled to the UI thread and are skipped entirely when the
            // window has no dispatcher.
            if (e.Cancelled)
            {
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action(EndImportXlsTerminated));
                }
            }
            else if (_model.AppWindowMain.Dispatcher != null)
            {
                _model.AppWindowMain.Dispatcher.BeginInvoke(new Action(EndImportXlsNormally));
            }
        }

        // 任务中途取消
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndImportXlsTerminated()
        {
            // Clears the busy flags and the running-worker reference, the same as the normal
            // ending does.
            IsBusy = false;
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            // The completion toast appears only when no exception was flagged, and errors are
            // reported either way.
            if (!_isExcept)
            {
                ShowDesktopAlertImportXls();
            }

            PostImportShowErrors(_isExcept);
        }

        // 显示右下角Toast警告窗口的提示
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowDesktopAlertImportXls()
        {
            string message = Application.Current.Resources["数据已从Excel电子表格中导入完成"].ToString();
            string caption = Application.Current.Resources["从Excel导入数据"].ToString();
            // Shows a toast using the localized message and caption taken from the application
            // resources.
            UiUtilities.UiUtilities.ShowDesktopAlert(message,
                caption,
                5000,
                null,
                MessageLevel.Information, true, true, null,
                default(Telerik.Windows.Controls.AlertScreenPosition));
        }

        // 显示导入Excel完成之后的处理过程中的异常情况
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostImportShowErrors(bool isExcepted)
        {
            // A non-empty error list takes precedence: it is shown in a modal list dialog owned by
            // the main window, and the generic error box appears only when there are no messages
            // and _isExcept was passed as true.
            if (_errors != null && _errors.Count > 0)
            {
                WindowListboxMessageBox mb =
                    new WindowListboxMessageBox(Application.Current.Resources["导入时发生以下错误"].ToString(),
                        _errors);
                mb.Owner = _model.AppWindowMain;
                mb.ShowDialog();
            }
            else if (isExcepted)
            {
                MessageBox.Show("出错啦", "请注意",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // 结束导入Excel操作
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndImportXlsNormally()
        {
            // Resets the busy UI first, then runs PostImportProcess on the UI thread.
            IsBusy = false;
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();

            PostImportProcess();
        }


        #endregion Workers


        #endregion Methods

        // 导入xls的逻辑
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartImportXls()
        {
            // 后台导入xls数据的线程
            _workerImportXls = new BackgroundWorker();
            // Every call builds a new worker with cancellation enabled. Progress reaches the UI
            // through the dispatcher rather than ReportProgress.
            _workerImportXls.WorkerSupportsCancellation = true;
            _workerImportXls.DoWork += WorkerImportXlsDataDoWork;
            _workerImportXls.RunWorkerCompleted += WorkerImportXlsDoWorkRunWorkerCompleted;
            BusyContentString = Application.Current.Resources["任务进行中"].ToString();
            IsSubProgressBarShow = false;
            IsIndeterminate = false;
            IsProgressIndicatorTextShow = true;
            IsBusy = true;
            EnableStopAndSuspendButton(true);
            // Records the running worker, so the stop and suspend controls enabled just above act
            // on it. Both ending methods clear it.
            _currentBkWorker = _workerImportXls;
            IsGenFullReport = true;
            IsBusy = true;

            // RunWorkerAsync returns immediately. DoWork runs on a pool thread, and the completion
            // handler runs after it finishes.
            _workerImportXls.RunWorkerAsync();
        }

    }
}
