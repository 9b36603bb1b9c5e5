/*
 * Shows the check result for a judgement matrix picked in the view-by-type list and redisplays it
 * in the grid of the active tab. When exactly one item is selected, the selection handler looks
 * through _resultsOfMatrixCheck for results matching that item. For each match it saves the matrix
 * in _currentMatrixOfViewByType, builds the result text, the adjustment text and the before/after
 * consistency lines from application resources into the view model, and rebinds the matrix to the
 * grid that GetCurrentVirtualGrid picks. The fraction and decimal radio handlers later reset that
 * same grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using AnpLib.DataStructure;
using Telerik.Windows.Controls;
using AnpLib.JudgementMatrix;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        /// <summary>
        /// Any selection change other than exactly one added item (a deselection, for example)
        /// clears all four view-model strings and the current grid. Every result that matches is
        /// processed in turn, so when several match, the last one's text and matrix are what remain
        /// shown.
        /// </summary>
        private void ListBoxMatricesOfViewByType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string matrixType = "";
            string matrixTypeName = "";

            if (e.AddedItems != null && e.AddedItems.Count == 1)
            {
                // An added item of another type returns at once and leaves the previous text and
                // grid as they were.
                if (!(e.AddedItems[0] is MatrixInfoForCheck))
                {
                    return;
                }
                matrixType = ((MatrixInfoForCheck)e.AddedItems[0]).ShortType;
                matrixTypeName = ((MatrixInfoForCheck)e.AddedItems[0]).Type;

                foreach (var matrixCheckResult in _resultsOfMatrixCheck)
                {
                    // A result matches only when its MatrixType equals the item's Type and its
                    // matrix's string form equals the item's ShortType.
                    if (matrixTypeName != matrixCheckResult.MatrixType)
                    {
                        continue;
                    }
                    if (matrixCheckResult.MatrixObject.ToString() != matrixType)
                    {
                        continue;
                    }

                    // The handler keeps this matrix so the fraction and decimal radio handlers can
                    // tell whether there is anything to redisplay.
                    _currentMatrixOfViewByType = (JudgementMatrix) matrixCheckResult.MatrixObject;

                    string content = "";
                    string part1;
                    string part2;
                    switch (matrixCheckResult.MatrixCheckResultType)
                    {
                        case MatrixCheckResultType.MinChangeConsistent:
                            content = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MinChangeConsistent"].ToString();
                            break;
                        case MatrixCheckResultType.MinChangeInconsistent:
                            content = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MinChangeInconsistent"].ToString();
                            break;
                        case MatrixCheckResultType.MaxOptimalDirectionChangeOne:
                            content = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MaxOptimalDirectionChangeOne"].ToString();
                            break;
                        case MatrixCheckResultType.MaxOptimalDirectionChangeMulti:
                            part1 = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MatrixAdjustOptimalDirection-MatrixAdjust-Part1-Content"].ToString();
                            part2 = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MatrixAdjustOptimalDirection-MatrixAdjust-Part2-Content"].ToString();
                            string lowLevelPart3 = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MatrixAdjustOptimalDirectionLowThreshold-MatrixAdjust-Part3-Content"].ToString();
                            string mediumLevelPart3 = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MatrixAdjustOptimalDirectionMedium-MatrixAdjust-Part3"].ToString();
                            string highLevelPart3 = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MatrixAdjustOptimalDirectionHighThreshold-MatrixAdjust-Part2-Content"].ToString();

                            // Counts the entries above the diagonal, n(n-1)/2. For order 4 this
                            // gives 6. For order 0 or 1 it gives 0, and the double division that
                            // follows then yields Infinity, or NaN when there are no adjustments.
                            int numberOfMatrixData = matrixCheckResult.MatrixOrder * (matrixCheckResult.MatrixOrder - 1) / 2;
                            double ratioOfAdjustsOptimalDirection = (double) matrixCheckResult.NumberOfAdjustsOptimalDirection / (double) numberOfMatrixData;

                            string part3;
                            // The high tier is tested first and uses the ratio of adjusted
                            // entries. The low and medium tiers use the raw adjustment count
                            // instead. Example: order 4 with 3 adjustments gives a ratio of 0.5.
                            // With a high threshold of 0.4 this is high. Otherwise, with a count
                            // threshold of 3 it is low, and with a count threshold of 2 it is
                            // medium.
                            if (ratioOfAdjustsOptimalDirection > matrixCheckResult.ThresholdOfMatrixAdjustOptimalDirectionHighLevel)
                            {
                                part3 = highLevelPart3;
                            }
                            else if (matrixCheckResult.NumberOfAdjustsOptimalDirection <= matrixCheckResult.ThresholdNumberOfMatrixAdjustOptimalDirectionMediumLevel)
                            {
                                part3 = lowLevelPart3;
                            }
                            else
                            {
                                part3 = mediumLevelPart3;
                            }

                            // The percentage is cut to an int, not rounded: a ratio of 0.666 shows
                            // as 66. No space is inserted before part3.
                            content = part1 + " " + matrixCheckResult.NumberOfAdjustsOptimalDirection.ToString() + " " + part2 + " " + ((int) (ratioOfAdjustsOptimalDirection * 100)).ToString() + part3;
                            break;
                        case MatrixCheckResultType.MaxOptimalDirectionChangeInconsistence:
                            content = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.MaxOptimalDirectionChangeInconsistence"].ToString();
                            break;
                        case MatrixCheckResultType.AcceptableNoConsistent:
                            content = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.AcceptableNoConsistent"].ToString();
                            break;
                        default:
                            // Every result type not listed above falls back to this generic text.
                            content = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.No-MatrixAdjust-Part1-Content"].ToString();
                            break;
                    }
                    _viewModel.MatrixCheckComments = content;

                    var adjustAlgorithm = matrixCheckResult.MatrixAdjustAlgorithmType;
                    // This second comment depends only on the adjustment algorithm, not on the
                    // result type, so the two texts are chosen separately.
                    switch (adjustAlgorithm)
                    {
                        case MatrixAdjustAlgorithm.MatrixAdjustOptimalDirectionMultipleNoMoreThan2AdjustNoConsistent:
                            _viewModel.ShowMatrixComments = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.Part2-Content-MatrixAdjustOptimalDirectionMultipleNoMoreThan2AdjustNoConsistent"].ToString();
                            break;
                        case MatrixAdjustAlgorithm.MatrixAdjustOptimalDirectionMediumThresholdMultipleNoMoreThan2AdjustNoConsistent:
                            _viewModel.ShowMatrixComments = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.Part2-Content-MatrixAdjustOptimalDirectionMediumThresholdMultipleNoMoreThan2AdjustNoConsistent"].ToString();
                            break;
                        default:
                            _viewModel.ShowMatrixComments = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.No-MatrixAdjust-Part1-Content"].ToString();
                            break;
                    }

                    string consistencyRatioLabel = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.ConsistencyRatio"].ToString();
                    string consistencyIndexLabel = Application.Current.Resources["CnsAnp.Dialog.MatrixCheck.ConsistencyIndex"].ToString();
                    // Both lines give the ratio and index to four decimals in the current
                    // culture's number format, with "; " between them.
                    _viewModel.OriginalMatrixConsistency = consistencyRatioLabel + " " + matrixCheckResult.ConsistencyRatioBeforeAdjust.ToString("F4")
                        + "; " + consistencyIndexLabel + " " + matrixCheckResult.ConsistencyIndexBeforeAdjust.ToString("F4");
                    _viewModel.AdjustedMatrixConsistency = consistencyRatioLabel + " " + matrixCheckResult.ConsistencyRatioAfterAdjust.ToString("F4")
                        + "; " + consistencyIndexLabel + " " + matrixCheckResult.ConsistencyIndexAfterAdjust.ToString("F4");

                    // The matrix is rebound only when view-by-type is enabled and a known tab is
                    // selected. Otherwise only the text changes.
                    var whichGrid2 = GetCurrentVirtualGrid();
                    if (whichGrid2 != null)
                    {
                        RebindMatrixToMatrixGrid(_currentMatrixOfViewByType, whichGrid2);
                    }
                }
            }
            else
            {
                // Clears the text and the grid but leaves _currentMatrixOfViewByType set, so the
                // radio handlers can still reset the grid afterwards.
                _viewModel.MatrixCheckComments = "";
                _viewModel.ShowMatrixComments = "";
                _viewModel.OriginalMatrixConsistency = "";
                _viewModel.AdjustedMatrixConsistency = "";
                var whichGrid = GetCurrentVirtualGrid();
                if (whichGrid != null)
                {
                    ClearJudgementList(whichGrid);
                }
            }
        }

        /// <summary>
        /// Maps the selected tab index 0–5 to its grid, in the same order as the result types
        /// handled above. It returns null when there is no view model, when view-by-type is
        /// disabled, or when the index is outside 0–5; callers must check for null.
        /// </summary>
        RadVirtualGrid GetCurrentVirtualGrid()
        {
            if (_viewModel == null)
            {
                return null;
            }
            if (!_viewModel.IsViewByTypeEnabled)
            {
                return null;
            }
            switch (TabControlViewByType.SelectedIndex)
            {
                case 0:
                    return VirtualGridMatrixMinChangeConsistent;
                case 1:
                    return VirtualGridMatrixMinChangeInconsistent;
                case 2:
                    return VirtualGridMatrixMaxOptimalDirectionChangeOne;
                case 3:
                    return VirtualGridMatrixMaxOptimalDirectionChangeMulti;
                case 4:
                    return VirtualGridMatrixMaxOptimalDirectionChangeInconsistence;
                case 5:
                    return VirtualGridMatrixAcceptableNoConsistent;
            }
            return null;
        }

        /// <summary>
        /// Changes no state of its own. It resets the active grid, but only once a matrix has been
        /// chosen, so an empty grid is left alone.
        /// </summary>
        private void RadioButtonFractionViewByType_OnChecked(object sender, RoutedEventArgs e)
        {
            var whichGrid = GetCurrentVirtualGrid();
            if (whichGrid != null)
            {
                if (_currentMatrixOfViewByType != null)
                {
                    whichGrid.Reset();
                }
            }
        }

        /// <summary>
        /// Does the same as the fraction handler: it resets the active grid only when a grid
        /// applies and a matrix has been chosen.
        /// </summary>
        private void RadioButtonDecimalViewByType_OnChecked(object sender, RoutedEventArgs e)
        {
            var whichGrid = GetCurrentVirtualGrid();
            if (whichGrid != null)
            {
                if (_currentMatrixOfViewByType != null)
                {
                    whichGrid.Reset();
                }
            }
        }
    }
}
