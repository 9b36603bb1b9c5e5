using System;
using System.IO;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Documents.SpreadsheetStreaming;
using Common;
using yaanp.Models;
using yaanp.XlsxHelper;
using AnpLib.Common;
using AnpLib.DataStructure;
using Size = System.Windows.Size;
using CellIndex = Telerik.Windows.Documents.Spreadsheet.Model.CellIndex;
using WorksheetProtectionOptions = Telerik.Windows.Documents.Spreadsheet.Model.Protection.WorksheetProtectionOptions;
using Styles = yaanp.XlsxHelper.Styles;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Protects the sheet only once. A sheet that is already protected is left as it is, so
        /// this call can be repeated safely.
        /// </summary>
        private void ProtectFullReport()
        {
            if (_currentWorkbook != null && _currentWorksheet != null && !_currentWorksheet.IsProtected)
                _currentWorksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
        }

        private void SetWorksheetNameAndClear(string goalText)
        {
            var worksheet = SpreadsheetAllData.Workbook.ActiveWorksheet;

            worksheet.Name = goalText;
            // Unmerges before clearing so that title ranges merged by an earlier report do not
            // carry over into the new layout.
            worksheet.Cells[worksheet.UsedCellRange].Unmerge();

            // The range runs from the origin to the used row and column counts, which covers every
            // cell the previous report filled.
            var selection = worksheet.Cells[0, 0, worksheet.UsedCellRange.RowCount, worksheet.UsedCellRange.ColumnCount];
            selection.ClearValue();
            selection.ClearFill();
            selection.ClearBorders();

            // Removes the diagram images that earlier runs inserted as shapes. Clearing cells
            // alone would leave them on the sheet.
            worksheet.Shapes.Clear();
        }

        private void CancelGenButtonClicked(object sender, RoutedEventArgs e)
        {
            string cap = Application.Current.FindResource("CaptionReminder").ToString();
            if (
                MessageBox.Show(Application.Current.FindResource("MsgIsCancellingConfirm").ToString(), cap,
                                MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.Yes)
            {
                // CancelAsync only raises a cancellation request. The worker stops only where it
                // checks CancellationPending.
                if (_currentBkWorker != null)
                    _currentBkWorker.CancelAsync();
            }
        }

        private void SuspendGenButtonClicked(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
                return;

            // Set releases a worker waiting on the reset event. Reset makes it block the next time
            // it waits. The direction follows IsSuspended as it is when the button is clicked.
            if (_viewModel.IsCalcThreadSuspended)
            {
                _manualReset.Set();
            }
            else
            {
                _manualReset.Reset();
            }
        }

        /// <summary>
        /// Backed by qr with no range check.
        /// </summary>
        public int MaxSpreadsheetRowToShow
        {
            get { return qr; }
            set { qr = value; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Raises the busy notification on every assignment, even when the value is
                // unchanged.
                OnBusyStateChanged(_isBusy);
            }
        }
    }
}
