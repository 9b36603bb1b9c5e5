/*
 * Hands a prepared single-sheet workbook either to the on-screen spreadsheet or to a full-data
 * export. BindWorkbook picks one of three outcomes: export to the report file chosen earlier,
 * direct display when the used range fits the row limit, or an xlsx export after a save dialog
 * when it does not. It reads fields set elsewhere in the class and unprotects a protected current
 * worksheet before either export.
 */
using System.IO;
using System.Windows;
using Telerik.Windows.Controls;
using MessageLevel = yaanp.UiUtilities.MessageLevel;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {

        /// <summary>
        /// Set Busy to false and GenerateFullReport
        /// </summary>
        private void SetBusyFalse()
        {
            IsBusy = false;
            IsGenFullReport = false;
        }


        /// <summary>
        /// Bind Prepared Workbook to control
        /// </summary>
        private void BindWorkbook()
        {
            if (_currentWorkbook == null)
            {
                return;
            }

            //Get Worksheet
            if (_currentWorkbook.Worksheets.Count != 1)
            {
                // Workbooks with zero or several sheets are ignored, so nothing is shown or
                // exported for them.
                return;
            }

            if (_isExportReport)
            {
                // The report export uses the stored file name instead of asking the user; without
                // one, an error box appears and the export is abandoned.
                _currentExportFileName = _filenameExportReport;

                if (_currentExportFileName == null)
                {
                    string ls = SmartSimTr.Language.DefaultMessageBoxTitleWarning;
                    string warningMessage = SmartSimTr.Language.ResultsChartCtrlWarningmsgExportFileNotSpecify;
                    MessageBox.Show(warningMessage, ls, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if (_currentWorksheet != null && _currentWorksheet.IsProtected)
                {
                    _currentWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
                }

                // False marks a requested report export, unlike the oversized-display export
                // below, which sets it true.
                _isExportXlsxMoreThan10KRows = false;
                StartFullDataExport(_filetypeExportReport);
                return;
            }

            var dataRange = _currentWorkbook.Worksheets[0].UsedCellRange;
            if (dataRange == null)
            {
                return;
            }

            // A range of exactly MaxSpreadsheetRowToShow rows is still displayed; one more row
            // sends it to the export prompt instead.
            if (dataRange.RowCount <= MaxSpreadsheetRowToShow)
            {
                SpreadsheetAllData.Workbook = _currentWorkbook;
                return;
            }
            string messageBody1 = SmartSimTr.Language.ResultsChartCtrlWarningmsgBody11;
            string messageBody2 = SmartSimTr.Language.ResultsChartCtrlWarningmsgBody21;
            string messageHeader = SmartSimTr.Language.ResultsChartCtrlWarningmsgHeader;
            string messageBody3 = SmartSimTr.Language.ResultsChartCtrlWarningmsgBody31;

            // The limit is joined into the localized text, so the message states the actual row
            // cap.
            string message = messageBody1 + MaxSpreadsheetRowToShow +
                             messageBody2 + messageHeader +
                             messageBody3;

            string titleWarning = SmartSimTr.Language.DefaultMessageBoxTitleNotification;
            MessageBox.Show(message, titleWarning, MessageBoxButton.OK, MessageBoxImage.Information);

            var sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = "Excel Workbook (*.xlsx)|*.xlsx";
            if (_currentDocumentName == null)
            {
                sfd.FileName = "Supermatrix_Report";
            }
            else
            {
                // For a document named "run1.sm", the suggested name becomes
                // "run1_Supermatrix_Report".
                string documentName = Path.GetFileNameWithoutExtension(_currentDocumentName);
                sfd.FileName = documentName + "_Supermatrix_Report";
            }

            // ShowDialog returns a nullable bool, so both cancel (false) and null skip the export
            // and leave the spreadsheet unbound.
            if (sfd.ShowDialog() != true)
            {
                return;
            }

            _currentExportFileName = sfd.FileName;

            if (_currentWorksheet != null && _currentWorksheet.IsProtected)
            {
                _currentWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
            }

            _isExportXlsxMoreThan10KRows = true;
            // A fixed type 1 is passed here, whereas the report path passes the stored export
            // type.
            StartFullDataExport(1);
        }

        /// <summary>
        /// Show desktop alert
        /// </summary>
        private void ShowDesktopAlert()
        {
            string header = SmartSimTr.Language.DefaultMessageBoxTitleNotification;
            string body = SmartSimTr.Language.ResultsChartCtrlNotificationbody;
            // The alert is informational, lasts 5000 ms and uses the default screen position.
            UiUtilities.UiUtilities.ShowDesktopAlert(header, body, 5000, null, MessageLevel.Information, true, true, null, default(AlertScreenPosition));
        }
    }
}
