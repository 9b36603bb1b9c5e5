/*
 * Partial section of a result chart user control that handles progress display, worksheet cell
 * writes, the export worker's dispatch and a background full-data generation run. The progress
 * helpers write progress, busy text and button flags into the view model when DataContext is a
 * ResultChartCtrlViewModel, and the main-progress helpers also mirror progress onto the Windows
 * taskbar through a lazily cached _taskbarManager. The Xls helpers write to _currentWorksheet and
 * do nothing while it is null. StartGenFullData sets up the view model and starts a
 * BackgroundWorker. On completion, the workbook's layout updates are resumed and one of two end
 * routines is passed to yyWorkspace.Invoke; each clears the current worker, resets busy and
 * progress state and rebinds the workbook.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.Timers;
using System.ComponentModel;

using Rectangle = System.Windows.Shapes.Rectangle;


using yaanp.Controls.ViewModels;

using Telerik.Windows;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

using Telerik.Documents.SpreadsheetStreaming;

using NPOI.HSSF.UserModel;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Microsoft.WindowsAPICodePack.Taskbar;
using Caliburn.Micro;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinishProgressShow()
        {
            // When DataContext is not a ResultChartCtrlViewModel, the whole method is skipped,
            // including the taskbar reset.
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.ProgressValue = 100;
                // TaskbarManager.Instance is fetched on first use and cached; TaskbarIndeterminate
                // and SetProgressValue share the same field and the same lazy fetch.
                if (_taskbarManager is null)
                {
                    _taskbarManager = TaskbarManager.Instance;
                }
                // The in-control bar is pinned at 100 while the taskbar indicator is hidden.
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskbarIndeterminate()
        {
            // There is no DataContext check here, so the taskbar switches to indeterminate even
            // without a view model.
            if (_taskbarManager is null)
            {
                _taskbarManager = TaskbarManager.Instance;
            }
            _taskbarManager.SetProgressState(TaskbarProgressBarState.Indeterminate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgressValue(int val)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.ProgressValue = val;
                if (_taskbarManager is null)
                {
                    _taskbarManager = TaskbarManager.Instance;
                }
                // The state is set to Normal before the value so that an earlier Indeterminate or
                // NoProgress state gives way. The value is scaled against a maximum of 100, so val
                // 40 shows 40%.
                _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
                _taskbarManager.SetProgressValue(val, 100);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetIndicatorText(string text)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                // The busy text and the sub-progress helpers below touch only the view model,
                // never the taskbar.
                viewModel.BusyContentString = text;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubProgressValue(int val)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.ProgressValueSub = val;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubIndicatorText(string text)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.SubBusyContentString = text;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubProgressIsIndeterminate(bool isIndeterminate)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.IsSubProgressIndeterminate = isIndeterminate;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableStopAndSuspendButton(bool isEnabled)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                // Stop and suspend are always enabled or disabled together.
                viewModel.IsStopButtonEnabled = isEnabled;
                viewModel.IsSuspendButtonEnabled = isEnabled;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetStyleName(int row, int column, string styleName)
        {
            // With no current worksheet, the write is silently dropped.
            if (_currentWorksheet != null)
            {
                _currentWorksheet.Cells[row, column].SetStyleName(styleName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsMerge(Telerik.Windows.Documents.Spreadsheet.Model.CellIndex beginCell, Telerik.Windows.Documents.Spreadsheet.Model.CellIndex endCell)
        {
            if (_currentWorksheet != null)
            {
                // Merges the rectangular range spanned by the two corner cells.
                _currentWorksheet.Cells[beginCell, endCell].Merge();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValueAsText(int row, int column, string text)
        {
            if (_currentWorksheet != null)
            {
                // A null text still writes an empty string, so the cell is overwritten rather than
                // left with its old content.
                if (text is not null)
                {
                    _currentWorksheet.Cells[row, column].SetValueAsText(text);
                }
                else
                {
                    _currentWorksheet.Cells[row, column].SetValueAsText("");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValue(int row, int column, string text)
        {
            if (_currentWorksheet != null)
            {
                if (text is not null)
                {
                    // Unlike SetValueAsText, SetValue(string) lets the spreadsheet model interpret
                    // the string instead of storing it as literal text. A null still falls back to
                    // empty literal text.
                    _currentWorksheet.Cells[row, column].SetValue(text);
                }
                else
                {
                    _currentWorksheet.Cells[row, column].SetValueAsText("");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValueAsDouble(int row, int column, double val)
        {
            if (_currentWorksheet != null)
            {
                // Stored as a numeric value, not as text.
                _currentWorksheet.Cells[row, column].SetValue(val);
            }
        }


        /// <summary>
        /// Runs on the export BackgroundWorker thread. Only writes files; any exception from a
        /// writer reaches RunWorkerCompleted, which reports it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerFullDataExportDoWork(object sender, DoWorkEventArgs e)
        {
            // A missing file name or workbook makes the worker end without error and without
            // writing anything.
            if (_currentExportFileName is null)
            {
                return;
            }
            if (_currentWorkbook is null)
            {
                return;
            }

            int invokeId;
            // The worker argument selects the format and must be a boxed int; any other type
            // throws, and surfaces through the worker's completion error like a failed writer.
            if (e.Argument is int id)
            {
                invokeId = id;
            }
            else
            {
                throw new Exception($"【ERROR：不正确的函数调用】：WorkerFullDataExportDoWork传入了非法参数");
            }
            // Case 1 shares its branch with default, so any unlisted int, such as 7, exports xlsx.
            switch (invokeId)
            {
                case 1:
                default: ExportXlsxInvokeFun(); break;//Invoke-1：	Xlsx
                case 2: ExportPdfInvokeFun(); break;//Invoke-2：	pdf
                case 3: ExportCvsInvokeFun(); break;//Invoke-3：	cvs
                case 4: ExportTxtInvokeFun(); break;//Invoke-4：	txt
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartGenFullData()
        {
            // Without a view model, an error box is shown and no worker is created.
            if (_viewModel is null)
            {
                System.Windows.MessageBox.Show("未能获取TaskbarManager", "ERROR", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }
            // A fresh worker is built on each call. Cancellation support is what lets the
            // completion handler see e.Cancelled and pick the terminated path.
            _workerGenFullData = new BackgroundWorker();
            _workerGenFullData.WorkerSupportsCancellation = true;
            _workerGenFullData.DoWork += new DoWorkEventHandler(WorkerGenFullDataDoWork);
            _workerGenFullData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerGenFullDataDoWorkRunWorkerCompleted);
            // The UI is put into its running state before the worker starts: the elapsed text is
            // reset, the message menu and start buttons are disabled, and an indeterminate
            // progress bar is shown.
            _viewModel.IndicatorText = $"耗时：0";
            _viewModel.IsMessageMenuBtnEnables = false;
            _viewModel.IsStartBtnEnables = false;
            _viewModel.IsProgressBarVisible = true;
            _viewModel.ProgressBarIsIndeterminate = true;
            EnableStopAndSuspendButton(true);

            // _currentBkWorker holds this run's worker until one of the end routines clears it.
            _currentBkWorker = _workerGenFullData;
            IsGenFullReport = true;
            IsBusy = true;
            // The worker is started only after IsGenFullReport and IsBusy are set.
            _workerGenFullData.RunWorkerAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerGenFullDataDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Layout updates are resumed on both the cancelled and the normal path, before any end
            // routine or BindWorkbook runs.
            _currentWorkbook.ResumeLayoutUpdate();
            // With yyWorkspace null, neither end routine runs, so the busy state and the cleared
            // worker reference are left as they were.
            if (yyWorkspace != null)
            {
                // Only e.Cancelled is consulted here. A run that ended with an error but was not
                // cancelled takes the normal path.
                if (!e.Cancelled)
                {
                    yyWorkspace.Invoke(new System.Action(EndGenFullDataNormally));
                }
                else
                {
                    yyWorkspace.Invoke(new System.Action(EndGenFullDataTerminated));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndGenFullDataTerminated()
        {
            // This routine differs from EndGenFullDataNormally only by the desktop alert.
            if (_viewModel != null)
            {
                _viewModel.ProgressBarIsIndeterminate = false;
            }
            // The finished worker reference is dropped before the busy state is cleared.
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            ShowDesktopAlert();
            // The workbook is rebound last, after the busy and progress state have been reset.
            BindWorkbook();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndGenFullDataNormally()
        {
            if (_viewModel != null)
            {
                _viewModel.ProgressBarIsIndeterminate = false;
            }
            // The order matches the terminated path, without the alert: the worker reference is
            // dropped, busy is cleared, progress is finished and the workbook is rebound.
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            BindWorkbook();
        }
    }
}
