/*
 * Produces the caption text and the spreadsheet cells that present one judgement matrix in the
 * result report. GetMatrixHeaderText builds the caption from the project's element names, the
 * result's consistency figures and λmax. GenAMatrixReportTable writes the matrix through this
 * class's Xls helper methods, starting at a given cell, and returns how many rows it used. For
 * non-aggregated matrices it first marks the pairs whose result value differs from mat0 or was
 * filled in. ColumnHasAdjustOrFill then uses those marks to decide which columns are drawn as two
 * merged cells.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.Controls.Models;
using yaanp.XlsxHelper;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        /// <summary>
        /// Builds a multi-line caption with these lines in order: the upper element's name, the
        /// consistency, an optional adjustment note, an optional global-consistency line, and λmax.
        /// For node matrices the control element's name is added in parentheses after the upper
        /// element's name. With withBracket the figures follow " (" and end with " )"; otherwise
        /// they follow ": ".
        /// </summary>
        private string GetMatrixHeaderText(bool withBracket, JudgementMatrix jmFound, bool isCtrlMatrix, bool isNodeMatrix, bool isAggregated)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string text;
            try
            {
                text = _viewModel.Project.FindElement(jmFound.UpperElementId).Name;
                if (isNodeMatrix)
                {
                    string controlName = _viewModel.Project.FindElement(jmFound.ControlElementId).Name;
                    text = text + "(" + controlName + " )";
                }
            }
            catch (Exception)
            {
                // Any exception while resolving either element name shows an alert and returns an
                // empty caption rather than a partial one.
                CaliburnWindowManager.Alert("LostFileMatrix", "LostFile", MessageBoxButton.OK, MessageBoxImage.Hand);
                return "";
            }
            stringBuilder.Append(text);
            if (withBracket)
            {
                stringBuilder.Append(" (");
            }
            else
            {
                stringBuilder.Append(": ");
            }
            string str = Application.Current.Resources["TWEIGHT_N_4"].ToString();
            stringBuilder.Append(str);
            stringBuilder.Append(" ");
            stringBuilder.Append(jmFound.Result.Consistense.ToString("F2"));
            stringBuilder.Append("\n");
            // The note appears only for adjusted matrices. LINEARLY_ADJUST gets no note,
            // MODIFY_GIVING and IDEAL share one resource text, ALGEBRAICALLY_ADJUST gets another,
            // and any other algorithm adds nothing.
            if (jmFound.IsAdjusted && jmFound.Result.MatrixAdjustAlgorithm != MatrixAdjustAlgorithm.LINEARLY_ADJUST)
            {
                if (jmFound.Result.MatrixAdjustAlgorithm == MatrixAdjustAlgorithm.MODIFY_GIVING || jmFound.Result.MatrixAdjustAlgorithm == MatrixAdjustAlgorithm.IDEAL)
                {
                    string str2 = Application.Current.Resources["Matrix_giveAdjust"].ToString();
                    stringBuilder.Append(str2);
                    stringBuilder.Append("\n");
                }
                else if (jmFound.Result.MatrixAdjustAlgorithm == MatrixAdjustAlgorithm.ALGEBRAICALLY_ADJUST)
                {
                    string str3 = Application.Current.Resources["Matrix_myAdjust"].ToString();
                    stringBuilder.Append(str3);
                    stringBuilder.Append("\n");
                }
            }
            // The flag decides whether the global-consistency line is written. When showing
            // aggregate results it is false for non-aggregated matrices; in every other case it is
            // true for normal projects or for control matrices.
            bool flag;
            if (_viewModel.FromAggregateResult)
            {
                if (!isAggregated)
                {
                    flag = false;
                }
                else
                {
                    flag = _viewModel.ProjectType == ProjectType.ProjectNormal | isCtrlMatrix;
                }
            }
            else
            {
                flag = _viewModel.ProjectType == ProjectType.ProjectNormal | isCtrlMatrix;
            }
            if (flag)
            {
                string str6 = Application.Current.Resources["Chart_Axis_Y_Title"].ToString();
                string str7 = Application.Current.Resources["Chart_Axis_Y_Title_Recency"].ToString();
                stringBuilder.Append(str6);
                stringBuilder.Append("\"");
                // The goal element's name is written in quotes between the two title resources.
                stringBuilder.Append(_viewModel.Project.Network.Goal.Element.Name);
                stringBuilder.Append("\"");
                stringBuilder.Append(str7);
                stringBuilder.Append(": ");
                stringBuilder.Append(jmFound.Result.GlobalConsistense.ToString("F2"));
                stringBuilder.Append("\n");
            }
            stringBuilder.Append("λmax: ");
            stringBuilder.Append(jmFound.Result.LambdaMax.ToString("F2"));
            // Closes the bracket that was opened after the element name.
            if (withBracket)
            {
                stringBuilder.Append(" )");
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes one matrix as a table whose top-left cell is (curRow, curColumn) and returns the
        /// number of rows written. It returns 0 and writes nothing when there are no lower
        /// elements, only one element, or a result matrix whose row count differs from the element
        /// count; the last case also shows an alert. For n elements it writes n + 1 rows of n + 2
        /// logical cells.
        /// </summary>
        private int GenAMatrixReportTable(JudgementMatrix jm, bool isAggregated, int curRow, int curColumn)
        {
            if (jm.LowerElementsId == null)
            {
                return 0;
            }
            int startRow = curRow;
            int startColumn = curColumn;
            if (jm.LowerElementsId.Count <= 1)
            {
                return 0;
            }
            if (jm.LowerElementsId.Count != jm.Result.Matrix.Length)
            {
                CaliburnWindowManager.Alert("MatrixDimensionMismatch", "LostFile", MessageBoxButton.OK, MessageBoxImage.Hand);
                return 0;
            }
            // Stays null for aggregated matrices; the merge and style checks below read it only
            // when !isAggregated.
            AdjustOrFill[][] adjustOrFillFlags = null;
            if (!isAggregated)
            {
                adjustOrFillFlags = new AdjustOrFill[jm.LowerElementsId.Count][];
                for (int i = 0; i < jm.LowerElementsId.Count; i++)
                {
                    adjustOrFillFlags[i] = new AdjustOrFill[jm.LowerElementsId.Count];
                }
                for (int j = 0; j < jm.LowerElementsId.Count; j++)
                {
                    for (int k = 0; k < jm.LowerElementsId.Count; k++)
                    {
                        if (j == k)
                        {
                            adjustOrFillFlags[j][k] = AdjustOrFill.None;
                        }
                        else if (j < k)
                        {
                            // Only the upper triangle is compared, and each mark is mirrored to
                            // [k][j] so both halves agree. A pair counts as adjusted when the
                            // result value differs from mat0 by more than 1e-8. For example, 3.0
                            // against 2.5 is Adjust, while 3.0 against 3.000000001 is not.
                            if (Math.Abs(((double[])jm.Result.Matrix[j])[k] - ((double[])jm.Result.mat0[j])[k]) > 1E-08)
                            {
                                adjustOrFillFlags[j][k] = AdjustOrFill.Adjust;
                                adjustOrFillFlags[k][j] = AdjustOrFill.Adjust;
                            }
                            else
                            {
                                adjustOrFillFlags[j][k] = AdjustOrFill.None;
                                adjustOrFillFlags[k][j] = AdjustOrFill.None;
                            }
                            // Fill is checked after Adjust and overwrites it: a negative GetValue
                            // together with a positive result value marks the pair Fill. A failing
                            // lookup is ignored and leaves the Adjust or None mark in place.
                            try
                            {
                                string rowId = jm.LowerElementsId[j];
                                string colId = jm.LowerElementsId[k];
                                if (jm.GetValue(rowId, colId) < 0.0 && ((double[])jm.Result.Matrix[j])[k] > 0.0)
                                {
                                    adjustOrFillFlags[j][k] = AdjustOrFill.Fill;
                                    adjustOrFillFlags[k][j] = AdjustOrFill.Fill;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            // Row 0 and column 0 are header cells. Columns 1..n map to elements 0..n-1 through col
            // - 1, and column n + 1 never takes adjust or fill styling.
            for (int row = 0; row < jm.LowerElementsId.Count + 1; row++)
            {
                curColumn = startColumn;
                for (int col = 0; col < jm.LowerElementsId.Count + 2; col++)
                {
                    string valueTextOfMatrix = GetValueTextOfMatrix(jm, adjustOrFillFlags, row, col);
                    bool isAdjusted = false;
                    bool isFilled = false;
                    bool merged = false;
                    if (!isAggregated)
                    {
                        // A marked element column is merged with its right-hand neighbour in every
                        // row, header row included, so all rows keep the same width; curColumn
                        // then advances by two. Example: with n = 3 and only column 2 marked, each
                        // row spans six spreadsheet columns instead of five.
                        if (col > 0 && col < jm.LowerElementsId.Count + 1)
                        {
                            merged = ColumnHasAdjustOrFill(adjustOrFillFlags, col - 1);
                            if (merged)
                            {
                                XlsMerge(new CellIndex(curRow, curColumn), new CellIndex(curRow, curColumn + 1));
                            }
                        }
                        if (row > 0 && col > 0 && col != jm.LowerElementsId.Count + 1)
                        {
                            if (adjustOrFillFlags[row - 1][col - 1] == AdjustOrFill.Adjust)
                            {
                                isAdjusted = true;
                            }
                            else if (adjustOrFillFlags[row - 1][col - 1] == AdjustOrFill.Fill)
                            {
                                isFilled = true;
                            }
                        }
                    }
                    XlsSetValueAsText(curRow, curColumn, valueTextOfMatrix);
                    // Styles are chosen in this order: header row, header column, then the
                    // diagonal and lower triangle (col <= row), which are always plain. Adjusted
                    // or filled styling therefore appears only in the upper triangle.
                    if (row == 0 && col != 0)
                    {
                        XlsSetStyleName(curRow, curColumn, Styles.NodeRowHeaderLeftCellStyle);
                    }
                    else if (row != 0 && col == 0)
                    {
                        XlsSetStyleName(curRow, curColumn, Styles.NodeColumnHeaderLeftCellStyle);
                    }
                    else if (col <= row)
                    {
                        XlsSetStyleName(curRow, curColumn, Styles.NormalCellCenterText);
                    }
                    else if (isAdjusted)
                    {
                        XlsSetStyleName(curRow, curColumn, Styles.NormalCellCenterAdjustedText);
                    }
                    else if (isFilled)
                    {
                        XlsSetStyleName(curRow, curColumn, Styles.NormalCellCenterFilledText);
                    }
                    else
                    {
                        XlsSetStyleName(curRow, curColumn, Styles.NormalCellCenterText);
                    }
                    if (merged)
                    {
                        curColumn += 2;
                    }
                    else
                    {
                        curColumn++;
                    }
                }
                curRow++;
            }
            // For a written table this equals n + 1, for example 4 for three elements.
            return curRow - startRow;
        }

        /// <summary>
        /// Returns true as soon as any row holds Adjust or Fill in the given column. Because the
        /// marks are mirrored, this holds whenever that element is part of any marked pair. Every
        /// row must be non-null and long enough to index the column.
        /// </summary>
        private bool ColumnHasAdjustOrFill(AdjustOrFill[][] adjustOrFillFlagOfMatrix, int column)
        {
            int i = 0;
            while (i < adjustOrFillFlagOfMatrix.Length)
            {
                if (adjustOrFillFlagOfMatrix[i][column] == AdjustOrFill.Adjust)
                {
                    return true;
                }
                if (adjustOrFillFlagOfMatrix[i][column] == AdjustOrFill.Fill)
                {
                    return true;
                }
                i++;
            }
            return false;
        }
    }
}
