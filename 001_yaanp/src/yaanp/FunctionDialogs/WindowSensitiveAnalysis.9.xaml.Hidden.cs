// Not built (kept unchanged, out of the build): these members call JudgementMatrices.CalcAhp4Sensitive or
// CalcNetworkMatricesAndGenSuperMatrix, which stay out of AnpLib because they call the hidden-string decoder
// (004_AnpLib JudgementMatrices.Hidden.cs), or they start or finish the background calculation that does (the DoWork
// handlers stand in the WindowSensitiveAnalysis.7/.10 Hidden pieces). Cuts the sensitivity calculation (vertical and horizontal).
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
    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// 敏感性计算
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAnotherHorizalCalc()
        {
            // The cast only checks that DataContext is a WindowSensitiveAnalysisViewModel; any
            // other non-null type throws InvalidCastException here.
            _ = (WindowSensitiveAnalysisViewModel)DataContext;

            if (_model.ModelType == ProjectType.AHP)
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
                // Counts only networks that have at least one cluster, so networks with a null or
                // empty cluster list do not count.
                int clusterNum = 0;
                //统计包含模块的网络个数
                foreach (var network in ((AnpModel)_model).Networks)
                {
                    if (network.Clusters == null) continue;
                    if (network.Clusters.Count <= 0) continue;
                    clusterNum++;
                }

                // With more than one populated network, the per-network results and the AHP
                // results must both be present. Otherwise the ANP set of fields is enough.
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

            // A null selection or a non-string item ends the calculation silently, with no
            // message.
            if (!(ListBoxAlternatives.SelectedItem is string))
                return;

            string selectTxt = ListBoxAlternatives.SelectedItem.ToString();
            if (selectTxt == null)
                return;

            StartHorizalCalc(100, selectTxt);
        }
    }
}
