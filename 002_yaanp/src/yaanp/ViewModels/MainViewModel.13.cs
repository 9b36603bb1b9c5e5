/*
 * Finishes a full-data generation run and decides what happens to the resulting workbook. Both end
 * handlers clear the busy state and the background-worker reference, close the progress display,
 * then call BindWorkbook. The terminated path also shows a desktop alert before binding.
 * BindWorkbook then does one of three things: it exports to the stored report file name, shows the
 * sheet in the spreadsheet control if its used rows fit the display limit, or asks for an xlsx
 * file name and exports there.
 */
using System.IO;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.Models;
using yaanp.UiUtilities;
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private void EndGenFullDataTerminated()
        {
            IsBusy = false;
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            ShowDesktopAlertGenData();
            BindWorkbook();
        }

        private void EndGenFullDataNormally()
        {
            IsBusy = false;
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            BindWorkbook();
        }

        private void BindWorkbook()
        {
            // Only a workbook with exactly one worksheet is handled. A null workbook, or one with
            // zero or several sheets, is left unbound and no message is shown.
            if (_currentWorkbook == null || _currentWorkbook.Worksheets.Count != 1)
            {
                return;
            }

            if (_isExportReport)
            {
                _currentExportFileName = _filenameExportReport;
                // A report export with no stored file name stops here with an error dialog, and
                // nothing is exported.
                if (_currentExportFileName == null)
                {
                    string caption = Application.Current.Resources["Dialog_TitleExportFailed"].ToString();
                    MessageBox.Show(Application.Current.Resources["Msg_ExportFileNameMissing"].ToString(), caption, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Protection is removed with the shared password constant before the export
                // starts.
                if (_currentWorksheet != null && _currentWorksheet.IsProtected)
                {
                    _currentWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
                }
                // The large-export flag is cleared because this path passes the stored report file
                // type instead of the fixed value used below.
                _isExportXlsxMoreThan10KRows = false;
                StartFullDataExport(_filetypeExportReport);
                return;
            }

            CellRange cellRange = _currentWorkbook.Worksheets[0].UsedCellRange;
            if (cellRange == null)
            {
                return;
            }
            // For example, with a limit of 10000, a used range of 10000 rows is displayed in the
            // control. A range of 10001 rows goes on to the save dialog instead.
            if (cellRange.RowCount <= MaxSpreadsheetRowToShow)
            {
                _spreadsheetAllData.Workbook = _currentWorkbook;
                return;
            }

            string i = Application.Current.Resources["Dialog_ContentDataTooLarge"].ToString();
            string n = Application.Current.Resources["Text_DataMoreThanRows"].ToString();
            string m = Application.Current.Resources["Text_ExportToSeparatePage"].ToString();
            string title = Application.Current.Resources["Text_Generated"].ToString();
            MessageBox.Show(i + MaxSpreadsheetRowToShow.ToString() + n + " " + m, title, MessageBoxButton.OK, MessageBoxImage.Information);

            string exportfilter = "Excel Workbook (*.xlsx)|*.xlsx";
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = exportfilter;
            // The suggested name reuses the document name without its extension, so "Plan.xlsx"
            // gives "Plan_FullData".
            if (_currentDocumentName != null)
            {
                string filename = Path.GetFileNameWithoutExtension(_currentDocumentName);
                sfd.FileName = filename + "_FullData";
            }
            else
            {
                sfd.FileName = "FullData";
            }
            bool? result = sfd.ShowDialog();
            // If the dialog is cancelled or closed, the result is false or null, and the data is
            // neither shown nor exported.
            if (result != true)
            {
                return;
            }
            string exportedFileName = sfd.FileName;

            _currentExportFileName = exportedFileName;
            if (_currentWorksheet != null && _currentWorksheet.IsProtected)
            {
                _currentWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
            }
            _isExportXlsxMoreThan10KRows = true;
            // Unlike the report path, this one passes the literal file type 1 and sets the
            // large-export flag.
            StartFullDataExport(1);
        }

        private void SetBusyFalse()
        {
            IsBusy = false;
            IsGenFullReport = false;
        }

        private void ShowDesktopAlertGenData()
        {
            // Both the alert title and the alert body come from the application's resources.
            string i = Application.Current.Resources["Text_Generated"].ToString();
            string n = Application.Current.Resources["Text_ReportGenerate"].ToString();
            UiUtilities.UiUtilities.ShowDesktopAlert(i, n);
        }
    }
}
