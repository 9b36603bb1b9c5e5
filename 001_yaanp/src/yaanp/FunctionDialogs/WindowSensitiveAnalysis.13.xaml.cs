/*
 * Exports the vertical sensitivity analysis result to a file chosen by the user. Three click
 * handlers pass a report type to ExportVerticalReport. That method checks that a view model is
 * bound, asks for a target path using a filter that matches the type, and rebuilds the export data
 * from the view model's weight and sort change lists. It then writes the SpreadsheetVerticle
 * workbook with the matching Telerik format provider. Success is reported in a desktop alert, and
 * any exception during the rebuild or the write is shown in an error message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Spreadsheet.Dialogs;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.UiUtilities;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    ///     WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>

    public partial class WindowSensitiveAnalysis : Window
    {
        #region 输出报表至文件

        #region 输出按垂向分析结果
        /// <summary>
        /// 输出按垂向分析结果
        /// </summary>
        /// <param name="reportFileType"></param>
        public void ExportVerticalReport(int reportFileType)
        {
            // Without a bound DataContext there is nothing to export, so the user is told and no
            // save dialog opens.
            if (DataContext == null)
            {
                MessageBox.Show(this, Application.Current.Resources["IDS_Tip_NoData"].ToString(), Application.Current.Resources["IDS_Tip_Caption_Hint"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The cast expects the DataContext to be a WindowSensitiveAnalysisViewModel; any other
            // type throws here, outside the try block below.
            var vm = (WindowSensitiveAnalysisViewModel)DataContext;
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            string filter;
            // This switch only picks the dialog filter, and any type not listed falls to the xlsx
            // filter. The writer is picked separately by the second switch below.
            switch (reportFileType)
            {
                case (int)Structs.EnumReportFileType.PDF:
                    filter = Application.Current.Resources["IDS_Tip_FileDialogFilterPDF"].ToString();
                    break;
                case (int)Structs.EnumReportFileType.CSV:
                    filter = Application.Current.Resources["IDS_Tip_FileDialogFilterCSV"].ToString();
                    break;
                case (int)Structs.EnumReportFileType.TEXT:
                    filter = Application.Current.Resources["IDS_Tip_FileDialogFilterTXT"].ToString();
                    break;
                default:
                    filter = Application.Current.Resources["IDS_Tip_FileDialogFilterXLSX"].ToString();
                    break;
            }
            saveFileDialog.Filter = filter;
            // The suggested name joins the localized title and _selectedItemText with an
            // underscore, so title "T" and item "A" give "T_A".
            saveFileDialog.FileName = Application.Current.Resources["IDS_Title_SensitiveAnalysis"].ToString() + "_" + _selectedItemText;
            // ShowDialog returns a nullable bool, so comparing with true makes both false and null
            // end the export without writing.
            var dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult != true)
            {
                return;
            }
            try
            {
                // The busy state is set before the rebuild and the write. The next call receives
                // new List copies, so the callee gets its own list instances and not the view
                // model's collections. It runs before any writer reads
                // SpreadsheetVerticle.ActiveWorkbook.
                UIServices.SetBusyState();
                //更新数据  
                GenVerticalForExport( new List<WeightChangeOfSensitive>(vm.WeightChangesOfSensitive ), new List<SortChangeOfSensitive>( vm.SortChangesOfSensitive)); 
                //写文件
                switch (reportFileType)
                {
                    // FileMode.Create makes a new file or truncates an existing one. The using
                    // block disposes the stream even when Export throws, and that exception then
                    // reaches the catch below.
                    case (int)Structs.EnumReportFileType.CSV:
                        var csvProvider = new CsvFormatProvider();
                        using (Stream output = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            csvProvider.Export(SpreadsheetVerticle.ActiveWorkbook, output);
                        }
                        break;
                    case (int)Structs.EnumReportFileType.TEXT:
                        var txtProvider = new TxtFormatProvider();
                        using (Stream output = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            txtProvider.Export(SpreadsheetVerticle.ActiveWorkbook, output);
                        }
                        break;
                    // The default branch writes xlsx through XlsxFormatProvider, which is the
                    // format the EXCEL button passes in.
                    default:
                        var xlsxProvider = new XlsxFormatProvider();
                        using (Stream output = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            xlsxProvider.Export(SpreadsheetVerticle.ActiveWorkbook, output);
                        }
                        break;

                }
                //消息提示栏 
                string messageInfo = Application.Current.Resources["IDS_Tip_FileSaveToPath"].ToString() + " " + saveFileDialog.FileName;
                // The alert text is the localized save message, a space, then the full path the
                // user picked.
                string messageCaption = Application.Current.Resources["IDS_Tip_Caption_FileReport"].ToString();  
                UiUtilities.UiUtilities.ShowDesktopAlert(messageCaption, messageInfo, 3000, null); 
            }
            catch (Exception e)
            {
                // The localized failure prefix is joined directly to the exception message, with
                // no separator added.
                MessageBox.Show(this, Application.Current.Resources["IDS_Tip_FileOutputFailed"] + e.Message, Application.Current.Resources["IDS_Tip_Caption_Hint"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #endregion


        #region 增加 垂向报告输出
        /// <summary>
        /// 输出垂向报告
        /// Excel,csv,txt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonExportDataVertical_OnClick(object sender, RoutedEventArgs e)
        {
            //输出结果文件
            ExportVerticalReport((int)Structs.EnumReportFileType.EXCEL);
        }

        /// <summary>
        /// Excel,csv,txt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportCsvVertical_OnClick(object sender, RadRoutedEventArgs e)
        {
            //输出结果文件
            ExportVerticalReport((int)Structs.EnumReportFileType.CSV);
        }
        /// <summary>
        /// Excel,csv,txt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportTxtVertical_OnClick(object sender, RadRoutedEventArgs e)
        {
            //输出结果文件
            ExportVerticalReport((int)Structs.EnumReportFileType.TEXT);
        }
        #endregion

    }
}
