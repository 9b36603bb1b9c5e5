/*
 * Backs the vertical (weight) sensitivity analysis in this window. StartAnotherVerticalCalc checks
 * that earlier calculation results exist for the project type and the selected tree node before it
 * hands off to StartVerticalCalc. During a run, progress goes to both the in-window bar and the
 * Windows taskbar. Afterwards, the Rebind methods push the results into the
 * WindowSensitiveAnalysisViewModel held in DataContext: the tables, chart, summary figures and
 * comment text. The methods share fields such as _showMsgInBusyUi, _taskbarManager,
 * _changePointsData, _isTopAlternativeChanged and _selectedItemText.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using FensaZa;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;
using Microsoft.WindowsAPICodePack.Taskbar;
using Newtonsoft.Json;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {


        /// <summary>
        /// 根据是否需要用进度条窗口显示消息提示信息
        /// </summary>
        void ShowMessageWindowVertical(string msg, string title)
        {
            // _showMsgInBusyUi works as a one-shot switch: when it is false a modal message box is
            // shown instead of the busy overlay.
            if (!_showMsgInBusyUi)
            {
                MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Without a DataContext the message is dropped and the flag stays set, so the next
            // call tries the overlay again.
            if (DataContext == null)
            {
                return;
            }

            ((WindowSensitiveAnalysisViewModel)DataContext).MessageStringVertical = msg;
            BusyIndicatorForVerticalMessage.IsBusy = true;
            // Resetting the flag means only one message goes to the busy overlay; later messages
            // fall back to a message box until the flag is set again.
            _showMsgInBusyUi = false;
        }
        /// <summary>
        /// 重新绑定灵敏度分析权重变化统计数据表
        /// </summary>
        /// <param name="wcs"></param>
        void RebindWeightChangeStatisicGrid(List<WeightChangeOfSensitive> wcs)
        {
            if (DataContext != null)
            {
                var vm = (WindowSensitiveAnalysisViewModel)DataContext;
                // A new collection replaces the old one rather than the items being edited in
                // place; a null list throws here, because the ObservableCollection constructor
                // rejects null.
                vm.WeightChangesOfSensitive = new System.Collections.ObjectModel.ObservableCollection<WeightChangeOfSensitive>(wcs);
            }
        }
        /// <summary>
        /// 重新绑定灵敏度分析方案排序变化统计数据表
        /// </summary>
        /// <param name="scs"></param>
        void RebindSortChangeStatisicGrid(List<SortChangeOfSensitive> scs)
        {
            if (DataContext != null)
            {
                var vm = (WindowSensitiveAnalysisViewModel)DataContext;
                vm.SortChangesOfSensitive = new System.Collections.ObjectModel.ObservableCollection<SortChangeOfSensitive>(scs);
            }
        }

        void RebindChangeStatisic(List<WeightChangeOfSensitive> wcses)
        {
            // pcount is the number of change points and stays 0 when no change-point data exists.
            int pcount = 0;
            if (_changePointsData != null)
            {
                pcount = _changePointsData.Count;
            }

            // 计算灵敏度区间范围， 先计算每方案最大最小值和初始值距离的最大值
            double temp = 0;
            foreach (var wcsData in wcses)
            {
                // temp ends as the largest absolute spread between max and min over all entries;
                // entries whose values fail to convert are skipped by the empty catch. Example:
                // (max 0.5, min 0.2) and (max 0.1, min 0.7) give spreads 0.3 and 0.6, so temp is
                // 0.6.
                double max = 0;
                double min = 0;
                try
                {
                    max = Convert.ToDouble(wcsData.MaxValue);
                    min = Convert.ToDouble(wcsData.MinValue);
                    double t = 0;
                    // Equal max and min fall through to the else branch and give a spread of 0.
                    if (max > min)
                    {
                        t = max - min;
                    }
                    else
                    {
                        t = min - max;
                    }
                    if (t > temp)
                    {
                        temp = t;
                    }
                }
                catch
                {

                }
            }

            // With an empty list pc is 0, and the double division gives infinity, or NaN when
            // pcount is also 0.
            var pc = wcses.Count;
            double addvalue = _isTopAlternativeChanged ? 0.5 : 0;
            // The combined value is the base spread plus change points per entry, plus 0.5 when
            // the top alternative changed. Example: temp 0.6, 3 change points, 6 entries, top
            // changed gives 0.6 + 0.5 + 0.5 = 1.6.
            double integrateValue = temp + (double)pcount / pc + addvalue;

            if (DataContext != null)
            {
                var vm = (WindowSensitiveAnalysisViewModel)DataContext;

                string changebool = "";
                // The yes/no text comes from the application resource dictionary, so it follows
                // the loaded language resources.
                if (_isTopAlternativeChanged)
                {
                    changebool = Application.Current.Resources["V_Sss_CanSortChanged"].ToString();
                }
                else
                {
                    changebool = Application.Current.Resources["V_Sss_CannotSortChanged"].ToString(); ;
                }

                vm.IsBestAlternativeChanged = _isTopAlternativeChanged;
                vm.IsBestAlternativeChangedString = changebool;
                vm.ChangePointNumber = pcount;
                vm.ChangePointNumberString = pcount.ToString();
                vm.BaseSensitiveValue = temp;
                // The ".#####" format shows up to five decimals with no leading zero: 0.6 shows as
                // ".6" and 1.23456789 as "1.23457".
                vm.BaseSensitiveValueString = temp.ToString(".#####");
                vm.IntegrateSensitiveValue = integrateValue;
                vm.IntegrateSensitiveValueString = integrateValue.ToString(".#####");

                string d = Application.Current.Resources["V_Sss_WeightChangeComment1"].ToString();
                string i = Application.Current.Resources["V_Sss_WeightChangeComment2"].ToString();
                // Both comment sentences are built by splicing the selected item's text between
                // resource fragments; the sort comment inserts it twice.
                vm.WeightChangeComment = d + _selectedItemText + i;

                d = Application.Current.Resources["V_Sss_SortChangeComment1"].ToString();
                i = Application.Current.Resources["V_Sss_SortChangeComment2"].ToString();
                string f = Application.Current.Resources["V_Sss_SortChangeComment3"].ToString();
                vm.SortChangeComment = d + _selectedItemText + i + _selectedItemText + f;
            }
        }

        /// <summary>
        /// 绑定灵敏度分析结果图表
        /// </summary>
        /// <param name="result2Show"></param>
        void RebindVerticalChart(List<List<BaseData>> result2Show)
        {
            // The chart title appends the selected item text after a full-width colon, matching
            // the Chinese resource strings.
            FensaZaControlLinear.Data = result2Show;
            string basestr = Application.Current.Resources["V_Sss_WeightChangeChartTitle"].ToString();
            FensaZaControlLinear.SetHorizalTitle(basestr + @"：" + _selectedItemText);
        }
        #region 进度条相关

        void EndOfVerticalCalc()
        {
            // Controls are re-enabled before the progress display is cleared.
            VerticalEnableUi(true);

            FinishProgressShowVertical();

        }
        /// <summary>
        /// 完成运算后不显示进度条
        /// </summary>
        void FinishProgressShowVertical()
        {
            // The bar is set to 100 before it is hidden, and the taskbar indicator is cleared to
            // no progress.
            ProgressBarVerticalAna.Value = 100;
            ProgressBarVerticalAna.Visibility = Visibility.Hidden;
            if (_taskbarManager != null)
            {
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
            else
            {
                // The taskbar manager is fetched lazily from TaskbarManager.Instance on first use
                // and cached in the field for later calls.
                _taskbarManager = TaskbarManager.Instance;

                if (_taskbarManager != null)
                {
                    _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
                }
            }
        }

        void SetProgressValueVertical(int val)
        {
            ProgressBarVerticalAna.Value = val;
            if (_taskbarManager != null)
            {
                _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
                // val is treated as a percentage: the in-window bar gets it directly and the
                // taskbar gets it out of a maximum of 100.
                _taskbarManager.SetProgressValue(val, 100);
            }
            else
            {
                _taskbarManager = TaskbarManager.Instance;

                if (_taskbarManager != null)
                {
                    _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
                    _taskbarManager.SetProgressValue(val, 100);
                }
            }
        }
        #endregion

        //开始灵敏度分析的计算进程
        void StartAnotherVerticalCalc()
        {
            // vm is only read at the end for the step size; a null DataContext would give null
            // here.
            var vm = (WindowSensitiveAnalysisViewModel)DataContext;

            // Which results must exist depends on the project type. AHP projects, and the case of
            // no model, need the AHP result matrices and final results. Multiple projects need
            // network results and item relations. Other types depend on how many networks have
            // clusters. When _model is null this branch is taken and the _model check inside it
            // shows the message.
            if (_model == null || _model.Project.ProjectType == AnpLib.Common.ProjectType.Ahp)
            {
                if (_matrixData == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                // The same message is shown whichever result is missing, so the user cannot tell
                // which step is absent.
                if (_model == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_aggregatedMatrices == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_resultMatricesOfAhp == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_finalResultsOfAhp == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
            }
            else if (_model.Project.ProjectType == AnpLib.Common.ProjectType.Multiple)
            {
                if (_matrixData == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_model == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_aggregatedMatrices == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_calcResultDataOfNetworks == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
                if (_itemRelations == null)
                {
                    MessageBox.Show("没有进行数据计算.");
                    return;
                }
            }
            else
            {
                // withClusters is true only when at least two networks have a non-empty Clusters
                // list; one clustered network is not enough.
                bool withClusters = false;
                int count = 0;
                foreach (var item in _model.Networks)
                {
                    if (item.Clusters != null)
                    {
                        if (item.Clusters.Count > 0)
                        {
                            count++;
                        }
                    }
                }

                if (count > 1)
                {
                    withClusters = true;
                }

                // Clustered models need both the network results and the AHP results, since they
                // combine the two kinds of calculation.
                if (withClusters)
                {
                    if (_matrixData == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_model == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_aggregatedMatrices == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_calcResultDataOfNetworks == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_resultMatricesOfAhp == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_finalResultsOfAhp == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_itemRelations == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                }
                else
                {
                    if (_matrixData == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_model == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_aggregatedMatrices == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_calcResultDataOfNetworks == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                    if (_itemRelations == null)
                    {
                        MessageBox.Show("没有进行数据计算.");
                        return;
                    }
                }
            }

            var node = TreeMatrixVertical.SelectedItem as MatrixItemOfTree;
            // With no tree node selected the method returns silently, but a selected node without
            // a matrix prompts the user to choose a comparison matrix.
            if (node == null)
            {
                return;
            }
            if (node.Matrix == null)
            {
                MessageBox.Show("请选择要进行灵敏度分析的比较矩阵.");
                return;
            }

            // The step size for varying the weights comes from the view model, and the selected
            // node identifies the matrix to analyse.
            StartVerticalCalc(vm.StepOfSensitive, node);
        }
    }
}
