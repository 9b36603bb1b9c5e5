/*
 * Colours and fills the judgement-matrix grid, toggles result-view options, and rebuilds the
 * weight-integration worksheet. RebindDataToMatrixList fills the shared _adjustOrFillFlagOfMatrix
 * and sizes VirtualGridMatrix, and VirtualGridMatrix_OnCellDecorationsNeeded later reads those
 * flags to pick each cell's background. The flags must be rebuilt before the grid refreshes,
 * because the decoration handler reads whatever flags are stored at that moment.
 * GenIntegrationData clears the active worksheet inside an update scope, writes the formula
 * content through GenContentOfIntegrationFormula, and then locks the sheet with a password.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.VirtualGrid;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using System.Windows;
using yaanp.Controls.Models;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Core;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using SDImage = System.Drawing.Image;

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Grid row 0 and column 0 are headers, so grid cell (r, c) maps to flag [r-1][c-1]; for
        /// example, cell (1,3) reads flag [0][2]. Headers, the diagonal and the lower triangle are
        /// painted black, which leaves only the upper triangle coloured. While no flags have been
        /// built, every cell keeps its default background.
        /// </summary>
        private void VirtualGridMatrix_OnCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            if (_adjustOrFillFlagOfMatrix == null)
            {
                return;
            }
            if (e.RowIndex == 0 || e.ColumnIndex == 0 || e.RowIndex >= e.ColumnIndex)
            {
                e.Background = System.Windows.Media.Brushes.Black;
                return;
            }
            // The grid has Count+2 columns, so the last column index, Count+1, maps to flag index
            // Count, which is outside the array; this check leaves such cells undecorated.
            if (e.RowIndex - 1 >= _adjustOrFillFlagOfMatrix.Length
                || e.ColumnIndex - 1 >= _adjustOrFillFlagOfMatrix.Length)
            {
                return;
            }
            if (_adjustOrFillFlagOfMatrix[e.RowIndex - 1][e.ColumnIndex - 1] ==
                AdjustOrFill.Adjust)
            {
                e.Background = System.Windows.Media.Brushes.DarkOrchid;
            }
            else if (_adjustOrFillFlagOfMatrix[e.RowIndex - 1][e.ColumnIndex - 1] == AdjustOrFill.Fill)
            {
                e.Background = System.Windows.Media.Brushes.DarkOliveGreen;
            }
            else
            {
                e.Background = System.Windows.Media.Brushes.Black;
            }
        }

        private void RebindDataToMatrixList(JudgementMatrix jm)
        {
            // 如果传入矩阵为空，清空显示
            if (jm == null)
            {
                ClearJudgementList();
                return;
            }

            // The matrix is stored before the empty check, so the radio-button handlers still
            // refresh when it has no elements.
            _currentMatrix = jm;
            // 列数为0，不显示
            if (jm.LowerElementsId == null || jm.LowerElementsId.Count <= 0)
            {
                ClearJudgementList();
                return;
            }
            // On a size mismatch the method returns after the message, leaving the previous flags
            // and grid layout in place.
            if (_currentMatrix.LowerElementsId.Count != _currentMatrix.CalcResultMatrix.LowerElementsId.Length)
            {
                MessageBox.Show("Invalid judgement matrix.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // A square n×n flag array is built, where n is the number of lower elements.
            _adjustOrFillFlagOfMatrix = new AdjustOrFill[jm.LowerElementsId.Count][];
            for (int c = 0; c < jm.LowerElementsId.Count; c++)
            {
                _adjustOrFillFlagOfMatrix[c] = new AdjustOrFill[jm.LowerElementsId.Count];
            }
            for (var i = 0; i < jm.LowerElementsId.Count; i++)
            {
                for (var j = 0; j < jm.LowerElementsId.Count; j++)
                {
                    // 填充矩阵
                    if (_currentExpertInfo.Id == "<expert-key>")
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.None;
                        _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.None;
                        continue;
                    }
                    if (i == j)
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.None;
                        continue;
                    }
                    // Only pairs with i < j are computed, and each result is written to [j][i] as
                    // well, which keeps the flags symmetric.
                    if (i >= j)
                    {
                        continue;
                    }

                    var adjustedValue = _currentMatrix.CalcResultMatrix.GetMatrixValueByIndex(i, j);
                    var originalValue = _currentMatrix.CalcResultMatrix.GetNoAdjustedMatrixValueByIndex(i, j);
                    // A pair counts as adjusted when the adjusted and unadjusted values differ by
                    // more than 1e-8. For example, adjusted 3.0 against original 2.0 gives Adjust,
                    // while a difference of 1e-10 gives None.
                    if (Math.Abs(adjustedValue - originalValue) > 1e-8)
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.Adjust;
                        _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.Adjust;
                    }
                    else
                    {
                        _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.None;
                        _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.None;
                    }

                    string ui;
                    string uj;
                    try
                    {
                        ui = jm.LowerElementsId[i];
                        uj = jm.LowerElementsId[j];
                        // Fill is applied after the adjustment test, so it replaces Adjust
                        // whenever the stored relative value is negative and the calculated value
                        // is positive.
                        if (jm.GetRelative(ui, uj) < 0)
                        {
                            if (_currentMatrix.CalcResultMatrix.GetMatrixValueByIndex(i, j) > 0)
                            {
                                _adjustOrFillFlagOfMatrix[i][j] = AdjustOrFill.Fill;
                                _adjustOrFillFlagOfMatrix[j][i] = AdjustOrFill.Fill;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            // The grid gets one header row plus n rows, and one header column plus n+1 columns.
            VirtualGridMatrix.ResetColumnCount(jm.LowerElementsId.Count + 2);
            VirtualGridMatrix.ResetRowCount(jm.LowerElementsId.Count + 1);
            VirtualGridMatrix.ColumnWidth = 19;
            VirtualGridMatrix.RowMinHeight = 0;
            VirtualGridMatrix.Refresh();
            VirtualGridMatrix.ColumnDecorationHeight = 0;
            VirtualGridMatrix.RowDecorationWidth = 0;
        }


        /// <summary>
        /// A 1×1 grid leaves only the header cell, and it is painted black by the decoration
        /// handler.
        /// </summary>
        private void ClearJudgementList()
        {
            VirtualGridMatrix.ResetColumnCount(1);
            VirtualGridMatrix.ResetRowCount(1);
            VirtualGridMatrix.Refresh();
            VirtualGridMatrix.ColumnDecorationHeight = 0;
            VirtualGridMatrix.RowDecorationWidth = 0;
        }

        /// <summary>
        /// Refresh makes the grid request its cell contents again; nothing happens while no matrix
        /// has been bound.
        /// </summary>
        private void RadioButtonFraction_OnChecked(object sender, RoutedEventArgs e)
        {
            if (_currentMatrix != null)
            {
                VirtualGridMatrix.Refresh();
            }
        }

        private void RadioButtonDecimal_OnChecked(object sender, RoutedEventArgs e)
        {
            if (_currentMatrix != null)
            {
                VirtualGridMatrix.Refresh();
            }
        }

        private void SupermatrixCtrlMain_OnBusyStateChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The cast assumes the new value is a bool. IsBusy is assigned only when the value
            // actually changes.
            var isBusy = (bool)e.NewValue;
            if (IsBusy != isBusy)
            {
                IsBusy = isBusy;
            }
        }

        private void ButtonShowWeightsOfCluster_OnClick(object sender, RoutedEventArgs e)
        {
            // A checked state of null or false both hide the cluster-weight column.
            if (ButtonShowWeightsOfCluster.IsChecked == true)
            {
                ShowWeightOfClusterColumn = true;
                return;
            }
            ShowWeightOfClusterColumn = false;
        }

        private void ButtonGroupByCluster_OnClick(object sender, RoutedEventArgs e)
        {
            // As with the weights button, only a checked state of exactly true turns grouping on.
            if (ButtonGroupByCluster.IsChecked == true)
            {
                GroupByCluster = true;
            }
            else
            {
                GroupByCluster = false;
            }
        }

        #region 积1 权重集成

        /// <summary>
        /// If any argument is null, or if the workbook has no active worksheet, the method returns
        /// and the existing sheet is left untouched.
        /// </summary>
        private void GenIntegrationData(List<AhpResultItem> finalResultsOfAhp, List<SuperMatricesOfNetwork> superMatricesOfNetworks,
        List<ElementRelation> relations, CtrlCriteriaIntegerFormula formula, List<RelationWeight> integratedWeights)
        {
            if (finalResultsOfAhp == null || superMatricesOfNetworks == null
                || relations == null || formula == null || integratedWeights == null)
                return;

            var startRow = 0;
            var startCol = 0;

            if (SpreadsheetWeightIntegration.Workbook.ActiveWorksheet != null)
            {
                UIServices.SetBusyState();
                // The update scope suspends spreadsheet updates while the sheet is cleared and
                // refilled, and resumes them when the scope is disposed.
                using (new UpdateScope(SuspendWeightIntegrationUpdate, ResumeWeightIntegrationUpdate))
                {
                    SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.Name =
                        Application.Current.Resources[Const.ResourceKeySheetIntegration].ToString();
                    // Merged cells are split before clearing, so the new content can be laid out
                    // on a grid with no merges.
                    SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.Cells[
                        SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.UsedCellRange].Unmerge();
                    // The cleared range runs from (0,0) to the used range's row and column counts,
                    // so it covers the used cells when they start at the origin.
                    var r = SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.Cells[0, 0,
                        SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.UsedCellRange.RowCount,
                        SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.UsedCellRange.ColumnCount];
                    r.ClearValue();
                    r.ClearBorders();
                    r.ClearStyleName();
                    // Content is written from cell (0,0), because both start offsets are zero.
                    GenContentOfIntegrationFormula(false, startRow, startCol, finalResultsOfAhp, superMatricesOfNetworks, relations, formula, integratedWeights);
                }
                // The sheet is protected only when it is not protected already, so calling this
                // method again does not apply protection twice.
                if (SpreadsheetWeightIntegration.Workbook.ActiveWorksheet != null
                    && SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.IsProtected == false)
                {
                    SpreadsheetWeightIntegration.Workbook.ActiveWorksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
                }
            }
        }
        #endregion
    }
}
