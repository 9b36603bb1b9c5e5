// Out of the build: members of ResultChartCtrl moved here unchanged. The full-data report (all-data tab, report export)
// takes its texts from GlobalSetting.SaveData.CurrentLanguage.GetXObject, SmartSimTr.Language, StringResources.ID_*,
// YAANP.Util.Diagram.DocumentManager and Project.Instance, which nothing declares; members that only start or call them go with them.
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
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Runs on the export BackgroundWorker thread. Only writes files; any exception from a
        /// writer is swallowed here and reported through the workspace dispatcher instead of
        /// reaching RunWorkerCompleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerFullDataExportDoWork(object sender, DoWorkEventArgs e)
        {
            // Both the target file name and a workbook must already be set; otherwise the export
            // silently does nothing.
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
            // throws before the try block, so it surfaces through the worker's completion error
            // rather than the error message box.
            if (e.Argument is int id)
            {
                invokeId = id;
            }
            else
            {
                throw new Exception($"【ERROR：不正确的函数调用】：WorkerFullDataExportDoWork传入了非法参数");
            }
            try
            {
                switch (invokeId)
                {
                    // Any int other than 2, 3 or 4 falls through to the xlsx export, so 0 or 99
                    // both write xlsx.
                    case 1:
                    default: ExportXlsxInvokeFun(); break;//Invoke-1：	Xlsx
                    case 2: ExportPdfInvokeFun(); break;//Invoke-2：	pdf
                    case 3: ExportCvsInvokeFun(); break;//Invoke-3：	cvs
                    case 4: ExportTxtInvokeFun(); break;//Invoke-4：	txt
                }
            }
            catch (System.Exception)
            {
                // The message box must be raised on the UI thread, so it is marshalled through the
                // workspace; with no workspace the failure is lost.
                if (yyWorkspace != null)
                {
                    yyWorkspace.Invoke(new System.Action(ShowErrorMsgOfExportFullData));
                }
            }
        }

        /// <summary>
        /// Expects the view model to exist; without it only an error box is shown and no worker
        /// starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartGenFullData()
        {
            if (_viewModel is null)
            {
                System.Windows.MessageBox.Show("未能获取TaskbarManager", "ERROR", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }
            _workerGenFullData = new BackgroundWorker();
            // Cancellation is enabled so the stop button can end generation; completion then takes
            // the terminated path.
            _workerGenFullData.WorkerSupportsCancellation = true;
            _workerGenFullData.DoWork += new DoWorkEventHandler(WorkerGenFullDataDoWork);
            _workerGenFullData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerGenFullDataDoWorkRunWorkerCompleted);
            _viewModel.IndicatorText = $"耗时：0";
            _viewModel.IsMessageMenuBtnEnables = false;
            _viewModel.IsStartBtnEnables = false;
            _viewModel.IsProgressBarVisible = true;
            _viewModel.ProgressBarIsIndeterminate = true;
            EnableStopAndSuspendButton(true);

            // The worker, IsGenFullReport and IsBusy are all set before RunWorkerAsync so that
            // nothing observes a running worker with a stale state.
            _currentBkWorker = _workerGenFullData;
            IsGenFullReport = true;
            IsBusy = true;
            _workerGenFullData.RunWorkerAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerGenFullDataDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the thread that started the worker. Layout updates of the workbook are
            // resumed on both success and cancellation; this assumes the generation step suspended
            // them and that a workbook exists.
            _currentWorkbook.ResumeLayoutUpdate();
            if (yyWorkspace != null)
            {
                // A worker that threw still counts as not cancelled, so it ends on the normal
                // path.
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

        /// <summary>
        /// The same cleanup as the normal end, plus a desktop alert. The workbook is bound in both
        /// cases, so a partially generated report is still shown after stopping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndGenFullDataTerminated()
        {
            if (_viewModel != null)
            {
                _viewModel.ProgressBarIsIndeterminate = false;
            }
            // The current worker reference is cleared before the busy flag drops, so a new run
            // cannot see the finished worker.
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            ShowDesktopAlert();
            BindWorkbook();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndGenFullDataNormally()
        {
            if (_viewModel != null)
            {
                _viewModel.ProgressBarIsIndeterminate = false;
            }
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            BindWorkbook();
        }
    }
}
