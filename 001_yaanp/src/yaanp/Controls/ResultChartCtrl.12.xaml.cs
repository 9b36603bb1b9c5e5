/*
 * Builds the full raw-data report on the active sheet of SpreadsheetAllData. It clears the sheet,
 * names it after the model, then writes sections from top to bottom: optional diagram pictures, a
 * model/scale/group summary, alternative and criteria weights, the integration formula,
 * per-network supermatrices and pairwise judgment matrices. One write cursor (startRow, startCol)
 * passes from section to section, and each section moves it past the rows it used, so the sections
 * depend on this order. Model type and the export flags decide which sections appear.
 * InsertImageToWorksheet, GenContentOfIntegrationFormula and GenJudgmentReport return sizes or row
 * counts that move the cursor on. The finished sheet is then protected.
 */
using System;
using System.Windows;
using AnpLib.Common;
using AnpLib.GroupDecision;
using Telerik.Windows.Controls;
using Styles = yaanp.XlsxHelper.Styles;

namespace yaanp.Controls
{
    /// <summary>
    /// 结果图表相关界面
    /// </summary>
    public partial class ResultChartCtrl
    {
        #region 生成excel原始数据视图
        /// <summary>
        /// 生成excel原始数据视图
        /// </summary>
        private void GenFullDataView()
        {
            // startRow and startCol are the write cursor shared by every section below. Each
            // section reads them to place its first cell and moves them on afterwards, so a
            // section that stopped advancing the cursor would be overwritten by the next one.
            int startCol = 0, startRow = 0;
            var worksheet = SpreadsheetAllData.Workbook.ActiveWorksheet;
            // With no active worksheet there is nothing to write into, so the report is skipped
            // without any message.
            if (worksheet == null)
            {
                return;
            }

            // The same text is used for the sheet name and for the big title row. A model whose
            // Name is null falls back to the localized UntitledModel resource.
            string strOriginalModelName;
            if (_viewModel.Model.Name != null)
            {
                strOriginalModelName = _viewModel.Model.Name;
            }
            else
            {
                strOriginalModelName = Application.Current.Resources["UntitledModel"].ToString();
            }

            XlsxHelper.WorksheetHelper.RenameSheet(worksheet, strOriginalModelName);
            //清空表格
            worksheet.Cells[worksheet.UsedCellRange].Unmerge();
            // The sheet is reused each time the report is generated. Old merges are undone first,
            // because merging over existing merged areas would clash. Then values, formats and
            // borders are cleared over a block that starts at cell (0,0) and reaches the used
            // range's row and column counts.
            var usedCells = worksheet.Cells[0, 0, worksheet.UsedCellRange.RowCount,
                worksheet.UsedCellRange.ColumnCount];
            usedCells.ClearValue();
            usedCells.ClearFormat();
            usedCells.ClearBorders();
            // Removing all shapes drops the pictures inserted by the last run; without this, new
            // diagrams would be stacked on top of stale ones.
            worksheet.Shapes.Clear();

            // Layout updates are suspended while the many cell writes below run, and resumed when
            // the scope is disposed. The control lays out once at the end instead of after each
            // edit. The clearing above runs before the scope opens.
            using (var updateScope = new Telerik.Windows.Documents.Spreadsheet.Core.UpdateScope(
                       () => SpreadsheetAllData.Workbook.SuspendLayoutUpdate(),
                       () => SpreadsheetAllData.Workbook.ResumeLayoutUpdate()))
            {
                #region 生成模型名称

                // The model title spans columns 0 through ReportTitleWidthColumns in row 0. The
                // summary lines further down end at the same right-hand column.
                worksheet.Cells[startRow, startCol, startRow, startCol + Styles.ReportTitleWidthColumns].Merge();
                worksheet.Cells[startRow, startCol].SetValue(strOriginalModelName);
                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                   Styles.MainTitleStyle);
                startCol = 0;
                // Moving down two rows leaves one blank row between the title and whatever comes
                // next, a diagram or the summary.
                startRow = startRow + 2;
                #endregion

                // Pictures are placed before any text. Each branch turns the size returned by
                // InsertImageToWorksheet into a number of worksheet rows, so the text sections
                // start below the image instead of under it.
                if (IsExportWithDiagram)
                {
                    #region 先生成网络图或成组矩阵
                    // All pictures are rendered at 96 dpi; this one value is handed to every
                    // InsertImageToWorksheet call in this method.
                    var dpi = 96.0;
                    // An AHP model gets a single picture: either an existing weights diagram or
                    // one built from BenefitCriteriaNetworkDiagramData, as chosen by
                    // _usingWeightedDiagram.
                    if (_viewModel.ModelType == ProjectType.AhpModel)
                    {
                        Size size;
                        // In weighted mode the picture comes from an existing RadDiagram found
                        // inside WeightsDistribution and passed as the fourth argument. Otherwise
                        // the third argument carries diagram data from which
                        // InsertImageToWorksheet builds the picture.
                        if (_usingWeightedDiagram)
                        {
                            RadDiagram weightsDistribution =
                                (RadDiagram)WeightsDistribution.FindName(null);
                            if (weightsDistribution != null)
                            {
                                size = InsertImageToWorksheet(worksheet, true, null,
                                    weightsDistribution, startRow, startCol, dpi);
                            }
                            else
                            {
                                // If no diagram is found, a zero size stands in. In WPF, Size(0,0)
                                // is not Size.Empty, so the IsEmpty check below still reserves one
                                // row for it.
                                size = new Size(0, 0);
                            }
                        }
                        else
                        {
                            size = InsertImageToWorksheet(worksheet, true,
                                _viewModel.BenefitCriteriaNetworkDiagramData, null, startRow, startCol, dpi);
                        }
                        var rowOffset = 0;
                        // Rows used are the height divided by the standard row height, truncated,
                        // plus one for the remainder. For example, a picture 310 units high with a
                        // row height of 20 gives 15 + 1 = 16 rows.
                        if (!size.IsEmpty)
                        {
                            //前一次图片占用的 SpreadSheet RowCount 所需数量
                            rowOffset = (int)(size.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                        }

                        // One more blank row follows the picture, so in the example above startRow
                        // moves on by 17.
                        startRow += rowOffset + 1;
                    }
                    else if (_viewModel.ModelType == ProjectType.OnlyCriteriaAnpModel ||
                             _viewModel.Model.CtrlLayerElements == null || _viewModel.Model.CtrlLayerElements.Count <= 0)
                    {
                        // This branch covers a criteria-only ANP model and also any other non-AHP
                        // model whose CtrlLayerElements list is null or empty. It shows only the
                        // first network's diagram, so NetworkDiagramData must hold at least one
                        // entry when this branch runs.
                        Size size;
                        if (_usingWeightedDiagram)
                        {
                            // The weights diagram is found by the first network's Id, the same key
                            // the per-network pictures use further down.
                            RadDiagram weightsDistribution =
                                (RadDiagram)WeightsDistribution.FindName(_viewModel.NetworkDiagramData[0].Id);
                            if (weightsDistribution != null)
                            {
                                size = InsertImageToWorksheet(worksheet, false, null,
                                    weightsDistribution, startRow, startCol, dpi);
                            }
                            else
                            {
                                size = new Size(0, 0);
                            }
                        }
                        else
                            size = InsertImageToWorksheet(worksheet, false,
                                _viewModel.NetworkDiagramData[0].Text, null, startRow, startCol, dpi);

                        var rowOffset = 0;
                        if (!size.IsEmpty)
                        {
                            rowOffset = (int)(size.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                        }
                        //图片占用的 SpreadSheet RowCount 增加1 
                        startRow += rowOffset + 1;
                    }
                    else
                    {
                        //图片占用的 SpreadSheet RowCount 数量
                        var totalPic = 0;
                        //图片占用的 SpreadSheet RowCount 数量
                        var picRowCount = 0;
                        //图片占用的 SpreadSheet ColumnCount 数量
                        var picColumnCount = 0;
                        //添加标题？
                        if (IsShowTitleTextOfDiagram)
                        {
                            // When diagram titles are shown, each title goes into the row just
                            // above its picture (startRow - 1). One row is therefore reserved
                            // before the first picture is inserted.
                            startRow += 1;
                        }
                        Size size;
                        // In a model with control layers, the benefit-criteria picture comes
                        // first. The loop below then adds one picture per network.
                        if (_usingWeightedDiagram)
                        {
                            RadDiagram weightsDistribution =
                                (RadDiagram)WeightsDistribution.FindName(null);
                            if (weightsDistribution != null)
                            {
                                size = InsertImageToWorksheet(worksheet, true, null,
                                    weightsDistribution, startRow, startCol, dpi);
                            }
                            else
                            {
                                size = new Size(0, 0);
                            }
                        }
                        else
                        {
                            size = InsertImageToWorksheet(worksheet, true,
                                _viewModel.BenefitCriteriaNetworkDiagramData, null, startRow, startCol, dpi);
                        }
                        if (IsShowTitleTextOfDiagram)
                        {
                            // The title is merged across as many columns as the picture covers:
                            // width divided by the standard column width, truncated, plus one. A
                            // picture 450 units wide with a column width of 64 would span 7 + 1 =
                            // 8 columns.
                            picColumnCount = (int)(size.Width / Const.StdColumnWidthOfRowWorksheet) + 1;
                            string strNetworksDiagram =
                                Application.Current.Resources[
                                    "NetworksDiagramOfBenefitCriteria"].ToString();
                            string strNetworksDiagram1 =
                                Application.Current.Resources[
                                    "TitleSuperMatrix"].ToString();
                            // The merge runs from the current column to the picture's last column,
                            // in the reserved row above the picture.
                            worksheet.Cells[startRow - 1, startCol, startRow - 1,
                                    startCol + picColumnCount - 1]
                                .Merge();
                            worksheet.Cells[startRow - 1, startCol].SetValue(strNetworksDiagram + "：" +
                                                                              strNetworksDiagram1);
                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow - 1, startCol,
                                Styles.TableTitleCellStyle);
                        }
                        // totalPic holds the height, in rows, of the tallest picture so far. Only
                        // the side-by-side layout uses it: there startRow stays on the pictures'
                        // top row until all pictures are placed, and then has to clear the tallest
                        // one.
                        totalPic += (int)(size.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                        if (!size.IsEmpty)
                        {
                            // IsDiagramHorizonInReport picks the layout. Side by side moves the
                            // column cursor right by the picture's width in columns and leaves
                            // startRow alone. Stacked moves startRow down by the picture's rows
                            // plus one, and that extra row becomes the title row of the next
                            // picture.
                            if (IsDiagramHorizonInReport)
                            {
                                //列序平铺
                                picColumnCount = (int)(size.Width / Const.StdColumnWidthOfRowWorksheet) + 1;
                                startCol += picColumnCount;
                            }
                            else
                            {
                                picRowCount = (int)(size.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                                startRow += picRowCount + 1;
                            }
                        }

                        // Each network's picture goes at the current cursor. In weighted mode, a
                        // network whose diagram is not found gets a zero size. That still moves
                        // the cursor, by one column side by side or by two rows stacked.
                        foreach (var t in _viewModel.NetworkDiagramData)
                        {
                            #region 插入网络图
                            if (_usingWeightedDiagram)
                            {
                                RadDiagram weightsDistribution =
                                    (RadDiagram)WeightsDistribution.FindName(t.Id);
                                if (weightsDistribution != null)
                                {
                                    size = InsertImageToWorksheet(worksheet, false, null,
                                        weightsDistribution, startRow, startCol, dpi);
                                }
                                else
                                {
                                    size = new Size(0, 0);
                                }
                            }
                            else
                            {
                                size = InsertImageToWorksheet(worksheet, false,
                                    t.Text, null, startRow, startCol, dpi);
                            }

                            #endregion

                            // Per-network titles put the network's Id after the colon. In the
                            // side-by-side layout every title shares the same row above the
                            // pictures, each merged only across its own picture's columns.
                            if (IsShowTitleTextOfDiagram)
                            {
                                picColumnCount = (int)(size.Width / Const.StdColumnWidthOfRowWorksheet) + 1;
                                string strInfluenceGraph =
                                    Application.Current.Resources[
                                        "NetworksDiagramOfBenefitCriteria"].ToString();
                                worksheet.Cells[startRow - 1, startCol, startRow - 1,
                                        startCol + picColumnCount - 1]
                                    .Merge();
                                worksheet.Cells[startRow - 1, startCol].SetValue(strInfluenceGraph + "：" +
                                                                                  t.Id);
                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow - 1, startCol,
                                    Styles.TableTitleCellStyle);
                            }

                            #region 对本次插入的图，计算其占用行
                            // Keeps the maximum: with pictures 16, 22 and 9 rows tall, totalPic
                            // ends at 22.
                            var currentPicRowCount = (int)(size.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                            if (totalPic < currentPicRowCount)
                            {
                                totalPic = currentPicRowCount;
                            }
                            #endregion

                            if (!size.IsEmpty)
                            {
                                if (IsDiagramHorizonInReport)
                                {
                                    //列序平铺
                                    picColumnCount = (int)(size.Width / Const.StdColumnWidthOfRowWorksheet) + 1;
                                    startCol += picColumnCount;
                                }
                                else
                                {
                                    //行序平铺
                                    picRowCount = (int)(size.Height / Const.StdRowHeightOfRowWorksheet) + 1;
                                    startRow += picRowCount + 1;
                                }
                            }
                        }

                        // Side-by-side pictures left startRow on their top row, so it now jumps
                        // past the tallest picture plus a blank row. The stacked layout already
                        // moved startRow inside the loop. startCol is reset to 0 before the
                        // summary is written.
                        if (IsDiagramHorizonInReport)
                        {
                            startRow += totalPic + 1;
                        }
                    }

                    #endregion
                }

                #region 模型计算结果
                // The result title is taken from _modelType, while the section choices below read
                // _viewModel.ModelType. An unknown type writes the fixed text "title here".
                var strModelType = "";

                switch (_modelType)
                {
                    case ProjectType.AhpModel:

                        strModelType = Application.Current.Resources["ResultOfAhp"].ToString();

                        break;
                    case ProjectType.OnlyCriteriaAnpModel:

                        strModelType = Application.Current.Resources["ResultOfAnpCriteria"].ToString();

                        break;
                    case ProjectType.OnlyNetworkAnpModel:

                        strModelType = Application.Current.Resources["ResultOfAnpAlternative"].ToString();

                        break;
                    case ProjectType.AnpBenefitRiskModel:

                        strModelType = Application.Current.Resources["ResultOfAnpMixed"].ToString();

                        break;
                    default:
                        strModelType = "title here";
                        break;
                }

                // The summary shows the ScaleName of the pairwise comparison scale in use. When no
                // scale is set, the same fixed placeholder text is shown.
                string metric = "";
                if (_pairwiseScaleType != null)
                {
                    metric = _pairwiseScaleType.ScaleName;
                }

                else
                {
                    metric = "title here";
                }

                // Only group projects get a group line. Geometric mean and its algebraic variant
                // share the GroupSetting label, while average and multiplication use
                // GroupSetting2. Label and method name are joined by EnterNewLineChars, so the
                // cell shows them on two lines.
                var groupType = "";
                if (_isGroup)
                {
                    switch (_aggregateAlgorithm)
                    {
                        case AggregateAlgorithm.GeometricMean:

                            groupType =
                                  Application.Current.Resources[
                                          "GroupSetting"].ToString() + Common.Consts.EnterNewLineChars +
                                      Application.Current.Resources["GeometricMeanString"].ToString();

                            break;
                        case AggregateAlgorithm.GeometricMeanAlgebraic:

                            groupType =
                                    Application.Current.Resources[
                                            "GroupSetting"].ToString() + Common.Consts.EnterNewLineChars +
                                        Application.Current.Resources["GeometricMeanAlgebraicString"].ToString();

                            break;
                        case AggregateAlgorithm.Average:

                            groupType =
                                Application.Current.Resources[
                                        "GroupSetting2"].ToString() + Common.Consts.EnterNewLineChars +
                                    Application.Current.Resources["AverageString"].ToString();

                            break;
                        case AggregateAlgorithm.Multiplication:

                            groupType =
                                Application.Current.Resources[
                                        "GroupSetting2"].ToString() + Common.Consts.EnterNewLineChars +
                                    Application.Current.Resources["MultiplicationString"].ToString();

                            break;
                        default:
                            groupType = "title here";
                            break;
                    }
                }
                else
                {
                    // null, not an empty string, is what makes the group row be skipped further
                    // down.
                    groupType = null;
                }

                string strModel = Application.Current.Resources["TitleModel"].ToString();
                string strMetric = Application.Current.Resources["TitleInfo"].ToString();
                string strGroup = Application.Current.Resources["TitleGroup"].ToString();
                // Each summary line is a right-aligned label merged over columns 0 and 1, plus a
                // value merged from column 2 to the title's right edge. Each line moves the cursor
                // down one row.
                startCol = 0;

                //结果文字概览
                worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                    .Merge();
                worksheet.Cells[startRow, startCol]
                    .SetValue(strModel + "：");
                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                    Styles.NormalCellRightBlueText);
                startCol = startCol + 2;

                // With startCol = 2, the last merged column is 2 + ReportTitleWidthColumns - 2 =
                // ReportTitleWidthColumns, which lines up with the title row.
                worksheet.Cells[startRow, startCol, startRow, startCol + Styles.ReportTitleWidthColumns - 2]
                    .Merge();
                worksheet.Cells[startRow, startCol].SetValue(strModelType);
                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                    Styles.NormalStyle);
                startRow = startRow + 1;

                startCol = 0;

                worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                    .Merge();
                worksheet.Cells[startRow, startCol].SetValue(strMetric + "：");
                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                    Styles.NormalCellRightBlueText);
                startCol = startCol + 2;

                worksheet.Cells[startRow, startCol, startRow, startCol + Styles.ReportTitleWidthColumns - 2]
                    .Merge();
                worksheet.Cells[startRow, startCol].SetValue(metric);
                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                    Styles.NormalStyle);
                startRow = startRow + 1;

