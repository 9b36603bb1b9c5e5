// Out of the build: StartImportXls of MainViewModel.16, moved unchanged: it runs WorkerImportXlsDataDoWork (out, .17.Out.cs,
// which reads files with GetFceInfoFromExcel, out for an FCE model API declared nowhere). Cut: importing FCE data from Excel files.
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
        // 导入xls的逻辑
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartImportXls()
        {
            // 后台导入xls数据的线程
            _workerImportXls = new BackgroundWorker();
            // Cancellation support is required for CancelAsync and CancellationPending in the
            // worker.
            _workerImportXls.WorkerSupportsCancellation = true;
            _workerImportXls.DoWork += WorkerImportXlsDataDoWork;
            _workerImportXls.RunWorkerCompleted += WorkerImportXlsDoWorkRunWorkerCompleted;
            BusyContentString = Application.Current.Resources["任务进行中"].ToString();
            IsSubProgressBarShow = false;
            IsIndeterminate = false;
            IsProgressIndicatorTextShow = true;
            IsBusy = true;
            EnableStopAndSuspendButton(true);
            // Lets the shared stop and suspend buttons act on this worker.
            _currentBkWorker = _workerImportXls;
            IsGenFullReport = true;
            IsBusy = true;

            // Starts DoWork on a pool thread. Every UI change from there goes through the main
            // window's Dispatcher.
            _workerImportXls.RunWorkerAsync();
        }

    }
}
