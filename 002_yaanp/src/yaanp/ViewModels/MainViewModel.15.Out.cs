// Out of the build: GenFullDataViewNew of MainViewModel.15, moved unchanged (nothing calls it). It reads
// MainModel.TesteeStatisticsView (QualifiedTestees, ClassificationModeData.DifferentTags), another program's statistics
// view that nothing declares, and IWorkbookExporter.Write(cell, style), which the streaming exporter doesn't have.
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
        /// <summary>
        /// 循环生成完整数据视图
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("ReSharper", "RedundantUsingDirective")]
        private void GenFullDataViewNew()
        {
            string fileStringTemp = @ViewModelHelper.GetTempXlsx4FceRasterWorksheet();

            using (FileStream fs = File.Create(fileStringTemp))
            {
                using (
                    IWorkbookExporter workbook =
                        WorkbookExporterFactory.Create(SpreadDocumentFormat.Xlsx, fs))
                {
                    string worksheetName;
                    if (_currentSelectedTestee != null)
                    {
                        worksheetName = _currentSelectedTestee.TesteeName;
                    }
                    else
                    {
                        // The title count is the qualified testees plus each distinct tag plus one
                        // for the all-testees entry. With 10 testees and 3 tags the title shows
                        // 14.
                        int numAll = this.Model.TesteeStatisticsView.QualifiedTestees.Count
                                     + this.Model.TesteeStatisticsView.ClassificationModeData.DifferentTags.Count + 1;

                        worksheetName = $"{Const.NameOfAllTestees}（共{numAll}个）";
                    }
                    using (IWorksheetExporter worksheetExporter = workbook.CreateWorksheetExporter(worksheetName))
                    {
                        using (IRowExporter rowExporter = worksheetExporter.CreateRowExporter())
                        {
                            using (ICellExporter cellExporter = rowExporter.CreateCellExporter())
                            {
                                // 写大标题
                                cellExporter.SetValue(worksheetName);
                                workbook.Write(cellExporter, Styles.MainTitleStyle);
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