                // The group row is written only when groupType was set, so the summary is two rows
                // long for a single expert and three for a group.
                if (groupType != null)
                {
                    startCol = 0;

                    worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                        .Merge();
                    worksheet.Cells[startRow, startCol].SetValue(strGroup + "：");
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NormalCellRightBlueText);
                    startCol = startCol + 2;

                    worksheet.Cells[startRow, startCol, startRow,
                            startCol + Styles.ReportTitleWidthColumns - 2].Merge();
                    worksheet.Cells[startRow, startCol].SetValue(groupType);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NormalStyle);
                    startRow = startRow + 1;
                }

                // A blank row separates the summary from the first result section.
                startRow++;
                #endregion

                #region 群组备选项及最终权重文字结果
                // Alternative results consist of a separator line, a caption row, a two-column
                // header and one row for each entry of AlternativesWeightResult, with a blank row
                // after the table.
                if (IsResultExportAlternatives)
                {
                    startCol = 0;
                    // Section separator lines are merged from column 0 to
                    // ReportSeperatorWidthColumns, wider than the ordinary tables.
                    worksheet.Cells[startRow, 0, startRow, Styles.ReportSeperatorWidthColumns].Merge();
                    var str2 = Application.Current.Resources["ExpertResult"].ToString();
                    var str3 = Application.Current.Resources["JudgmentGraphModel"].ToString();
                    // (char)9 is a tab character. Separator text is built as label, tab, section
                    // name, tab, label, and the later separators follow the same pattern.
                    var str4 = str2 + (char)9 + str3 + (char)9 + str2;
                    worksheet.Cells[startRow, startCol].SetValue(str4);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.SeperatorLineCenterStyle);
                    startRow++;

                    worksheet.Cells[startRow, startCol,
                            startRow, startCol + Styles.ReportTitleWidthColumns].Merge();
                    var strAllAlternatives =
                        Application.Current.Resources["AllAlternativesOfBenefitCriteria"].ToString();
                    worksheet.Cells[startRow, startCol].SetValue(strAllAlternatives);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NormalCellLeftBlueText);
                    startRow++;
                    // Header row: the name column is merged over columns 0–1 and the value sits in
                    // column 2. The data rows below keep this layout.
                    worksheet.Cells[startRow, startCol, startRow, startCol + 1].Merge();
                    var strAlternativesResults = Application.Current.Resources["GeneralSynthesisResults"].ToString();
                    worksheet.Cells[startRow, startCol].SetValue(strAlternativesResults);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NodeRowHeaderCellStyle);
                    startCol += 2;
                    var strResults = Application.Current.Resources["Results"].ToString();
                    worksheet.Cells[startRow, startCol].SetValue(strResults);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NodeRowHeaderCellStyle);
                    startRow++;
                    // One row per result, in the collection's order; an empty collection leaves
                    // just the header.
                    foreach (var m in _viewModel.AlternativesWeightResult)
                    {
                        startCol = 0;
                        worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                            .Merge();
                        worksheet.Cells[startRow, startCol]
                            .SetValue(m.ElementName);
                        XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                            Styles.NormalCellCenterText);
                        startCol += 2;
                        // Val is written as it is, without the PrecisionString formatting used for
                        // the other weights in this report.
                        worksheet.Cells[startRow, startCol]
                            .SetValue(m.Val);
                        XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                            Styles.NormalCellCenterText);
                        startRow++;
                    }
                    startRow++;
                }
                #endregion
                #region 控制标准权重文字结果
                startCol = 0;
                // Criteria weights are exported only for AHP and benefit-risk models, and only
                // when there are more than two control layers. The first and last layers are never
                // listed, so two or fewer layers would leave nothing to show.
                if (_viewModel.ModelType == ProjectType.AhpModel || _viewModel.ModelType == ProjectType.AnpBenefitRiskModel)
                {
                    if (IsResultExportCriteria && _viewModel.Model.ControlLayers != null && _viewModel.Model.ControlLayers.Count > 2)
                    {
                        string criteria;
                        // The two model types differ only in the separator text: criteria for AHP,
                        // standard group for benefit-risk.
                        if (_viewModel.ModelType == ProjectType.AhpModel)
                        {
                            criteria = Application.Current.Resources["ExportCriteria"].ToString();
                        }

                        else
                        {
                            criteria = Application.Current.Resources["ExportStandardGroup"].ToString();
                        }
                        worksheet.Cells[startRow, 0, startRow, Styles.ReportSeperatorWidthColumns].Merge();

                        var str2 = Application.Current.Resources["ExpertResult"].ToString();

                        var str4 = str2 + (char)9 + criteria + (char)9 + str2;
                        worksheet.Cells[startRow, startCol].SetValue(str4);
                        XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                            Styles.SeperatorLineCenterStyle);
                        startRow++;

                        // The benefit-group criteria table appears only for a benefit-risk model
                        // that also exports alternatives. Rows take their values from
                        // FinalResultsOfAhp.
                        if (_viewModel.ModelType == ProjectType.AnpBenefitRiskModel && IsResultExportAlternatives)
                        {
                            startCol = 0;
                            worksheet.Cells[startRow, startCol, startRow,
                                    startCol + Styles.ReportTitleWidthColumns].Merge();
                            var strCriteriaOfBenefitGroup =
                                Application.Current.Resources["CriteriaOfBenefitGroup"].ToString();
                            worksheet.Cells[startRow, startCol].SetValue(strCriteriaOfBenefitGroup);

                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                Styles.NormalCellLeftBlueText);
                            startRow += 1;
                            worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                                .Merge();
                            var strNodes =
                                Application.Current.Resources["Nodes"]
                                    .ToString();
                            worksheet.Cells[startRow, startCol]
                                .SetValue(
                                    strNodes);
                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                Styles.NodeRowHeaderCellStyle);
                            startCol += 2;
                            var strResult =
                                Application.Current.Resources["Results"].ToString();
                            worksheet.Cells[startRow, startCol].SetValue(strResult);
                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                Styles.NodeRowHeaderCellStyle);
                            startRow++;
                            foreach (var m in _viewModel.FinalResultsOfAhp)
                            {
                                startCol = 0;
                                worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                                    .Merge();
                                worksheet.Cells[startRow, startCol]
                                    .SetValue(m.ElementId);
                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                    Styles.NormalCellCenterText);
                                startCol += 2;
                                // Values are formatted with Const.PrecisionString, the same format
                                // used by all the matrix tables further down.
                                worksheet.Cells[startRow, startCol]
                                    .SetValue(m.Value.ToString(Const.PrecisionString));
                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                    Styles.NormalCellCenterText);
                                startRow++;
                            }

                            startRow += 1;
                        }

                        if (_viewModel.Model.ControlLayers.Count > 2)
                        {
                            for (var i = 0; i < _viewModel.Model.ControlLayers.Count; i++)
                            {
                                // Layers 0 and Count - 1 are skipped and only the middle layers
                                // get tables, each numbered by its layer index. With 4 layers,
                                // layers 1 and 2 produce tables titled with 1 and 2.
                                if (i == 0 || i == _viewModel.Model.ControlLayers.Count - 1)
                                    continue;
                                startCol = 0;
                                worksheet.Cells[startRow, startCol, startRow,
                                        startCol + Styles.ReportTitleWidthColumns].Merge();
                                var strCriteriaOfAlternativeGroup =
                                    Application.Current.Resources[
                                        "CriteriaOfAlternativeGroup"].ToString();
                                var strNormalReplace =
                                    Application.Current.Resources["NormalReplace"].ToString();
                                string strCriteriaOfAlternativeGroup2;
                                // When the UI culture's parent is named "en", a tab separates the
                                // layer number from the trailing text; other cultures join them
                                // directly. A neutral "en" culture has the invariant culture as
                                // its parent, whose name is empty, so it takes the second branch.
                                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name == "en")
                                {
                                    strCriteriaOfAlternativeGroup2 = strCriteriaOfAlternativeGroup + i + (char)9 +
                                                                     strNormalReplace;
                                }
                                else
                                {
                                    strCriteriaOfAlternativeGroup2 = strCriteriaOfAlternativeGroup + i + strNormalReplace;
                                }

                                worksheet.Cells[startRow, startCol].SetValue(strCriteriaOfAlternativeGroup2);
                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                    Styles.NormalCellLeftBlueText);
                                startRow += 1;

                                worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                                    .Merge();
                                worksheet.Cells[startRow, startCol]
                                    .SetValue(
                                        Application.Current.Resources["NodesOfCriteria"]
                                            .ToString());
                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                    Styles.NodeRowHeaderCellStyle);
                                startCol += 2;
                                worksheet.Cells[startRow, startCol]
                                    .SetValue(Application.Current
                                        .Resources["Results"].ToString());
                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                    Styles.NodeRowHeaderCellStyle);
                                startRow++;
                                // One row per node of the layer, each with its text in merged
                                // columns 0–1 and its weight text in column 2.
                                foreach (var m in _viewModel.Model.ControlLayers[i])
                                {
                                    startCol = 0;
                                    worksheet.Cells[startRow, startCol, startRow, startCol + 1]
                                        .Merge();
                                    worksheet.Cells[startRow, startCol]
                                        .SetValue(m.Text);
                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                        Styles.NormalCellCenterText);
                                    startCol += 2;
                                    string str1 = "";
                                    // The weight text comes from a linear search for the first
                                    // pair whose Id equals the node's Id. A node without a pair
                                    // gets an empty cell.
                                    foreach (var t in _viewModel.IdAndWeightPairsOfAhpMatrices)
                                    {
                                        if (t.Id != m.Id)
                                            continue;
                                        str1 = t.Text;
                                        break;
                                    }

                                    worksheet.Cells[startRow, startCol]
                                        .SetValue(str1);
                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                        Styles.NormalCellCenterText);
                                    startRow++;
                                }
                                // A blank row follows each layer's table, before the next layer's
                                // title.
                                startRow += 1;
                            }
                        }

                    }
                }
                #endregion

                #region 权重集成文字
                startCol = 0;
                // Weights integration applies only to network-based ANP models, and only when
                // there is more than one network to combine.
                if (_viewModel.ModelType == ProjectType.OnlyNetworkAnpModel || _viewModel.ModelType == ProjectType.AnpBenefitRiskModel)
                {
                    if (IsResultExportWeightsIntegration && _viewModel.Model.Networks != null && _viewModel.Model.Networks.Count > 1)
                    {
                        worksheet.Cells[startRow, 0, startRow, Styles.ReportSeperatorWidthColumns].Merge();
                        var str2 = Application.Current.Resources["ExpertResult"].ToString();
                        var str3 = Application.Current.Resources["WeightsIntegration"].ToString();
                        var str4 = str2 + (char)9 + str3 + (char)9 + str2;
                        worksheet.Cells[startRow, startCol].SetValue(str4);
                        XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                            Styles.SeperatorLineCenterStyle);
                        startRow++;
                        // GenContentOfIntegrationFormula writes the formula block starting at the
                        // cursor and returns the number of rows it used. startRow then moves past
                        // those rows plus one blank row.
                        var integrationRowCount = GenContentOfIntegrationFormula(true, startRow, startCol,
                            _viewModel.FinalResultsOfAhp, _viewModel.SuperMatricesOfNetworks, _viewModel.Relations,
                            _viewModel.CtrlCriteriaIntegerFormula, _viewModel.IntegratedWeights);
                        startRow += integrationRowCount + 1;
                    }
                }
                #endregion

                #region 共有超矩阵文字
                startCol = 0;
                // Supermatrices are exported for the three ANP model types when at least one of
                // the four matrix flags is set. A single separator heads the tables of all
                // networks.
                if (_viewModel.ModelType == ProjectType.OnlyNetworkAnpModel || _viewModel.ModelType == ProjectType.AnpBenefitRiskModel ||
                    _viewModel.ModelType == ProjectType.OnlyCriteriaAnpModel)
                {
                    if (IsResultExportClusterWeightedMatrix || IsResultExportUnweightedSupermatrix ||
                        IsResultExportWeightedSupermatrix ||
                        IsResultExportLimitSupermatrix)
                    {
                        worksheet.Cells[startRow, 0, startRow, Styles.ReportSeperatorWidthColumns].Merge();
                        var str2 = Application.Current.Resources["ExpertResult"].ToString();
                        var str3 = Application.Current.Resources["Supermatrix"].ToString();
                        var str4 = str2 + (char)9 + str3 + (char)9 + str2;
                        worksheet.Cells[startRow, startCol].SetValue(str4);
                        XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                            Styles.SeperatorLineCenterStyle);
                        startRow++;

                        // index counts the networks that have at least one node. When more than
                        // one does, every matrix title also names the network's target, so tables
                        // from different networks can be told apart.
                        var index = 0;

                        foreach (var m in _viewModel.Model.Networks)
                        {
                            if (m.Nodes == null || m.Nodes.Count <= 0) continue;
                            index += 1;
                        }

                        // networkIndex numbers only the networks that have matching supermatrix
                        // data; it is the first number in each matrix title.
                        var networkIndex = 0;
                        foreach (var m in _viewModel.Model.Networks)
                        {
                            AnpLib.DataStructure.SuperMatricesOfNetwork networkData = null;
                            // A network is matched to its data by CtrlCriterionId == NetworkId,
                            // and the first match wins. A network with no match writes nothing and
                            // does not advance networkIndex.
                            foreach (var t in _viewModel.SuperMatricesOfNetworks)
                            {
                                if (m.CtrlCriterionId != t.NetworkId)
                                    continue;
                                networkData = t;
                                break;
                            }
                            if (networkData != null)
                            {
                                networkIndex = networkIndex + 1;
                                var strCurrentTarget = Application.Current.Resources["Target"].ToString();
                                var strName = networkData.NetworkName;
                                // indexOfSheet numbers the tables within one network from 1. It
                                // goes up for every enabled flag, even when that matrix is missing
                                // and nothing is written, so the numbers can skip values.
                                int indexOfSheet = 1;
                                if (IsResultExportClusterWeightedMatrix)
                                {

                                    var strMatrixName = Application.Current.Resources["ClusterWeightedMatrix"].ToString();
                                    string str1;
                                    // The title is the network number, a fixed text, the table
                                    // number, a tab and the localized matrix name. In the
                                    // multi-network case, the target label and network name follow
                                    // in parentheses.
                                    if (index > 1)
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet +
                                               (char)9 +
                                               strMatrixName + "(" + strCurrentTarget + "：" +
                                               strName + ")";
                                    }
                                    else
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet +
                                               (char)9 + strMatrixName;
                                    }

                                    indexOfSheet++;
                                    // The cluster weight matrix is written only when its dimension
                                    // equals the number of sub-matrices, which means one row and
                                    // one column per cluster. Otherwise the table is left out and
                                    // startRow does not move.
                                    if (worksheet != null && networkData.WeightMatrix != null && networkData.WeightMatrix.Dimense == networkData.SubMatrixInfo.Count)
                                    {
                                        worksheet.Cells[startRow, startCol,
                                                startRow, networkData.WeightMatrix.Dimense]
                                            .Merge();
                                        worksheet.Cells[startRow, startCol]
                                            .SetValue(str1);
                                        XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                            Styles.NormalCellLeftBlueText);
                                        // Layout after the title: a header row with cluster names
                                        // in columns 1..Dimense, then Dimense data rows with the
                                        // cluster name in column 0.
                                        startRow++;
                                        for (int i = 0; i < networkData.WeightMatrix.Dimense; i++)
                                        {
                                            string strResult = "";
                                            if (_viewModel.Model != null)
                                            {
                                                try
                                                {
                                                    string idsRow = null, idsCol = null;
                                                    // The header name for position i comes from the row
                                                    // cluster Id at (i, 0). If the call returns false,
                                                    // or anything in the lookup throws, the exception is
                                                    // swallowed and the cell stays empty, so the rest of
                                                    // the report is still written.
                                                    if (networkData.WeightMatrix.GetClusterIdsByRowAndColumn(i, 0,
                                                        out idsRow, out idsCol))
                                                    {
                                                        strResult = _viewModel.Model.GetCluster(idsRow).Name;
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    // ignored
                                                }
                                            }
                                            worksheet.Cells[startRow, startCol + i + 1]
                                                .SetValue(strResult);
                                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol + i + 1,
                                                Styles.NodeRowHeaderLeftCellStyle);
                                        }
                                        startCol = 0;
                                        for (int i = 0; i < networkData.WeightMatrix.Dimense; i++)
                                        {
                                            string strResult = "";
                                            if (_viewModel.Model != null)
                                            {
                                                try
                                                {
                                                    string idsRow = null, idsCol = null;
                                                    // startCol is 0 here, so this is the same (i, 0)
                                                    // lookup as for the header row; row i and column i
                                                    // get the same cluster name.
                                                    if (networkData.WeightMatrix.GetClusterIdsByRowAndColumn(i, startCol,
                                                        out idsRow, out idsCol))
                                                    {
                                                        strResult = _viewModel.Model.GetCluster(idsRow).Name;
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    // ignored
                                                }
                                            }
                                            worksheet.Cells[startRow + i + 1, startCol]
                                                .SetValue(strResult);
                                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + i + 1, startCol,
                                                Styles.NodeColumnHeaderLeftCellStyle);
                                        }
                                        // Matrix cell (i, j) goes to row startRow + i + 1 and
                                        // column j + 1, formatted with PrecisionString.
                                        for (int i = 0; i < networkData.WeightMatrix.Dimense; i++)
                                        {
                                            for (int j = 0; j < networkData.WeightMatrix.Dimense; j++)
                                            {
                                                double strWeightValue =
                                                    networkData.WeightMatrix.GetItemInfo(i, j);

                                                worksheet.Cells[startRow + i + 1,
                                                        startCol + j + 1]
                                                    .SetValue(strWeightValue
                                                        .ToString(Const.PrecisionString));
                                            }
                                        }
                                        // Advances past the header row, the Dimense data rows and
                                        // one blank row. With Dimense 3 and the header in row r,
                                        // data fills r+1..r+3, r+4 stays empty and the next table
                                        // starts at r+5.
                                        startRow = startRow +
                                                   networkData.WeightMatrix.Dimense +
                                                   2;
                                    }
                                }
                                // Layout of each full supermatrix: the title row; a corner of rows
                                // +1..+2 and columns 0..1 merged together; cluster names merged
                                // over their node span in row +1, with node-level names in row +2,
                                // both starting at column 2; the same two levels down columns 0
                                // and 1 from row +3; and the values from row +3, column 2.
                                if (IsResultExportUnweightedSupermatrix)
                                {
                                    startCol = 0;
                                    var strMatrixName = Application.Current.Resources["UnweightedSupermatrix"].ToString();
                                    string str1;
                                    if (index > 1)
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet +
                                               (char)9 +
                                               strMatrixName + "(" + strCurrentTarget + "：" +
                                               strName + ")";
                                    }
                                    else
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet +
                                               (char)9 + strMatrixName;
                                    }
                                    indexOfSheet++;
                                    if (worksheet != null)
                                    {
                                        if (networkData.UnweightedSuperMatrix != null)
                                        {
                                            // The title is merged across all value columns plus
                                            // the two header columns, so the end column is Dimense
                                            // + 1.
                                            worksheet.Cells[startRow, startCol,
                                                    startRow, networkData.UnweightedSuperMatrix.Dimense + 1]
                                                .Merge();
                                            worksheet.Cells[startRow, startCol]
                                                .SetValue(str1);
                                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                                Styles.NormalCellLeftBlueText);
                                            worksheet.Cells[startRow + 1, 0, startRow + 2, 1]
                                                .Merge();

                                            // This loop walks the matrix index one cluster at a
                                            // time. The cluster found at index i decides how many
                                            // columns to merge and how far i jumps.
                                            int startRowInc2 = 0;
                                            for (int i = 0; i < networkData.UnweightedSuperMatrix.Dimense;)
                                            {
                                                string strResult = "";
                                                int startRowInc = -1;
                                                if (_viewModel.Model != null)
                                                {
                                                    try
                                                    {
                                                        string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                        if (networkData.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i,
                                                            0, out idsRow, out idsCol, out idsRowNode,
                                                            out idsColNode))
                                                        {
                                                            strResult = _viewModel.Model.GetCluster(idsRow).Name;
                                                            foreach (AnpLib.DataStructure.SubMatrixInfo nm in networkData.SubMatrixInfo)
                                                            {
                                                                if (nm.ClusterId == idsRow)
                                                                {
                                                                    // A cluster spans EndIndex - BeginIndex + 1 indices;
                                                                    // a sub-matrix with BeginIndex 2 and EndIndex 4
                                                                    // spans 3.
                                                                    startRowInc = (nm.EndIndex - nm.BeginIndex + 1);
                                                                    break;
                                                                }
                                                            }
                                                            if (startRowInc > 0)
                                                            {
                                                                // startRowInc2 is the sum of the spans so far and
                                                                // stays equal to i, so the merge starts at column i
                                                                // + 2, where the name is written. A span of 3 at i =
                                                                // 2 merges columns 4 to 6.
                                                                worksheet.Cells[startRow + 1, startRowInc2 + 2,
                                                                        startRow + 1, startRowInc2 + startRowInc + 1]
                                                                    .Merge();
                                                            }

                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // ignored
                                                    }
                                                }
                                                // If no cluster was found or the lookup failed, the
                                                // step is forced to 1. The loop still moves forward
                                                // and cannot get stuck on the same index.
                                                if (startRowInc < 1)
                                                {
                                                    startRowInc = 1;
                                                }
                                                worksheet.Cells[startRow + 1, i + 2]
                                                    .SetValue(strResult);
                                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 1,
                                                    i + 2,
                                                    Styles.ClusterRowHeaderCellStyle);
                                                // The style is also applied to the last column of
                                                // the span (i + span + 1), so both ends of a merged
                                                // header carry the cluster style.
                                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 1,
                                                    i + startRowInc + 1,
                                                    Styles.ClusterRowHeaderCellStyle);
                                                i += startRowInc;
                                                startRowInc2 += startRowInc;
                                            }
                                            int startRowInc1 = 0;
                                            {
                                                // The same walk runs down column 0. startRowInc1
                                                // mirrors i, and each merge covers span rows
                                                // starting at row startRow + i + 3.
                                                for (int i = 0;
                                                    i < networkData.UnweightedSuperMatrix.Dimense;)
                                                {
                                                    string strResult = "";
                                                    int startRowInc = -1;
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.UnweightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsRow).Name;
                                                                foreach (AnpLib.DataStructure.SubMatrixInfo nm in networkData.SubMatrixInfo)
                                                                {
                                                                    if (nm.ClusterId == idsRow)
                                                                    {
                                                                        startRowInc = (nm.EndIndex - nm.BeginIndex + 1);
                                                                        break;
                                                                    }
                                                                }
                                                                if (startRowInc > 0)
                                                                {
                                                                    worksheet.Cells[startRow + startRowInc1 + 3, 0,
                                                                            startRow + startRowInc1 + startRowInc + 2,
                                                                            0]
                                                                        .Merge();
                                                                }

                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }
                                                    if (startRowInc < 1)
                                                    {
                                                        startRowInc = 1;
                                                    }
                                                    // A span of 3 at i = 2 with the title in row r
                                                    // merges rows r+5..r+7 in column 0 and writes the
                                                    // name at r+5.
                                                    worksheet.Cells[startRow + i + 3, 0]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet,
                                                        startRow + i + 3, 0,
                                                        Styles.ClusterColumnHeaderCellStyle);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet,
                                                        startRow + i + startRowInc + 2,
                                                        0,
                                                        Styles.ClusterColumnHeaderCellStyle);
                                                    i += startRowInc;
                                                    startRowInc1 += startRowInc;
                                                }
                                                // Node-level headers come next: one cell per index
                                                // in row startRow + 2, starting at column 2, without
                                                // skipping.
                                                for (int i = 0; i < networkData.UnweightedSuperMatrix.Dimense; i++)
                                                {
                                                    string strResult = "";
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.UnweightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                // The name is that of the cluster whose Id comes
                                                                // back as idsCol for position (i, 0), found through
                                                                // GetCluster like the cluster headers.
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsCol).Name;
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    worksheet.Cells[startRow + 2, i + 2]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 2,
                                                        i + 2,
                                                        Styles.NodeRowHeaderLeftCellStyle);
                                                }

                                                // The same node-level names go down column 1, one
                                                // per data row, so both axes read the same for a
                                                // square matrix.
                                                for (int i = 0; i < networkData.UnweightedSuperMatrix.Dimense; i++)
                                                {
                                                    string strResult = "";
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.UnweightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsCol).Name;
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    worksheet.Cells[startRow + i + 3, 1]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + i + 3,
                                                        1,
                                                        Styles.NodeColumnHeaderLeftCellStyle);
                                                }

                                                // Values fill the block below and to the right of
                                                // the headers: matrix cell (i, j) goes to row
                                                // startRow + i + 3, column j + 2.
                                                for (int i = 0; i < networkData.UnweightedSuperMatrix.Dimense; i++)
                                                {
                                                    for (int j = 0; j < networkData.UnweightedSuperMatrix.Dimense; j++)
                                                    {
                                                        double strWeightValue =
                                                            networkData.UnweightedSuperMatrix.GetItemInfo(i, j);

                                                        worksheet.Cells[startRow + i + 3, j + 2]
                                                            .SetValue(strWeightValue.ToString(Const.PrecisionString));
                                                    }
                                                }

                                                // The table takes the title row, two header rows and
                                                // Dimense data rows, and one blank row follows:
                                                // Dimense + 4 in all. With Dimense 5 and the title
                                                // in row r, data ends at r+7, r+8 is blank and the
                                                // cursor moves to r+9.
                                                startRow = startRow + networkData.UnweightedSuperMatrix.Dimense +
                                                           4;
                                            }
                                        }
                                    }
                                }
                                // The weighted supermatrix uses the same layout and header walk as
                                // the unweighted one, with WeightedSuperMatrix supplying both the
                                // indices and the values.
                                if (IsResultExportWeightedSupermatrix)
                                {
                                    startCol = 0;
                                    var strMatrixName = Application.Current.Resources["WeightedSupermatrix"].ToString();
                                    string str1;
                                    if (index > 1)
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet +
                                               (char)9 +
                                               strMatrixName + "(" + strCurrentTarget + "：" +
                                               strName + ")";
                                    }
                                    else
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet + (char)9 + strMatrixName;
                                    }
                                    indexOfSheet++;
                                    if (worksheet != null)
                                    {
                                        // When this matrix is null, the table is skipped and
                                        // startRow stays where it was, although indexOfSheet has
                                        // already gone up.
                                        if (networkData.WeightedSuperMatrix != null)
                                        {
                                            worksheet.Cells[startRow, startCol,
                                                    startRow, networkData.WeightedSuperMatrix.Dimense + 1]
                                                .Merge();
                                            worksheet.Cells[startRow, startCol]
                                                .SetValue(str1);
                                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                                Styles.NormalCellLeftBlueText);
                                            worksheet.Cells[startRow + 1, 0, startRow + 2, 1]
                                                .Merge();

                                            int startRowInc2 = 0;
                                            // Same cluster walk as in the unweighted table: i and
                                            // startRowInc2 advance together by each cluster's
                                            // span.
                                            for (int i = 0;
                                                i < networkData.WeightedSuperMatrix.Dimense;)
                                            {
                                                string strResult = "";
                                                int startRowInc = -1;

                                                if (_viewModel.Model != null)
                                                {
                                                    try
                                                    {
                                                        string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                        if (networkData.WeightedSuperMatrix
                                                            .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                out idsCol, out idsRowNode, out idsColNode))
                                                        {
                                                            strResult =
                                                                _viewModel.Model.GetCluster(idsRow).Name;
                                                            foreach (AnpLib.DataStructure.SubMatrixInfo nm in networkData.SubMatrixInfo)
                                                            {
                                                                if (nm.ClusterId == idsRow)
                                                                {
                                                                    startRowInc = (nm.EndIndex - nm.BeginIndex + 1);
                                                                    break;
                                                                }
                                                            }
                                                            if (startRowInc > 0)
                                                            {
                                                                worksheet.Cells[startRow + 1, startRowInc2 + 2,
                                                                        startRow + 1, startRowInc2 + startRowInc + 1]
                                                                    .Merge();
                                                            }
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // ignored
                                                    }
                                                }

                                                if (startRowInc < 1)
                                                {
                                                    startRowInc = 1;
                                                }
                                                worksheet.Cells[startRow + 1, i + 2]
                                                    .SetValue(strResult);
                                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 1,
                                                    i + 2,
                                                    Styles.ClusterRowHeaderCellStyle);
                                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 1,
                                                    i + startRowInc + 1,
                                                    Styles.ClusterRowHeaderCellStyle);
                                                i += startRowInc;
                                                startRowInc2 += startRowInc;
                                            }
                                            int startRowInc1 = 0;
                                            {
                                                for (int i = 0;
                                                    i < networkData.WeightedSuperMatrix.Dimense;)
                                                {
                                                    string strResult = "";
                                                    int startRowInc = -1;
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.WeightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsRow).Name;
                                                                foreach (AnpLib.DataStructure.SubMatrixInfo nm in networkData.SubMatrixInfo)
                                                                {
                                                                    if (nm.ClusterId == idsRow)
                                                                    {
                                                                        startRowInc = (nm.EndIndex - nm.BeginIndex + 1);
                                                                        break;
                                                                    }
                                                                }
                                                                if (startRowInc > 0)
                                                                {
                                                                    worksheet.Cells[startRow + startRowInc1 + 3, 0,
                                                                            (startRow + startRowInc1 + startRowInc + 2),
                                                                            0]
                                                                        .Merge();
                                                                }

                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    if (startRowInc < 1)
                                                    {
                                                        startRowInc = 1;
                                                    }
                                                    worksheet.Cells[startRow + i + 3, 0]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet,
                                                        startRow + i + 3,
                                                        0,
                                                        Styles.ClusterColumnHeaderCellStyle);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet,
                                                        startRow + i + startRowInc + 2,
                                                        0,
                                                        Styles.ClusterColumnHeaderCellStyle);
                                                    i += startRowInc;
                                                    startRowInc1 += startRowInc;
                                                }

                                                for (int i = 0; i < networkData.WeightedSuperMatrix.Dimense; i++)
                                                {
                                                    string strResult = "";
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.WeightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsCol).Name;
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    worksheet.Cells[startRow + 2, i + 2]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 2,
                                                        i + 2,
                                                        Styles.NodeRowHeaderLeftCellStyle);
                                                }

                                                for (int i = 0; i < networkData.WeightedSuperMatrix.Dimense; i++)
                                                {
                                                    string strResult = "";
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.WeightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsCol).Name;
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    worksheet.Cells[startRow + i + 3, 1]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + i + 3,
                                                        1,
                                                        Styles.NodeColumnHeaderLeftCellStyle);
                                                }

                                                for (int i = 0;
                                                    i < networkData.WeightedSuperMatrix.Dimense;
                                                    i++)
                                                {
                                                    for (int j = 0; j < networkData.WeightedSuperMatrix.Dimense; j++)
                                                    {
                                                        double strWeightValue =
                                                            networkData.WeightedSuperMatrix.GetItemInfo(i, j);

                                                        worksheet.Cells[startRow + i + 3, j + 2]
                                                            .SetValue(strWeightValue.ToString(Const.PrecisionString));
                                                    }
                                                }

                                                // The cursor advances by
                                                // UnweightedSuperMatrix.Dimense + 4. This fits the
                                                // table just written when both matrices have the
                                                // same dimension.
                                                startRow = startRow + networkData.UnweightedSuperMatrix.Dimense +
                                                           4;
                                            }
                                        }

                                    }
                                }
                                // The limit supermatrix reuses the unweighted matrix's cluster and
                                // node headers and its index walk. Only the values come from
                                // LimitSuperMatrix, a jagged array.
                                if (IsResultExportLimitSupermatrix)
                                {
                                    startCol = 0;

                                    var strMatrixName = Application.Current.Resources["LimitSupermatrix"].ToString();
                                    string str1;
                                    if (index > 1)
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet +
                                               (char)9 +
                                               strMatrixName + "(" + strCurrentTarget + "：" +
                                               strName + ")";
                                    }
                                    else
                                    {
                                        str1 = networkIndex + "ExpertResult2" + indexOfSheet + (char)9 + strMatrixName;
                                    }
                                    indexOfSheet++;
                                    if (worksheet != null)
                                    {
                                        // Whether this table is written depends on
                                        // UnweightedSuperMatrix, because that matrix supplies
                                        // every header here. The title merge width, however, comes
                                        // from WeightedSuperMatrix.Dimense.
                                        if (networkData.UnweightedSuperMatrix != null)
                                        {
                                            worksheet.Cells[startRow, startCol,
                                                    startRow, networkData.WeightedSuperMatrix.Dimense + 1]
                                                .Merge();
                                            worksheet.Cells[startRow, startCol]
                                                .SetValue(str1);
                                            XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                                                Styles.NormalCellLeftBlueText);
                                            worksheet.Cells[startRow + 1, 0, startRow + 2, 1]
                                                .Merge();

                                            int startRowInc2 = 0;
                                            for (int i = 0;
                                                i < networkData.UnweightedSuperMatrix.Dimense;)
                                            {
                                                string strResult = "";
                                                int startRowInc = -1;
                                                if (_viewModel.Model != null)
                                                {
                                                    try
                                                    {
                                                        string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                        if (networkData.UnweightedSuperMatrix
                                                            .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                out idsCol, out idsRowNode, out idsColNode))
                                                        {
                                                            strResult =
                                                                _viewModel.Model.GetCluster(idsRow).Name;
                                                            foreach (AnpLib.DataStructure.SubMatrixInfo nm in networkData.SubMatrixInfo)
                                                            {
                                                                if (nm.ClusterId == idsRow)
                                                                {
                                                                    startRowInc = (nm.EndIndex - nm.BeginIndex + 1);
                                                                    break;
                                                                }
                                                            }
                                                            if (startRowInc > 0)
                                                            {
                                                                worksheet.Cells[startRow + 1, startRowInc2 + 2,
                                                                        startRow + 1, startRowInc2 + startRowInc + 1]
                                                                    .Merge();
                                                            }

                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // ignored
                                                    }
                                                }
                                                if (startRowInc < 1)
                                                {
                                                    startRowInc = 1;
                                                }
                                                worksheet.Cells[startRow + 1, i + 2]
                                                    .SetValue(strResult);
                                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 1,
                                                    i + 2,
                                                    Styles.ClusterRowHeaderCellStyle);
                                                XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 1,
                                                    i + startRowInc + 1,
                                                    Styles.ClusterRowHeaderCellStyle);
                                                i += startRowInc;
                                                startRowInc2 += startRowInc;
                                            }
                                            int startRowInc1 = 0;
                                            {
                                                for (int i = 0;
                                                    i < networkData.UnweightedSuperMatrix.Dimense;)
                                                {
                                                    string strResult = "";
                                                    int startRowInc = -1;
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.UnweightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsRow).Name;
                                                                foreach (AnpLib.DataStructure.SubMatrixInfo nm in networkData.SubMatrixInfo)
                                                                {
                                                                    if (nm.ClusterId == idsRow)
                                                                    {
                                                                        startRowInc = (nm.EndIndex - nm.BeginIndex + 1);
                                                                        break;
                                                                    }
                                                                }
                                                                if (startRowInc > 0)
                                                                {
                                                                    worksheet.Cells[startRow + startRowInc1 + 3, 0,
                                                                            startRow + startRowInc1 + startRowInc + 2,
                                                                            0]
                                                                        .Merge();
                                                                }

                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    if (startRowInc < 1)
                                                    {
                                                        startRowInc = 1;
                                                    }
                                                    worksheet.Cells[startRow + i + 3, 0]
                                                        .SetValue(strResult);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet,
                                                        startRow + i + 3,
                                                        0,
                                                        Styles.ClusterColumnHeaderCellStyle);
                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet,
                                                        startRow + i + startRowInc + 2,
                                                        0,
                                                        Styles.ClusterColumnHeaderCellStyle);
                                                    i += startRowInc;
                                                    startRowInc1 += startRowInc;
                                                }

                                                for (int i = 0; i < networkData.UnweightedSuperMatrix.Dimense; i++)
                                                {
                                                    string strResult = "";
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.UnweightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsCol).Name;
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    worksheet.Cells[startRow + 2, i + 2]
                                                        .SetValue(strResult);

                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + 2,
                                                        i + 2,
                                                        Styles.NodeRowHeaderLeftCellStyle);
                                                }

                                                for (int i = 0; i < networkData.UnweightedSuperMatrix.Dimense; i++)
                                                {
                                                    string strResult = "";
                                                    if (_viewModel.Model != null)
                                                    {
                                                        try
                                                        {
                                                            string idsRow = null, idsCol = null, idsRowNode = null, idsColNode = null;
                                                            if (networkData.UnweightedSuperMatrix
                                                                .GetClusterIdsByRowAndColumn(i, 0, out idsRow,
                                                                    out idsCol, out idsRowNode, out idsColNode))
                                                            {
                                                                strResult =
                                                                    _viewModel.Model.GetCluster(idsCol).Name;
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            // ignored
                                                        }
                                                    }

                                                    worksheet.Cells[startRow + i + 3,
                                                            1]
                                                        .SetValue(strResult);

                                                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow + i + 3,
                                                        1,
                                                        Styles.NodeColumnHeaderLeftCellStyle);
                                                }

                                                // LimitSuperMatrix.Length bounds both loops, so the
                                                // array is read as square. Its values land under the
                                                // unweighted matrix's headers, which line up when
                                                // Length equals that matrix's dimension.
                                                for (int i = 0; i < networkData.LimitSuperMatrix.Length; i++)
                                                {
                                                    for (int j = 0; j < networkData.LimitSuperMatrix.Length; j++)
                                                    {
                                                        double strWeightValue =
                                                            networkData.LimitSuperMatrix[i][j];
                                                        worksheet.Cells[startRow + i + 3,
                                                                j + 2]
                                                            .SetValue(strWeightValue.ToString(Const.PrecisionString));
                                                    }
                                                }
                                                // The cursor advances as for the other full
                                                // supermatrices: title, two header rows, data rows
                                                // and one blank row.
                                                startRow = startRow + networkData.UnweightedSuperMatrix.Dimense +
                                                           4;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region 成对比较矩阵文字
                // The aggregated group matrix appears only for group projects with this flag set.
                // The separator is followed by one blank row.
                if (_viewModel.IsGroup && IsResultExportAggregateJm)
                {
                    worksheet.Cells[startRow, 0, startRow,
                            Styles.ReportSeperatorWidthColumns]
                        .Merge();
                    var str2 = Application.Current.Resources["ExpertResult"].ToString();
                    var str3 = Application.Current.Resources["GroupPairwiseComparisonMatrix"].ToString();
                    var str4 = str2 + (char)9 + str3 + (char)9 + str2;
                    worksheet.Cells[startRow, startCol].SetValue(str4);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol, Styles.SeperatorLineCenterStyle);
                    startRow = startRow + 2;
                    // GenJudgmentReport gets expert number 0 and true, so it reports _expertAggr;
                    // it returns the number of rows it wrote, which moves the cursor.
                    var vtotalRow = GenJudgmentReport(_expertAggr, 0, true, startRow, startCol);
                    startRow = startRow + vtotalRow;
                }

                // Individual judgment matrices: a separator, a legend row with three labels, then
                // one report per expert.
                if (IsResultExportJms)
                {
                    worksheet.Cells[startRow, 0, startRow,
                            Styles.ReportSeperatorWidthColumns]
                        .Merge();
                    var str2 = Application.Current.Resources["ExpertResult"].ToString();
                    string str3;
                    // Group projects label these matrices as aggregated pairwise comparisons; a
                    // single expert gets the plain pairwise comparison label.
                    if (_viewModel.IsGroup)
                    {
                        str3 = Application.Current.Resources["AggregatedPairwiseComparisonMatrix"].ToString();
                    }
                    else
                    {
                        str3 = Application.Current.Resources["PairwiseComparisonMatrix"].ToString();
                    }
                    var str4 = str2 + (char)9 + str3 + (char)9 + str2;
                    worksheet.Cells[startRow, startCol].SetValue(str4);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.SeperatorLineCenterStyle);
                    startRow++;
                    startCol = 0;
                    var strEntityName = Application.Current.Resources["EntityOfCriteriaForPairwiseComparisonA"].ToString();
                    var str6 = Application.Current.Resources["PairwiseJudgmentsOfCriteriaForPairwiseComparisonA"].ToString();
                    var str7 = Application.Current.Resources["PairwiseComparisonResultsofCriteriaForPairwiseComparisonA"].ToString();
                    // The legend has three labels, each merged over three columns (0–2, 3–5, 6–8)
                    // and styled differently. startRow then skips a blank row before the first
                    // report.
                    worksheet.Cells[startRow, startCol,
                            startRow, startCol + 2]
                        .Merge();
                    worksheet.Cells[startRow, startCol].SetValue(strEntityName);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NormalCellRightBlueText);
                    startCol = startCol + 3;
                    worksheet.Cells[startRow, startCol,
                            startRow, startCol + 2]
                        .Merge();
                    worksheet.Cells[startRow, startCol].SetValue(str6);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NormalCellCenterAdjustedText);
                    startCol = startCol + 3;
                    worksheet.Cells[startRow, startCol,
                            startRow, startCol + 2]
                        .Merge();
                    worksheet.Cells[startRow, startCol].SetValue(str7);
                    XlsxHelper.WorksheetHelper.SetStyleName(worksheet, startRow, startCol,
                        Styles.NormalCellCenterFilledText);
                    startRow += 2;
                    startCol = 0;
                    // k numbers the experts from 1, after the 0 used for the aggregate above.
                    var k = 1; //专家
                    #region 专家成对比较矩阵

                    if (_viewModel.IsGroup)
                    {
                        if (_viewModel.Experts != null)
                            foreach (var expert in _viewModel.Experts)
                            {
                                // Each expert's report starts at the cursor and returns its row
                                // count, so the reports stack without overlap in the order of
                                // Experts.
                                var j = GenJudgmentReport(expert, k, false, startRow, startCol);

                                startRow += j;
                                k = k + 1;
                            }
                    }
                    else
                    {
                        // Without a group there is at most one expert, reported as number 1. When
                        // Expert is null, only the legend is written.
                        if (_viewModel.Expert != null)
                        {
                            var j = GenJudgmentReport(_viewModel.Expert, k, false, startRow, startCol);
                            startRow += j;
                            k = k + 1;
                        }
                    }
                    #endregion
                }
                #endregion

                // Protection is the final step, after every cell is written, using the password
                // constant from Const and the default protection options. A sheet that is already
                // protected is left as it is.
                if (worksheet != null && !worksheet.IsProtected)
                {
                    worksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd,
                        Telerik.Windows.Documents.Spreadsheet.Model.Protection.WorksheetProtectionOptions.Default);
                }
            }
        }
        #endregion
    }
}
