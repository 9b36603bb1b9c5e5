/*
 * Turns the model's supermatrices into the weight lists that the sensitivity-analysis window works
 * with, as BaseData items. CalcAnpResult first runs the limit-matrix method chosen in
 * _calcMethodOfLimitMatrix on each network's final normalized supermatrix. It writes the limit
 * matrix, the element weights and the weights within each cluster back onto that network object in
 * _model. It then builds the result list in one of three ways, depending on the model type and on
 * whether AHP results are given. CalcIntegrateWeights repeats only the integration path, with no
 * limit-matrix step. On the ANP and integration paths, cluster indexes are renumbered to run from
 * zero and the values are scaled so that they sum to one; IsNodeInAlternativeClusterByText is the
 * filter used when alternative clusters exist.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using FensaZa;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    ///     WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {

        /// <summary>
        /// Decides whether an integrated result row, given by its node text and cluster text,
        /// belongs to one alternative cluster. The cluster's ClusterId must equal clusterText
        /// exactly (ordinal, case-sensitive), so a clusterText holding display text instead of an
        /// id never matches.
        /// </summary>
        private bool IsNodeInAlternativeClusterByText(string text, string clusterText,
            AlternativeCluster alternativeCluster)
        {
            if (!string.Equals(alternativeCluster.ClusterId, clusterText))
                return false;
            // Returns true at the first node id whose element's MainText equals text. Ids that
            // resolve to null, or whose lookup or cast throws, are skipped, and the search goes on
            // with the next id.
            foreach (var itemOfNodeIds in alternativeCluster.NodeIds)
            {
                ModelElement modelElement = null;
                try
                {
                    modelElement = (ModelElement) _model.AnpModelData.GetElementById(itemOfNodeIds);
                    if (modelElement == null)
                        continue;
                    if (modelElement.MainText.Equals(text))
                        return true;
                }
                catch (Exception)
                {
                    // ignored
                }
            }
            return false;
        }

        /// <summary>
        /// Fills in the limit-matrix results on every network in _model.SuperMatricesOfNetworks and
        /// returns the weights to show. The AHP branch returns finalResultsOfAhp as given. The ANP
        /// branch reads the single network's FinalWeights. Any other case integrates the
        /// per-network weights with the AHP results through RelationWeightsIntegrator.
        /// </summary>
        private List<BaseData> CalcAnpResult(List<AhpResultItem> finalResultsOfAhp, List<ElementRelation> itemRelations)
        {
            var networkCount = _model.SuperMatricesOfNetworks.Count;

            List<BaseData> dataListPoints;


            // Networks whose final normalized supermatrix array is null are skipped, so their
            // LimitSuperMatrix and FinalWeights are not updated.
            foreach (var superMatricesOfNetwork in _model.SuperMatricesOfNetworks)
            {
                double[][] limitMatrix = null;
                var finalSuperMatrixArray = superMatricesOfNetwork.FinalNormalizedSuperMatrix.GetSuperMatrixArray();
                if (finalSuperMatrixArray != null)
                {
                    var isHierarchy = false;
                    // These defaults stay in place unless the standard power method runs. For
                    // every other method, isHierarchy stays false and cycleTimes stays -1, so the
                    // goal-column lookup below is not used.
                    var cycleTimes = -1;
                    try
                    {
                        switch (_calcMethodOfLimitMatrix)
                        {
                            case LimitMatrixCalcMethod.MatrixPowerMethod:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixStandard(finalSuperMatrixArray,
                                    true,
                                    out isHierarchy,
                                    out cycleTimes);
                                break;
                            case LimitMatrixCalcMethod.NewMethodIndecomponible:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixNewHierarchy(
                                    superMatricesOfNetwork.NetworkStructureType,
                                    finalSuperMatrixArray,
                                    true);
                                break;
                            case LimitMatrixCalcMethod.NewMethodDecomponible:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixNewHierarchy(
                                    superMatricesOfNetwork.NetworkStructureType, finalSuperMatrixArray, false);
                                break;
                            case LimitMatrixCalcMethod.SinksMethod:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixSinks(
                                    superMatricesOfNetwork.NetworkStructureType, finalSuperMatrixArray, false);
                                break;
                            case LimitMatrixCalcMethod.SinksMethodEnhanced:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixSinks(
                                    superMatricesOfNetwork.NetworkStructureType, finalSuperMatrixArray, true);
                                break;
                            // An unknown method value falls back to the same standard power-method
                            // call as MatrixPowerMethod.
                            default:
                                limitMatrix = LimitMatrixCalculator.CalcLimitMatrixStandard(finalSuperMatrixArray, true,
                                    out isHierarchy, out cycleTimes);
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure in the calculator is replaced by an exception that carries
                        // only the localized WeightCalcError message; the original exception is
                        // not attached.
                        throw new Exception(UiResource.WeightCalcError);
                    }

                    superMatricesOfNetwork.LimitSuperMatrix = limitMatrix;
                    superMatricesOfNetwork.IsHiearhcy = isHierarchy;
                    superMatricesOfNetwork.LimitmatrixCalcMethod = _calcMethodOfLimitMatrix;
                    superMatricesOfNetwork.CycleTimes = cycleTimes;
                    List<int> sinkModeIndexColumns = null;
                    // For a hierarchy, the limit-matrix weights are taken with the help of the
                    // goal columns found by GetGoalIndexColumns; otherwise null is passed.
                    if (isHierarchy)
                    {
                        sinkModeIndexColumns = GetGoalIndexColumns(_model.AnpModelData, superMatricesOfNetwork);
                    }
                    var weights = LimitMatrixCalculator.CalcWeightsFromLimitMatrix(limitMatrix, isHierarchy,
                        sinkModeIndexColumns);

                    // Weight i is later mapped to an element id by its position in the unweighted
                    // supermatrix, so the weight count must equal that matrix's dimension.
                    if (weights == null || weights.Length != superMatricesOfNetwork.UnweightedSuperMatrix.Dimense)
                        throw new Exception(UiResource.WeightCalcError);


                    superMatricesOfNetwork.FinalWeights = new List<ResultWeight>(weights.Length);

                    for (var i = 0; i < weights.Length; i++)
                    {
                        var resultWeight = new ResultWeight(superMatricesOfNetwork.UnweightedSuperMatrix.GetElementIdByIndex(i), weights[i]);

                        superMatricesOfNetwork.FinalWeights.Add(resultWeight);
                    }

                    //计算簇权重
                    dataListPoints = new List<BaseData>();
                    // For each weight index, finds the sub-matrix block whose BeginIndex..EndIndex
                    // range holds it, taking the first match. Its position j becomes the cluster
                    // index and its ClusterId gives the cluster text. An index that falls in no
                    // block is given cluster index 0.
                    for (var i = 0; i < superMatricesOfNetwork.FinalWeights.Count; i++)
                    {
                        var ci = -1;
                        var ct = "";
                        for (var j = 0; j < superMatricesOfNetwork.SubMatrixInfo.Count; j++)
                        {
                            if (i >= superMatricesOfNetwork.SubMatrixInfo[j].BeginIndex
                                && i <= superMatricesOfNetwork.SubMatrixInfo[j].EndIndex)
                            {
                                ci = j;
                                ct = superMatricesOfNetwork.SubMatrixInfo[j].ClusterId;
                                break;
                            }
                        }
                        if (ci < 0)
                            ci = 0;
                        superMatricesOfNetwork.FinalWeights[i].ClusterText = _model.AnpModelData.GetElementById(ct).MainText;
                        superMatricesOfNetwork.FinalWeights[i].ClusterIndex = ci;

                        // The -1 passed here is the cluster-weight argument; the next loops
                        // replace Val with the weight normalized within its cluster.
                        var temp = new BaseData(
                            _model.AnpModelData.GetElementById(superMatricesOfNetwork.FinalWeights[i].ElementId).MainText,
                            superMatricesOfNetwork.FinalWeights[i].ClusterText,
                            superMatricesOfNetwork.NetworkId,
                            superMatricesOfNetwork.FinalWeights[i].Weight, -1, clusterType: ci
                        );
                        dataListPoints.Add(temp);
                    }

                    //簇权重总和
                    var clustersSum = new double[superMatricesOfNetwork.SubMatrixInfo.Count];
                    // Sums the raw weights of each cluster, keyed by the ClusterType set above.
                    for (var i = 0; i < clustersSum.Length; i++)
                    {
                        foreach (var itemOfDataListPoints in dataListPoints)
                        {
                            if (itemOfDataListPoints.ClusterType == i)
                            {
                                clustersSum[i] += itemOfDataListPoints.Val;
                            }
                        }
                    }

                    //簇内正常化
                    for (var i = 0; i < dataListPoints.Count; i++)
                    {
                        if (Math.Abs(clustersSum[dataListPoints[i].ClusterType]) < 1e-100)
                            dataListPoints[i].Val = 0;
                        else
                            dataListPoints[i].Val /= clustersSum[dataListPoints[i].ClusterType];
                        superMatricesOfNetwork.FinalWeights[i].WeightOfCluster = dataListPoints[i].Val;
                    }
                }
            }

            var result = new List<BaseData>();

            // The AHP results are passed through with no clustering and no normalization; a null
            // list gives an empty result.
            if (_model.ModelType == ProjectType.AHP)
            {
                if (finalResultsOfAhp != null)
                {
                    foreach (var finalResult in finalResultsOfAhp)
                    {
                        var temp = new BaseData(finalResult.Text, null, null, finalResult.Value, -1);
                        result.Add(temp);
                    }
                }
            }
            else if (_model.ModelType == ProjectType.ANP || finalResultsOfAhp == null)
            {
                if (_model.SuperMatricesOfNetworks.Count != 1)
                {

                    // The caption read here is not used; only the error message from the resources
                    // goes into the exception.
                    var originalCaption = System.Windows.Application.Current.Resources["Caption"].ToString();

                    throw new Exception(System.Windows.Application.Current.Resources["SuperMatrixErrorMessage"]
                        .ToString());
                }
                var network = _model.SuperMatricesOfNetworks[0];

                var TemplateIndex = "";
                foreach (var resultWeight in network.FinalWeights)
                {
                    // When alternative clusters exist, only weights whose element id is listed in
                    // some alternative cluster are kept, and the break adds each one at most once.
                    // The continue skips the no-cluster path for every weight, including those
                    // that were not kept.
                    if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
                    {
                        foreach (var alternativeCluster in _model.AlternativeClusters)
                        {
                            if (alternativeCluster.NodeIds.IndexOf(resultWeight.ElementId) >= 0)
                            {
                                //放入一个方案簇
                                var temp = new BaseData(
                                    _model.AnpModelData.GetElementById(resultWeight.ElementId).MainText,
                                    resultWeight.ClusterText,
                                    TemplateIndex,
                                    resultWeight.Weight,
                                    resultWeight.WeightOfCluster, clusterType: resultWeight.ClusterIndex);
                                result.Add(temp);
                                break;
                            }
                        }
                        continue;
                    }

                    //没有方案簇
                    var temp1 = new BaseData(
                        _model.AnpModelData.GetElementById(resultWeight.ElementId).MainText,
                        resultWeight.ClusterText,
                        TemplateIndex,
                        resultWeight.Weight,
                        resultWeight.WeightOfCluster, clusterType: resultWeight.ClusterIndex);
                    result.Add(temp1);
                }
                //正常化序号
                var sequence = new List<int>();
                foreach (var itemOfResult in result)
                {
                    if (sequence.IndexOf(itemOfResult.ClusterType) < 0)
                    {
                        sequence.Add(itemOfResult.ClusterType);
                    }
                }
                foreach (var baseData in result)
                {
                    for (var i = 0; i < sequence.Count; i++)
                    {
                        if (baseData.ClusterType == sequence[i])
                        {
                            baseData.ClusterType = i;
                        }
                    }
                }


                // Scales the kept weights so they sum to one. For example, 0.1 and 0.3 become 0.25
                // and 0.75. An effectively zero total sets every value to 0.
                var total = 0.0;
                foreach (var item in result)
                {
                    total += item.Val;
                }

                foreach (var item in result)
                {
                    if (Math.Abs(total) < 1e-100)
                        item.Val = 0;
                    else
                        item.Val /= total;
                }
            }
            else
            {
                // Combines the AHP results with every network's weights through the given
                // relations and the control-criteria formula info. Any failure becomes a
                // WeightCalcError exception.
                List<RelationWeight> weightIntegrateResult = null;
                try
                {
                    weightIntegrateResult = RelationWeightsIntegrator.WeightsIntegrate(finalResultsOfAhp,
                        _model.SuperMatricesOfNetworks, itemRelations, _model.CtrlCriteriaFormulaInfo);
                }
                catch (Exception)
                {
                    throw new Exception(UiResource.WeightCalcError);
                }

                foreach (var temp in weightIntegrateResult)
                {
                    if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
                    {
                        foreach (var itemOfAlternativeClusters in _model.AlternativeClusters)
                        {
                            // Here membership is tested by node text and cluster text rather than
                            // by element id, because the integrated rows are matched through
                            // IsNodeInAlternativeClusterByText.
                            if (IsNodeInAlternativeClusterByText(temp.NodeText, temp.ClusterText,
                                itemOfAlternativeClusters))
                            {
                                //放入一个方案簇
                                var data = new BaseData(temp.Text, temp.ClusterText, "", temp.Weight
                                    , temp.WeightOfCluster, clusterType: temp.ClusterIndex);
                                result.Add(data);
                                break;
                            }
                        }
                        continue;
                    }

                    //没有方案簇
                    var data1 = new BaseData(temp.Text, temp.ClusterText, "", temp.Weight
                        , temp.WeightOfCluster, clusterType: temp.ClusterIndex);
                    result.Add(data1);
                }

                //正常化序号
                var sequence = new List<int>();
                foreach (var itemOfResult in result)
                {
                    if (sequence.IndexOf(itemOfResult.ClusterType) < 0)
                    {
                        sequence.Add(itemOfResult.ClusterType);
                    }
                }
                foreach (var baseData in result)
                {
                    for (var i = 0; i < sequence.Count; i++)
                    {
                        if (baseData.ClusterType == sequence[i])
                        {
                            baseData.ClusterType = i;
                        }
                    }
                }


                // Scales the values to sum to one by dividing by their total; unlike the ANP
                // branch, there is no zero-total check here.
                var total = 0.0;
                foreach (var item in result)
                {
                    total += item.Val;
                }

                foreach (var item in result)
                {
                    item.Val /= total;
                }
            }
            return result;
        }

        /// <summary>
        /// Produces the integrated weights without recomputing limit matrices, using
        /// _model.SuperMatricesOfNetworks as they stand. The filtering, renumbering and scaling
        /// match the integration branch of CalcAnpResult.
        /// </summary>
        private List<BaseData> CalcIntegrateWeights(List<AhpResultItem> finalResultsOfAhp, List<ElementRelation> itemRelations)
        {

            List<BaseData> result;

            List<RelationWeight> weightIntegrateResult = null;
            try
            {
                weightIntegrateResult = RelationWeightsIntegrator.WeightsIntegrate(finalResultsOfAhp,
                    _model.SuperMatricesOfNetworks, itemRelations, _model.CtrlCriteriaFormulaInfo);
            }
            catch (Exception)
            {
                throw new Exception(UiResource.WeightCalcError);
            }

            result = new List<BaseData>();
            foreach (var temp in weightIntegrateResult)
            {
                // When alternative clusters exist, only rows matched to one of them by text are
                // kept, each at most once because of the break. Without alternative clusters,
                // every row is kept.
                if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
                {
                    foreach (var itemOfAlternativeClusters in _model.AlternativeClusters)
                    {
                        if (IsNodeInAlternativeClusterByText(temp.NodeText, temp.ClusterText,
                            itemOfAlternativeClusters))
                        {
                            //放入一个方案簇
                            var data = new BaseData(temp.Text, temp.ClusterText, "", temp.Weight
                                , temp.WeightOfCluster, clusterType: temp.ClusterIndex);
                            result.Add(data);
                            break;
                        }
                    }
                    continue;
                }

                //没有方案簇
                var data1 = new BaseData(temp.Text, temp.ClusterText, "", temp.Weight
                    , temp.WeightOfCluster, clusterType: temp.ClusterIndex);
                result.Add(data1);
            }

            //正常化序号
            var sequence = new List<int>();
            foreach (var itemOfResult in result)
            {
                if (sequence.IndexOf(itemOfResult.ClusterType) < 0)
                {
                    sequence.Add(itemOfResult.ClusterType);
                }
            }
            foreach (var baseData in result)
            {
                for (var i = 0; i < sequence.Count; i++)
                {
                    if (baseData.ClusterType == sequence[i])
                    {
                        baseData.ClusterType = i;
                    }
                }
            }


            // Divides every value by the sum of all kept values, so the returned weights add up to
            // one.
            var total = 0.0;
            foreach (var item in result)
            {
                total += item.Val;
            }

            foreach (var item in result)
            {
                item.Val /= total;
            }


            return result;
        }
    }
}
