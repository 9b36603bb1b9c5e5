/*
 * Builds parts of the report worksheet and runs the background data import for the main view
 * model. ProtectFullReport and SetWorksheetNameAndClear prepare or lock a sheet. GenModelImage
 * calls InsertImageToWorksheet, which renders a diagram to a temporary PNG, places it as a
 * floating image and returns its size so `_curRow` can move past it. StartImportWjx starts a
 * BackgroundWorker and records it in `_currentBkWorker`, which the cancel handler targets;
 * `_manualReset` backs the suspend toggle. The worker's completion is marshalled to the UI
 * dispatcher and ends in either the cancelled path or the normal path. GenFullDataViewNew streams
 * a title-only xlsx sheet to a temporary file.
 */
using dorsarix.XlsxHelper;
using System.Linq;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using NPOI;
using NPOI.HSSF.Record.Chart;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.Crypt;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.XSSF.Streaming;
using NPOI.XSSF.UserModel;
using Telerik.Documents.SpreadsheetStreaming;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Media.Imaging;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.XlsxHelper;
using Excel = NPOI.SS.UserModel;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Proected members

        /// <summary>
        /// 把当前生成的工作表给保护起来
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtectFullReport()
        {
            // Protection runs only when both a workbook and a worksheet exist. A sheet that is
            // already protected is left alone, so repeated calls do not protect it twice.
            if (_currentWorkbook != null && _currentWorksheet != null)
            {
                if (!_currentWorksheet.IsProtected)
                {
                    _currentWorksheet.Protect((Const.SupermatrixSpreadsheetProtectedPwd), WorksheetProtectionOptions.Default);
                    return;
                }
            }
        }

        /// <summary>
        /// 设置新的工作表名称、清除现有工作表内容
        /// </summary>
        /// <param name="goalText">目标名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetWorksheetNameAndClear(string goalText)
        {
            // This works on the active worksheet of `_spreadsheetAllData`, not on
            // `_currentWorksheet`, and it renames that sheet before clearing it.
            Worksheet activeWorksheet = _spreadsheetAllData.Workbook.ActiveWorksheet;
            activeWorksheet.Name = goalText;

            // ClearValue removes only cell contents. Formats, fills and borders stay until the
            // calls below remove them.
            activeWorksheet.Cells[activeWorksheet.UsedCellRange].ClearValue();

            // The selection starts at cell (0,0) and ends at the indices equal to the used range's
            // row and column counts. Cells above or left of the used range are therefore cleared
            // as well.
            CellSelection usedCells = activeWorksheet.Cells[0,
                0,
                activeWorksheet.UsedCellRange.RowCount,
                activeWorksheet.UsedCellRange.ColumnCount];
            usedCells.ClearFormat();
            usedCells.ClearFill();
            usedCells.ClearBorders();

            // Images are removed so that a later GenModelImage call does not place a new diagram
            // over old pictures.
            activeWorksheet.Images.Clear();
        }

        /// <summary>
        /// 生成模型的工作簿图片
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenModelImage()
        {
            // The row advance depends on the returned size. With no diagram the size is (0,0), so
            // one row is reserved plus the gap, and `_curRow` moves by 2. A failed insert returns
            // (-1,-1), no rows are reserved, and `_curRow` moves by 1.
            RadDiagram diagram = _diagramAhpCtrl.GetDiagram();

            Size szOfAhpTreePicInPixel;
            if (diagram != null)
            {
                szOfAhpTreePicInPixel = InsertImageToWorksheet(_currentWorksheet,
                    true,
                    null,
                    diagram,
                    _curRow,
                    _curColumn);
            }
            else
            {
                szOfAhpTreePicInPixel = new Size(0.0, 0.0);
            }

            int numRowsInsert;
            // A negative size is the failure signal from InsertImageToWorksheet. Example: if the
            // standard row height were 20 and the picture were 300 high, 300/20 = 15, plus 1 gives
            // 16 rows, and `_curRow` advances by 17.
            if (szOfAhpTreePicInPixel.Width >= 0 && szOfAhpTreePicInPixel.Height >= 0)
            {
                numRowsInsert = (int)(szOfAhpTreePicInPixel.Height / Const.StdRowHeightOfRowWorksheet) + 1;
            }
            else
            {
                numRowsInsert = 0;
            }

            // The extra 1 leaves a blank row between the picture and whatever is written next.
            _curRow += numRowsInsert + 1;
        }

        /// <summary>
        ///     数据计算线程取消按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelGenButtonClicked(object sender, RoutedEventArgs e)
        {
            // CancelAsync only sets the worker's cancellation request; the worker must notice it
            // itself. The null-conditional call does nothing when no worker is running.
            string cancelString = ViewModelHelper.GetLocalizedString("YAAHP.Strings.StopQ").ToString();

            if (MessageBox.Show($@"是否确定{cancelString}？",
                    cancelString,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                _currentBkWorker?.CancelAsync();
            }
        }

        /// <summary>
        ///     数据计算线程暂停被单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SuspendGenButtonClicked(object sender, RoutedEventArgs e)
        {
            // The button toggles. When suspended, Set releases threads waiting on `_manualReset`.
            // Otherwise Reset closes the event, so the next wait blocks.
            if (IsCalcThreadSuspended)
            {
                _manualReset.Set();
                return;
            }

            _manualReset.Reset();
        }

        /// <summary>
        /// 向当前Worksheet插入图片
        /// 图片分为3类：
        /// （1）控件层的图片（拿到控件后自己生成）
        /// （3）提供UI层Visual元素的图片（需引用UI库）
        /// </summary>
        /// <param name="worksheet">将图片插入到哪个工作表</param>
        /// <param name="isCtrlLayer">是不是控件层的图片</param>
        /// <param name="diagramString">传进去控件和字符串都有，控件优先</param>
        /// <param name="diagram">本函数的控件</param>
        /// <param name="row2Insert">向第几行下方插入</param>
        /// <param name="column2Insert">向第几列右侧插入</param>
        /// <param name="dpi">以每英寸像素数为单位的图像分辨率，dpi</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Size InsertImageToWorksheet(Worksheet worksheet,
            bool isCtrlLayer,
            string diagramString,
            RadDiagram diagram,
            int row2Insert,
            int column2Insert,
            double dpi = 96.0)
        {
            // A passed-in diagram takes priority. Without one, `diagramString` is loaded into the
            // shared `_diagram4Report`. The return value is (-1,-1) when loading or exporting
            // fails; otherwise it is the image's width and height in the sheet after any scaling.
            RadDiagram dgm = null;
            string tmpDiagramFile = @ViewModelHelper.GetTempDiagramPicFile();

            if (diagram != null)
            {
                dgm = diagram;
            }
            else
            {
                try
                {
                    dgm = _diagram4Report;
                    // Clear runs before Load so shapes from a previously loaded diagram do not mix
                    // with the new one.
                    dgm.Clear();
                    dgm.Load(diagramString);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(@"Load()出现异常，异常对象为：" + ex.P4Ex(),
                        Const.MsgInformation,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    // Returning (-1,-1) tells GenModelImage that nothing was inserted.
                    return new Size(-1.0, -1.0); // 特别默认值-1
                }
            }

            try
            {
                BitmapEncoder encoder = new PngBitmapEncoder();
                // Create truncates a leftover file at this path, so no trailing bytes of an older
                // image remain after the new PNG.
                using (Stream stream = File.Open(tmpDiagramFile, FileMode.Create))
                {
                    // The export uses the `BkgroundOfDiagram` colour as background and the `dpi`
                    // argument, which defaults to 96.
                    dgm.ExportToImage(stream, encoder, null, new Size(), new SolidColorBrush(BkgroundOfDiagram), new Thickness(), dpi);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"ExportToImage()出现异常，异常对象为：" + ex.P4Ex(),
                    Const.MsgInformation,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return new Size(-1.0, -1.0); // 特别默认值-1
            }

            // The image is anchored at the target cell with zero horizontal and vertical offsets.
            FloatingImage fi = new FloatingImage(worksheet,
                new CellIndex(row2Insert, column2Insert),
                0,
                0);

            // 处理超大图像
            try
            {
                using (Stream stream = File.Open(tmpDiagramFile, FileMode.Open))
                {
                    fi.Image = new Telerik.Windows.Documents.Media.ImageSource(stream,@".png");
                }
                // Wide images are shrunk in steps, and width and height are divided by the same
                // factor so proportions hold. Examples: 2400 wide becomes 1200 (halved), 1800
                // becomes 1200 (divided by 1.5), 1200 becomes 960 (divided by 1.25). Widths up to
                // 1000 are unchanged.
                if (fi.Width > 2000.0)
                {
                    fi.Width = fi.Width/2.0;
                    fi.Height = fi.Height/2.0;
                }
                else if (fi.Width > 1500.0)
                {
                    fi.Width = fi.Width/1.500;
                    fi.Height = fi.Height/1.500;
                }
                else if (fi.Width > 1000.0)
                {
                    fi.Width = fi.Width/1.250;
                    fi.Height = fi.Height/1.250;
                }
            }
            catch (Exception ex)
            {
                // A failure here is only reported. The method goes on, and the size check below
                // decides whether anything is added.
                MessageBox.Show(@"FloatingImage()出现异常，异常对象Width/Height大小为：" + ex.P4Ex(),
                    Const.MsgInformation,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }

            // Only an image with positive width and height is added, so a failed or empty load
            // leaves the sheet unchanged.
            if (fi.Height > 0.0 && fi.Width > 0.0)
            {
                worksheet.Images.Add(fi);
            }

            // delete temp file
            try
            {
                // A failed delete is ignored. A leftover file is truncated by FileMode.Create on
                // the next export.
                File.Delete(tmpDiagramFile);
            }
            catch (Exception)
            {
                // ignored
            }

            // Return value
            if (fi.Height < 0.0 && fi.Width < 0.0)
                return new Size(0.0, 0.0);

            // The size returned is the scaled size in the sheet. GenModelImage converts its height
            // into rows.
            return new Size(fi.Width, fi.Height);
        }

        #endregion

        #region FormFceOnLine() FCE在线处理问卷数据

        /// <summary>
        /// 处理问卷调查数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartImportWjx()
        {
            // Each import gets a new worker. Cancellation support lets CancelGenButtonClicked
            // request a stop, and both handlers are attached before RunWorkerAsync starts the
            // work.
            _workerImportWjx = new BackgroundWorker();
            _workerImportWjx.WorkerSupportsCancellation = true;
            _workerImportWjx.DoWork += WorkerImportWjxDataDoWork;
            _workerImportWjx.RunWorkerCompleted += WorkerImportWjxDoWorkRunWorkerCompleted;

            // The progress display uses the main indicator with text, without the sub progress
            // bar, and with a determinate bar.
            BusyContentString = ViewModelHelper.GetLocalizedString(@"YAAHP.Strings.LoadingData").ToString();
            IsSubProgressBarShow = false;
            IsIndeterminate = false;
            IsProgressIndicatorTextShow = true;
            IsBusy = true;

            // 更新界面可用性
            EnableStopAndSuspendButton(true);

            // Storing the worker here is what lets the cancel button reach this import.
            _currentBkWorker = _workerImportWjx;
            IsGenFullReport = true;
            IsBusy = true;

            _workerImportWjx.RunWorkerAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerImportWjxDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BeginInvoke queues the end handler on the UI thread, where the busy flags and
            // dialogs are updated. If the dispatcher is null, neither end handler runs and the
            // busy state stays set.
            if (e.Cancelled)
            {
                // 线程被取消之后
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action(EndImportWjxTerminated));
                }
            }
            else
            {
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action(EndImportWjxNormally));
                }
            }
        }

        /// <summary>
        ///     数据引入被取消之后的处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndImportWjxTerminated()
        {
            // Busy state and the worker reference are cleared first. Cancellation without an
            // exception still shows the import alert, then any collected errors.
            IsBusy = false;
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();

            if (!_isExcept)
            {
                ShowDesktopAlertImportWjx();
            }

            PostImportWjxShowErrors(_isExcept);
        }

        // 弹出提示
        /// <summary>
        /// 导入成功完成
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowDesktopAlertImportWjx()
        {
            // The alert uses the StopQ text as its title and the ImportSF text as its body, and
            // stays for 5000 ms.
            string endString = ViewModelHelper.GetLocalizedString(@"YAAHP.Strings.StopQ").ToString();
            string importSuccessfullyCompleted =
                ViewModelHelper.GetLocalizedString(@"YAAHP.Strings.ImportSF")
                    .ToString();
            UiUtilities.UiUtilities.ShowDesktopAlert(endString,
                importSuccessfullyCompleted,
                5000,
                null,
                MessageLevel.Information,
                true,
                true,
                null,
                default(AlertScreenPosition));
        }

        /// <summary>
        /// 显示问题和错误报告
        /// </summary>
        /// <param name="isExcepted">数据导入过程中是否出现异常</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostImportWjxShowErrors(bool isExcepted)
        {
            // Collected errors take priority over the generic message and are listed in a modal
            // dialog owned by the main window. A null `_errors` makes the comparison false. When
            // there are no errors and no exception, nothing is shown.
            if (_errors?.Count > 0)
            {
                WindowListboxMessageBox box =
                    new WindowListboxMessageBox(
                        ViewModelHelper.GetLocalizedString(@"YAAHP.Strings.FceOptmizationReport").ToString(), _errors);
                box.Owner = _model.AppWindowMain;
                box.ShowDialog();
            }
            else if (isExcepted)
            {
                MessageBox.Show(@"数据引入过程出现错误！", Const.MsgInformation, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 处理数据引入成功情况下的结果
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndImportWjxNormally()
        {
            // The same teardown as the cancelled path runs, and then PostImportProcess handles the
            // imported data.
            IsBusy = false;
            _currentBkWorker = null;
            SetBusyFalse();
            FinishProgressShow();
            PostImportProcess();
        }

        #endregion

        /// <summary>
        /// 循环生成完整数据视图
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("ReSharper", "RedundantUsingDirective")]
        private void GenFullDataViewNew()
        {
            // File.Create overwrites any earlier temporary xlsx. The nested using blocks dispose
            // the cell, row, worksheet and workbook exporters in reverse order of creation, before
            // the file stream closes.
            string fileStringTemp = @ViewModelHelper.GetTempXlsx4FceRasterWorksheet();

            using (FileStream fs = File.Create(fileStringTemp))
            {
                using (
                    IWorkbookExporter workbook =
                        WorkbookExporterFactory.Create(SpreadDocumentFormat.Xlsx, fs))
                {
                    string worksheetName;
                    // A selected testee's name becomes both the sheet name and the title.
                    // Otherwise the all-testees label with a total count is used.
                    if (_currentSelectedTestee != null)
                    {
                        worksheetName = _currentSelectedTestee.Name;
                    }
                    else
                    {
                        // The title count is the listed testees plus each distinct remark (tag) plus
                        // one for the all-testees entry. With 10 testees and 3 tags the title shows
                        // 14.
                        int numAll = TesteeNames.Count
                                     + TesteeNames.Select(t => t.Comment).Where(c => c.Length > 0).Distinct().Count() + 1;

                        worksheetName = $"{Const.NameOfAllTestees}（共{numAll}个）";
                    }
                    // The sheet receives a single title cell, a merge across row 0, and a two-row
                    // skip.
                    using (IWorksheetExporter worksheetExporter = workbook.CreateWorksheetExporter(worksheetName))
                    {
                        using (IRowExporter rowExporter = worksheetExporter.CreateRowExporter())
                        {
                            using (ICellExporter cellExporter = rowExporter.CreateCellExporter())
                            {
                                // 写大标题
                                cellExporter.SetValue(worksheetName);
                                // The helper applies the main title style to the title cell.
                                WorksheetSteamHelper.SetStyleName(workbook, cellExporter, Styles.MainTitleStyle);
                            }
                        }

                        // 大标题行横向合并单元格
                        worksheetExporter.MergeCells(0, 0, 0, Styles.ReportTitleWidthColumns);

                        // 写完大标题之后，实例级数据区域的写入行定位到大标题占2行
                        // 为什么是+2呢？请参阅函数GetFullReport4SpecificIndex()
                        int rowIndex = 0 + 2;

                        // 大标题占2行
                        worksheetExporter.SkipRows(2);
                    }
                }
            }
        }

    }
}
