/*
 * Exports the workbook built for the full data set to a file on a background worker, as Xlsx, Pdf,
 * Csv or Txt chosen by an integer code, and then restores the UI and tells the user where the file
 * went. The export worker reads _currentExportFileName and _currentWorkbook, so both must be set
 * before it starts. EndFullDataExport later clears them, together with _currentWorksheet and
 * _currentBkWorker. When the exported data went past the displayed row limit, the on-screen sheet
 * is wiped and replaced by a two-line note giving the limit and the saved path. StartGenFullData
 * runs the data-generation worker, and its completion handler resumes workbook layout and hands
 * off to the terminated or normal end routine on the main window's dispatcher.
 */
#region 引用

using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation;
using Microsoft.WindowsAPICodePack.Taskbar;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.XlsxHelper;

#endregion

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 方法

        /// <summary>
        /// 结束导出全数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndFullDataExport(bool failed)
        {
            // The sheet that was exported is protected with the spreadsheet password before the
            // reference to it is dropped, and a sheet that is already protected is left as it is.
            if (_currentWorksheet != null && !_currentWorksheet.IsProtected)
            {
                _currentWorksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd,
                    WorksheetProtectionOptions.Default);
            }

            // Busy state, the worker and the workbook and worksheet references are reset before
            // any message appears, so the UI is released even when the export failed.
            IsBusy = false;
            _currentBkWorker = null;
            _currentWorkbook = null;
            _currentWorksheet = null;
            SetBusyFalse();
            FinishProgressShow();
            // On failure only the error box is shown: there is no success alert, and the displayed
            // sheet is left untouched.
            if (failed)
            {
                ShowErrorMsgOfExportFullData();
                return;
            }

            // The success alert's body is the second text part followed directly by the target
            // path.
            var t1 = Main_Strings.XlsxWriterMaxSheet_Part1.ToString();
            var t2 = Main_Strings.XlsxWriterMaxSheet_Part2.ToString() + _currentExportFileName;
            UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2);

            //是否超过10000行 显示提示
            if (!_isExportXlsxMoreThan10KRows || _spreadsheetAllData?.Workbook?.ActiveWorksheet == null)
            {
                return;
            }

            // Reached only when the export held more rows than the view shows and a displayed
            // workbook with an active sheet exists; that sheet is unprotected so it can be
            // rewritten, and it is protected again at the end.
            var activeWorksheet = _spreadsheetAllData.Workbook.ActiveWorksheet;
            if (activeWorksheet.IsProtected)
            {
                activeWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
            }

            // Merged regions inside the used range are split first, so the new merges on rows 0
            // and 1 start from plain cells.
            activeWorksheet.Cells[activeWorksheet.UsedCellRange].Unmerge();

            // The range runs from 0 to the used range's last row and column, so it also covers
            // cells that lie before the used range's top-left offset.
            var usedCells = activeWorksheet.Cells[0, 0, activeWorksheet.UsedCellRange.ToIndex.RowIndex,
                activeWorksheet.UsedCellRange.ToIndex.ColumnIndex];
            // Values, style names and fills are cleared so that only the two note rows written
            // below show content.
            usedCells.ClearValue();
            usedCells.ClearStyleName();
            usedCells.ClearFill();

            // Shapes placed on the sheet are not cells, so they would survive the clearing above
            // and are removed separately.
            activeWorksheet.Shapes.Clear();

            var rowsPart1 = Main_Strings.OnlyShowRows_Part1.ToString();
            var rowsPart2 = Main_Strings.OnlyShowRows_Part2.ToString();
            var savedTo = Main_Strings.FullDataSavedTo.ToString() + _currentExportFileName;

            // Row 0 is merged from column 0 through column ReportTitleWidthColumns, both ends
            // included, giving the note one wide cell.
            activeWorksheet.MergeCells(new CellIndex(0, 0),
                new CellIndex(0, XlsxHelper.Styles.ReportTitleWidthColumns));
            // The text is part 1, then the row limit, then part 2; for example, with a limit of
            // 10000 it reads part1 + "10000" + part2.
            activeWorksheet.SetValueAsText(0, 0, rowsPart1 + MaxSpreadsheetRowToShow.ToString() + rowsPart2);
            activeWorksheet.SetStyleName(0, 0, XlsxHelper.Styles.NormalCellLeftBlueText);

            activeWorksheet.MergeCells(new CellIndex(1, 0),
                new CellIndex(1, XlsxHelper.Styles.ReportTitleWidthColumns));
            // Row 1 uses the same merge and style and holds the saved-to text followed by the
            // export path.
            activeWorksheet.SetValueAsText(1, 0, savedTo);
            activeWorksheet.SetStyleName(1, 0, XlsxHelper.Styles.NormalCellLeftBlueText);

            // The sheet is locked again with the same password, so the note cannot be edited in
            // the view.
            if (!activeWorksheet.IsProtected)
            {
                activeWorksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd,
                    WorksheetProtectionOptions.Default);
            }
        }

        /// <summary>
        /// 显示全数据导出出错信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowErrorMsgOfExportFullData()
        {
            var caption = Main_Strings.ProcessFail.ToString();
            // The file name goes on its own line under the error text; when there is no name, that
            // second line is empty.
            var s = Main_Strings.ErrorGenFullSheet.ToString() + Environment.NewLine + (_currentExportFileName ?? "");

            MessageBox.Show(s, caption,
                System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// 导出Pdf
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportPdfInvokeFun()
        {
            var provider = new PdfFormatProvider();
            // FileMode.Create makes a new file or truncates an existing one, and the using block
            // closes the stream even if the export throws; that exception then ends the worker
            // with an error.
            using (Stream output = new FileStream(_currentExportFileName, FileMode.Create))
            {
                provider.Export(_currentWorkbook, output);
            }
        }

        /// <summary>
        /// 导出Txt
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportTxtInvokeFun()
        {
            var provider = new TxtFormatProvider();
            // Same pattern as the Pdf writer, with the text provider writing the workbook to the
            // overwritten file.
            using (Stream output = new FileStream(_currentExportFileName, FileMode.Create))
            {
                provider.Export(_currentWorkbook, output);
            }
        }

        /// <summary>
        /// 导出CVS
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportCvsInvokeFun()
        {
            var provider = new CsvFormatProvider();
            // Same pattern, with the Csv provider as the writer.
            using (Stream output = new FileStream(_currentExportFileName, FileMode.Create))
            {
                provider.Export(_currentWorkbook, output);
            }
        }

        /// <summary>
        /// 导出Xlsx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportXlsxInvokeFun()
        {
            var provider = new XlsxFormatProvider();
            // Same pattern, with the Xlsx provider; this is also the writer for any unrecognised
            // format code.
            using (Stream output = new FileStream(_currentExportFileName, FileMode.Create))
            {
                provider.Export(_currentWorkbook, output);
            }
        }

        /// <summary>
        /// 后台导出全数据
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerFullDataExportDoWork(object sender, DoWorkEventArgs e)
        {
            int fileformat = 0;

            // Without a target path or a workbook, the worker returns without raising an error, so
            // its completion reports no failure.
            if (_currentExportFileName == null)
            {
                return;
            }

            if (_currentWorkbook == null)
            {
                return;
            }

            fileformat = 1; //Xlsx

            // The format code must be passed as a boxed int. Any other argument throws, and the
            // worker completes with an error, as it does when a writer fails.
            if (!(e.Argument is int))
            {
                throw new Exception("Invalid export file format.");
            }

            fileformat = (int)e.Argument;

            // Codes map as 2 to Pdf, 3 to Csv and 4 to Txt; 1 and any other integer fall through
            // to Xlsx, so for example 7 produces an Xlsx file.
            switch (fileformat)
            {
                case 2:
                    //Pdf
                    ExportPdfInvokeFun();
                    break;
                case 3:
                    //Csv
                    ExportCvsInvokeFun();
                    break;
                case 4:
                    //TXT
                    ExportTxtInvokeFun();
                    break;
                default:
                    //Xlsx
                    ExportXlsxInvokeFun();
                    break;
            }
        }

        /// <summary>
        /// 用无输入值标识任务栏按钮处于进度状态。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskbarIndeterminate()
        {
            // The taskbar manager is fetched once and cached in _taskbarManager, and the
            // null-conditional call skips the update if no instance was obtained.
            if (_taskbarManager == null)
            {
                _taskbarManager =
                    TaskbarManager.Instance;
            }

            _taskbarManager?.SetProgressState(TaskbarProgressBarState.Indeterminate);
        }


        /// <summary>
        /// 支持行列样式
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="styleName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetStyleName(int row, int column, string styleName)
        {
            if (_currentWorksheet != null)
            {
                // Applies a named style to a single cell of the sheet being built; when there is
                // no current sheet, the call does nothing.
                _currentWorksheet.Cells[row, column].SetStyleName(styleName);
            }
        }

        /// <summary>
        /// 合并行列
        /// </summary>
        /// <param name="beginCell"></param>
        /// <param name="endCell"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsMerge(CellIndex beginCell, CellIndex endCell)
        {
            if (_currentWorksheet != null)
            {
                // Merges the rectangle between the two indices, with both corners included.
                _currentWorksheet.Cells[beginCell, endCell].Merge();
            }
        }

        /// <summary>
        /// 设置格式为文本数据
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="text"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValueAsText(int row, int column, string text)
        {
            if (_currentWorksheet == null)
            {
                return;
            }

            // A null text is written as empty text rather than skipped, so this call also clears a
            // cell's value.
            if (text == null)
            {
                _currentWorksheet.Cells[row, column].SetValueAsText("");
                return;
            }

            _currentWorksheet.Cells[row, column].SetValueAsText(text);
        }

        /// <summary>
        /// 自动识别为数字或文本数据
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="text"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValue(int row, int column, string text)
        {
            if (_currentWorksheet == null)
            {
                return;
            }

            if (text == null)
            {
                // As in XlsSetValueAsText, null becomes an empty text cell. A non-null string goes
                // through SetValue, which lets the spreadsheet model parse it, so "12.5" becomes a
                // number and "abc" stays text.
                _currentWorksheet.Cells[row, column].SetValueAsText("");
                return;
            }

            _currentWorksheet.Cells[row, column].SetValue(text);
        }

        /// <summary>
        /// 识别为数字
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="val"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValueAsDouble(int row, int column, double val)
        {
            if (_currentWorksheet != null)
            {
                // Stores the double as a numeric cell value, with no text parsing involved.
                _currentWorksheet.Cells[row, column].SetValue(val);
            }
        }

        /// <summary>
        /// 开始生成全部数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartGenFullData()
        {
            // A fresh worker is created for each run and fully wired before it starts, so its
            // completion handler is in place.
            _workerGenFullData = new BackgroundWorker();
            _workerGenFullData.WorkerSupportsCancellation = true;
            _workerGenFullData.DoWork += WorkerGenFullDataDoWork;
            _workerGenFullData.RunWorkerCompleted += WorkerGenFullDataDoWorkRunWorkerCompleted;

            // Sets up the busy overlay for a determinate run with progress text visible and no
            // sub-progress bar.
            BusyContentString = Main_Strings.ProcessingData.ToString();
            IsSubProgressBarShow = false;
            IsIndeterminate = false;
            IsProgressIndicatorTextShow = true; //如果任务量非常小，立刻绑定隐藏后，下面显示TaskbarIndeterminate导致无法显示
            IsBusy = true;

            EnableStopAndSuspendButton(true);

            // _currentBkWorker now refers to this run's worker; EndFullDataExport resets that
            // field to null.
            _currentBkWorker = _workerGenFullData;

            IsGenFullReport = true;
            IsBusy = true;

            // RunWorkerAsync starts WorkerGenFullDataDoWork on a thread-pool thread and returns at
            // once.
            _workerGenFullData.RunWorkerAsync();
        }

        /// <summary>
        /// 后台工作全完成
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerGenFullDataDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Layout updates are resumed before either branch, so this happens for cancelled and
            // finished runs alike; _currentWorkbook must not be null at this point.
            _currentWorkbook.ResumeLayoutUpdate();

            // Only Cancelled chooses the terminated path. A run that ended with an exception is
            // not marked cancelled, so it goes to the normal end routine.
            if (e.Cancelled)
            {
                if (_model == null)
                {
                    return;
                }
                // Invoke runs the end routine synchronously on the main window's UI thread; if
                // _model is null, neither routine runs.
                _model.AppWindowMain.Dispatcher.Invoke(new Action(EndGenFullDataTerminated));
            }
            else
            {
                if (_model == null)
                {
                    return;
                }
                _model.AppWindowMain.Dispatcher.Invoke(new Action(EndGenFullDataNormally));
            }
        }
        #endregion
    }
}
