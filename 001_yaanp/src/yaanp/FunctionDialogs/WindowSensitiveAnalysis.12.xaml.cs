/*
 * Builds a sensitivity-analysis report on the active worksheet of the window's vertical
 * spreadsheet control. It clears the sheet and puts a title above a PNG snapshot of the linear
 * chart. Below that it writes a summary block from the view model and two tables built from the
 * weight-change and sort-change lists passed in. A single running rowIndex moves the layout down
 * the sheet, and every block after the picture starts at the row it leaves. All visible text comes
 * from application resources, and the widest blocks span columns 0 to 15.
 */
using FensaZa;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Media;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.XlsxHelper;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        #region 导出专用方法

        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers. The method fills
        /// the sheet top to bottom: cleanup, title, chart image, summary, weight table, sort table,
        /// closing note. Each step reads rowIndex as the previous step left it, so reordering or
        /// removing a step shifts every later row. If there is no active worksheet, nothing is
        /// written and an Exception carrying a localized message is thrown instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenVerticalForExport(List<WeightChangeOfSensitive> weightChanges, List<SortChangeOfSensitive> sortChanges)
        {

            // Every later step writes through this worksheet, so the whole export depends on it
            // existing; the else branch at the end turns its absence into an exception.
            if (SpreadsheetVerticle.Workbook.ActiveWorksheet != null)
            {

                #region "导出Excel"

                try
                {
                    // The custom styles are reset and then rebuilt against this workbook before
                    // any style name is assigned. Any error here is swallowed, so the export goes
                    // on even when style setup fails.
                    XlsxHelper.Styles.ResetCustomCellStyles();
                    XlsxHelper.Styles.InitCellStyles(SpreadsheetVerticle.Workbook);
                }
                catch (Exception ex) { }

                Worksheet ws = SpreadsheetVerticle.Workbook.ActiveWorksheet;
                // The sheet is renamed each time, so repeated exports keep the same name instead
                // of appending new sheets.
                ws.Name = Application.Current.Resources["strOutcomeReport"].ToString();

                // Merges left over from a previous export are removed first, so the new merge
                // layout does not run into old merged regions.
                SpreadsheetVerticle.Workbook.ActiveWorksheet.Cells[ws.UsedCellRange].Unmerge();

                // The cleared block starts at cell (0,0) and reaches the row and column given by
                // the used range's counts. Values, borders and style names inside it are cleared
                // so no earlier report text or formatting shows through.
                CellSelection allSelection = ws.Cells[0, 0, ws.UsedCellRange.RowCount, ws.UsedCellRange.ColumnCount];
                allSelection.ClearValue();
                allSelection.ClearBorders();
                allSelection.ClearStyleName();

                // Images from an earlier export are removed so the new chart is not stacked over them.
                foreach (FloatingShapeBase oldShape in new List<FloatingShapeBase>(ws.Shapes))
                {
                    // Only FloatingImage shapes are removed; other floating shapes stay. The loop
                    // runs over a copied list because removing items from ws.Shapes while
                    // enumerating it directly would invalidate the enumerator.
                    if (oldShape is FloatingImage)
                    {
                        ws.Shapes.Remove(oldShape);
                    }
                }

                // rowIndex is the next free row. columnIndex is set back to 0 after every row, so
                // each row's writes begin from the left edge.
                int rowIndex = 0;
                int columnIndex = 0;

                string titletext = $"{Application.Current.Resources["strIndicatorsSensitiveAnalysisResult"].ToString()} : {_selectedItemText}";

                // The title is merged across columns 0 to 15, the full width that the report
                // tables also use, and it includes the currently selected item's text.
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 15));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, titletext);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.TitleHeaderCellStyle);

                // Skipping two rows leaves one blank row between the title and the chart picture.
                rowIndex += 2;
                ///创建临时文件并保存
               

                string tempFile = System.IO.Path.GetTempFileName();
                // The chart is rendered to a fresh temporary file and read back as a PNG stream to
                // become a worksheet image anchored at the current row, column 0.
                FensaZaControlLinear.ExportToPng(tempFile);

                FloatingImage imageTop = new FloatingImage(ws, new CellIndex(rowIndex, columnIndex), 0, 0);
                // The stream is only open while the ImageSource is built; the using block closes
                // the file before it is deleted further down.
                using (Stream stream = File.Open(tempFile, FileMode.Open))
                {
                    imageTop.ImageSource = new Telerik.Windows.Documents.Media.ImageSource(stream, "png");
                }

                // Large snapshots are shrunk by one factor on both sides, so the aspect ratio is
                // kept. Widths over 2000 are halved (2400x1200 becomes 1200x600), widths over 1500
                // are divided by 1.5 (1800 becomes 1200), and widths over 1000 are divided by 1.25
                // (1250 becomes 1000). Widths of 1000 or less are left as they are.
                if (imageTop.Width > 2000)
                {
                    imageTop.Width = imageTop.Width / 2;
                    imageTop.Height = imageTop.Height / 2;
                }
                else if (imageTop.Width > 1500)
                {
                    imageTop.Width = imageTop.Width / 1.5;
                    imageTop.Height = imageTop.Height / 1.5;
                }
                else if (imageTop.Width > 1000)
                {
                    imageTop.Width = imageTop.Width / 1.25;
                    imageTop.Height = imageTop.Height / 1.25;
                }
               
                // An image with a zero or negative side is not placed on the sheet. The layout
                // below still works out its height from the size values.
                if (imageTop.Height > 0 && imageTop.Width > 0)
                {
                    ws.Shapes.Add(imageTop);
                }

                // The temp file is removed once the image has been built. A failed delete is
                // ignored so it cannot abort the export.
                try
                {
                    File.Delete(tempFile);
                }
                catch (Exception ex) { }
                // au falls back to a zero size only when both sides are negative; in every other
                // case it takes the image's current size.
                Size au;
                if(imageTop.Height < 0 && imageTop.Width < 0)
                {
                    au = new Size(0, 0);
                }
                else
                {
                    au = new Size(imageTop.Width, imageTop.Height);
                }

                // paddingH is the number of worksheet rows the picture covers: its height divided
                // by the standard row height, truncated, plus one. For example, a height of 600
                // with a standard row height of 20 gives 30 + 1 = 31 rows. A zero-size picture
                // still reserves one row.
                var paddingH = 0;
                if(au.Width >= 0 && au.Height >= 0)
                {
                    paddingH = (int)(au.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                }
                // The extra +1 leaves a blank row between the bottom of the picture and the
                // summary block.
                rowIndex += paddingH + 1;

                #region 数据
                // The whole summary block depends on the view model. Without a DataContext it is
                // skipped, and the weight table starts right after the picture.
                if (this.DataContext != null)
                {
                    // This is a direct cast, so a DataContext of any other type throws
                    // InvalidCastException instead of skipping the block.
                    WindowSensitiveAnalysisViewModel vm = (WindowSensitiveAnalysisViewModel)this.DataContext;

                    double integrateVal = vm.IntegrateSensitiveValue;
                    double bestVal = vm.BaseSensitiveValue;
                    int alternativesCount = vm.Alternatives.Count;
                    int changePointNumber = vm.ChangePointNumber;
                    bool isBestAlternativeChanged = vm.IsBestAlternativeChanged;
                    var alt = Application.Current.Resources["strAlternative1"].ToString();
                    var plp = Application.Current.Resources["strNPointDecayAlternatives"].ToString();
                    // The section heading puts the alternative label on both sides of the middle
                    // text. It is merged over columns 0 to 7, the label area plus the two value
                    // columns of this block.
                    string title1 = alt + " " + plp + " " + alt;

                    #region "首行"

                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 7));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, title1);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.SeperatorLineCenterStyle);

                    #region "原数据"
                    // Each summary row has the same layout: a label merged over columns 0 to 5,
                    // followed by two value cells in columns 6 and 7.
                    rowIndex++;

                    string originalName = Application.Current.Resources["strOriginalResult"].ToString();
                    string columnHeader1 = Application.Current.Resources["strPointDeclineResultsValue"].ToString();
                    string columnHeader2 = Application.Current.Resources["strPointDeclineResultsIndex"].ToString();

                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, originalName);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                    columnIndex += 6;
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, columnHeader1);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                    // Columns 6 and 7 are set to width 81 here. The weight table header later sets
                    // columns 13 to 15 to the same width.
                    WorksheetHelper.SetColumnWidth(ws, columnIndex, 81);
                    columnIndex++;
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, columnHeader2);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                    WorksheetHelper.SetColumnWidth(ws, columnIndex, 81);
                    columnIndex = 0;
                    rowIndex++;

                    string normalText;

                    //走向
                    normalText = Application.Current.Resources["strToward"].ToString();
                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, normalText);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftBlueText);
                    columnIndex += 6;

                    // The integrate value is written into both value columns, rounded to three
                    // decimals with "f3" (for example 0.12345 becomes "0.123").
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, integrateVal.ToString("f3"));
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterBlueText);
                    columnIndex++;
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, integrateVal.ToString("f3"));
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterBlueText);
                    columnIndex = 0;
                    rowIndex++;

                    //指标权重
                    normalText = Application.Current.Resources["strIndicatorsWeightValue"].ToString();
                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, normalText);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalStyle);
                    columnIndex += 6;

                    // The base sensitive value is likewise written into both value columns with
                    // three decimals.
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, bestVal.ToString("f3"));
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                    columnIndex++;
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, bestVal.ToString("f3"));
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                    columnIndex = 0;
                    rowIndex++;

                    //特征点数
                    normalText = Application.Current.Resources["strPointDeclineNumberValue"].ToString();
                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, normalText);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalStyle);
                    columnIndex += 6;

                    // The first cell shows the change-point count against the alternative count as
                    // "n:m", and the next cell shows their ratio. For example, 3 change points
                    // among 6 alternatives give "3:6" and "0.500". Because both are cast to
                    // double, zero alternatives give NaN or infinity text instead of an exception.
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, $"{changePointNumber}:{alternativesCount}");
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                    columnIndex++;
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, ((double)changePointNumber / (double)alternativesCount).ToString("f3"));
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                    columnIndex = 0;
                    rowIndex++;

                    //方案不发生改变的权重个数
                    normalText = Application.Current.Resources["strUnchangeWeightNumberValue"].ToString();
                    string yes = Application.Current.Resources["strYes"].ToString();
                    string no = Application.Current.Resources["strNo"].ToString();
                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, normalText);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalStyle);
                    columnIndex += 6;

                    // The yes/no text follows isBestAlternativeChanged, and the second cell maps
                    // the same flag to 0.500 for yes or 0.000 for no.
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, isBestAlternativeChanged ? yes : no);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                    columnIndex++;
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, (isBestAlternativeChanged ? 0.5 : 0).ToString("f3"));
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                    columnIndex = 0;
                    rowIndex++;

                    //不过度
                    string beyondDegree = Application.Current.Resources["strBeyondDegree"].ToString();
                    string unBeyondDegree = Application.Current.Resources["strUnBeyondDegree"].ToString();
                    string strExcess = beyondDegree + "：" + unBeyondDegree;
                    // This note is merged over two rows and all 16 columns with a wrapping style
                    // so long text has room. rowIndex therefore advances by 2 instead of 1.
                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex + 1, 15));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, strExcess);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftGrayWrapText);
                    rowIndex += 2;

                    //准确性
                    string chicanery = Application.Current.Resources["strChicanery"].ToString();
                    // The accuracy note is merged over a single row, but rowIndex still advances
                    // by 2, so one blank row follows it.
                    WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 15));
                    WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, chicanery);
                    WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftGrayWrapText);
                    rowIndex += 2;

                    #endregion


                    #endregion
                }

                #endregion

                var title2 = Application.Current.Resources["strAlternative1"].ToString();
                var dfposs = Application.Current.Resources["strDecayWeightIndicators"].ToString();

                // This heading is written whether or not the summary block ran. Its position
                // therefore depends only on rowIndex.
                string title3 = title2 + " " + dfposs + " " + title2;
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 15));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, title3);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.SeperatorLineCenterStyle);
                rowIndex++;

                //表头
                string indicatorName = Application.Current.Resources["strIndicators"].ToString();
                string prefValueKey = Application.Current.Resources["strOriginalMinValue"].ToString();
                string subPrefValueKey = Application.Current.Resources["strOriginalValue"].ToString(); ;
                string devValueKey = Application.Current.Resources["strOriginalMaxValue"].ToString(); ;
                string indicatorsDeclineValue = Application.Current.Resources["strIndicatorsDeclineValue"].ToString(); ;

                // Header layout for the weight table: indicator name in columns 0 to 5, decline
                // text in columns 6 to 12, then min, original and max values in single columns 13,
                // 14 and 15.
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, indicatorName);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                columnIndex += 6;
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 6), new CellIndex(rowIndex, 12));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, indicatorsDeclineValue);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                // After 6 + 7, columnIndex is 13, so the three value headers land in columns 13,
                // 14 and 15. Each of those columns gets width 81.
                columnIndex += 7;
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, prefValueKey);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                WorksheetHelper.SetColumnWidth(ws, columnIndex, 81);
                columnIndex++;
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, subPrefValueKey);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                WorksheetHelper.SetColumnWidth(ws, columnIndex, 81);
                columnIndex++;
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, devValueKey);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                WorksheetHelper.SetColumnWidth(ws, columnIndex, 81);
                rowIndex++;
                columnIndex = 0;

                //数据
                if (weightChanges != null && weightChanges.Count > 0)
                {
                    // Each weight change becomes one row using the header's column spans. A null
                    // or empty list leaves only the header row, and the next note follows directly
                    // below it.
                    foreach (var item in weightChanges)
                    {
                        WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 5));
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.AlternativeName);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftBlueText);
                        columnIndex += 6;
                        WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 6), new CellIndex(rowIndex, 12));
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.WeightChangeDesc);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalStyle);
                        columnIndex += 7;
                        // The min, original and max values are written as text exactly as the item
                        // holds them, with no further formatting applied here.
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.MinValue);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                        columnIndex++;
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.OriValue);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                        columnIndex++;
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.MaxValue);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                        rowIndex++;
                        columnIndex = 0;
                    }
                }

                string strPointDecline = Application.Current.Resources["strPointDecline"].ToString();
                string indicatorAnalysis = Application.Current.Resources["strIndicatorAnalysis"].ToString();
                // This analysis note places the selected item's text between two resource strings,
                // with no separators added.
                string title4 = strPointDecline + _selectedItemText + indicatorAnalysis;

                // The note is merged over two rows. Advancing rowIndex by 3 then leaves one blank
                // row before the sort-change heading.
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex + 1, 15));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, title4);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftGrayWrapText);
                rowIndex += 3;

                var sortAlt = Application.Current.Resources["strAlternative1"].ToString();
                var sortChangeTitle = Application.Current.Resources["strSortChangeAlternatives"].ToString();
                string title5 = sortAlt + " " + sortChangeTitle + " " + sortAlt;
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 15));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, title5);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.SeperatorLineCenterStyle);
                rowIndex++;

                //表头
                string pointsDecayChangeDesc = Application.Current.Resources["strPointDeclineChange"].ToString();
                string ImportAlternativeChangeValue = Application.Current.Resources["strImportantPointDeclineChangeValue"].ToString();
                string changeThePoint = Application.Current.Resources["strPointDeclineChanges"].ToString();

                // Header layout for the sort-change table: description before the change in
                // columns 0 to 6, change value in columns 7 to 8, and description after it in
                // columns 9 to 15. The whole table spans 16 columns, like the weight table.
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 6));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, pointsDecayChangeDesc);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                columnIndex += 7;
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 7), new CellIndex(rowIndex, 8));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, ImportAlternativeChangeValue);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                columnIndex += 2;
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 9), new CellIndex(rowIndex, 15));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, changeThePoint);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                rowIndex++;
                columnIndex = 0;

                //数据
                if (sortChanges != null && sortChanges.Count > 0)
                {
                    // Each sort change fills one row with the same spans as the header. A null or
                    // empty list leaves the header with no data rows.
                    foreach (var item in sortChanges)
                    {
                        WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 6));
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.BeforeDesc);
                        // The before text is right-aligned in blue and the after text left-aligned
                        // in red, so the two descriptions sit close together on either side of the
                        // change value.
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellRightBlueText);
                        columnIndex += 7;
                        WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 7), new CellIndex(rowIndex, 8));
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.ChangeValue);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellCenterText);
                        columnIndex += 2;
                        WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 9), new CellIndex(rowIndex, 15));
                        WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, item.AfterDesc);
                        WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftRedText);
                        rowIndex++;
                        columnIndex = 0;
                    }
                }

                string stra = Application.Current.Resources["strStira1"].ToString();
                string strba = Application.Current.Resources["strStira2"].ToString();
                string strca = Application.Current.Resources["strStira3"].ToString();

                // The closing note puts the selected item's text twice among three resource
                // strings. It is merged over two rows, and rowIndex is not advanced afterwards
                // because nothing else is written below it.
                string title6 = stra + _selectedItemText + strba + _selectedItemText + strca;
                WorksheetHelper.Merge(ws, new CellIndex(rowIndex, 0), new CellIndex(rowIndex + 1, 15));
                WorksheetHelper.SetValueAsText(ws, rowIndex, columnIndex, title6);
                WorksheetHelper.SetStyleName(ws, rowIndex, columnIndex, XlsxHelper.Styles.NormalCellLeftGrayWrapText);
                #endregion
            }
            else
            {
                // The exception message is taken from resources, so callers receive localized text
                // when there is no active worksheet.
                throw new Exception(Application.Current.Resources["strNotWorksheet"].ToString());
            }
        }
        #endregion
    }
}
