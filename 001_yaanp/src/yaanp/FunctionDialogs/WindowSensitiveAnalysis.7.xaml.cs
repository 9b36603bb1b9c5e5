/*
 * Runs a one-factor sensitivity sweep for a selected tree element on a background worker. It sets
 * the element's local weight to evenly spaced values in [0,1] in every judgement matrix that
 * contains it, adjusts the sibling weights through SetAElementWeightAndNormalize, and recomputes
 * the overall result at each step. AHP-style items go through CalcAhpWithSpecialWeightOfAElement
 * and network items through CalcSuperWithSpecialWeightOfAElement, using stored per-network
 * results. Progress is marshalled to the UI with Dispatcher.Invoke, failures leave a text in
 * _errorMsgOfCalc, and a finished sweep ends in _resultsOfVerticalAnalysis and _changePointsData.
 */
using FensaZa;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using yaanp.DataStructures;
using yaanp.Models;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaktionslogik für WindowSensitiveAnalysis.xaml
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        

        private void VerticalWorkerVerticalCalcDoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared on each run; only the network branch's "matrix not found" case sets it back
            // to true, so that message is shown in the busy UI.
            _showMsgInBusyUi = false;
            ThreadParaForSensitive _para = null;
            // A wrong argument type returns silently: no error text is set and the previous
            // results fields are left as they were.
            if (e.Argument is ThreadParaForSensitive) _para = e.Argument as ThreadParaForSensitive;
            else
            {
                return;
            }

            // f is the number of intervals across [0,1], so each step moves the weight by 1/f; the
            // loops divide by it, so a positive value is expected.
            int f = _para.Inputs;

            // Direct cast: a Parameter of another type throws InvalidCastException here rather
            // than returning quietly.
            MatrixItemOfTree item = (MatrixItemOfTree)_para.Parameter;
            _selectedItemText = _para.Parameter.ToString();

            List<List<AhpResultItem>> ahpResults = new List<List<AhpResultItem>>();
            List<List<BaseData>> datas = new List<List<BaseData>>();
            // Every sweep step is handed this clone, not the model's own JudgementMatrices
            // instance.
            JudgementMatrices jmx = (JudgementMatrices)_model.JudgementMatrices.Clone();

            bool calcAsAhp = false;
            // In mixed projects an item whose parent is not a network criterion is computed the
            // AHP way; items with no parent stay on the network path.
            if (_model.Type == ProjectType.MixedAhp || _model.Type == ProjectType.MixedAnp)
            {
                if (item.ParentId != null && !_model.NetworkCriteriaIds.Contains(item.ParentId))
                    calcAsAhp = true;
            }
            // Upper end of the first progress stage: 30 for the AHP path, which then runs a second
            // conversion stage up to _progressOfSensitiveStage2, and 98 for the network path,
            // which has no second stage here.
            if (_model.Type == ProjectType.AHP || calcAsAhp) _progressOfSensitiveStage1 = 30;
            else _progressOfSensitiveStage1 = 98;

            if (_model.Type == ProjectType.AHP || calcAsAhp)
            {
                //// for ahp project
                string tString = item.Uuid as string;
                // If either id is not a string, the sweep below is skipped entirely and datas
                // stays empty without an error message.
                string parentString = item.ParentId as string;
                if (tString != null && parentString != null)
                {
                    // find out the node id sequence of each calc 
                    List<JudgementMatrix4Calc> targetsMatrix = new List<JudgementMatrix4Calc>();
                    List<int> indexsOfElement = new List<int>();
                    // Collects every matrix that contains the element together with its position;
                    // the same element can appear under several targets. One-element matrices are
                    // skipped, as there is no sibling to take up a weight change.
                    foreach (JudgementMatrix4Calc jm4c in _resultMatricesOfAhp)
                    {
                        if (jm4c.ElementIds.Length > 1)
                        {
                            for (int kk = 0; kk < jm4c.ElementIds.Length; kk++)
                            {
                                if (jm4c.ElementIds[kk].Equals(tString))
                                {
                                    targetsMatrix.Add(jm4c);
                                    indexsOfElement.Add(kk);
                                }
                            }
                        }
                    }
                    if (targetsMatrix.Count == 0)
                    {
                        _errorMsgOfCalc = "没有找到元素的判断矩阵！敏感性分析失败！"; // "Matrix for selected element not found! Sensitive analysis failed!";
                        return;
                    }
                    if (indexsOfElement.Count != targetsMatrix.Count)
                    {
                        _errorMsgOfCalc = "错误：没有找到参数元素所在的判断矩阵！"; // "Error: Judgement matrix for selected element not found!";
                        return;
                    }

                    int lastProgress = 0;
                    // Inclusive bounds give f+1 steps; with f = 10 the weights are 0, 0.1, …, 1.0.
                    for (int jm = 0; jm <= f; jm++)
                    {
                        if (_bkVerticalWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Scales the step into the first stage, e.g. stage1 = 30, f = 10, jm = 5
                        // gives 15; the UI is only called when the integer value actually rises.
                        int progressV = (int)((double)_progressOfSensitiveStage1 * jm / f);
                        if (progressV > lastProgress)
                        {
                            lastProgress = progressV;
                            Dispatcher.Invoke(new Action<int>(SetProgressValueVertical), progressV);
                        }
                        double weight = jm * (1d / f);

                        // step1: for each target calc, group its criteria by matrix, calc weights of criteria of each matrix
                        List<List<PairOfElementIdAndWeight>> criteriaWeights = new List<List<PairOfElementIdAndWeight>>();
                        List<string> targetIds = new List<string>();
                        // Set inside the loop when kk reaches the element's index, so it holds the
                        // original weight of the matrix currently being built.
                        double oldWeight = 0;
                        for (int i = 0; i < targetsMatrix.Count; i++)
                        {
                            List<PairOfElementIdAndWeight> pairs = new List<PairOfElementIdAndWeight>();
                            JudgementMatrix4Calc jm4c = targetsMatrix[i];
                            for (int kk = 0; kk < jm4c.ElementIds.Length; kk++)
                            {
                                PairOfElementIdAndWeight pair;
                                if (kk == indexsOfElement[i])
                                {
                                    pair = new PairOfElementIdAndWeight(jm4c.ElementIds[kk], weight);
                                    oldWeight = jm4c.Weights[kk];
                                }
                                else
                                {
                                    pair = new PairOfElementIdAndWeight(jm4c.ElementIds[kk], jm4c.Weights[kk]);
                                }
                                pairs.Add(pair);
                            }
                            // The helper is given the original weight, the new weight and the
                            // element's position; pairs is added to criteriaWeights only after
                            // this call, so step 2 sees whatever it leaves in the list.
                            SetAElementWeightAndNormalize(oldWeight, weight, indexsOfElement[i], pairs);
                            // targetIds and criteriaWeights are parallel: entry i of each
                            // describes the same matrix.
                            targetIds.Add(jm4c.TargetId);
                            criteriaWeights.Add(pairs);
                        }

                        // step 2: for each target, calc AHP Weights of target
                        List<AhpResultItem> ahpResultOfTargets = CalcAhpWithSpecialWeightOfAElement(tString, targetIds, jmx, criteriaWeights);
                        // One result list per sweep step, in increasing weight order.
                        ahpResults.Add(ahpResultOfTargets);
                    }
                }

                // Pure AHP results become chart data directly; mixed projects instead combine them
                // through _itemRelations below.
                if (_model.Type == ProjectType.AHP)
                {
                    int lastProgressOfData = _progressOfSensitiveStage1;
                    int iii = 0;
                    foreach (List<AhpResultItem> aVecItems in ahpResults)
                    {
                        // Maps the step index linearly from stage1 toward stage2; the last step
                        // lands just below stage2 because iii never reaches ahpResults.Count.
                        int progressV = _progressOfSensitiveStage1 + (int)((double)(_progressOfSensitiveStage2 - _progressOfSensitiveStage1) * iii / ahpResults.Count);
                        if (progressV > lastProgressOfData)
                        {
                            lastProgressOfData = progressV;
                            Dispatcher.Invoke(new Action<int>(SetProgressValueVertical), progressV);
                        }
                        List<BaseData> vData = new List<BaseData>();
                        foreach (AhpResultItem item1 in aVecItems)
                        {
                            // Only the result name and weight are carried over; the other
                            // constructor arguments are fixed.
                            vData.Add(new BaseData(item1.Name, null, null, item1.Weight, -1, null, 0, 0));
                        }
                        datas.Add(vData);
                        iii++;
                    }
                }
                else
                {
                    int lastProgressOfData = _progressOfSensitiveStage1;
                    for (int iii = 0; iii < ahpResults.Count; iii++)
                    {
                        int progressV = _progressOfSensitiveStage1 + (int)((double)(_progressOfSensitiveStage2 - _progressOfSensitiveStage1) * iii / ahpResults.Count);
                        if (progressV > lastProgressOfData)
                        {
                            lastProgressOfData = progressV;
                            Dispatcher.Invoke(new Action<int>(SetProgressValueVertical), progressV);
                        }
                        // Mixed-project AHP results are combined with the item relations into one
                        // data list per step.
                        datas.Add(CalcIntegrateWeights(ahpResults[iii], _itemRelations));
                    }
                }
            }
            else if (item.ParentId == null || _model.Type == ProjectType.MixedAhp || _model.Type == ProjectType.MixedAnp)
            {
                // for ANP project
                string elementName = item.Uuid as string;
                // The id may belong to a cluster or to an element inside a cluster; the first
                // match over all networks wins.
                string nciNodeAffectedId = null;
                AnpNetwork nodeAffectedNetwork = null;
                bool nodeAffectedIsCluster = false;
                if (_model.Networks != null)
                {
                    foreach (AnpNetwork network in _model.Networks)
                    {
                        if (network.Clusters != null
                            && network.Clusters.Count > 0)
                        {
                            foreach (ModelElement iCluster in network.Clusters)
                            {
                                // A cluster match selects the cluster matrices further down
                                // instead of the node matrices.
                                if (iCluster.Id.Equals(elementName))
                                {
                                    nodeAffectedIsCluster = true;
                                    nciNodeAffectedId = network.Id;
                                    nodeAffectedNetwork = network;
                                    break;
                                }
                                foreach (ModelElement ijItem in iCluster.ElementsOfCluster)
                                {
                                    if (ijItem.Id.Equals(elementName))
                                    {
                                        nodeAffectedIsCluster = false;
                                        nciNodeAffectedId = network.Id;
                                        nodeAffectedNetwork = network;
                                        // This break only leaves the element loop; the null checks
                                        // that follow leave the cluster and network loops.
                                        break;
                                    }
                                }
                                if (nciNodeAffectedId != null) break;
                            }
                            if (nciNodeAffectedId != null) break;
                        }
                    }
                }
                if (nciNodeAffectedId == null || nodeAffectedNetwork == null)
                {
                    _errorMsgOfCalc = "错误：没有找到参数元素所在的节点！未知错误！"; // "Error: Node for selected element not found! Unknown error!";
                    return;
                }

                try
                {
                    // Diagnostic output only; any exception it throws is swallowed so it cannot
                    // stop the calculation.
                    Console.WriteLine(_model.Name + nodeAffectedNetwork.Id);
                }
                catch (Exception)
                {
                }

                CalcResultDataOfNetwork resultOfNetwork = null;
                // Finds the stored calculation result of the network that contains the element, by
                // network id.
                foreach (CalcResultDataOfNetwork calcResult in _calcResultDataOfNetworks)
                {
                    if (calcResult.NetworkId.Equals(nciNodeAffectedId))
                    {
                        resultOfNetwork = calcResult;
                        break;
                    }
                }
                if (resultOfNetwork == null)
                {
                    _errorMsgOfCalc = "错误：没有找到节点所在网络的计算结果！"; // "Error: Calculation result of the node's network not found!";
                    return;
                }

                // The matrix set searched depends on whether the id matched a cluster or an
                // element.
                List<JudgementMatrix4Calc> matricesResult = nodeAffectedIsCluster
                    ? resultOfNetwork.ClusterMatricesResult
                    : resultOfNetwork.NodeMatricesResult;

                // find out the node id sequence of each calc 
                List<JudgementMatrix4Calc> targetsMatrix = new List<JudgementMatrix4Calc>();
                List<int> indexsOfElement = new List<int>();
                foreach (JudgementMatrix4Calc jm4c in matricesResult)
                {
                    if (jm4c.ElementIds.Length > 1)
                    {
                        for (int kk = 0; kk < jm4c.ElementIds.Length; kk++)
                        {
                            if (jm4c.ElementIds[kk].Equals(elementName))
                            {
                                targetsMatrix.Add(jm4c);
                                indexsOfElement.Add(kk);
                            }
                        }
                    }
                }
                if (targetsMatrix.Count == 0)
                {
                    _showMsgInBusyUi = true;
                    // Unlike the other failures, this message comes from application resources and
                    // is shown via _showMsgInBusyUi.
                    _errorMsgOfCalc = Application.Current.Resources["SensitiveAnalysisMatrixNotFound"].ToString();
                    return;
                }
                if (indexsOfElement.Count != targetsMatrix.Count)
                {
                    _errorMsgOfCalc = "错误：没有找到参数元素所在的判断矩阵！"; // "Error: Judgement matrix for selected element not found!";
                    return;
                }

                int lastProgress = 0;
                // Exclusive bounds give f-1 interior steps; with f = 10 the weights run 0.1 to
                // 0.9, so 0 and 1 are never tried on this path.
                for (int ut = 1; ut < f; ut++)
                {
                    if (_bkVerticalWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Scaled to the 98 set earlier, e.g. f = 10, ut = 5 gives 49.
                    int progressV = (int)((double)_progressOfSensitiveStage1 * ut / f);
                    if (progressV > lastProgress)
                    {
                        lastProgress = progressV;
                        Dispatcher.Invoke(new Action<int>(SetProgressValueVertical), progressV);
                    }
                    double weight = ut * (1d / f);

                    List<List<PairOfElementIdAndWeight>> criteriaWeights = new List<List<PairOfElementIdAndWeight>>();
                    List<string> targetIds = new List<string>();
                    // Third parallel list: the cluster id of each matrix, passed with the target
                    // ids to the supermatrix calculation.
                    List<string> jmClusterIds = new List<string>();
                    double oldWeight = 0;
                    for (int i = 0; i < targetsMatrix.Count; i++)
                    {
                        List<PairOfElementIdAndWeight> pairs = new List<PairOfElementIdAndWeight>();
                        JudgementMatrix4Calc jm4c = targetsMatrix[i];
                        for (int kk = 0; kk < jm4c.ElementIds.Length; kk++)
                        {
                            PairOfElementIdAndWeight pair;
                            if (kk == indexsOfElement[i])
                            {
                                pair = new PairOfElementIdAndWeight(jm4c.ElementIds[kk], weight);
                                oldWeight = jm4c.Weights[kk];
                            }
                            else
                            {
                                pair = new PairOfElementIdAndWeight(jm4c.ElementIds[kk], jm4c.Weights[kk]);
                            }
                            pairs.Add(pair);
                        }
                        SetAElementWeightAndNormalize(oldWeight, weight, indexsOfElement[i], pairs);
                        targetIds.Add(jm4c.TargetId);
                        jmClusterIds.Add(jm4c.ClusterId);
                        criteriaWeights.Add(pairs);
                    }

                    // A null result is dropped, so on this path the position in datas need not
                    // match the step index.
                    List<BaseData> vData = CalcSuperWithSpecialWeightOfAElement(targetIds, jmClusterIds, jmx, criteriaWeights, false);
                    if (vData != null)
                        datas.Add(vData);
                }
            }

            // Reached only when no early return occurred; every failure above leaves both result
            // fields unchanged.
            _resultsOfVerticalAnalysis = datas;
            // f is passed along with the data so the change points can be related back to the
            // weight steps.
            _changePointsData = CalcSortChangeOfSensitive(datas, f);

        }// End of VerticalWorkerVerticalCalcDoWork
    }
}
