/*
 * Fills the check-result lists and draws the judgement-matrix grid of the matrix check window.
 * RebindViewByResultType keeps only the check results of one type, turns each into a display row,
 * and places them in the view-model collection and list box for that type. The VirtualGrid
 * handlers draw either the by-type or the by-expert current matrix, depending on
 * SelectedMatrixViewTypeIndex. The per-cell flags in _adjustOrFillFlagOfMatrix choose both the
 * cell text format and the overlay brush, so they must match the matrix being drawn.
 */
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using yaanp.Controls.Models;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        #region 检验结果列表附属行为

        /// <summary>
        /// 检验结果列表改变选项时，
        /// </summary>
        /// <param name="checkType"></param>
        /// <returns></returns>
        int RebindViewByResultType(MatrixCheckResultType checkType)
        {
            // Display rows for the requested type; counter ends equal to items.Count and is the
            // method's return value.
            List<MatrixInfoForCheck> items = new List<MatrixInfoForCheck>();
            int counter = 0;
            foreach (MatrixCheckResult item in _resultsOfMatrixCheck)
            {
                // Results of other types are skipped, so an empty result list, or no match, yields
                // an empty collection and a return value of 0.
                if (item.ResultType != checkType)
                    continue;
                else
                {
                    string desc;
                    // The changed elements are appended only when their text is non-empty, with no
                    // separator: short text "X" plus elements "a,b" gives "Xa,b".
                    if (item.ChangeJudgementElements != null && item.ChangeJudgementElements.ToString().Length > 0)
                        desc = item.ShortDescription + item.ChangeJudgementElements;
                    else
                        desc = item.ShortDescription;

                    string badMatrixName;
                    try
                    {
                        // Any exception from the node lookup leaves the name blank instead of
                        // stopping the rebuild of the whole list.
                        badMatrixName = _mainModel.AnpModelData.GetElementById(item.NodeId).MainText;
                    }
                    catch (Exception)
                    {
                        //不处理，这无关紧要。
                        badMatrixName = "";
                    }

                    string expert = "";
                    // The first expert whose dictionary contains the matrix id supplies the name;
                    // if none does, the name stays empty. item.ExpertId is passed on separately
                    // and is not compared here.
                    foreach (Expert e in _mainModel.Experts)
                    {
                        if (e.JudgementMatrixIdDictionry.ContainsKey(item.MatrixId))
                        {
                            expert = e.Name;
                            break;
                        }
                    }

                    MatrixInfoForCheck itemInfo = new MatrixInfoForCheck(item.MatrixShortName.ToString(), desc, item.ExpertId, expert, badMatrixName, item.Description);
                    items.Add(itemInfo);

                    counter++;
                }
            }
            // Each result type has its own view-model collection and list box, and assigning a new
            // collection replaces the old list. After the swap, the first entry is selected when
            // the list box has any items; an empty list box leaves its selection unchanged.
            switch (checkType)
            {
                case MatrixCheckResultType.StructureInconsistency:
                    _viewModel.MatricesOfViewByTypeMinChangeConsistent = new System.Collections.ObjectModel.ObservableCollection<MatrixInfoForCheck>(items);
                    if (ListBoxMatricesOfViewByTypeMinChangeConsistent.Items != null && ListBoxMatricesOfViewByTypeMinChangeConsistent.Items.Count > 0)
                        ListBoxMatricesOfViewByTypeMinChangeConsistent.SelectedItem = ListBoxMatricesOfViewByTypeMinChangeConsistent.Items[0];
                    break;
                case MatrixCheckResultType.StructureNeedAdjust:
                    _viewModel.MatricesOfViewByTypeMinChangeInconsistent = new System.Collections.ObjectModel.ObservableCollection<MatrixInfoForCheck>(items);
                    if (ListBoxMatricesOfViewByTypeMinChangeInconsistent.Items != null && ListBoxMatricesOfViewByTypeMinChangeInconsistent.Items.Count > 0)
                        ListBoxMatricesOfViewByTypeMinChangeInconsistent.SelectedItem = ListBoxMatricesOfViewByTypeMinChangeInconsistent.Items[0];
                    break;
                case MatrixCheckResultType.BASShould1AndNotEqual:
                    _viewModel.MatricesOfViewByTypeOptimalDirectionChangeOne = new System.Collections.ObjectModel.ObservableCollection<MatrixInfoForCheck>(items);
                    if (ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.Items != null && ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.Items.Count > 0)
                        ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.SelectedItem = ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.Items[0];
                    break;
                case MatrixCheckResultType.RelativeImportanceAdjacentEstimateTooBig:
                    _viewModel.MatricesOfViewByTypeOptimalDirectionChangeMulti = new System.Collections.ObjectModel.ObservableCollection<MatrixInfoForCheck>(items);
                    if (ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.Items != null && ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.Items.Count > 0)
                        ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.SelectedItem = ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.Items[0];
                    break;
                case MatrixCheckResultType.StructureOptimalDirectionNeedAdjust:
                    _viewModel.MatricesOfViewByTypeOptimalDirectionChangeInconsistence = new System.Collections.ObjectModel.ObservableCollection<MatrixInfoForCheck>(items);
                    if (ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.Items != null && ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.Items.Count > 0)
                        ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.SelectedItem = ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.Items[0];
                    break;
                case MatrixCheckResultType.StructureConsistencyJudgementSystemCantUse:
                    _viewModel.MatricesOfViewByTypeAcceptableNoConsistent = new System.Collections.ObjectModel.ObservableCollection<MatrixInfoForCheck>(items);
                    if (ListBoxMatricesOfViewByTypeAcceptableNoConsistent.Items != null && ListBoxMatricesOfViewByTypeAcceptableNoConsistent.Items.Count > 0)
                        ListBoxMatricesOfViewByTypeAcceptableNoConsistent.SelectedItem = ListBoxMatricesOfViewByTypeAcceptableNoConsistent.Items[0];
                    break;
                // Types without a case still have their rows built and counted, but the rows are
                // not shown anywhere.
                default:
                    break;
            }
            // The count equals the number of results of this type, whether or not a case above
            // displayed them.
            return counter;
        }
        #endregion

        #region 事件代理

        /// <summary>
        /// Grid layout with n = LowerElementsId.Count: row 0 and column 0 hold element labels, rows
        /// and columns 1..n hold the matrix, and column n+1 holds weights. For n = 3, cell (2,3)
        /// shows Data[1][2] and cell (2,4) shows Weights[1].
        /// </summary>
        private void VirtualGridMatrix_OnCellValueNeeded(object sender, CellValueEventArgs e)
        {
            JudgementMatrix m;
            // Index 0 selects the by-type matrix; any other index selects the by-expert matrix.
            if (_viewModel.SelectedMatrixViewTypeIndex == 0)
                m = _currentMatrixOfViewByType;
            else
                m = _currentMatrixOfViewByExpert;

            if (m == null)
            {
                e.Value = "";
                return;
            }

            // With no lower elements there is nothing to lay out, so every cell is blank.
            if (m.LowerElementsId == null || m.LowerElementsId.Count <= 0)
            {
                e.Value = "";
                return;
            }

            int count = m.LowerElementsId.Count;

            //矩阵右侧附加列
            if (e.RowIndex >= count + 1 || e.ColumnIndex >= count + 1)
            {
                // Outside the n×n area only column n+1 gets a value. Other cells, such as row n+1
                // at columns up to n, return without setting e.Value.
                if (e.ColumnIndex != count + 1)
                    return;
                if (e.RowIndex == 0)
                {
                    e.Value = "";
                    return;
                }
                if (m.JudgementData == null || m.JudgementData.Weights == null)
                {
                    e.Value = "";
                    return;
                }
                // Row r shows Weights[r-1] to four decimals. Rows past the end of the weights
                // array, including row n+1 when there are n weights, are blank.
                if (e.RowIndex <= m.JudgementData.Weights.Length)
                    e.Value = m.JudgementData.Weights[e.RowIndex - 1].ToString("F4");
                else
                    e.Value = "";
                return;
            }

            //列标签
            if (e.RowIndex == 0)
            {
                if (e.ColumnIndex == 0)
                {
                    e.Value = "";
                    return;
                }
                try
                {
                    // Column c is labelled with the element id at c-1; a failed lookup or a bad
                    // index gives a blank header.
                    string t = _mainModel.AnpModelData.GetElementById(m.LowerElementsId[e.ColumnIndex - 1]).MainText;
                    e.Value = t;
                }
                catch (Exception)
                {
                    e.Value = "";
                }
                return;
            }

            //行标签
            if (e.ColumnIndex == 0)
            {
                try
                {
                    // Row labels use the same lookup, with row index r-1.
                    string t = _mainModel.AnpModelData.GetElementById(m.LowerElementsId[e.RowIndex - 1]).MainText;
                    e.Value = t;
                }
                catch (Exception)
                {
                    e.Value = "";
                }
                return;
            }

            //矩阵内容
            try
            {
                if (e.RowIndex == e.ColumnIndex)
                {
                    // The diagonal is always shown as the number 1 and is never read from Data;
                    // other cells get strings.
                    e.Value = 1d;
                }
                else
                {
                    // Data holds the current estimates and OriginalMatrixData the original
                    // judgements; both use the grid index minus one.
                    double estimateValue = m.JudgementData.Data[e.RowIndex - 1][e.ColumnIndex - 1];
                    double originalValue = m.JudgementData.OriginalMatrixData[e.RowIndex - 1][e.ColumnIndex - 1];
                    // A negative estimate is shown as a blank cell before the flag is consulted.
                    if (estimateValue < 0)
                    {
                        e.Value = "";
                    }
                    else if (_adjustOrFillFlagOfMatrix[e.RowIndex - 1][e.ColumnIndex - 1] == AdjustOrFill.NotChange)
                    {
                        // NotChange cells show "estimate/original". When
                        // IsMainModelContainsUndoCommand is true, both values are rendered through
                        // Fraction; otherwise they use four decimals, so 0.5 and 0.33333 give
                        // "0.5000/0.3333".
                        if (_viewModel.IsMainModelContainsUndoCommand)
                        {
                            Fraction f = new Fraction(estimateValue, "F4", true);
                            Fraction original = new Fraction(originalValue, "F4", true);
                            e.Value = f.ToString() + "/" + original.ToString() + "";
                        }
                        else
                        {
                            e.Value = estimateValue.ToString("F4") + "/" + originalValue.ToString("F4") + "";
                        }
                    }
                    else if (_adjustOrFillFlagOfMatrix[e.RowIndex - 1][e.ColumnIndex - 1] == AdjustOrFill.Fill)
                    {
                        // Fill cells show only the current estimate, in the same Fraction or
                        // four-decimal form.
                        if (_viewModel.IsMainModelContainsUndoCommand)
                        {
                            Fraction f = new Fraction(estimateValue, "F4", true);
                            e.Value = f.ToString() + "";
                        }
                        else
                        {
                            e.Value = estimateValue.ToString("F4") + "";
                        }
                    }
                    else
                    {
                        // Any other flag value also shows only the estimate; the text is the same
                        // as for Fill, and only the overlay brush differs.
                        if (_viewModel.IsMainModelContainsUndoCommand)
                        {
                            Fraction f = new Fraction(estimateValue, "F4", true);
                            e.Value = f.ToString();
                        }
                        else
                        {
                            e.Value = estimateValue.ToString("F4");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a null JudgementData, a null flag array or an index beyond
                // the data or flag arrays, blanks the cell.
                e.Value = "";
            }
        }

        private void VirtualGridMatrix_OnHeaderValueNeeded(object sender, HeaderValueEventArgs e)
        {

        }

        private void VirtualGridMatrix_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Registers the three brushes that OnCellDecorationsNeeded assigns as OverlayBrush.
        /// </summary>
        private void VirtualGridMatrix_OnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            e.Brushes.Add(AnpAppColors.MatrixOptimalDirectionChangeOneBrush);
            e.Brushes.Add(AnpAppColors.MatrixStructureUseAcceptableBrush);
            e.Brushes.Add(AnpAppColors.MatrixStructureNeedAdjustBrush);
        }

        private void VirtualGridMatrix_OnCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            // Without a flag array no cell is decorated.
            if (_adjustOrFillFlagOfMatrix == null)
                return;
            // Header cells, the diagonal and the lower triangle all get
            // MatrixOptimalDirectionChangeOneBrush; only the strict upper triangle is coloured by
            // its flag.
            if (e.Cell.RowIndex == 0 || e.Cell.ColumnIndex == 0)
            {
                e.OverlayBrush = AnpAppColors.MatrixOptimalDirectionChangeOneBrush;
                return;
            }
            if (e.Cell.RowIndex >= e.Cell.ColumnIndex)
            {
                e.OverlayBrush = AnpAppColors.MatrixOptimalDirectionChangeOneBrush;
                return;
            }
            // Both the row and the column index are checked against the outer length of the flag
            // array, so the weight column n+1 stays undecorated when the array has n rows. Within
            // the upper triangle, NotChange takes the acceptable brush, Fill takes the need-adjust
            // brush, and anything else takes the change-one brush.
            if (e.Cell.RowIndex - 1 >= _adjustOrFillFlagOfMatrix.Length)
                return;
            if (e.Cell.ColumnIndex - 1 >= _adjustOrFillFlagOfMatrix.Length)
                return;

            //右上三角数据
            if (_adjustOrFillFlagOfMatrix[e.Cell.RowIndex - 1][e.Cell.ColumnIndex - 1] == AdjustOrFill.NotChange)
                e.OverlayBrush = AnpAppColors.MatrixStructureUseAcceptableBrush;
            else if (_adjustOrFillFlagOfMatrix[e.Cell.RowIndex - 1][e.Cell.ColumnIndex - 1] == AdjustOrFill.Fill)
                e.OverlayBrush = AnpAppColors.MatrixStructureNeedAdjustBrush;
            else
                e.OverlayBrush = AnpAppColors.MatrixOptimalDirectionChangeOneBrush;
        }

        #endregion
    }
}
