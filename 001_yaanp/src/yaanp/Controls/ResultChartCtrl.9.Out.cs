// Out of the build: members of ResultChartCtrl.9 moved here unchanged. The two list handlers show a matrix through
// RebindMatrixToMatrixView (ResultChartCtrl.8.Out.cs), written against a matrix/project model nothing declares
// (Project.FindElement, JudgementMatrix.Result.LambdaMax …); the overlay-brush handler uses ColorRules, declared nowhere.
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
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Picking a matrix redraws it for the expert already chosen, or for the first expert if
        /// none is chosen yet.
        /// </summary>
        private void ListBoxMatrices_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel.AnpModelData == null)
                return;
            if (e.AddedItems == null || e.AddedItems.Count != 1 ||
                !(e.AddedItems[0] is MatrixInfo))
                return;
            MatrixInfo matrixInfo = (MatrixInfo)(e.AddedItems[0]);
            _currentMatrixInfo = matrixInfo;
            Expert expert = null;
            if (_currentExpertInfo == null)
            {
                if (!_viewModel.IsGroup)
                {
                    // Single-expert mode still records an expert info so the expert list handler
                    // has a current entry. The data itself always comes from ExpertAggr.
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
                // The aggregated group is recognised only by this reserved name, so a real expert
                // with that name would be treated as the aggregate.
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
                    // Keeps the view model flag in step with which source is displayed.
                    if (DataContext != null)
                        ((ResultChartCtrlViewModel)DataContext).IsAggregatedExpertShown = false;
                }
            }
            RebindMatrixToMatrixView(expert);
        }

        /// <summary>
        /// Picking an expert redraws the currently selected matrix. Nothing happens until a matrix
        /// is selected.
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

            // In single-expert mode this handler does not reset IsAggregatedExpertShown, unlike
            // the matrix handler.
            if (!_viewModel.IsGroup)
            {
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
        /// The order in which the brushes are added may fix their index for the grid's overlay
        /// lookups, so reordering them could change the cell colours.
        /// </summary>
        private void VirtualGridMatrix_OnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            e.Brushes.Add(ColorRules.NormalCell());
            e.Brushes.Add(ColorRules.HighlightCell());
            e.Brushes.Add(ColorRules.ErrorCell());
        }
    }
}
