using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using FensaZa;
using FensaZa.DataStructure;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using yaanp.Models;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        // 停止计算
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StopCalcThread()
        {
            // CancelAsync only requests a stop. The worker sees it at the start of each weight
            // step and then sets e.Cancel, so a step already running still finishes.
            if (_currentBkWorker != null)
            {
                _currentBkWorker.CancelAsync();
            }
        }

        #region 单准则权重分析

        #endregion

        ////  递归算法  ////
        /// <summary>
        /// 子方法-获取比较对象列表
        /// </summary>
        /// <param name="item"></param>
        /// <param name="list"></param>
        //递归方法获取所有子节点，将节点添加到list中
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddChildrenToList(MatrixItemOfTree item, List<MatrixItemOfTree> list)
        {
            // Depth-first walk. Items without a Uuid are not added, but their children are still
            // visited.
            if (item.Children != null && item.Children.Count > 0) //判断元素是否有子元素
            {
                foreach (MatrixItemOfTree i in item.Children)
                {
                    if (i.Uuid != null)
                    {
                        list.Add(i);
                    }
                    AddChildrenToList(i, list);
                }
            }
        }

        // 参数控制事件
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CbWeightsShowLabel_Click(object sender, RoutedEventArgs e)
        {
            var isChecked = CbWeightsShowLabel.IsChecked;
            const bool trueValue = true;
            // IsChecked is bool?, so an indeterminate (null) state counts as unchecked.
            if (isChecked == trueValue)
            {
                FensaZaControlBar.ShowLabel = true;
                // The bar and range charts are switched together so their labels stay consistent.
                FensaZaControlRange.ShowLabel = true;
            }
            else
            {
                FensaZaControlBar.ShowLabel = false;
                FensaZaControlRange.ShowLabel = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CbWeightsShowGrid_Click(object sender, RoutedEventArgs e)
        {
            var isChecked = CbWeightsShowGrid.IsChecked;
            const bool trueValue = true;
            // Only horizontal (Y) gridlines are shown. Unchecked or indeterminate removes all
            // gridlines from both charts.
            if (isChecked == trueValue)
            {
                var gridLineVisibility = (FensaZa.ChartProp) FensaZaControlBar.ChartProperties;
                gridLineVisibility.MajorLinesVisibility =
                    Telerik.Windows.Controls.ChartView.GridLineVisibility.Y;
                // The modified property object is assigned back to the chart's ProperityProvider
                // property.
                FensaZaControlBar.ChartProperties = gridLineVisibility;

                var gridLineVisibilityRange = (FensaZa.ChartProp) FensaZaControlRange.ChartProperties;
                gridLineVisibilityRange.MajorLinesVisibility =
                    Telerik.Windows.Controls.ChartView.GridLineVisibility.Y;
                FensaZaControlRange.ChartProperties = gridLineVisibilityRange;
            }
            else
            {
                var gridLineVisibility = (FensaZa.ChartProp) FensaZaControlBar.ChartProperties;
                gridLineVisibility.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.None;
                FensaZaControlBar.ChartProperties = gridLineVisibility;

                var gridLineVisibilityRange = (FensaZa.ChartProp) FensaZaControlRange.ChartProperties;
                gridLineVisibilityRange.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.None;
                FensaZaControlRange.ChartProperties = gridLineVisibilityRange;
            }
        }
    }
}
