// Out of the build: members of ResultChartCtrl moved here unchanged. They are written against a judgement-matrix and
// project model that nothing declares (Project.FindElement, Project.Network.Goal, JudgementMatrix.Result.LambdaMax/
// GlobalConsistense/MatrixAdjustAlgorithm, CaliburnWindowManager.Alert); members that only call them go with them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using FensaZa;
using yaanp.Controls.Models;
using yaanp.Controls.ViewModels;
using System.Windows;
using Telerik.Windows.Controls;
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Finds the judgement matrix matching _currentMatrixInfo in the expert's data, shows its
        /// header and list, and charts its priority vector. Each failure shows an error box and
        /// returns, leaving the previous chart in place.
        /// </summary>
        void RebindMatrixToMatrixView(Expert expert)
        {
            string title;
            JudgementMatrix tarMatrix;
            bool fundMatrix, isDef = true;
            List<BaseData> datas;

            if (expert == null)
            {
                MessageBox.Show("属性框中没有选定专家，请在图论模型编辑器中选取", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            tarMatrix = null;
            fundMatrix = false;
            foreach (JudgementMatrix jm in expert.Matrices.ControlMatrices)
            {
                if (jm.UpperElementId == _currentMatrixInfo.NodeId)
                {
                    tarMatrix = jm;
                    fundMatrix = true;
                    break;
                }
            }

            // Searches control matrices first, then cluster matrices, then node matrices, stopping
            // at the first match. fundMatrix is true only for a control-matrix match and is passed
            // on to the header text.
            if (tarMatrix == null)
            {
                foreach (var item in expert.Matrices.NetworkClusterMatrices)
                {
                    foreach (var jmatrix in item.Matrices)
                    {
                        if (jmatrix.UpperElementId == _currentMatrixInfo.NodeId)
                        {
                            tarMatrix = jmatrix;
                            break;
                        }
                    }
                    if (tarMatrix != null) break;
                }
            }
            if (tarMatrix == null)
            {
                foreach (var item in expert.Matrices.NetworkNodeMatrices)
                {
                    foreach (var jmatrix in item.Matrices)
                    {
                        if (jmatrix.UpperElementId == _currentMatrixInfo.NodeId)
                        {
                            // Node matrices also need the same set of lower element ids, since the
                            // identification alone is not enough to match here. The check is by
                            // count plus membership, so order may differ; with duplicate ids a
                            // different set can still pass.
                            bool flag = true;
                            if (_currentMatrixInfo.LowerElementIds.Count == jmatrix.LowerElementsId.Count)
                            {
                                foreach (var lowerId in _currentMatrixInfo.LowerElementIds)
                                {
                                    if (jmatrix.LowerElementsId.IndexOf(lowerId) >= 0) continue;
                                    else
                                    {
                                        flag = false;
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    tarMatrix = jmatrix;
                                    // This break only leaves the inner loop; the check after it
                                    // leaves the outer one.
                                    break;
                                }
                            }
                        }
                    }
                    if (tarMatrix != null) break;
                }
            }

            if (tarMatrix == null)
            {
                MessageBox.Show("当前判断矩阵中没有选中的矩阵数据-1", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (tarMatrix.CalcResultMatrix?.WeightinessScales == null)
            {
                MessageBox.Show("当前判断矩阵中没有选中的矩阵数据-2", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            title = GetMatrixHeaderText(true, tarMatrix, fundMatrix, false, isDef);

            _viewModel.SelectedMatrixHeader = title;

            // The list is rebound before the length check below, so it still updates when the
            // chart step is rejected.
            RebindDataToMatrixList(tarMatrix);

            // Each lower element pairs with the priority at the same index. With a length mismatch
            // the chart is not rebound, because indexing the vector would go out of range or drop
            // elements.
            if (tarMatrix.LowerElementsId.Count != tarMatrix.CalcResultMatrix.WeightinessScales.Length)
            {
                MessageBox.Show("当前判断矩阵中没有选中的矩阵数据-3", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            datas = new List<BaseData>();

            for (int i = 0; i < tarMatrix.LowerElementsId.Count; ++i)
            {
                string label;
                try
                {
                    // A name lookup that throws gives an empty label instead of aborting the whole
                    // chart.
                    label = _viewModel.AnpModelData.GetElementById(tarMatrix.LowerElementsId[i]).MainText;
                }
                catch (Exception)
                {
                    label = "";
                }
                
                BaseData jm = new BaseData(label, "", "", tarMatrix.CalcResultMatrix.WeightinessScales[i], -1, null, 0, 0);
                datas.Add(jm);
            }

            RebindDataToMatrixWeightChart(datas);
        }
    }
}
