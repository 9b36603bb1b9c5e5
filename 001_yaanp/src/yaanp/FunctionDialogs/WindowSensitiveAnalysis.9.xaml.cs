/*
 * Runs the horizontal sensitivity analysis part of the window. StartAnotherHorizalCalc checks that
 * the data needed for the project's model type is loaded and that a string alternative is
 * selected, then hands the selection to StartHorizalCalc with the value 100. The progress helpers
 * drive both the window's progress bar and the Windows taskbar indicator through one lazily
 * fetched TaskbarManager. When a run ends, EndOfHorizalCalc re-enables the UI and clears the
 * progress, and RebindHorizalChart loads the results into the chart with a title naming the
 * selected item. ShowMessageWindowHorizal reports either in a message box or once through a busy
 * overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using FensaZa;
using Microsoft.WindowsAPICodePack.Taskbar;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.ViewModels;
using yaanp.FunctionDialogs.ViewModels;
using Newtonsoft.Json;
using Telerik.Windows.Documents.Fixed;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowSensitiveAnalysis.xaml
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {

        /// <summary>
        /// 显示带窗口的消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMessageWindowHorizal(string msg, string title)
        {
            // With the flag off, the caller's text and title go to a modal box; with it on, msg
            // and title are ignored and the overlay shows a fixed resource text instead.
            if (!_showMsgInBusyUi)
            {
                MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Without a data context there is no view model to carry the overlay text, so nothing
            // is shown and the flag stays set.
            if (DataContext == null) return;

            var vm = (WindowSensitiveAnalysisViewModel)DataContext;
            vm.MessageStringHorizal = Application.Current.Resources["HorizalBusyMessage"].ToString();
            BusyIndicatorForHorizalMessage.IsBusy = true;
            // Clearing the flag means only the first call after it is set uses the overlay; later
            // calls fall back to the message box until the flag is set again.
            _showMsgInBusyUi = false;
        }

        /// <summary>
        /// 横向影响，重新绑定图形
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RebindHorizalChart( List<List<BaseData>> result2Show)
        {
            //设置图形
            FensaZaControlLinear.Data = result2Show;
            var text4Horizal = Application.Current.Resources["M0238"].ToString();
            // The title joins the resource text and the selection with a colon, e.g. resource "X"
            // and selection "A1" give "X:A1".
            FensaZaControlLinear.SetHorizalTitle(text4Horizal + ":" + _selectedItemText);
        }
       
        /// <summary>
        /// 计算结束，隐藏进度条，启用列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndOfHorizalCalc()
        {
            // The UI is re-enabled first, then the progress display is completed and hidden.
            HorizalEnableUi(true);
            FinishProgressShowHorizal();
        }

        #region ---------- [Show progress] -------------
        /// <summary>
        /// 完成进度Ui的显示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinishProgressShowHorizal()
        {
            ProgressBarHorizalAna.Value = 100;
            ProgressBarHorizalAna.Visibility = Visibility.Hidden;

            // TaskbarManager.Instance is fetched on first use and cached in _taskbarManager, which
            // SetProgressValueHorizal shares.
            if (_taskbarManager == null)
                _taskbarManager = TaskbarManager.Instance;

            // NoProgress removes the taskbar indicator, matching the window bar that was just
            // filled and hidden.
            _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
        }
        
        /// <summary>
        /// 设置进度位置
        /// </summary>
        /// <param name="val"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgressValueHorizal(int val)
        {
            ProgressBarHorizalAna.Value = val;

            if (_taskbarManager == null)
                _taskbarManager = TaskbarManager.Instance;

            _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
            // val is read on a 0 to 100 scale, so 40 shows the taskbar at 40 of 100 and sets the
            // window bar to 40.
            _taskbarManager.SetProgressValue(val, 100);
        }
        #endregion

        /// <summary>
        /// 敏感性计算
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAnotherHorizalCalc()
        {
            _ = (WindowSensitiveAnalysisViewModel)DataContext;

            // A null model falls into the AHP branch, where the _model == null test then fails and
            // the message is shown.
            if (_model == null || _model.ModelType == ProjectType.AHP)
            {
                if (_matrixData == null || _model == null || _aggregatedMatrices == null ||
                    _resultMatricesOfAhp == null || _finalResultsOfAhp == null)
                {
                    MessageBox.Show("数据不完整，无法进行敏感性分析");
                    return;
                }
            }
            else if (_model.ModelType == ProjectType.ANP)
            {
                if (_matrixData == null || _model == null || _aggregatedMatrices == null ||
                    _calcResultDataOfNetworks == null || _itemRelations == null)
                {
                    MessageBox.Show("数据不完整，无法进行敏感性分析");
                    return;
                }
            }
            else
            {
                // For other model types the model is treated as an AnpModel and only networks with
                // at least one cluster are counted; more than one such network requires both the
                // ANP network results and the AHP results, otherwise only the ANP set.
                int clusterNum = 0;
                //统计包含模块的网络个数
                foreach (var network in ((AnpModel)_model).Networks)
                {
                    if (network.Clusters == null) continue;
                    if (network.Clusters.Count <= 0) continue;
                    clusterNum++;
                }

                if (clusterNum > 1)
                {
                    if (_matrixData == null || _model == null || _aggregatedMatrices == null ||
                        _calcResultDataOfNetworks == null || _resultMatricesOfAhp == null ||
                        _finalResultsOfAhp == null || _itemRelations == null)
                    {
                        MessageBox.Show("数据不完整，无法进行敏感性分析");
                        return;
                    }
                }
                else
                {
                    if (_matrixData == null || _model == null || _aggregatedMatrices == null ||
                        _calcResultDataOfNetworks == null || _itemRelations == null)
                    {
                        MessageBox.Show("数据不完整，无法进行敏感性分析");
                        return;
                    }
                }
            }

            // A null or non-string selection ends the call silently, without a message.
            if (!(ListBoxAlternatives.SelectedItem is string))
                return;

            string selectTxt = ListBoxAlternatives.SelectedItem.ToString();
            if (selectTxt == null)
                return;

            StartHorizalCalc(100, selectTxt);
        }
     }
}
