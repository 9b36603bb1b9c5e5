/*
 * Rebuilds the per-expert list of checked matrices and fills a virtual grid from one judgement
 * matrix. RebindViewByExpertMatrices filters _resultsOfMatrixCheck by expert id, optionally keeps
 * only results whose level is not OK, replaces the view model's collection and then restores a
 * selection. RebindMatrixToMatrixGrid stores the matrix in _currentMatrixOfViewByType, flags each
 * off-diagonal cell pair as Adjust, Fill or None by comparing the matrix's own entries with its
 * JudgementResult array, and then sizes and resets the grid. ClearJudgementList shrinks the grid
 * to a single cell when there is nothing to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Data;
using AnpLib.DataStructure;
using System.Collections.ObjectModel;
using yaanp.Properties;
using AnpLib.JudgementMatrix;
using yaanp.Models;
using Telerik.Windows.Controls;
using yaanp.Controls.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        /// <summary>
        /// expertId is compared with each result's MatrixType, so only results filed under that
        /// expert are listed.
        /// </summary>
        private void RebindViewByExpertMatrices(string expertId)
        {
            List<DataStructures.MatrixInfoForCheck> matricesOfViewByExpert = new List<DataStructures.MatrixInfoForCheck>();
            foreach (var matrixCheckResult in _resultsOfMatrixCheck)
            {
                if (matrixCheckResult.MatrixType == expertId)
                {
                    string parentId;
                    // parentId is the text before the first underscore, so "A1_3" gives "A1"; an
                    // id without an underscore is used whole.
                    if (matrixCheckResult.Id.Contains("_") && matrixCheckResult.Id.Split('_').Length > 0)
                    {
                        parentId = (string)matrixCheckResult.Id.Split('_')[0];
                    }
                    else
                    {
                        parentId = (string)matrixCheckResult.Id;
                    }
                    string expertName;
                    // SingleOrDefault yields null when no expert has the id and throws when
                    // several do; in both cases the catch leaves the name empty.
                    try
                    {
                        expertName = (string)_mainModel.Experts.SingleOrDefault(e => e.Id == matrixCheckResult.MatrixType).Name;
                    }
                    catch (Exception)
                    {
                        expertName = "";
                    }

                    // realType takes the name of the first expert whose Id matches and stays empty
                    // if none matches, so duplicates do not throw here.
                    string realType = "";
                    foreach (var expert in this._mainModel.Experts)
                    {
                        if (expert.Id == matrixCheckResult.MatrixType)
                        {
                            realType = (string)expert.Name;
                            break;
                        }
                    }
                    if (_viewModel.OnlyDisplayIllMatrices)
                    {
                        if (matrixCheckResult.Level != MatrixCheckResultLevel.OK)
                        {
                            //只显示问题矩阵
                            DataStructures.MatrixInfoForCheck info = new DataStructures.MatrixInfoForCheck((string)parentId, parentId, (string)matrixCheckResult.MatrixType, realType, expertName, matrixCheckResult.Level);
                            matricesOfViewByExpert.Add(info);
                        }

                    }
                    else
                    {
                        //显示所有问题
                        DataStructures.MatrixInfoForCheck info = new DataStructures.MatrixInfoForCheck((string)parentId, parentId, (string)matrixCheckResult.MatrixType, realType, expertName, matrixCheckResult.Level);
                        matricesOfViewByExpert.Add(info);
                    }
                }
            }

            // The whole collection is replaced rather than edited, so the bound list refreshes in
            // one step.
            _viewModel.MatricesOfViewByExpert = new ObservableCollection<DataStructures.MatrixInfoForCheck>(matricesOfViewByExpert);

            // After the rebind, the first item is selected if nothing is; otherwise the current
            // item is reassigned after clearing SelectedItems, which leaves exactly one selected
            // item.
            if (ListBoxMatricesOfViewByExpert.Items != null && ListBoxMatricesOfViewByExpert.Items.Count > 0)
            {
                if (this.ListBoxMatricesOfViewByExpert.SelectedItem == null)
                {
                    ListBoxMatricesOfViewByExpert.SelectedItem = ListBoxMatricesOfViewByExpert.Items[0];
                }
                else
                {
                    var selectedItem = ListBoxMatricesOfViewByExpert.SelectedItem;
                    ListBoxMatricesOfViewByExpert.SelectedItems.Clear();
                    ListBoxMatricesOfViewByExpert.SelectedItem = selectedItem;
                }
            }
        }

        /// <summary>
        /// Sets the grid to one row and one column, and Reset applies those counts before scrolling
        /// back to the top-left cell.
        /// </summary>
        private void ClearJudgementList(RadVirtualGrid virtualGrid)
        {
            virtualGrid.InitialColumnCount = 1;
            virtualGrid.InitialRowCount = 1;
            virtualGrid.Reset();
            virtualGrid.ScrollRowIndexIntoView(0);
            virtualGrid.ScrollColumnIndexIntoView(0);
        }
        private void RebindMatrixToMatrixGrid(JudgementMatrix jm, RadVirtualGrid virtualGrid)
        {
            if (jm == null)
            {
                ClearJudgementList(virtualGrid);
                return;
            }

            _currentMatrixOfViewByType = jm;

            // A matrix without lower elements has nothing to show, so the grid is cleared as it is
            // for a null matrix.
            if (jm.LowerElementsId == null || jm.LowerElementsId.Count <= 0)
            {
                ClearJudgementList(virtualGrid);
                return;
            }
            // JudgementResult needs one row per lower element. If the counts differ, a message is
            // shown and the method returns without clearing the grid or rebuilding the flags.
            if (_currentMatrixOfViewByType.LowerElementsId.Count != _currentMatrixOfViewByType.JudgementResult.Length)
            {
                System.Windows.MessageBox.Show(ResourcesHelper.GetString("CanNotAdjust"), ResourcesHelper.GetString("Hint"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return;
            }

            // The flag array is square, n by n, where n is the number of lower elements.
            this._adjustOrFillFlagOfMatrix = new AdjustOrFill[jm.LowerElementsId.Count][];
            for (int i = 0; i < jm.LowerElementsId.Count; i++)
            {
                this._adjustOrFillFlagOfMatrix[i] = new AdjustOrFill[jm.LowerElementsId.Count];
            }

            for (int i = 0; i < jm.LowerElementsId.Count; i++)
            {
                // Only the upper triangle is visited; each flag is written to both [i][j] and
                // [j][i], so the lower triangle mirrors it and the diagonal stays None.
                for (int j = i; j < jm.LowerElementsId.Count; j++)
                {
                    if (i == j)
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.None;
                        continue;
                    }

                    // A difference larger than 1e-8 between the entry looked up by element ids and
                    // JudgementResult[i][j] marks the pair Adjust.
                    var delta = jm[jm.LowerElementsId[i], jm.LowerElementsId[j]] - _currentMatrixOfViewByType.JudgementResult[i][j];
                    if (Math.Abs(delta) > 0.00000001)
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.Adjust;
                        _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.Adjust;
                    }
                    else
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.None;
                        _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.None;
                    }

                    try
                    {
                        string lowerId = jm.LowerElementsId[i];
                        string upperId = jm.LowerElementsId[j];

                        // Fill overrides the earlier flag. For example, an entry of -1 with a
                        // result of 3 first gives Adjust (delta 4) and then Fill. If the lookup
                        // throws, the earlier Adjust or None flag is kept.
                        if (jm[lowerId, upperId] < 0 && _currentMatrixOfViewByType.JudgementResult[i][j] > 0)
                        {
                            _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.Fill;
                            _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.Fill;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The grid gets two more columns and one more row than there are elements. For
            // example, 4 elements give 6 columns and 5 rows, and Reset then applies these counts.
            virtualGrid.InitialColumnCount = jm.LowerElementsId.Count + 2;
            virtualGrid.InitialRowCount = jm.LowerElementsId.Count + 1;
            virtualGrid.RowHeight = 19;
            virtualGrid.MinRowHeight = 0;
            virtualGrid.Reset();
            virtualGrid.ScrollRowIndexIntoView(0);
            virtualGrid.ScrollColumnIndexIntoView(0);
        }


    }
}
