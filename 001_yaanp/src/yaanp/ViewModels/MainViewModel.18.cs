/*
 * Writes one pairwise-comparison table into an NPOI Excel sheet, given a list of related element
 * pairs. The table has a title row, then a header row, then one row per pair. Each pair row has
 * left text, a mirrored strip of scale cells and right text. How many scale cells the strip holds
 * is set by the model's scale type, and that width also sizes the merged middle header. The method
 * can zero row heights to hide the table, or grow rows to fit their text. It returns the number of
 * rows it wrote, so the caller can place the next content below it.
 */
using AnpLib;
using JudgementMatrix = AnpLib.JudgementMatrix;
using Caliburn.Micro;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        int InsertXlsTable(bool hideThisMatrix, HSSFWorkbook workBook, ISheet workSheet, int curRowPara, int curColPara, int mergeCols, string tableTitle, string tableHeaderLeft, string tableHeaderRight, string tableHeaderMiddle, string upperId, string clusterIdOfUpperElement, string ownerId, List<Models.RelativeInfo> ris, int rowWidthForHeightCalc, bool autoHeightOfRelativeRow)
        {
            // Number of scale cells in the middle strip. Each value equals the cells written per
            // pair row below: Scale9 gives 8 left + 1 centre + 8 right = 17, Scale5 gives 4+1+4 =
            // 9, Scale3 gives 2+1+2 = 5, and Scale1 gives 1+1+1 = 3. The header merge and the
            // column arithmetic both depend on this count staying equal to the cells actually
            // written.
            int judgementInfoWidth = 17;

            switch (_model.PairwiseScaleType.TypeOfScale)
            {
                case JudgementMatrix.ScaleType.Scale9:
                    {
                        judgementInfoWidth = 17;
                        break;
                    }
                case JudgementMatrix.ScaleType.Scale5:
                    {
                        judgementInfoWidth = 9;
                        break;
                    }
                case JudgementMatrix.ScaleType.Scale3:
                    {
                        judgementInfoWidth = 5;
                        break;
                    }
                case JudgementMatrix.ScaleType.Scale1:
                    {
                        judgementInfoWidth = 3;
                        break;
                    }
                default:
                    {
                        judgementInfoWidth = 17;
                        break;
                    }
            }

            // Working cursors start at the caller's origin; curColPara is kept unchanged because
            // each pair row resets curCol back to it.
            int curRow = curRowPara;

            int curCol = curColPara;

            IRow row = null;

            ICell cell = null;

            // Counts every row written (title, header and each pair) and is the return value, so a
            // list of 3 pairs returns 5.
            int tableRows = 0;

            // The title spans mergeCols + 1 columns starting at curCol.
            MergeCells(workSheet, curRow, curCol, curRow, curCol + mergeCols);

            row = workSheet.CreateRow(curRow);

            // A zero row height hides the row while still keeping its cells in the sheet; the same
            // is done for the header and every pair row.
            if (hideThisMatrix)
            {
                row.HeightInPoints = 0;
            }

            cell = row.CreateCell(curCol);

            cell.CellStyle = _tableTitleStyleInner;

            cell.SetCellValue(tableTitle);

            curRow++;

            tableRows++;

            // Left header block is two columns wide, matching the two-column merge of each pair's
            // left text below.
            MergeCells(workSheet, curRow, curCol, curRow, curCol + 1);

            row = workSheet.CreateRow(curRow);

            if (hideThisMatrix)
            {
                row.HeightInPoints = 0;
            }

            cell = row.CreateCell(curCol);

            cell.CellStyle = _tableHeaderStyleInner;

            cell.SetCellValue(tableHeaderLeft);

            // Filler cells inside a merged range get the same style as the first cell, so every
            // cell of the range carries the header styling.
            cell = row.CreateCell(curCol + 1);

            cell.CellStyle = _tableHeaderStyleInner;

            cell.SetCellValue("");

            // Step past the two left columns to where the scale strip begins.
            curCol += 2;

            // Middle header covers exactly judgementInfoWidth columns; with Scale9 starting at
            // column 2 it spans columns 2..18.
            MergeCells(workSheet, curRow, curCol, curRow, curCol + judgementInfoWidth - 1);

            cell = row.CreateCell(curCol);

            cell.CellStyle = _tableHeaderStyleInner;

            cell.SetCellValue(tableHeaderMiddle);

            for (int i = 1; i < judgementInfoWidth; i++)
            {
                cell = row.CreateCell(curCol + i);

                cell.CellStyle = _tableHeaderStyleInner;

                cell.SetCellValue("");
            }

            // Right header begins right after the strip and, like the left one, is two columns
            // wide.
            curCol += judgementInfoWidth;

            MergeCells(workSheet, curRow, curCol, curRow, curCol + 1);

            cell = row.CreateCell(curCol);

            cell.CellStyle = _tableHeaderStyleInner;

            cell.SetCellValue(tableHeaderRight);

            cell = row.CreateCell(curCol + 1);

            cell.CellStyle = _tableHeaderStyleInner;

            cell.SetCellValue("");

            curRow++;

            tableRows++;

            // Placeholder text: cells on the left half of the strip get the left placeholder as a
            // prefix, and cells on the right half get the right placeholder as a suffix. The
            // centre cell gets neither.
            var judgementInfo = "{{LEFT}}";

            var addonJudgementInfo = "{{RIGHT}}";

            foreach (var pair in ris)
            {
                row = workSheet.CreateRow(curRow);

                if (hideThisMatrix)
                {
                    row.HeightInPoints = 0;
                }

                // Columns 0, 1 and 2 always receive the row's identifiers (owner id, left id,
                // right id) in no-wrap style, regardless of curColPara; the visible table itself
                // is laid out from curColPara.
                cell = row.CreateCell(0);

                cell.CellStyle = _noWrapTextStyleInner;

                string id;

                // A blank or whitespace-only ownerId is treated as absent. For example, upperId
                // "A" with ownerId "B" gives "A--B", while ownerId " " gives just "A".
                if (ownerId != null && ownerId.Trim().Length > 0)
                {
                    id = upperId + "--" + ownerId;
                }
                else
                {
                    id = upperId;
                }

                cell.SetCellValue(id);

                cell = row.CreateCell(1);

                cell.CellStyle = _noWrapTextStyleInner;

                cell.SetCellValue(pair.LeftId);

                cell = row.CreateCell(2);

                cell.CellStyle = _noWrapTextStyleInner;

                cell.SetCellValue(pair.RightId);

                // Rewind to the table's first column for this pair row.
                curCol = curColPara;

                MergeCells(workSheet, curRow, curCol, curRow, curCol + 1);

                cell = row.CreateCell(curCol);

                cell.CellStyle = _tableRowHeaderLeftContentStyle;

                cell.SetCellValue(pair.LeftText);

                curCol++;

                // Second column of the merged left-text range; it is styled but left without a
                // value.
                cell = row.CreateCell(curCol);

                cell.CellStyle = _tableRowHeaderLeftContentStyle;

                curCol++;

                // The strip mirrors around a centre cell: styles step down from the highest scale
                // value to 2, then comes the style-1 centre cell, then the styles step back up.
                // Only the block whose scale type matches runs, and each cell advances curCol by
                // one.
                if (_model.PairwiseScaleType.TypeOfScale == JudgementMatrix.ScaleType.Scale9)
                {
                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale9Style;

                    cell.SetCellValue($"{judgementInfo}17582248");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale8Style;

                    cell.SetCellValue($"{judgementInfo}17582201");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale7Style;

                    cell.SetCellValue($"{judgementInfo}17582326");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale6Style;

                    cell.SetCellValue($"{judgementInfo}17582111");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale5Style;

                    cell.SetCellValue($"{judgementInfo}17582288");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale4Style;

                    cell.SetCellValue($"{judgementInfo}17582283");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale3Style;

                    cell.SetCellValue($"{judgementInfo}17582365");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue($"{judgementInfo}17582238");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale1Style;

                    // Centre cell of the strip carries no left or right placeholder.
                    cell.SetCellValue("17582359");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue("17582238" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale3Style;

                    cell.SetCellValue("17582365" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale4Style;

                    cell.SetCellValue("17582283" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale5Style;

                    cell.SetCellValue("17582288" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale6Style;

                    cell.SetCellValue("17582111" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale7Style;

                    cell.SetCellValue("17582326" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale8Style;

                    cell.SetCellValue("17582201" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale9Style;

                    cell.SetCellValue("17582248" + $"{addonJudgementInfo}");

                    curCol++;
                }

                // Scale5 strip: styles 5..2, centre 1, then 2..5 (nine cells).
                if (_model.PairwiseScaleType.TypeOfScale == JudgementMatrix.ScaleType.Scale5)
                {
                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale5Style;

                    cell.SetCellValue($"{judgementInfo}17582288");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale4Style;

                    cell.SetCellValue($"{judgementInfo}17582283");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale3Style;

                    cell.SetCellValue($"{judgementInfo}17582365");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue($"{judgementInfo}17582238");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale1Style;

                    cell.SetCellValue("17582359");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue("17582238" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale3Style;

                    cell.SetCellValue("17582365" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale4Style;

                    cell.SetCellValue("17582283" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale5Style;

                    cell.SetCellValue("17582288" + $"{addonJudgementInfo}");

                    curCol++;
                }

                // Scale3 strip: styles 3, 2, centre 1, then 2, 3 (five cells).
                if (_model.PairwiseScaleType.TypeOfScale == JudgementMatrix.ScaleType.Scale3)
                {
                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale3Style;

                    cell.SetCellValue($"{judgementInfo}17582365");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue($"{judgementInfo}17582238");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale1Style;

                    cell.SetCellValue("17582359");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue("17582238" + $"{addonJudgementInfo}");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale3Style;

                    cell.SetCellValue("17582365" + $"{addonJudgementInfo}");

                    curCol++;
                }

                // Scale1 strip has three cells and uses the style-2 look on both sides of the
                // style-1 centre.
                if (_model.PairwiseScaleType.TypeOfScale == JudgementMatrix.ScaleType.Scale1)
                {
                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue($"{judgementInfo}17582238");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale1Style;

                    cell.SetCellValue("17582359");

                    curCol++;

                    cell = row.CreateCell(curCol);

                    cell.CellStyle = _tableScale2Style;

                    cell.SetCellValue("17582238" + $"{addonJudgementInfo}");

                    curCol++;
                }

                // After the strip, curCol points at the first right-text column, so the right text
                // lines up under the right header.
                MergeCells(workSheet, curRow, curCol, curRow, curCol + 1);

                cell = row.CreateCell(curCol);

                cell.CellStyle = _tableRowHeaderRightContentStyle;

                cell.SetCellValue(pair.RightText);

                curCol++;

                cell = row.CreateCell(curCol);

                cell.CellStyle = _tableRowHeaderRightContentStyle;

                // Row height is the largest of the heights reported for the left text, the right
                // text and the current cell's text, with a floor of 32 points. For example, left
                // 20, right 45 and middle 10 give 45, while all three under 32 give 32.
                if (autoHeightOfRelativeRow)
                {
                    // Left and right texts are measured at a width of 8; the middle measure uses
                    // rowWidthForHeightCalc - 9.
                    float leftHeight = GetExcelCellAutoHeight(pair.LeftText.Trim(), 8);

                    float rightHeight = GetExcelCellAutoHeight(pair.RightText.Trim(), 8);

                    float rowHeightByLeftAndRigh = leftHeight >= rightHeight ? leftHeight : rightHeight;

                    float middleNumHight = GetExcelCellAutoHeight(cell.ToString(), (rowWidthForHeightCalc - 9));

                    float rowLastHeight = rowHeightByLeftAndRigh >= middleNumHight ? rowHeightByLeftAndRigh : middleNumHight;

                    // Hidden tables skip resizing so their zero height set earlier is kept.
                    if (!hideThisMatrix)
                    {
                        if (rowLastHeight > 32)
                        {
                            row.HeightInPoints = rowLastHeight;
                        }
                        else
                        {
                            row.HeightInPoints = 32;
                        }
                    }
                }

                // Move down one row for the next pair; curCol is reset at the start of each pair
                // row, so it needs no reset here.
                curRow++;

                tableRows++;
            }

            // Equals 2 + ris.Count; an empty list still writes the title and header and returns 2.
            return tableRows;
        }
    }
}
