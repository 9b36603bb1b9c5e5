/*
 * Reruns the model's weight calculation with edited pairwise weights, for sensitivity analysis,
 * and starts that run from a tree click. The calculation works on clones of the aggregated
 * judgement matrices and writes the given element weights into chosen matrices. For each network
 * it then rebuilds the supermatrices, takes their limit and derives final and per-cluster weights.
 * Finally it builds one result list from the AHP results, from a single network, or by merging all
 * networks with the control-criteria weights. While the calculation runs,
 * `_model.SuperMatricesOfNetworks` holds this run's data. The click handler checks that the data
 * for the model type is ready, or stops a calculation already running, and then starts the
 * vertical calculation for the selected node.
 */
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using FensaZa;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Diagrams.Core;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;
using yaanp.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {


        /// <summary>
        /// Computes normalized result weights after the edited weights are applied. Entry i of
        /// `specialUpperIds`, `specialOwnerIds` and `lowerShapeIDWeightPairsOfMatices` together
        /// name one matrix and the element weights to write into it. The method returns null, after
        /// showing a message box, when a network's matrices cannot be calculated. It throws when a
        /// limit step fails, when the weight count does not fit the supermatrix, when the
        /// single-network case does not have exactly one supermatrix set, or when weight
        /// integration fails. The debug flag opens a blocking dialog for each intermediate matrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<BaseData> CalcSuperWithSpecialWeightOfAElement(List<string> specialUpperIds, List<string> specialOwnerIds, JudgementMatrices matrixAndRelationsData, List<List<PairOfElementIdAndWeight>> lowerShapeIDWeightPairsOfMatices, bool showDebugWindow = false)
        {
            // The weights are written into the items returned by `Clone()`, not into
            // `_aggregatedMatrices` itself. Each call therefore starts from the aggregated values
            // rather than from an earlier run's edits.
            List<JudgementMatrix4Calc> tmpOriginalMatrices = new List<JudgementMatrix4Calc>();
            foreach (JudgementMatrix4Calc item in _aggregatedMatrices)
            {
                JudgementMatrix4Calc l4c = item.Clone();
                tmpOriginalMatrices.Add(l4c);
            }
            JudgementMatrix4Calc tmp4c = null;
            // The loop reads `specialOwnerIds[i]` and `lowerShapeIDWeightPairsOfMatices[i]` for
            // every index of `specialUpperIds`, so those lists need at least as many entries. An
            // upper/owner pair with no matching matrix is skipped without notice.
            for (int i = 0; i < specialUpperIds.Count; i++)
            {
                string upperId = specialUpperIds[i];
                string ownerId = specialOwnerIds[i];
                // The lookup searches `tmpOriginalMatrices`, so the matrix that is returned is a
                // clone and the weight changes stay within this run.
                tmp4c = matrixAndRelationsData.GetMatrixByUpperIdAndOwnerId(upperId, ownerId, tmpOriginalMatrices);
                if (tmp4c != null && lowerShapeIDWeightPairsOfMatices != null)
                {
                    for (int j = 0; j < lowerShapeIDWeightPairsOfMatices[i].Count; j++)
                    {
                        tmp4c.SetWeightinessScaleByElementID(lowerShapeIDWeightPairsOfMatices[i][j].ElementId, lowerShapeIDWeightPairsOfMatices[i][j].Weight);
                    }
                }
            }

            // The model's supermatrix list is swapped out for this run and put back just before
            // the return. A failed network calculation and a failed limit step also put it back
            // before they leave.
            List<SuperMatricesOfNetwork> previousSuperSuperMatrix = _model.SuperMatricesOfNetworks;
            int totalCtrlCriteriaCount = 0;
            foreach (AnpNetwork net in _model.Networks)
            {
                if (_model.ControlTree.IsLeafNodeById(net.CtrlCriterionId))
                {
                    totalCtrlCriteriaCount++;
                }
            }
            // This run fills a new, empty list. Any code reading `_model.SuperMatricesOfNetworks`
            // before the list is put back sees only the networks computed so far.
            _model.SuperMatricesOfNetworks = new List<SuperMatricesOfNetwork>();
            foreach (AnpNetwork net in _model.Networks)
            {
                if (_model.Networks.Count <= 1 //如果用户没有划分网络，则忽略控制准则所对应的网络划分记录
                    || _model.ControlTree.IsLeafNodeById(net.CtrlCriterionId)) //只有叶子控制准则才有网络结构
                {
                    string strError = global::System.Windows.Application.Current.Resources[@"NetworkCalcError"].ToString();
                    string strText = global::System.Windows.Application.Current.Resources[@"TextNetwork"].ToString();

                    if (totalCtrlCriteriaCount > 1)
                    {
                        try
                        {
                            string tmpStr = _model.AnpModelData.GetElementById(net.CtrlCriterionId).MainText;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    List<JudgementMatrix4Calc> m4cs = new List<JudgementMatrix4Calc>();
                    try
                    {
                        // Builds the network's sub-matrix layout, element and cluster relation
                        // matrices, cluster weight matrix, and the unweighted, weighted and final
                        // normalized supermatrices. Columns are adjusted with
                        // `AdjustMethod.DivMaxValue`, and the inputs are the cloned matrices with
                        // the edited weights.
                        matrixAndRelationsData.CalcNetworkMatricesAndGenSuperMatrix(net.CtrlCriterionId, _model.Networks, tmpOriginalMatrices, false, AdjustMethod.DivMaxValue,
                            out List<SubMatrixInfo> subMatricesInfoOld, out List<JudgementMatrix4Calc> eleRelaMatrices, out List<JudgementMatrix4Calc> clusRelaMatrices, out WeightMatrix weightMatrix,
                            out SuperMatrix unweightedSuperMatrix, out SuperMatrix weightedSuperMatrix, out SuperMatrix finalNormalizedSuperMatrix, true);

                        // Each dump string starts with "0:0", writes every cell with two decimals
                        // followed by a backslash, and ends every row with "&". For example, a 2×2
                        // matrix [[0.5,0.25],[0.5,0.75]] gives "0:00.50\0.25\&0.50\0.75\&".
                        // `ShowDialog` halts the calculation until the dialog is closed.
                        if (showDebugWindow)
                        {
                            StringBuilder sb4Weights = new StringBuilder();
                            sb4Weights.Append(@"0:0");
                            for (int i = 0; i < weightMatrix.Dimense; i++)
                            {
                                for (int j = 0; j < weightMatrix.Dimense; j++)
                                {
                                    sb4Weights.Append(weightMatrix.GetItemInfo(i, j).ToString(@"f2") + @"\");
                                }
                                sb4Weights.Append(@"&");
                            }
                            WindowDebug wndDebug = new WindowDebug(sb4Weights.ToString());
                            wndDebug.Owner = this;
                            wndDebug.ShowDialog();

                            StringBuilder sb4SuperMatrix = new StringBuilder();
                            sb4SuperMatrix.Append(@"0:0");
                            double[][] normalizedMatrix = finalNormalizedSuperMatrix.GetSuperMatrixArray();
                            for (int i = 0; i < finalNormalizedSuperMatrix.Dimense; i++)
                            {
                                for (int j = 0; j < finalNormalizedSuperMatrix.Dimense; j++)
                                {
                                    sb4SuperMatrix.Append(normalizedMatrix[i][j].ToString(@"f2") + @"\");
                                }
                                sb4SuperMatrix.Append(@"&");
                            }
                            WindowDebug wnd2Debug = new WindowDebug(sb4SuperMatrix.ToString());
                            wnd2Debug.Owner = this;
                            wnd2Debug.ShowDialog();
                        }

                        foreach (JudgementMatrix4Calc item in eleRelaMatrices)
                        {
                            m4cs.Add(item);
                        }
                        foreach (JudgementMatrix4Calc item in clusRelaMatrices)
                        {
                            m4cs.Add(item);
                        }

                        // If the control criterion's element lookup throws, the network is stored
                        // with an empty label rather than aborting the run.
                        string tmpText = "";
                        try
                        {
                            tmpText = _model.AnpModelData.GetElementById(net.CtrlCriterionId).MainText;
                        }
                        catch (Exception)
                        {
                        }
                        // Keeps every intermediate matrix of the network. The limit pass below
                        // reads its final normalized matrix, sub-matrix info and structure type
                        // from this object.
                        SuperMatricesOfNetwork sm = new SuperMatricesOfNetwork(net.CtrlCriterionId,
                                                                               tmpText,
                                                                               net.StructureType,
                                                                               subMatricesInfoOld,
                                                                               eleRelaMatrices,
                                                                               clusRelaMatrices,
                                                                               weightMatrix,
                                                                               unweightedSuperMatrix,
                                                                               weightedSuperMatrix,
                                                                               finalNormalizedSuperMatrix);
                        _model.SuperMatricesOfNetworks.Add(sm);
                    }
                    catch (Exception ex)
                    {
                        // One failing network cancels the whole run: the old list is restored and
                        // the caller gets null instead of a partial result.
                        MessageBox.Show(ex.Message, @"错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                        _model.SuperMatricesOfNetworks = previousSuperSuperMatrix;
                        return null;
                    }
                }
            }

            // Second pass, over the networks stored above. A network whose final normalized array
            // is null gets no limit matrix and no final weights.
            foreach (SuperMatricesOfNetwork sm in _model.SuperMatricesOfNetworks)
            {
                double[][] superMatrix = sm.FinalNormalizedSuperMatrix.GetSuperMatrixArray();
                if (superMatrix != null)
                {
                    double[][] limitMatrix = null;
                    bool isHiearhcy = false;
                    int cycleTimes = -1;
                    try
                    {
                        // Only the `Standard` method and the default case set `isHiearhcy` and
                        // `cycleTimes`. The other methods leave them false and -1, so those runs
                        // derive weights without goal columns. Note the flag values as written:
                        // `NewHierarchyStart` passes true and `SinksStart` passes false.
                        switch (_calcMethodOfLimitMatrix)
                        {
                            case LimitMatrixCalcMethod.Standard:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixStandard(superMatrix, true, out isHiearhcy, out cycleTimes);
                                break;

                            case LimitMatrixCalcMethod.NewHierarchyStart:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixNewHierarchy(sm.NetworkStructureType, superMatrix, true);
                                break;

                            case LimitMatrixCalcMethod.NewHierarchyEnd:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixNewHierarchy(sm.NetworkStructureType, superMatrix, false);
                                break;

                            case LimitMatrixCalcMethod.SinksStart:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixSinks(sm.NetworkStructureType, superMatrix, false);
                                break;

                            case LimitMatrixCalcMethod.SinksEnd:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixSinks(sm.NetworkStructureType, superMatrix, true);
                                break;

                            default:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixStandard(superMatrix, true, out isHiearhcy, out cycleTimes);
                                break;
                        }

                        // The limit dump uses `limitMatrix.Length` for both rows and columns, so
                        // it assumes a square matrix.
                        if (showDebugWindow)
                        {
                            StringBuilder sb4SuperMatrix = new StringBuilder();
                            sb4SuperMatrix.Append(@"0:0");
                            for (int i = 0; i < limitMatrix.Length; i++)
                            {
                                for (int j = 0; j < limitMatrix.Length; j++)
                                {
                                    sb4SuperMatrix.Append(limitMatrix[i][j].ToString(@"f2") + @"\");
                                }
                                sb4SuperMatrix.Append(@"&");
                            }
                            WindowDebug wndDebug = new WindowDebug(sb4SuperMatrix.ToString());
                            wndDebug.Owner = this;
                            wndDebug.ShowDialog();
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the limit calculation or its debug dump is replaced
                        // by a generic message, and the original exception is not kept.
                        _model.SuperMatricesOfNetworks = previousSuperSuperMatrix;
                        throw new Exception(@"超矩阵求极限过程出错，计算未完成");
                    }
                    sm.LimitSuperMatrix = limitMatrix;
                    sm.IsHiearhcy = isHiearhcy;
                    sm.LimitmatrixCalcMethod = _calcMethodOfLimitMatrix;

                    sm.CycleTimes = cycleTimes;
                    List<int> goalIndexes = null;
                    // Goal columns are looked up only for a hierarchy result. Otherwise
                    // `CalcWeightsFromLimitMatrix` gets null.
                    if (isHiearhcy == true)
                    {
                        goalIndexes = GetGoalIndexColumns(_model.AnpModelData, sm);
                    }
                    double[] finalWeights = LimitMatrixCalculator.CalcWeightsFromLimitMatrix(limitMatrix, isHiearhcy, goalIndexes);
                    // Weight i is matched to an element through `GetElementIdByIndex(i)`, so the
                    // weight vector must have exactly one entry per supermatrix row.
                    if (finalWeights == null || finalWeights.Length != sm.UnweightedSuperMatrix.Dimense)
                    {
                        throw new Exception(@"超矩阵出错！");
                    }
                    sm.FinalWeights = new List<ResultWeight>(finalWeights.Length);
                    for (int i = 0; i < finalWeights.Length; i++)
                    {
                        ResultWeight rw = new ResultWeight(sm.UnweightedSuperMatrix.GetElementIdByIndex(i), finalWeights[i]);
                        sm.FinalWeights.Add(rw);
                    }

                    // A weight's cluster is the first `SubMatrixInfo` range that holds its index,
                    // with both bounds included. For example, with ranges 0..2 and 3..4, index 3
                    // belongs to cluster 1. An index outside every range falls back to cluster
                    // index 0.
                    List<BaseData> tmpList = new List<BaseData>();
                    for (int i = 0; i < sm.FinalWeights.Count; i++)
                    {
                        int clusterIndex = -1;
                        string clusterId = "";
                        for (int j = 0; j < sm.SubMatrixInfo.Count; j++)
                        {
                            if (i >= sm.SubMatrixInfo[j].BeginIndex && i <= sm.SubMatrixInfo[j].EndIndex)
                            {
                                clusterIndex = j;
                                clusterId = sm.SubMatrixInfo[j].ClusterId;
                                break;
                            }
                        }
                        if (clusterIndex < 0)
                        {
                            clusterIndex = 0;
                        }
                        sm.FinalWeights[i].ClusterText = _model.AnpModelData.GetElementById(clusterId).MainText;
                        sm.FinalWeights[i].ClusterIndex = clusterIndex;
                        BaseData bd = new BaseData(_model.AnpModelData.GetElementById(sm.FinalWeights[i].ElementId).MainText,
                            sm.FinalWeights[i].ClusterText,
                            sm.NetworkId, sm.FinalWeights[i].Weight, -1, null, clusterIndex);
                        tmpList.Add(bd);
                    }
                    // Sums the weights of each cluster by matching `ClusterType` against the
                    // cluster position, so each `ClusterType` here must lie between 0 and
                    // `SubMatrixInfo.Count - 1`.
                    double[] valOfCluster = new double[sm.SubMatrixInfo.Count];
                    for (int i = 0; i < valOfCluster.Length; i++)
                    {
                        foreach (BaseData data in tmpList)
                        {
                            if (data.ClusterType == i)
                            {
                                valOfCluster[i] += data.Val;
                            }
                        }
                    }
                    // Dividing by the cluster sum makes the weights within each cluster add up to
                    // 1. For example, 0.1 and 0.3 in one cluster have sum 0.4 and become 0.25 and
                    // 0.75. A sum below 1e-100 gives 0 instead of a division. Only
                    // `WeightOfCluster` keeps the result, and `tmpList` is dropped afterwards.
                    for (int i = 0; i < tmpList.Count; i++)
                    {
                        if (Math.Abs(valOfCluster[tmpList[i].ClusterType]) < 1e-100)
                        {
                            tmpList[i].Val = 0;
                        }
                        else
                        {
                            tmpList[i].Val /= valOfCluster[tmpList[i].ClusterType];
                        }
                        sm.FinalWeights[i].WeightOfCluster = tmpList[i].Val;
                    }
                }
            }

            // Counts the networks that have at least one cluster. A count of 1 sends the result
            // building below to the single-network branch.
            int totalNetCount = 0;
            foreach (AnpNetwork net in _model.AnpModelData.Networks)
            {
                if (net.Clusters != null && net.Clusters.Count > 0)
                {
                    totalNetCount++;
                }
            }
            List<BaseData> tmpBaseDataList = new List<BaseData>();
            // In an AHP model the list comes straight from the `_finalResultsOfAhp` field, not
            // from the supermatrices built above. It gets no cluster data and no normalization,
            // and it is empty when that field is null.
            if (_model.ModelType == ProjectType.Ahp)
            {
                if (_finalResultsOfAhp != null)
                {
                    foreach (AhpResultItem ahpItem in _finalResultsOfAhp)
                    {
                        BaseData bd = new BaseData(ahpItem.Text, null, null, ahpItem.Value, -1, null);
                        tmpBaseDataList.Add(bd);
                    }
                }
            }
            else if (_model.ModelType == ProjectType.Info || totalNetCount == 1 || _finalResultsOfAhp == null) //如果只存在一个网络且用户没有进行分组，则ANP模型实质上等效于AHP模型
            {
                // This branch reads only the first supermatrix set, so it requires exactly one.
                // Any other count throws with the `TextNetwork` resource text as the message.
                if (_model.SuperMatricesOfNetworks.Count != 1)
                {
                    string resErrorNetworkCalc = global::System.Windows.Application.Current.Resources["NetworkCalcError"].ToString();
                    string resErrorNetwork = global::System.Windows.Application.Current.Resources["TextNetwork"].ToString();
                    throw new Exception(resErrorNetwork);
                }
                {
                    SuperMatricesOfNetwork sm = _model.SuperMatricesOfNetworks[0];
                    string netId = "";
                    // When alternative clusters are defined, only elements whose id is in some
                    // cluster's `NodeIds` are kept. `break` keeps each element at most once even
                    // if several clusters list it. Labels take the form "element text(cluster
                    // text)", and the network id stays empty.
                    foreach (ResultWeight item in sm.FinalWeights)
                    {
                        if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
                        {
                            foreach (AlternativeCluster cluster in _model.AlternativeClusters)
                            {
                                if (cluster.NodeIds.IndexOf(item.ElementId) >= 0)
                                {
                                    string strText = _model.AnpModelData.GetElementById(item.ElementId).MainText;
                                    if (item.ClusterText != null)
                                    {
                                        strText = strText + @"(" + item.ClusterText + @")";
                                    }
                                    BaseData bd = new BaseData(strText, item.ClusterText, netId, item.Weight, item.WeightOfCluster, null, item.ClusterIndex);
                                    tmpBaseDataList.Add(bd);
                                    break;
                                }
                            }
                            continue;
                        }
                        string sstText = _model.AnpModelData.GetElementById(item.ElementId).MainText;
                        if (item.ClusterText != null)
                        {
                            sstText = sstText + @"(" + item.ClusterText + @")";
                        }
                        BaseData sbd = new BaseData(sstText, item.ClusterText, netId, item.Weight, item.WeightOfCluster, null, item.ClusterIndex);
                        tmpBaseDataList.Add(sbd);
                    }
                    #region Merge and rearrange the cluster types
                    // Collects the distinct `ClusterType` values in order of first appearance.
                    // Each value is then compared with the collected values and replaced by the
                    // position of a match. For example, the types 3, 3, 1, 3 give the list [3, 1]
                    // and become 0, 0, 1, 0.
                    List<int> types = new List<int>();
                    foreach (BaseData item in tmpBaseDataList)
                    {
                        if (types.IndexOf(item.ClusterType) < 0)
                        {
                            types.Add(item.ClusterType);
                        }
                    }
                    foreach (BaseData data in tmpBaseDataList)
                    {
                        for (int i = 0; i < types.Count; i++)
                        {
                            if (data.ClusterType == types[i])
                            {
                                data.ClusterType = i;
                            }
                        }
                    }
                    #endregion Merge and rearrange the cluster types

                    #region Normalization
                    // Scales the kept weights so that they add up to 1. For example, 0.2 and 0.6
                    // become 0.25 and 0.75. A total below 1e-100 sets every value to 0. Because
                    // only kept elements are summed, dropping non-alternative elements raises the
                    // share of those that remain.
                    double totalVal = 0;
                    foreach (BaseData item in tmpBaseDataList)
                    {
                        totalVal += item.Val;
                    }
                    foreach (BaseData item in tmpBaseDataList)
                    {
                        if (Math.Abs(totalVal) < 1e-100)
                        {
                            item.Val = 0;
                        }
                        else
                        {
                            item.Val /= totalVal;
                        }
                    }
                }
                #endregion Normalization
            }
            else //如果为多层次ANP模型
            {
                // Multi-network ANP: the AHP results, the per-network supermatrices,
                // `_itemRelations` and the control-criteria formula info are merged into one
                // weight per node. Any failure becomes a generic "relation weight calculation
                // error" exception.
                List<RelationWeight> relativeWeightList = null;
                try
                {
                    relativeWeightList = RelationWeightsIntegrator.WeightsIntegrate(_finalResultsOfAhp, _model.SuperMatricesOfNetworks, _itemRelations, _model.CtrlCriteriaFormulaInfo);
                }
                catch (Exception)
                {
                    throw new Exception("关系权重计算出错");
                }
                foreach (RelationWeight item in relativeWeightList)
                {
                    if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
                    {
                        foreach (AlternativeCluster cluster in _model.AlternativeClusters)
                        {
                            // Here alternatives are matched by node text and cluster text instead
                            // of by element id, because the integrated weights are listed by text.
                            if (IsNodeInAlternativeClusterByText(item.NodeText, item.ClusterText, cluster))
                            {
                                BaseData bd = new BaseData(item.Text, item.ClusterText, "", item.Weight, item.WeightOfCluster, null, item.ClusterIndex);
                                tmpBaseDataList.Add(bd);
                                break;
                            }
                        }
                        continue;
                    }
                    BaseData basedata = new BaseData(item.Text, item.ClusterText, "", item.Weight, item.WeightOfCluster, null, item.ClusterIndex);
                    tmpBaseDataList.Add(basedata);
                }

                #region Merge and rearrange the cluster types
                List<int> types = new List<int>();
                foreach (BaseData item in tmpBaseDataList)
                {
                    if (types.IndexOf(item.ClusterType) < 0)
                    {
                        types.Add(item.ClusterType);
                    }
                }
                foreach (BaseData data in tmpBaseDataList)
                {
                    for (int i = 0; i < types.Count; i++)
                    {
                        if (data.ClusterType == types[i])
                        {
                            data.ClusterType = i;
                        }
                    }
                }
                #endregion Merge and rearrange the cluster types

                #region Normalization
                // Unlike the single-network branch, this division has no near-zero check. A total
                // of 0 therefore turns each value into NaN or infinity under double division.
                double totalVal = 0;
                foreach (BaseData item in tmpBaseDataList)
                {
                    totalVal += item.Val;
                }
                foreach (BaseData item in tmpBaseDataList)
                {
                    item.Val /= totalVal;
                }

                #endregion Normalization
            }

            // Restores the supermatrix list captured at the start, so the rest of the window keeps
            // working with the model's own results.
            _model.SuperMatricesOfNetworks = previousSuperSuperMatrix;
            return tmpBaseDataList;
        }

        /// <summary>
        /// Mouse-up on the matrix tree. If a calculation is running, the click only stops it.
        /// Otherwise it checks that the results for the model type are loaded and that a tree item
        /// is selected, then starts the vertical sensitivity calculation with the view model's
        /// step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void TreeMatrix_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.DataContext is WindowSensitiveAnalysisViewModel == false)
            {
                MessageBox.Show(@"程序出错，请联系开发者", @"错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // A click during a running calculation acts as a cancel. The flag is set before
            // `StopCalcThread` runs, so it is already set when the stop is handled.
            if (_currentBkWorker != null)
            {
                this._terminatedByClickVerticalTreeNode = true;
                StopCalcThread();
                return;
            }
            WindowSensitiveAnalysisViewModel vm = ((WindowSensitiveAnalysisViewModel)(this.DataContext));
            if (_model == null)
            {
                MessageBox.Show(@"计算数据尚未就绪");
                return;
            }

            bool dataReady;
            // AHP needs the AHP matrices and results. Info models need the network results and
            // item relations. Other models need these too, and also the AHP results when more than
            // one network has clusters.
            if (_model.ModelType == ProjectType.Ahp)
            {
                dataReady = _matrixData != null && _aggregatedMatrices != null && _resultMatricesOfAhp != null && _finalResultsOfAhp != null;
            }
            else if (_model.ModelType == ProjectType.Info)
            {
                dataReady = _matrixData != null && _aggregatedMatrices != null && _calcResultDataOfNetworks != null && _itemRelations != null;
            }
            else
            {
                int netCount = 0;
                foreach (AnpNetwork net in _model.AnpModelData.Networks)
                {
                    if (net.Clusters != null && net.Clusters.Count > 0)
                    {
                        netCount++;
                    }
                }
                bool isMultiNetwork = netCount > 1;
                dataReady = _matrixData != null && _aggregatedMatrices != null && _calcResultDataOfNetworks != null && _itemRelations != null
                    && (isMultiNetwork == false || (_resultMatricesOfAhp != null && _finalResultsOfAhp != null));
            }
            if (dataReady == false)
            {
                MessageBox.Show(@"计算数据尚未就绪");
                return;
            }

            RadTreeView rctvSrc = sender as RadTreeView;
            if (rctvSrc == null)
            {
                return;
            }

            MatrixItemOfTree mit = rctvSrc.SelectedItem as MatrixItemOfTree;
            if (mit == null)
            {
                ((TextBlock)(this.BusyIndicatorForVerticalMessage.BusyContent)).Text = @"你没有选中任何有效节点";
                // The busy indicator is used as a message overlay: a click on empty tree space
                // shows the hint text without starting any calculation.
                this.BusyIndicatorForVerticalMessage.IsBusy = true;
                return;
            }

            // Clears any earlier hint before the calculation starts for the selected node.
            this.BusyIndicatorForVerticalMessage.IsBusy = false;
            StartVerticalCalc(vm.StepOfSensitive, mit);
        }
    }
}
