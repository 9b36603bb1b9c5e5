// Not built (kept unchanged, out of the build): these members call JudgementMatrices.CalcAhp4Sensitive or
// CalcNetworkMatricesAndGenSuperMatrix, which stay out of AnpLib because they call the hidden-string decoder
// (004_AnpLib JudgementMatrices.Hidden.cs), or they start or finish the background calculation that does (the DoWork
// handlers stand in the WindowSensitiveAnalysis.7/.10 Hidden pieces). Cuts the sensitivity calculation (vertical and horizontal).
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
    public partial class WindowSensitiveAnalysis
    {
        //开始灵敏度分析的计算进程
        void StartAnotherVerticalCalc()
        {
            // Cast before any check: a DataContext that is not this view model throws here, and a
            // null one only fails later inside StartVerticalCalc.
            var vm = (WindowSensitiveAnalysisViewModel)DataContext;

            // _model is dereferenced here, so the _model == null checks inside each branch can
            // never stop a null model; the project type must be readable before any result check
            // runs.
            if (_model.Project.ProjectType == AnpLib.Common.ProjectType.Ahp)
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
                // Any project type that is neither Ahp nor Multiple lands here and is split by how
                // many networks actually contain clusters.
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

                // Only two or more clustered networks count as "with clusters"; a single clustered
                // network takes the plain network path. For example, three networks of which one
                // has clusters gives count 1, so withClusters stays false.
                if (count > 1)
                {
                    withClusters = true;
                }

                // The clustered case needs both the network results and the AHP result matrices,
                // so it checks the union of both sets of preconditions.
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

            // A tree item that is not a MatrixItemOfTree (or no selection) returns silently; only
            // a matrix node without a matrix shows a message.
            var node = TreeMatrixVertical.SelectedItem as MatrixItemOfTree;
            if (node == null)
            {
                return;
            }
            if (node.Matrix == null)
            {
                MessageBox.Show("请选择要进行灵敏度分析的比较矩阵.");
                return;
            }

            StartVerticalCalc(vm, node);
        }
    }
}
