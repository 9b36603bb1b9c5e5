/*
 * Builds and manages report output for the result chart control. It locks the finished worksheet
 * and resets the active worksheet. It cancels or pauses background generation. GenModelImage
 * places diagram images into _currentWorksheet at the shared cursor _curRow/_curColumn and moves
 * that cursor past each image, so whatever is written next starts below or beside the diagrams. It
 * temporarily switches TabMain to the tab that shows the needed diagram and restores the user's
 * tab afterwards. GenFullDataViewNew streams a titled worksheet into a temporary xlsx file through
 * the Telerik streaming exporter.
 */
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
        private void ProtectFullReport()
        {
            // Protection is applied only when both a workbook and a worksheet exist and the sheet
            // is not already protected, so calling this twice does not re-protect the sheet.
            if (_currentWorkbook != null && _currentWorksheet != null && !_currentWorksheet.IsProtected)
                _currentWorksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
        }

        private void SetWorksheetNameAndClear(string goalText)
        {
            // Works on the active worksheet of SpreadsheetAllData's workbook rather than on
            // _currentWorksheet.
            var worksheet = SpreadsheetAllData.Workbook.ActiveWorksheet;

            worksheet.Name = goalText;
            // Unmerging comes before clearing so that merged title cells left by an earlier report
            // don't carry over into the new layout.
            worksheet.Cells[worksheet.UsedCellRange].Unmerge();

            // The range runs from cell (0,0) to the used row and column counts, so it covers the
            // whole used area when that area starts at the top-left corner.
            var selection = worksheet.Cells[0, 0, worksheet.UsedCellRange.RowCount, worksheet.UsedCellRange.ColumnCount];
            selection.ClearValue();
            selection.ClearFill();
            selection.ClearBorders();

            // Inserted images are shapes, and cell clearing leaves them in place, so they are
            // removed separately.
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
                // Cancelling only sends a request to the worker; it takes effect when the worker
                // checks for cancellation.
                if (_currentBkWorker != null)
                    _currentBkWorker.CancelAsync();
            }
        }

        private void SuspendGenButtonClicked(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
                return;

            // Setting the reset event resumes a suspended calculation, and resetting it pauses a
            // running one; the flag checked here is read from the view model.
            if (_viewModel.IsCalcThreadSuspended)
            {
                _manualReset.Set();
            }
            else
            {
                _manualReset.Reset();
            }
        }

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
                // Each assignment raises OnBusyStateChanged, even when the value is unchanged.
                OnBusyStateChanged(_isBusy);
            }
        }

        private void GenModelImage()
        {
            object selectedTab = TabMain.SelectedItem;

            // The diagram is rendered from its tab, so that tab is selected before any image is
            // captured.
            if (_isExportWithDiagram)
            {
                if (_usingWeightedDiagram)
                {
                    TabMain.SelectedItem = TabWeightsDistribution;
                }
                else
                {
                    // _genAllDataGrid is false only while the tab changes, then set back to true,
                    // so code that reads the flag sees false only during the switch.
                    _genAllDataGrid = false;
                    TabMain.SelectedItem = TabAllDataGrid;
                    _genAllDataGrid = true;
                }
            }

            // The same zoom value is passed for every image inserted below.
            double zoomToFit = 96d;

            if (_viewModel.ProjectType == ProjectType.Ahp)
            {
                Size sizeOfDiagram;
                if (_usingWeightedDiagram)
                {
                    // A null key asks WeightsDistribution for the top-level diagram; when none is
                    // returned, a zero size is used instead.
                    RadDiagram radDiagram = (RadDiagram)WeightsDistribution.GetDiagram(null);
                    sizeOfDiagram = radDiagram != null
                                        ? InsertImageToWorksheet(_currentWorksheet, true, null, radDiagram, _curRow, _curColumn, zoomToFit)
                                        : new Size(0, 0);
                }
                else
                {
                    sizeOfDiagram = InsertImageToWorksheet(_currentWorksheet, true, (string)_viewModel.ModelDiagramImage, null,
                                                           _curRow, _curColumn, zoomToFit);
                }

                int rowCountToStepOfDiagram = 0;
                // The height is turned into whole worksheet rows, plus one for the partial row.
                // For example, a 100-high image with a standard row height of 20 gives 6 rows, and
                // _curRow then moves by 7, leaving one blank row. A missing diagram (size 0,0)
                // still moves the cursor 2 rows.
                if (sizeOfDiagram.Width >= 0 && sizeOfDiagram.Height >= 0)
                    rowCountToStepOfDiagram = (int)(sizeOfDiagram.Height / Const.StdRowHeightOfRowWorksheet) + 1;

                _curRow += rowCountToStepOfDiagram + 1;
            }
            else if (_viewModel.ProjectType != ProjectType.Anp
                     && ((AnpModel)_viewModel.Model).CtrlLayerElements != null
                     && ((AnpModel)_viewModel.Model).CtrlLayerElements.Count > 0)
            {
                int maxRowStep = 0;
                int rowCountToStepOfDiagram = 0;
                int columnCountToStepOfDiagram = 0;

                // One row is reserved above the first image for its title, which is written at
                // _curRow - 1.
                if (IsShowTitleTextOfDiagram)
                    _curRow++;

                Size sizeOfDiagram;
                if (_usingWeightedDiagram)
                {
                    RadDiagram radDiagram = (RadDiagram)WeightsDistribution.GetDiagram(null);
                    sizeOfDiagram = radDiagram != null
                                        ? InsertImageToWorksheet(_currentWorksheet, true, null, radDiagram, _curRow, _curColumn, zoomToFit)
                                        : new Size(0, 0);
                }
                else
                {
                    sizeOfDiagram = InsertImageToWorksheet(_currentWorksheet, true, (string)_viewModel.ModelDiagramImage, null,
                                                           _curRow, _curColumn, zoomToFit);
                }

                if (IsShowTitleTextOfDiagram)
                {
                    // The title is merged across as many columns as the image covers. For example,
                    // a 300-wide image with a column width of 64 gives 5 columns.
                    columnCountToStepOfDiagram = (int)(sizeOfDiagram.Width / Const.StdColumnWidthOfRowWorksheet) + 1;

                    //Add a title to the Image
                    string s = QmToolsBasic.GetApp().FindResource("CaptionTaskLevel").ToString();
                    string taskName = QmToolsBasic.GetApp().FindResource("Caption_Task").ToString();

                    _currentWorksheet.Cells[new CellIndex(_curRow - 1, _curColumn),
                                            new CellIndex(_curRow - 1, _curColumn + columnCountToStepOfDiagram - 1)].Merge();
                    // The resource caption holds a placeholder string, which is replaced here with
                    // the task caption.
                    _currentWorksheet.TrySetCellValue(_curRow - 1, _curColumn, s.Replace("¤@ªÅ¦â¶ô", taskName));
                    _currentWorksheet.Cells[_curRow - 1, _curColumn].SetStyleName(Styles.TableTitleCellStyle);
                }

                // maxRowStep keeps the tallest image in rows. In horizontal layout the images sit
                // side by side, so the cursor has to move down by the tallest one.
                maxRowStep = (int)(sizeOfDiagram.Height / Const.StdRowHeightOfRowWorksheet) + 1;

                if (sizeOfDiagram.Width >= 0 && sizeOfDiagram.Height >= 0)
                {
                    // Horizontal layout moves right by the image's column span. Vertical layout
                    // moves down by its row span plus a gap row.
                    if (IsDiagramHorizonInReport)
                    {
                        columnCountToStepOfDiagram = (int)(sizeOfDiagram.Width / Const.StdColumnWidthOfRowWorksheet) + 1;
                        _curColumn += columnCountToStepOfDiagram;
                    }
                    else
                    {
                        rowCountToStepOfDiagram = (int)(sizeOfDiagram.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                        _curRow += rowCountToStepOfDiagram + 1;
                    }
                }

                // Each network diagram is placed at the current cursor and advances it the same
                // way as the main diagram.
                foreach (var networkDiagram in _viewModel.NetworkDiagramData)
                {
                    Size sizeOfChart;
                    if (_usingWeightedDiagram)
                    {
                        // Each weighted diagram is looked up by the network diagram's Id.
                        RadDiagram radDiagram = (RadDiagram)WeightsDistribution.GetDiagram(networkDiagram.Id);
                        sizeOfChart = radDiagram != null
                                          ? InsertImageToWorksheet(_currentWorksheet, false, null, radDiagram, _curRow, _curColumn, zoomToFit)
                                          : new Size(0, 0);
                    }
                    else
                    {
                        sizeOfChart = InsertImageToWorksheet(_currentWorksheet, false,
                                                             (string)yaanp.XlsxHelper.Helper.CopyDataObjText(networkDiagram), null,
                                                             _curRow, _curColumn, zoomToFit);
                    }

                    if (IsShowTitleTextOfDiagram)
                    {
                        columnCountToStepOfDiagram = (int)(sizeOfChart.Width / Const.StdColumnWidthOfRowWorksheet) + 1;

                        string s = QmToolsBasic.GetApp().FindResource("CaptionTaskLevel").ToString();
                        string nodeText = (string)networkDiagram.Text;

                        _currentWorksheet.Cells[new CellIndex(_curRow - 1, _curColumn),
                                                new CellIndex(_curRow - 1, _curColumn + columnCountToStepOfDiagram - 1)].Merge();
                        // Each chart title uses the node's own text in place of the placeholder.
                        _currentWorksheet.TrySetCellValue(_curRow - 1, _curColumn, s.Replace("¤@ªÅ¦â¶ô", nodeText));
                        _currentWorksheet.Cells[_curRow - 1, _curColumn].SetStyleName(Styles.TableTitleCellStyle);
                    }

                    int rowCountToStepOfChart = (int)(sizeOfChart.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                    if (rowCountToStepOfChart > maxRowStep)
                        maxRowStep = rowCountToStepOfChart;

                    if (sizeOfChart.Width >= 0 && sizeOfChart.Height >= 0)
                    {
                        if (IsDiagramHorizonInReport)
                        {
                            columnCountToStepOfDiagram = (int)(sizeOfChart.Width / Const.StdColumnWidthOfRowWorksheet) + 1;
                            _curColumn += columnCountToStepOfDiagram;
                        }
                        else
                        {
                            rowCountToStepOfDiagram = (int)(sizeOfChart.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                            _curRow += rowCountToStepOfDiagram + 1;
                        }
                    }
                }

                if (IsDiagramHorizonInReport)
                {
                    // After a horizontal row of images, the cursor moves below the tallest one and
                    // leaves a gap row; _curColumn is not reset here.
                    _curRow += maxRowStep + 1;
                }
            }
            else
            {
                Size sizeOfNetwork;
                if (_usingWeightedDiagram)
                {
                    // Only the first network diagram is exported in this branch, so
                    // NetworkDiagramData needs at least one element.
                    RadDiagram radDiagram = (RadDiagram)WeightsDistribution.GetDiagram(_viewModel.NetworkDiagramData[0].Id);
                    sizeOfNetwork = radDiagram != null
                                        ? InsertImageToWorksheet(_currentWorksheet, false, null, radDiagram, _curRow, _curColumn, zoomToFit)
                                        : new Size(0, 0);
                }
                else
                {
                    sizeOfNetwork = InsertImageToWorksheet(_currentWorksheet, false,
                                                           (string)yaanp.XlsxHelper.Helper.CopyDataObjText(_viewModel.NetworkDiagramData[0]), null,
                                                           _curRow, _curColumn, zoomToFit);
                }

                int rowCountToStepOfNetwork = 0;
                if (sizeOfNetwork.Width >= 0 && sizeOfNetwork.Height >= 0)
                    rowCountToStepOfNetwork = (int)(sizeOfNetwork.Height / Const.StdRowHeightOfRowWorksheet) + 1;

                _curRow += rowCountToStepOfNetwork + 1;
            }

            // The tab selected on entry is restored, again with _genAllDataGrid lowered only
            // during the switch.
            if (_isExportWithDiagram)
            {
                _genAllDataGrid = false;
                TabMain.SelectedItem = selectedTab;
                _genAllDataGrid = true;
            }
        }

        private void GenFullDataViewNew()
        {
            // GetTempFileName creates an empty file with a unique name, and File.Create then opens
            // it, replacing its contents.
            string tempFile = Path.GetTempFileName();
            int curRow = 0;

            using (FileStream stream = File.Create(tempFile))
            {
                using (IWorkbookExporter exporter = SpreadExporter.CreateWorkbookExporter(SpreadDocumentFormat.Xlsx, stream))
                {
                    // The sheet name is the model's OptionalTitle when it is set, or otherwise the
                    // localized result caption.
                    string shtName = ((AnpModel)_viewModel.Model).OptionalTitle != null
                                         ? (string)((AnpModel)_viewModel.Model).OptionalTitle
                                         : Application.Current.FindResource("CaptionResult").ToString();
                    using (IWorksheetExporter worksheetExporter = exporter.CreateWorksheetExporter(shtName))
                    {
                        using (IRowExporter rowExporter = worksheetExporter.CreateRowExporter())
                        {
                            using (ICellExporter cellExporter = rowExporter.CreateCellExporter())
                            {
                                // The title text goes into the first cell of the first row, styled
                                // as the main title.
                                cellExporter.SetValue(shtName);
                                exporter.WriteCell(cellExporter, Styles.MainTitleStyle);
                            }
                        }
                        // The title row is merged from column 0 to Styles.ReportTitleWidthColumns.
                        worksheetExporter.MergeCells(curRow, 0, curRow, Styles.ReportTitleWidthColumns);//From ROW 1;
                        // Moving curRow by 2 leaves one blank row under the title.
                        curRow += 2;
                        // The panes are frozen with a count of 2, matching the two rows that
                        // curRow has moved past.
                        worksheetExporter.FreezePanes(2);
                    }
                }
            }
        }
    }
}
