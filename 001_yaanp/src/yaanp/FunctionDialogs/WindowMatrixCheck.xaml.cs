/*
 * Handles the view-by-expert pane of the matrix check window. Picking an expert rebuilds that
 * expert's matrix list. Picking a matrix finds its check result in _resultsOfMatrixCheck, fills
 * the view model's analysis texts from application resources and redraws VirtualGridMatrix. The
 * abnormal-only toggle rebuilds the list for the expert already selected, and the fraction and
 * decimal radio buttons refresh the grid. The shared state is _currentMatrixOfViewByExpert: the
 * matrix handler sets it, and the radio-button handlers read it to decide whether there is
 * anything to refresh.
 */
using System.Windows;
using System.Windows.Controls;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        private void ListBoxExpertsOfViewByExpert_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a selection adding exactly one IdTextPair triggers a rebind; a pure deselection
            // or an item of another type leaves the matrix list as it is.
            if (e.AddedItems != null && e.AddedItems.Count == 1 && e.AddedItems[0] is IdTextPair)
            {
                // The pair's Id is cast directly to string, so an Id of any other type throws
                // here.
                var idText = (string)((IdTextPair) e.AddedItems[0]).Id;
                RebindViewByExpertMatrices(idText);
            }
        }

        private void ListBoxMatricesOfViewByExpert_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Exactly one added item shows details; any other count, including a deselection that
            // adds nothing, goes to the else branch that clears the texts and grid.
            if (e.AddedItems != null && e.AddedItems.Count == 1)
            {
                // A single item of another type returns without clearing, so the previous texts
                // stay on screen.
                if (!(e.AddedItems[0] is MatrixInfoForCheck)) return;

                var matrixInfo = (string)((MatrixInfoForCheck) e.AddedItems[0]).Id;
                var expertId = (string)((MatrixInfoForCheck) e.AddedItems[0]).ExpertId;

                // Linear search on both expert id and matrix id; the first match wins, and with no
                // match nothing is updated.
                foreach (var p in _resultsOfMatrixCheck)
                {
                    if (p.ExpertId != expertId) continue;
                    if (p.Matrix.Id != matrixInfo) continue;

                    _currentMatrixOfViewByExpert = p.Matrix;

                    string info;
                    switch (p.CheckResultType)
                    {
                        case MatrixCheckResultType.CiMoreThanThreshold:
                            info = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_isMuchBigger"].ToString();
                            break;
                        case MatrixCheckResultType.RecognitionMoreThanThreshold:
                            info = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_RecognitionMoreThanThreshold"].ToString();
                            break;
                        case MatrixCheckResultType.ESSIsNotNormalDistributed:
                            info = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_ESS_IsNotNormalDistributed"].ToString();
                            break;
                        case MatrixCheckResultType.NumberOfUnknownRelationIsTooLarge:
                            var textHead = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_WriteText_1"].ToString();
                            var textMiddle = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_Write_1"].ToString();
                            var textLow = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_ResultGood"].ToString();
                            var textMedium = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_WriteText_2"].ToString();
                            var textHigh = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_WriteText_4"].ToString();
                            // Count of distinct pairs in the upper triangle: order n has n(n-1)/2,
                            // so order 5 gives 10; n(n-1) is always even, so the integer division
                            // is exact.
                            var maxIdentity = p.MatrixOrder * (p.MatrixOrder - 1) / 2;
                            //计算比例：最大是100%的关系均为未知
                            double ratio = p.NumberOfUnknownRelation / (double)maxIdentity;

                            // The high tier compares the ratio to a fraction, while the medium
                            // tier compares the raw count; with order 5 and 4 unknowns the ratio
                            // is 0.4, and against a high threshold of 0.3 the high text is chosen.
                            // A NaN ratio never passes this test.
                            if (ratio > p.ThresholdOfMatrixAdjustOptimalDirectionHighLevel)
                            {
                                // The percentage is truncated, not rounded, so a ratio of 0.336
                                // shows as 33.
                                info = textHead + " " + p.NumberOfUnknownRelation + " " + textMiddle + " " + (int)(ratio * 100) + textHigh;
                            }
                            else if (p.NumberOfUnknownRelation > p.ThresholdNumberOfMatrixAdjustOptimalDirectionMediumLevel)
                            {
                                info = textHead + " " + p.NumberOfUnknownRelation + " " + textMiddle + " " + (int)(ratio * 100) + textMedium;
                            }
                            else
                            {
                                info = textHead + " " + p.NumberOfUnknownRelation + " " + textMiddle + " " + (int)(ratio * 100) + textLow;
                            }
                            break;
                        case MatrixCheckResultType.KS_TestIsFail:
                            info = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_KS_TestIsFail"].ToString();
                            break;
                        case MatrixCheckResultType.SD_TestIsFail:
                            info = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_SD_TestIsFail"].ToString();
                            break;
                        default:
                            info = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_MatrixNoProblem"].ToString();
                            break;
                    }
                    _viewModel.SimpleAnalysisInfo = info;

                    // Any algorithm value other than Original or AbnormalAdjust reuses the
                    // no-problem text.
                    switch (p.MAAlgorithControlled)
                    {
                        case MatrixAdjustAlgorithm.Original:
                            _viewModel.AdjustAlgorithmInfo = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_WriteText_5"].ToString();
                            break;
                        case MatrixAdjustAlgorithm.AbnormalAdjust:
                            _viewModel.AdjustAlgorithmInfo = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_WriteText_6"].ToString();
                            break;
                        default:
                            _viewModel.AdjustAlgorithmInfo = Application.Current.Resources["MatrixCheckWindow_AnalyzeResult_MatrixNoProblem"].ToString();
                            break;
                    }

                    var ciText = Application.Current.Resources["MatrixCheckWindow_CurrentCI"].ToString();
                    var thresholdText = Application.Current.Resources["CheckingParams_ThresholdCI"].ToString();
                    // Both values use "F4", four decimals in the current culture, and the two
                    // lines are joined with CRLF.
                    _viewModel.AnalysisInfoDetail = ciText + " " + p.CurrentCiValue.ToString("F4") + "\r\n" + thresholdText + " " + p.ThresholdOfCi.ToString("F4");
                    // Same layout as the detail text, but uses the per-task CI and its per-task
                    // threshold.
                    _viewModel.AnalysisInfoPerTask = ciText + " " + p.CurrentCiValuePerTask.ToString("F4") + "\r\n" + thresholdText + " " + p.ThresholdOfCiPerTask.ToString("F4");

                    // The grid is redrawn only after all texts are set, and the return ends the
                    // search at the first match.
                    RebindMatrixToMatrixGrid(_currentMatrixOfViewByExpert, VirtualGridMatrix);
                    return;
                }
            }
            else
            {
                // Empties every analysis text and the grid whenever the selection is not exactly
                // one item.
                _viewModel.SimpleAnalysisInfo = "";
                _viewModel.AdjustAlgorithmInfo = "";
                _viewModel.AnalysisInfoDetail = "";
                _viewModel.AnalysisInfoPerTask = "";
                ClearJudgementList(VirtualGridMatrix);
            }
        }

        private void OnlyShowAbnormal_Clicked(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no expert is selected; otherwise RebindViewByExpertMatrices
            // rebuilds that expert's list, just as a fresh selection would.
            if (ListBoxExpertsOfViewByExpert.SelectedItem != null && ListBoxExpertsOfViewByExpert.SelectedItem is IdTextPair)
            {
                var idText = (string)((IdTextPair)ListBoxExpertsOfViewByExpert.SelectedItem).Id;
                RebindViewByExpertMatrices(idText);
            }
        }

        private void RadioButtonFraction_OnChecked(object sender, RoutedEventArgs e)
        {
            // Skipped until a matrix has been selected, since before that there is no grid content
            // to reformat.
            if (_currentMatrixOfViewByExpert != null)
            {
                RefreshDataRowAndColumn(VirtualGridMatrix);
            }
        }

        private void RadioButtonDecimal_OnChecked(object sender, RoutedEventArgs e)
        {
            // Same guard and refresh as the fraction handler; both buttons share
            // RefreshDataRowAndColumn.
            if (_currentMatrixOfViewByExpert != null)
            {
                RefreshDataRowAndColumn(VirtualGridMatrix);
            }
        }
    }
}
