/*
 * Event handlers for a sensitivity analysis window. They keep the sort and display options of two
 * FensaZa controls in step with the selected tab, open the scale dialogs, and export the
 * horizontal range results to a file. To export, ExportHorizalReport picks a file filter, checks
 * that a view model is bound and asks for a path. It then has GenHorizalForExport rebuild the
 * active worksheet of SpreadsheetHorizal from the view model's RangeDataOfHorizal, and a Telerik
 * format provider writes that workbook to the file. The field _selectedItemText is shared by the
 * report title, the default file name and the closing note.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AnpLib;
using FensaZa.DataStructure;
using Microsoft.Win32;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.DataStructures;
using yaanp.XlsxHelper;
using Worksheet = Telerik.Windows.Documents.Spreadsheet.Model.Worksheet;
using System.Windows;
using System.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// Sorting is applied to the bar control and the range control together, so the two views
        /// always list weights in the same order. The descending box is usable only while sorting
        /// is switched on here.
        /// </summary>
        private void CbWeightsSort_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state is handled like
            // unchecked and turns sorting off.
            if (CbWeightsSort.IsChecked == true)
            {
                CbWeightsSortDescend.IsEnabled = true;
                FensaZaControlBar.Sort(CbWeightsSortDescend.IsChecked);
                FensaZaControlRange.Sort(CbWeightsSortDescend.IsChecked);
            }
            else
            {
                CbWeightsSortDescend.IsEnabled = false;
                FensaZaControlBar.NoSort();
                FensaZaControlRange.NoSort();
            }
        }

        /// <summary>
        /// Re-sorts both controls with the new direction. The nullable IsChecked value is passed
        /// through unchanged, as in CbWeightsSort_Click.
        /// </summary>
        private void CbWeightsSortDescend_Click(object sender, RoutedEventArgs e)
        {
            FensaZaControlBar.Sort(CbWeightsSortDescend.IsChecked);
            FensaZaControlRange.Sort(CbWeightsSortDescend.IsChecked);
        }

        /// <summary>
        /// Tabs 0 and 1 enable the same options, except that labels can only be toggled on tab 0.
        /// Tab 2 turns off every sort, display and save option and enables ButtonExportData
        /// instead. ButtonExportData is set only for tab 2, so moving back to another tab leaves it
        /// enabled, and any other index changes nothing.
        /// </summary>
        private void TabControlHorizon_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            if (TabControlHorizon.SelectedIndex == 0)
            {
                CbWeightsSortDescend.IsEnabled = true;
                CbWeightsSort.IsEnabled = true;
                CbWeightsShowLabel.IsEnabled = true;
                CbWeightsShowGrid.IsEnabled = true;
                BnHorizalSaveToFile.IsEnabled = true;
                ComboBoxHorizalPalette.IsEnabled = true;
            }
            else if (TabControlHorizon.SelectedIndex == 1)
            {
                CbWeightsSortDescend.IsEnabled = true;
                CbWeightsSort.IsEnabled = true;
                CbWeightsShowLabel.IsEnabled = false;
                CbWeightsShowGrid.IsEnabled = true;
                ComboBoxHorizalPalette.IsEnabled = true;
                BnHorizalSaveToFile.IsEnabled = true;
            }
            else if (TabControlHorizon.SelectedIndex == 2)
            {
                CbWeightsSortDescend.IsEnabled = false;
                CbWeightsSort.IsEnabled = false;
                CbWeightsShowLabel.IsEnabled = false;
                CbWeightsShowGrid.IsEnabled = false;
                BnHorizalSaveToFile.IsEnabled = false;
                ButtonExportData.IsEnabled = true;
                ComboBoxHorizalPalette.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens the information dialog modally with this window as owner, so this handler returns
        /// only after the dialog is closed.
        /// </summary>
        private void BaseScaleClicked(object sender, RoutedEventArgs e)
        {
            var windowSensitiveAnalysisBaseScaleInformation = new WindowSensitiveAnalysisBaseScaleInformation();
            windowSensitiveAnalysisBaseScaleInformation.Owner = this;
            windowSensitiveAnalysisBaseScaleInformation.ShowDialog();
        }



        /// <summary>
        /// Builds a SensitiveSettings from the current view model values and shows it in the weight
        /// change settings dialog.
        /// </summary>
        private void IntergrateScaleClicked(object sender, RoutedEventArgs e)
        {
            // Without a bound view model there is nothing to configure, so only a generic error
            // box is shown.
            if (DataContext == null)
            {
                MessageBox.Show(this, (string) Application.Current.Resources[UiStrings.STR_MSGBOX_ERROR], (string) Application.Current.Resources[UiStrings.STR_MSGBOX_TITLE_ERROR], MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // A hard cast: a DataContext of any other type throws InvalidCastException here.
            var wvm = (ViewModels.WindowSensitiveAnalysisViewModel) DataContext;
            var minScale = wvm.ScaleValueMin;
            var maxScale = wvm.ScaleValueMax;
            // The number of alternatives is passed as the fourth SensitiveSettings argument, next
            // to the min, max and integrate scale values.
            var scaled = wvm.Alternatives.Count;
            var intergrateScaled = wvm.IntergrateScaleValue;
            var disableVariationMax = wvm.DisableVariationMax;
            var weightChangeScaleSettings = new WindowSensitiveAnalysisWeightChangeScaleSettings(
                new SensitiveSettings(minScale, maxScale, intergrateScaled, scaled, disableVariationMax));
            weightChangeScaleSettings.Owner = this;
            // The dialog is modal and owned by this window.
            weightChangeScaleSettings.ShowDialog();
        }

        /// <summary>
        /// Rewrites the active worksheet in place. Row 0 holds the title merged over columns 0 to
        /// 3, row 1 is blank, row 2 holds the four headers, and data starts at row 3. For example,
        /// five results fill rows 3 to 7, and the note is merged over rows 8 and 9. With no active
        /// worksheet it throws, and ExportHorizalReport reports that error.
        /// </summary>
        private void GenHorizalForExport(List<RangeData> results)
        {
            if (SpreadsheetHorizal.Workbook.ActiveWorksheet != null)
            {
                // Failures while preparing cell styles are swallowed, so the sheet is still built
                // with whatever styles already exist.
                try
                {
                    XlsxHelper.Styles.ResetCustomCellStyles();
                    XlsxHelper.Styles.InitCellStyles(SpreadsheetHorizal.Workbook);
                }
                catch (Exception)
                {
                    //do nothing
                }

                var workSheet = SpreadsheetHorizal.Workbook.ActiveWorksheet;

                workSheet.Name = (string) Application.Current.Resources[UiStrings.STR_HORIZAL_SENSITIVE_ANALYSIS_TABLE_NAME];

                //remove merged cells
                SpreadsheetHorizal.Workbook.ActiveWorksheet.Cells[workSheet.UsedCellRange].Unmerge();

                // The range runs from the top-left cell over the used range's row and column
                // counts. This makes sure no values, borders or styles from a longer earlier
                // export are left behind. Old merges were removed just before, so the new title
                // and note merges do not overlap them.
                var cells = workSheet.Cells[0, 0, workSheet.UsedCellRange.RowCount, workSheet.UsedCellRange.ColumnCount];
                cells.ClearValue();
                cells.ClearBorders();
                cells.ClearStyleName();

                var rowIndex = 0;
                var columnIndex = 0;

                //发标题
                var titleText = (string) Application.Current.Resources[UiStrings.STR_EXPORT_REPORT_TITLE] + @":" + _selectedItemText;
                // The title spans the same four columns as the table below it.
                WorksheetHelper.Merge(workSheet,
                    new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 3));
                WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, titleText);
                WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.TitleHeaderCellStyle);

                //发表头
                rowIndex += 2;
                var headerTextNode = (string) Application.Current.Resources[UiStrings.TXT_NODE];
                var headerTextVariation = (string) Application.Current.Resources[UiStrings.TXT_VARIATION];
                var headerTextRange = (string) Application.Current.Resources[UiStrings.TXT_RANGE];
                var headerTextDirection = (string) Application.Current.Resources[UiStrings.TXT_DIRECTION];

                WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, headerTextNode);
                WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderLeftCellStyle);
                // Each of the four columns gets a fixed width here. The data rows below reuse
                // these columns without resizing them.
                WorksheetHelper.SetColumnWidth(workSheet, columnIndex, 369);

                columnIndex += 1;
                WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, headerTextVariation);
                WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                WorksheetHelper.SetColumnWidth(workSheet, columnIndex, 89);

                columnIndex += 1;
                WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, headerTextRange);
                WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                WorksheetHelper.SetColumnWidth(workSheet, columnIndex, 169);

                columnIndex += 1;
                WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, headerTextDirection);
                WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                WorksheetHelper.SetColumnWidth(workSheet, columnIndex, 106);

                rowIndex += 1;
                columnIndex = 0;

                // print data
                foreach (var rd in results)
                {
                    WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, rd.Name);
                    WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftBlueText);

                    columnIndex += 1;
                    WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, rd.Variation);
                    WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);

                    columnIndex += 1;
                    WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, rd.Range);
                    WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);

                    columnIndex += 1;
                    WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, rd.Direction);
                    WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);

                    rowIndex += 1;
                    columnIndex = 0;
                }

                //发注解
                var strNote1 = (string) Application.Current.Resources[UiStrings.STR_HSA_EXPORT_ABOUT_1];
                var strNote2 = (string) Application.Current.Resources[UiStrings.STR_HSA_EXPORT_ABOUT_2];
                var note = strNote1 + _selectedItemText + strNote2;
                // The note starts on the first row after the data and covers two rows by four
                // columns. With an empty result list it lands on row 3, right under the headers.
                // columnIndex is 0 here because it is reset after the header row and after every
                // data row.
                WorksheetHelper.Merge(workSheet,
                    new CellIndex(rowIndex, 0), new CellIndex(rowIndex + 1, 3));
                WorksheetHelper.SetValueAsText(workSheet, rowIndex, columnIndex, note);
                WorksheetHelper.SetStyleName(workSheet, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftGrayWrapText);

                return;
            }
            // Reached only when there is no active worksheet. The message comes from the
            // application's string resources.
            throw new Exception((string) Application.Current.Resources[UiStrings.TXT_EXPORT_ERROR_3]);
        }

        /// <summary>
        /// reportFileType selects the format. When writing, 3 uses the CSV provider, 4 the TXT
        /// provider and every other value the XLSX provider.
        /// </summary>
        public void ExportHorizalReport(int reportFileType)
        {
            string fileFilterString;
            SaveFileDialog dialog;
            // Any value other than 2, 3 or 4 falls through to the XLSX filter through the shared
            // case with 1.
            switch (reportFileType)
            {
                case 1:
                default:
                    fileFilterString = @"XLSX File|*.xlsx";
                    break;
                case 2:
                    fileFilterString = @"PDF File|*.pdf";
                    break;
                case 3:
                    fileFilterString = @"CSV File|*.csv";
                    break;
                case 4:
                    fileFilterString = @"TXT File|*.txt";
                    break;
            }

            // The view model check comes before the save dialog, so the user is not asked for a
            // path that could never be written.
            if (DataContext == null)
            {
                MessageBox.Show(this, (string)Application.Current.Resources[UiStrings.STR_MSGBOX_ERROR],
                    (string)Application.Current.Resources[UiStrings.STR_MSGBOX_TITLE_ERROR], MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }

            var viewModel = (ViewModels.WindowSensitiveAnalysisViewModel)DataContext;
            dialog = new SaveFileDialog
            {
                Filter = fileFilterString
            };

            // The suggested name joins the localized report title and the current selection with
            // an underscore.
            var saveAasFileName =
                $"{(string) Application.Current.Resources[UiStrings.STR_EXPORT_REPORT_TITLE]}_{_selectedItemText}";

            dialog.FileName = saveAasFileName;

            var rst = dialog.ShowDialog();
            // ShowDialog returns a nullable bool. Both cancel (false) and null end the export
            // without touching the sheet or any file.
            if (rst != true) return;

            try
            {
                // Builds the sheet from a new list copied from the view model's collection, not
                // from the collection itself.
                GenHorizalForExport(new List<RangeData>(viewModel.RangeDataOfHorizal));

                if (reportFileType == 3)
                {
                    var prov = new CsvFormatProvider();
                    // FileMode.Create overwrites an existing file at that path, and the using
                    // statement closes the stream even if Export throws.
                    using (Stream output = new FileStream(dialog.FileName, FileMode.Create))
                        prov.Export(SpreadsheetHorizal.Workbook, output);
                }
                else if (reportFileType == 4)
                {
                    var prov = new TxtFormatProvider();
                    using (Stream output = new FileStream(dialog.FileName, FileMode.Create))
                        prov.Export(SpreadsheetHorizal.Workbook, output);
                }
                else
                {
                    var prov = new XlsxFormatProvider();
                    using (Stream output = new FileStream(dialog.FileName, FileMode.Create))
                        prov.Export(SpreadsheetHorizal.Workbook, output);
                }

                var messageTitle = (string) Application.Current.Resources[UiStrings.STR_MSGBOX_TITLE_INTERACT];
                var messageContent =
                    $"{(string) Application.Current.Resources[UiStrings.TXT_REPORT_SUCCESS]}\n{dialog.FileName}";

                // Success is announced with a desktop alert that includes the full path written.
                UiUtilities.UiUtilities.ShowDesktopAlert(messageTitle, messageContent, 3000);
            }
            catch (Exception ex)
            {
                // Catches failures from building the sheet and from writing the file, including
                // the missing-worksheet exception. The exception text is appended to the message.
                MessageBox.Show(this, (string) Application.Current.Resources[UiStrings.TXT_EXPORT_ERROR_2] + ex, (string)Application.Current.Resources[UiStrings.STR_MSGBOX_TITLE_ERROR], MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// The data export button always writes XLSX.
        /// </summary>
        private void ButtonExportData_OnClick(object sender, RoutedEventArgs e)
        {
            ExportHorizalReport(1);
        }

        /// <summary>
        /// Menu entries 3 and 4 route to the same export path and differ only in the format
        /// provider used.
        /// </summary>
        private void ExportCsv_OnClick(object sender, RadRoutedEventArgs e)
        {
            ExportHorizalReport(3);
        }

        private void ExportTxt_OnClick(object sender, RadRoutedEventArgs e)
        {
            ExportHorizalReport(4);
        }
    }
}
