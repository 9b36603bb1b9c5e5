/*
 * Handles report export, filtering of the testee and expert lists, and data import for the main
 * view model. ExportFullReport asks for a target path, stores it and the report type in fields,
 * unprotects the active worksheet and calls StartGenFullData. StartFullDataExport runs the export
 * on a BackgroundWorker, and the completion handler passes EndFullDataExport back to the main
 * window's dispatcher with an error flag. Both import methods offer to save unsaved changes, clear
 * the level types, collect input from a dialog and then start the matching import.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Microsoft.Win32;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using MessageBox = System.Windows.MessageBox;
using Fce.Common;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Public Properties

        /// <summary>
        /// Plain flag with no change notification; StartFullDataExport sets it to true when the
        /// worker starts.
        /// </summary>
        public bool IsGenFullReport
        {
            get { return _isGenFullReport; }
            set { _isGenFullReport = value; }
        }


        public bool IsProgressIndicatorTextShow
        {
            get { return _isProgressIndicatorTextShow; }
            set
            {
                // Notifies only on a real change, so setting the same value again does not refresh
                // bindings.
                if (value != _isProgressIndicatorTextShow)
                {
                    _isProgressIndicatorTextShow = value;
                    NotifyOfPropertyChange(() => IsProgressIndicatorTextShow);
                }
            }
        }

        #endregion

        public void ExportFullReport(int reportFileType)
        {
            string filter;
            // Types 2, 3 and 4 get their own label, and every other value (1, 0, 7, -1) falls to
            // the type 1 label. The pattern is *.*, so the dialog adds no extension.
            switch (reportFileType)
            {
                case 2:
                    filter = "Full report (type 2)|*.*";
                    break;
                case 3:
                    filter = "Full report (type 3)|*.*";
                    break;
                case 4:
                    filter = "Full report (type 4)|*.*";
                    break;
                default:
                    filter = "Full report (type 1)|*.*";
                    break;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = filter;
            // Suggests the current document's base name plus "_Report", so "C:\data\survey.xlsx"
            // gives "survey_Report". With no open document it suggests "Report".
            if (_currentDocumentName != null)
            {
                string documentName = System.IO.Path.GetFileNameWithoutExtension(_currentDocumentName);
                dialog.FileName = documentName + "_Report";
            }
            else
            {
                dialog.FileName = "Report";
            }

            // ShowDialog returns bool?, and both false and null mean the user cancelled. No field
            // has been changed at this point.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            string fileName = dialog.FileName;
            _currentExportFileName = fileName;
            // The workbook and active worksheet of the all-data spreadsheet are captured in fields
            // that StartFullDataExport checks before it runs.
            _currentWorkbook = _spreadsheetAllData.Workbook;
            _currentWorksheet = _spreadsheetAllData.Workbook.ActiveWorksheet;
            // A protected sheet is unlocked with the stored constant password. A null worksheet
            // skips this step.
            if (_currentWorksheet != null && _currentWorksheet.IsProtected)
            {
                _currentWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
            }

            // These fields carry the pending export request to the steps that follow
            // StartGenFullData.
            _isExportReport = true;
            _filenameExportReport = fileName;
            _filetypeExportReport = reportFileType;
            StartGenFullData();
        }

        /// <summary>
        /// Handler for a CollectionViewSource Filter event; the bool overload holds the actual
        /// test.
        /// </summary>
        private void TesteeFilter(object sender, FilterEventArgs e)
        {
            e.Accepted = TesteeFilter(e.Item);
        }

        private bool TesteeFilter(object item)
        {
            TextPair pair = item as TextPair;
            // The match is a case-insensitive substring test done by lowering both sides. Items
            // that are not TextPair are rejected, and an empty filter text accepts every TextPair
            // because Contains("") is true.
            return pair != null && pair.Name.ToLower().Contains(TesteeFilterText.ToLower());
        }

        private void TesteeFilterResult(object sender, FilterEventArgs e)
        {
            e.Accepted = TesteeFilterResult(e.Item);
        }

        private bool TesteeFilterResult(object item)
        {
            FceResultForTesteeListItem listItem = item as FceResultForTesteeListItem;
            // Same test as the testee filter, but for result list items and their own filter text.
            return listItem != null && listItem.Name.ToLower().Contains(TesteeFilterTextResult.ToLower());
        }

        private void ExpertFilter(object sender, FilterEventArgs e)
        {
            e.Accepted = ExpertFilter(e.Item);
        }

        private bool ExpertFilter(object item)
        {
            TextPair pair = item as TextPair;
            return pair != null && pair.Name.ToLower().Contains(ExpertFilterText.ToLower());
        }

        private void StartFullDataExport(int reportFileType)
        {
            // Without a captured workbook and worksheet, nothing starts and the busy state is left
            // unchanged.
            if (_currentWorkbook == null || _currentWorksheet == null)
            {
                return;
            }

            // A fresh worker is created on each call, so handlers from an earlier export are not
            // attached to it.
            _workerFullDataExport = new BackgroundWorker();
            _workerFullDataExport.WorkerSupportsCancellation = true;
            _workerFullDataExport.DoWork += WorkerFullDataExportDoWork;
            _workerFullDataExport.RunWorkerCompleted += WorkerFullDataExportDoWorkRunWorkerCompleted;
            // The busy text comes from the language resource dictionary. The progress display is
            // switched to indeterminate with no sub-bar or text.
            BusyContentString = Application.Current.Resources["LanguageResources.MainView_GenerateFullReport_IsBusyText_SpreadsheetGen"].ToString();
            IsSubProgressBarShow = false;
            IsIndeterminate = true;
            TaskbarIndeterminate();
            IsProgressIndicatorTextShow = false;
            //Start Busy Indicator
            IsBusy = true;
            //To disable stop and suspend button.
            EnableStopAndSuspendButton(false);
            // Recorded as the current background worker, a field shared with the other
            // long-running operations.
            _currentBkWorker = _workerFullDataExport;
            IsGenFullReport = true;
            IsBusy = true;
            // The report type reaches DoWork as its argument.
            _workerFullDataExport.RunWorkerAsync(reportFileType);
        }

        private void WorkerFullDataExportDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion is forwarded to the main window's dispatcher without waiting. The bool is
            // true when DoWork threw, and with no dispatcher EndFullDataExport is not called.
            if (_model.AppWindowMain.Dispatcher != null)
            {
                _model.AppWindowMain.Dispatcher.BeginInvoke(new System.Action<bool>(EndFullDataExport), e.Error != null);
            }
        }

        public void ImportDataFromExcel()
        {
            // With unsaved changes, Cancel aborts the import, Yes saves first, and No continues
            // and discards the changes.
            if (Dirty)
            {
                string caption = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Caption"].ToString();
                string text = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Text"].ToString();
                MessageBoxResult result = MessageBox.Show(_mainViewWindow, text, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (result == MessageBoxResult.Yes)
                {
                    Save();
                }
            }

            // Cleared before the file dialog opens, so it stays null even if the user then
            // cancels.
            _currentLevelTypes = null;
            string filterText = Application.Current.Resources["LanguageResources.MainView_ImportDataFromExcel_FilterText"].ToString();
            OpenFileDialog dialog = new OpenFileDialog();
            // Accepts .xls and .xlsx files. Multiselect lets _filenamesOfToImport hold several
            // paths.
            dialog.Filter = filterText + "|*.xls;*.xlsx";
            dialog.Multiselect = true;
            dialog.Title = Application.Current.Resources["LanguageResources.MainView_ImportDataFromExcel_DialogTitle"].ToString();
            if (dialog.ShowDialog((Window)_model.MainView) != true)
            {
                return;
            }

            _filenamesOfToImport = new List<string>(dialog.FileNames);
            StartImportXls();
        }

        public void ImportDataFromWjx()
        {
            if (Dirty)
            {
                string caption = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Caption"].ToString();
                string text = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Text"].ToString();
                MessageBoxResult result = MessageBox.Show(_mainViewWindow, text, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (result == MessageBoxResult.Yes)
                {
                    Save();
                }
            }

            _currentLevelTypes = null;
            // The dialog uses the accent brush and is owned by the main window, so it stays modal
            // above it.
            WindowImportWjx window = new WindowImportWjx(ColorOfAccentBrush);
            window.Owner = _mainViewWindow;
            if (window.ShowDialog() != true)
            {
                return;
            }

            // Unlike the Excel import, this takes one file plus a template and single-testee
            // choice, all stored in fields before StartImportWjx is called.
            _filenameOfToImport = window.XlsFileName;
            _fceModelTemplate = window.FceModelTemplate;
            _isSingleTestee = window.IsSingleTestee;
            _singleTesteeName = window.SingleTesteeName;
            StartImportWjx();
        }
    }
}
