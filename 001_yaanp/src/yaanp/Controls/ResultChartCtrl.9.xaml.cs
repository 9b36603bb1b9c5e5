/*
 * Drives a virtual grid that shows one pairwise judgement matrix for the selected expert, and
 * handles the list selections that decide which matrix and which expert are shown. The matrix-list
 * and expert-list handlers store the chosen MatrixInfo and ExpertInfo in shared fields. They then
 * resolve the Expert object: the single current expert, a group member matched by name, or the
 * aggregated expert. Each handler sets the view model's aggregated flag where it applies and
 * passes the expert to RebindMatrixToMatrixView. The grid pulls every cell through the
 * value-needed callback, which reads _currentMatrix, its computed result matrix and
 * _adjustOrFillFlagOfMatrix, and shows blanks when these are missing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

using AnpLib.Utilities;
using MessageBox = System.Windows.MessageBox;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using yaanp.Controls.Models;
using yaanp.Controls.ViewModels;

namespace yaanp.Controls
{
    /// <summary>
    ///     Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// ExpertInfo name that both selection handlers map to _expertAggr before searching
        /// Experts, so in group mode an entry with this name is never looked up among the experts.
        /// </summary>
        private const string AggregatedExpertName = "Aggregate";

        /// <summary>
        /// Grid layout for n lower elements: row 0 and column 0 hold element names, cells (1..n,
        /// 1..n) hold matrix entries, and row n+1 holds the weights. For n = 3, row 4 column 0
        /// shows "Weights" and row 4 columns 1..3 show WeightinessScales[0..2].
        /// </summary>
        private void VirtualGridMatrix_OnCellValueNeeded(object sender, CellValueEventArgs e)
        {
            // With no matrix, or a matrix with no lower elements, every requested cell is blank.
            if (_currentMatrix == null)
            {
                e.Value = "";
                return;
            }
            else if (_currentMatrix.LowerElementsId == null ||
                     _currentMatrix.LowerElementsId.Count() <= 0)
            {
                e.Value = "";
                return;
            }

            int count = _currentMatrix.LowerElementsId.Count();
            // Outside the n x n block only the weights row gets a value; other out-of-range cells
            // return without setting e.Value.
            if (e.ColumnIndex >= count + 1 || e.RowIndex >= count + 1)
            {
                if (e.RowIndex != count + 1) return;
                if (e.ColumnIndex == 0)
                {
                    e.Value = "Weights";
                    return;
                }
                // Columns beyond the weights array show blank, e.g. column n+1 when there are n
                // weights.
                if (_currentMatrix.CalcResultMatrix == null ||
                    _currentMatrix.CalcResultMatrix.WeightinessScales == null ||
                    e.ColumnIndex > _currentMatrix.CalcResultMatrix.WeightinessScales.Length)
                {
                    e.Value = "";
                    return;
                }
                // Column c maps to weight c-1 because column 0 is the label column.
                e.Value = _currentMatrix.CalcResultMatrix.WeightinessScales[e.ColumnIndex - 1].ToString("#.#######");
                return;
            }
            else if (e.ColumnIndex == 0 && e.RowIndex == 0)
            {
                e.Value = "";
                return;
            }
            else if (e.ColumnIndex == 0)
            {
                // Row header: row r names the element LowerElementsId[r-1], and any lookup failure
                // leaves the header blank.
                string x = "";
                try
                {
                    x = _viewModel.AnpModelData.GetElementById(_currentMatrix.LowerElementsId[e.RowIndex - 1]).MainText;
                }
                catch (Exception)
                {
                }
                e.Value = x;
                return;
            }
            else if (e.RowIndex == 0)
            {
                // Column header mirrors the row header, using LowerElementsId[c-1].
                string x = "";
                try
                {
                    x = _viewModel.AnpModelData.GetElementById(_currentMatrix.LowerElementsId[e.ColumnIndex - 1]).MainText;
                }
                catch (Exception)
                {
                }
                e.Value = x;
                return;
            }

            try
            {
                // Diagonal cells are fixed at 1 without reading the result matrix.
                if (e.ColumnIndex == e.RowIndex)
                {
                    e.Value = 1d;
                    return;
                }

                // Column index is passed first, then row, both shifted by one to skip the header
                // row and column.
                double value = _currentMatrix.CalcResultMatrix.GetMatrixValueByIndex(e.ColumnIndex - 1, e.RowIndex - 1);
                double originalValue = _currentMatrix.CalcResultMatrix.GetNoAdjustedMatrixValueByIndex(e.ColumnIndex - 1, e.RowIndex - 1);
                // The flag decides the text: None shows the current value with the unadjusted
                // value in parentheses, Fill appends an asterisk, and any other flag shows the
                // value alone.
                AdjustOrFill flag = _adjustOrFillFlagOfMatrix[e.ColumnIndex - 1][e.RowIndex - 1];

                // A negative stored value is shown as a dash whatever the flag.
                if (value < 0d)
                {
                    e.Value = "-";
                }
                else if (flag == AdjustOrFill.None)
                {
                    // The view model switch chooses fraction or decimal display; decimals show up
                    // to seven fractional digits, and the same pattern is passed to Fraction.
                    if (_viewModel.IsFractionValueInMatrix)
                    {
                        Fraction x = new Fraction(value, "#.#######", true);
                        Fraction y = new Fraction(originalValue, "#.#######", true);
                        e.Value = x.ToString() + " (" + y.ToString() + ")";
                    }
                    else
                    {
                        e.Value = value.ToString("#.#######") + " (" +
                                  originalValue.ToString("#.#######") + ")";
                    }
                }
                else if (flag == AdjustOrFill.Fill)
                {
                    if (_viewModel.IsFractionValueInMatrix)
                    {
                        Fraction x = new Fraction(value, "#.#######", true);
                        e.Value = x.ToString() + "*";
                    }
                    else
                    {
                        e.Value = value.ToString("#.#######") + "*";
                    }
                }
                else
                {
                    if (_viewModel.IsFractionValueInMatrix)
                    {
                        Fraction x = new Fraction(value, "#.#######", true);
                        e.Value = x.ToString();
                    }
                    else
                    {
                        e.Value = value.ToString("#.#######");
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in lookup or formatting, including a missing result matrix or flag
                // array, blanks the cell.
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
        /// Handles picking a matrix: stores it as _currentMatrixInfo, picks a default expert if
        /// none has been chosen yet, resolves the Expert and rebinds the grid.
        /// </summary>
        private void ListBoxMatrices_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel.AnpModelData == null)
                return;
            // Only a single MatrixInfo selection is handled; clearing the selection or selecting
            // another item type leaves the current view unchanged.
            if (e.AddedItems == null || e.AddedItems.Count != 1 ||
                !(e.AddedItems[0] is MatrixInfo))
                return;
            MatrixInfo matrixInfo = (MatrixInfo)(e.AddedItems[0]);
            _currentMatrixInfo = matrixInfo;
            Expert expert = null;
            // On the first selection the handler falls back to the first ExpertInfo, so the expert
            // resolution below has a name to match.
            if (_currentExpertInfo == null)
            {
                if (!_viewModel.IsGroup)
                {
                    _currentExpertInfo = _viewModel.ExpertInfos[0];
                }
                else
                {
                    if (_viewModel.Experts == null)
                    {
                        MessageBox.Show("信息不存在", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (_viewModel.ExpertInfos == null || _viewModel.ExpertInfos.Count() <= 0)
                    {
                        MessageBox.Show("专家信息不存在", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    _currentExpertInfo = _viewModel.ExpertInfos[0];
                }
            }
            // Non-group mode always uses CurrentExpert, whatever ExpertInfo is chosen, and turns
            // the aggregated state off.
            if (!_viewModel.IsGroup)
            {
                expert = _viewModel.CurrentExpert;
                if (DataContext != null)
                    ((ResultChartCtrlViewModel)DataContext).IsAggregatedExpertShown = false;
            }
            else
            {
                if (_viewModel.Experts == null)
                {
                    MessageBox.Show("信息不存在", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The aggregate entry is served by _expertAggr; if that is null, a message box is
                // shown and nothing is rebound.
                if (_currentExpertInfo.Name == AggregatedExpertName)
                {
                    if (_expertAggr == null)
                    {
                        MessageBox.Show("专家信息未初始化", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    expert = _expertAggr;
                    if (DataContext != null)
                        ((ResultChartCtrlViewModel)DataContext).IsAggregatedExpertShown = true;
                }
                else
                {
                    // 不要直接从AnpEntities中获取判断矩阵
                    foreach (var temp in _viewModel.Experts)
                    {
                        // The first expert whose Name equals the selected name wins; with no
                        // match, expert stays null and null is passed to RebindMatrixToMatrixView.
                        if (temp.Name == _currentExpertInfo.Name)
                        {
                            expert = temp;
                            break;
                        }
                    }
                    if (DataContext != null)
                        ((ResultChartCtrlViewModel)DataContext).IsAggregatedExpertShown = false;
                }
            }
            RebindMatrixToMatrixView(expert);
        }

        /// <summary>
        /// Handles picking an expert. It needs a MatrixInfo selected in ListBoxMatrices and
        /// re-reads it into _currentMatrixInfo. It then resolves the expert the same way as the
        /// matrix handler, but without the default-expert fallback, since the expert comes from the
        /// selection.
        /// </summary>
        private void ListBoxExperts_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count != 1 ||
                !(e.AddedItems[0] is ExpertInfo))
                return;

            if (ListBoxMatrices.SelectedItem == null || !(ListBoxMatrices.SelectedItem is MatrixInfo))
                return;

            _currentMatrixInfo = (MatrixInfo)ListBoxMatrices.SelectedItem;
            ExpertInfo expertInfo = (ExpertInfo)(e.AddedItems[0]);

            _currentExpertInfo = expertInfo;
            Expert expert = null;

            if (!_viewModel.IsGroup)
            {
                // Unlike the matrix handler, this non-group branch leaves IsAggregatedExpertShown
                // unchanged.
                expert = _viewModel.CurrentExpert;
            }
            else
            {
                if (_viewModel.Experts == null)
                {
                    MessageBox.Show("信息不存在", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (_currentExpertInfo.Name == AggregatedExpertName)
                {
                    if (_expertAggr == null)
                    {
                        MessageBox.Show("专家信息未初始化", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    expert = _expertAggr;
                    if (DataContext != null)
                        ((ResultChartCtrlViewModel)DataContext).IsAggregatedExpertShown = true;
                }
                else
                {
                    // 不要直接从AnpEntities中获取判断矩阵
                    foreach (var temp in _viewModel.Experts)
                    {
                        if (temp.Name == _currentExpertInfo.Name)
                        {
                            expert = temp;
                            break;
                        }
                    }
                    if (DataContext != null)
                        ((ResultChartCtrlViewModel)DataContext).IsAggregatedExpertShown = false;
                }
            }
            RebindMatrixToMatrixView(expert);
        }

        /// <summary>
        /// Supplies three overlay brushes from ColorRules for normal, highlighted and error cells,
        /// in that order.
        /// </summary>
        private void VirtualGridMatrix_OnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            e.Brushes.Add(ColorRules.NormalCell());
            e.Brushes.Add(ColorRules.HighlightCell());
            e.Brushes.Add(ColorRules.ErrorCell());
        }
    }
}
