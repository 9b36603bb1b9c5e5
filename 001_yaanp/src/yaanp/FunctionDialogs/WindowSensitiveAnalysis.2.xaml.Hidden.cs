// Not built (kept unchanged, out of the build): these members call JudgementMatrices.CalcAhp4Sensitive or
// CalcNetworkMatricesAndGenSuperMatrix, which stay out of AnpLib because they call the hidden-string decoder
// (004_AnpLib JudgementMatrices.Hidden.cs), or they start or finish the background calculation that does (the DoWork
// handlers stand in the WindowSensitiveAnalysis.7/.10 Hidden pieces). Cuts the sensitivity calculation (vertical and horizontal).
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using FensaZa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.DataStructures;
using AnpLib.Common;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// 以指定元素权重重新计算层次分析结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="upperIds"></param>
        /// <param name="matrixAndRelationsData"></param>
        /// <param name="lowerShapeIDWeightPairsOfMatices"></param>
        /// <returns></returns>
        private List<AhpResultItem> CalcAhpWithSpecialWeightOfAElement(string id, List<string> upperIds, JudgementMatrices matrixAndRelationsData, List<List<PairOfElementIdAndWeight>> lowerShapeIDWeightPairsOfMatices)
        {
            List<JudgementMatrix4Calc> resultMatrices = null;
            List<AhpResultItem> localResults = null;
            List<AhpResultItem> globalResults = null;
            // The varied lower weights for each upper id are applied during the AHP calculation,
            // and only the global results are returned; the resulting matrices and the local
            // results are discarded.
            matrixAndRelationsData.CalcAhp4Sensitive(_model.ControlTree, _model.ControlLayers, _aggregatedMatrices, false, default(AdjustMethod), ref resultMatrices, ref localResults, ref globalResults, true, upperIds, lowerShapeIDWeightPairsOfMatices, true);
            return globalResults;
        }

        /// <summary>
        /// 敏感性分析
        /// </summary>
        /// <param name="stepOfSensitive"></param>
        /// <param name="selectedItem"></param>
        private List<List<BaseData>> StartSensitiveAnalyse(int stepOfSensitive, MatrixItemOfTree selectedItem)
        {
            List<List<AhpResultItem>> vectorsLine = new List<List<AhpResultItem>>();

            List<List<BaseData>> vectorsLineData = new List<List<BaseData>>();
            // The recalculations run on a clone, so varied weights never write back into the
            // model's judgement matrices.
            JudgementMatrices jmForCalcClone = _model.JudgementMatricesData.Clone();

            bool isCluster = false;
            // In ANP and clustered AHP models, a selected control-tree node that is not a leaf is
            // handled by the AHP path as a cluster.
            if (_model.ModelType == ProjectType.ANP || _model.ModelType == ProjectType.AHPCLUSTER)
            {
                if (selectedItem.Id != null && !_model.ControlTree.IsLeafNodeById(selectedItem.Id))
                {
                    isCluster = true;
                }
            }

            if (_model.ModelType == ProjectType.AHP || isCluster)
            {
                //ahp calc
                string elementIdOfPair = selectedItem.Uuid;
                string elementIDofColumn = selectedItem.Id;
                if (elementIdOfPair == null || elementIDofColumn == null)
                {
                    // An empty list, not null, is returned when the item lacks an Id or Uuid; null
                    // is returned only after an error has already been shown to the user.
                    return vectorsLineData;
                }

                // The element can appear as a lower element in several matrices, once under each
                // upper element. Each hit stores the matrix and the element's column index at the
                // same list position, and both lists are read together by k below.
                List<JudgementMatrix4Calc> allMatricesListWithTheIndex = new List<JudgementMatrix4Calc>();
                List<int> indexListOfIdInLowerShapeId = new List<int>();
                foreach (JudgementMatrix4Calc jm in _resultMatricesOfAhp)
                {
                    // Matrices with a single lower element are skipped, because one weight cannot
                    // be varied against siblings.
                    if (jm.LowerElementsId.Length > 1)
                    {
                        for (int index = 0; index < jm.LowerElementsId.Length; index++)
                        {
                            if (jm.LowerElementsId[index].Equals(elementIdOfPair))
                            {
                                allMatricesListWithTheIndex.Add(jm);
                                indexListOfIdInLowerShapeId.Add(index);
                            }
                        }
                    }
                }
                if (allMatricesListWithTheIndex.Count == 0)
                {
                    MessageBox.Show(Application.Current.Resources["MessageElementPairerIsNotFoundAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                // The two lists are filled in pairs, so their counts are always equal and a count
                // is never negative; this check only guards that pairing.
                if ((indexListOfIdInLowerShapeId.Count < 0 || indexListOfIdInLowerShapeId.Count != allMatricesListWithTheIndex.Count))
                {
                    MessageBox.Show(Application.Current.Resources["MessageFaildToFindElementMatrixAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                for (int i = 0; i <= stepOfSensitive; i++)
                {
                    // The weight sweeps from 0 to 1 inclusive, which gives stepOfSensitive + 1
                    // points. Example: 4 steps give 0, 0.25, 0.5, 0.75 and 1. A stepOfSensitive of
                    // 0 gives 0 * infinity, which is NaN, at the only point.
                    double valueOfElementOfPair = i * (1.0 / stepOfSensitive);

                    List<List<PairOfElementIdAndWeight>> lowerPairsList = new List<List<PairOfElementIdAndWeight>>();
                    List<string> upperIds = new List<string>();
                    double originalValue = 0;
                    for (int k = 0; k < allMatricesListWithTheIndex.Count; k++)
                    {
                        List<PairOfElementIdAndWeight> lowerPairs = new List<PairOfElementIdAndWeight>();
                        JudgementMatrix4Calc currentMatrix = allMatricesListWithTheIndex[k];
                        for (int j = 0; j < currentMatrix.LowerElementsId.Length; j++)
                        {
                            PairOfElementIdAndWeight lowerPairElement;
                            if (j == indexListOfIdInLowerShapeId[k])
                            {
                                lowerPairElement = new PairOfElementIdAndWeight(currentMatrix.LowerElementsId[j], valueOfElementOfPair);
                                // originalValue is reassigned for each matrix just before that
                                // matrix is normalised, so every matrix computes its delta against
                                // its own old weight of the element.
                                originalValue = currentMatrix.WeightinessScales[j];
                            }
                            else
                            {
                                lowerPairElement = new PairOfElementIdAndWeight(currentMatrix.LowerElementsId[j], currentMatrix.WeightinessScales[j]);
                            }
                            lowerPairs.Add(lowerPairElement);
                        }

                        // Normalisation mutates lowerPairs in place and must run before the list
                        // is stored, because the recalculation reads the stored pairs.
                        SetAElementWeightAndNormalize(originalValue, valueOfElementOfPair, indexListOfIdInLowerShapeId[k], lowerPairs);

                        upperIds.Add(allMatricesListWithTheIndex[k].UpperElementID);
                        lowerPairsList.Add(lowerPairs);
                    }
                    // Each step yields one full list of global priorities, and these lists become
                    // the lines of the vertical chart.
                    List<AhpResultItem> vectors = CalcAhpWithSpecialWeightOfAElement(elementIdOfPair, upperIds, jmForCalcClone, lowerPairsList);
                    vectorsLine.Add(vectors);
                }
                // Plain AHP results map one to one onto chart records. In the cluster case the
                // priorities are first combined through _itemRelations.
                if (_model.ModelType == ProjectType.AHP)
                {
                    foreach (var itemList in vectorsLine)
                    {
                        List<BaseData> dataRecord = new List<BaseData>();
                        foreach (var item in itemList)
                        {
                            BaseData record = new BaseData(item.Text, null, null, item.Value);
                            dataRecord.Add(record);
                        }
                        vectorsLineData.Add(dataRecord);
                    }
                }
                else
                {
                    for (int k = 0; k < vectorsLine.Count; k++)
                    {
                        List<AhpResultItem> originalNodeList = vectorsLine[k];
                        List<BaseData> dataRecord = CalcIntegrateWeights(originalNodeList, _itemRelations);
                        vectorsLineData.Add(dataRecord);
                    }
                }
            }
            else
            {
                //anp计算
                if (selectedItem.Id != null)
                {
                    //节点灵敏度分析
                    for (int k = 0; k < vectorsLine.Count; k++)
                    {
                        List<AhpResultItem> originalNodeList = vectorsLine[k];
                        List<BaseData> dataRecord = CalcIntegrateWeights(originalNodeList, _itemRelations);

                        vectorsLineData.Add(dataRecord);
                    }
                }
                else
                {
                    // 元素间灵敏度分析
                    string elementIdOfPair = selectedItem.Uuid;

                    string ownerNetworkId = null;
                    AnpNetwork selectedNetwork = null;
                    bool isClusterElement = false;
                    if (_model.Networks != null)
                    {
                        // The search finds the network that owns the element, either as a cluster
                        // or as an element inside a cluster. The nested breaks stop at the first
                        // match, and isClusterElement decides which set of matrices is searched
                        // next.
                        foreach (AnpNetwork network in _model.Networks)
                        {
                            if (network.Clusters != null && network.Clusters.Count > 0)
                            {
                                foreach (ModelElement cluster in network.Clusters)
                                {
                                    if (cluster.Id.Equals(elementIdOfPair))
                                    {
                                        isClusterElement = true;
                                        ownerNetworkId = network.CtrlCriterionId;
                                        selectedNetwork = network;
                                        break;
                                    }
                                    foreach (ModelElement element in cluster.ElementsOfCluster)
                                    {
                                        if (element.Id.Equals(elementIdOfPair))
                                        {
                                            isClusterElement = false;
                                            ownerNetworkId = network.CtrlCriterionId;
                                            selectedNetwork = network;
                                            break;
                                        }
                                    }
                                    if (ownerNetworkId != null)
                                    {
                                        break;
                                    }
                                }
                                if (ownerNetworkId != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (ownerNetworkId == null || selectedNetwork == null)
                    {
                        MessageBox.Show(Application.Current.Resources["MessageElementPairerIsNotFoundAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }
                    var criterion = string.Empty;
                    // A failed lookup of the control criterion text is swallowed, and criterion
                    // stays empty.
                    try
                    {
                        criterion = _model.AnpModelData.GetElementById(selectedNetwork.CtrlCriterionId).MainText;
                    }
                    catch (Exception ee)
                    {
                    }
                    List<JudgementMatrix4Calc> allMatricesListWithTheIndex = new List<JudgementMatrix4Calc>();
                    List<int> indexListOfIdInLowerShapeId = new List<int>();
                    CalcResultDataOfNetwork targetCalRsultOfNetwork = null;
                    foreach (CalcResultDataOfNetwork rsItem in _calcResultDataOfNetworks)
                    {
                        if (rsItem.NetworkId.Equals(ownerNetworkId))
                        {
                            targetCalRsultOfNetwork = rsItem;
                            break;
                        }
                    }
                    if (targetCalRsultOfNetwork == null)
                    {
                        MessageBox.Show(Application.Current.Resources["MessageElementPairerIsNotFoundAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }
                    var allMatricesList = default(List<JudgementMatrix4Calc>);
                    if (isClusterElement)
                    {
                        allMatricesList = targetCalRsultOfNetwork.ClusterMatricesResult;
                    }
                    else
                    {
                        allMatricesList = targetCalRsultOfNetwork.NodeMatricesResult;
                    }

                    foreach (JudgementMatrix4Calc jm in allMatricesList)
                    {
                        if (jm.LowerElementsId.Length > 1)
                        {
                            for (int index = 0; index < jm.LowerElementsId.Length; index++)
                            {
                                if (jm.LowerElementsId[index].Equals(elementIdOfPair))
                                {
                                    allMatricesListWithTheIndex.Add(jm);
                                    indexListOfIdInLowerShapeId.Add(index);
                                }
                            }
                        }
                    }
                    // In the network case an element that no matrix depends on is reported in the
                    // vertical message panel instead of a dialog box, and only when a view model
                    // is bound.
                    if (allMatricesListWithTheIndex.Count == 0)
                    {
                        if (DataContext != null)
                        {
                            WindowSensitiveAnalysisViewModel vm = (WindowSensitiveAnalysisViewModel)DataContext;
                            string message = Application.Current.Resources["MessageAlterNetworkMatricesAreNotEffectingTheSelectedElement"].ToString();
                            vm.MessageStringVertical = message;
                            BusyIndicatorForVerticalMessage.IsBusy = true;
                        }
                        return null;
                    }

                    if ((indexListOfIdInLowerShapeId.Count < 0 || indexListOfIdInLowerShapeId.Count != allMatricesListWithTheIndex.Count))
                    {
                        MessageBox.Show(Application.Current.Resources["MessageFaildToFindElementMatrixAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }

                    for (int i = 0; i <= stepOfSensitive; i++)
                    {
                        double valueOfElementOfPair = i * (1.0 / stepOfSensitive);
                        // In the network branch a step value of exactly 1 is pulled just below 1
                        // for 100, 1000 and 10000 steps, so the siblings keep a small share when
                        // renormalised. Any other step count still reaches exactly 1 and falls
                        // into the all-or-nothing case of the normaliser.
                        if (Math.Abs(valueOfElementOfPair - 1) < 0.0000001)
                        {
                            if (stepOfSensitive == 100)
                            {
                                valueOfElementOfPair = 0.991;
                            }
                            if (stepOfSensitive == 1000)
                            {
                                valueOfElementOfPair = 0.9991;
                            }
                            if (stepOfSensitive == 10000)
                            {
                                valueOfElementOfPair = 0.99991;
                            }
                        }

                        List<List<PairOfElementIdAndWeight>> lowerPairsList = new List<List<PairOfElementIdAndWeight>>();
                        List<string> upperIds = new List<string>();
                        List<string> ownerClusterIds = new List<string>();
                        double originalValue = 0;
                        for (int k = 0; k < allMatricesListWithTheIndex.Count; k++)
                        {
                            List<PairOfElementIdAndWeight> lowerPairs = new List<PairOfElementIdAndWeight>();
                            JudgementMatrix4Calc currentMatrix = allMatricesListWithTheIndex[k];
                            for (int j = 0; j < currentMatrix.LowerElementsId.Length; j++)
                            {
                                PairOfElementIdAndWeight lowerPairElement;
                                if (j == indexListOfIdInLowerShapeId[k])
                                {
                                    lowerPairElement = new PairOfElementIdAndWeight(currentMatrix.LowerElementsId[j], valueOfElementOfPair);
                                    originalValue = currentMatrix.WeightinessScales[j];
                                }
                                else
                                {
                                    lowerPairElement = new PairOfElementIdAndWeight(currentMatrix.LowerElementsId[j], currentMatrix.WeightinessScales[j]);
                                }
                                lowerPairs.Add(lowerPairElement);
                            }

                            SetAElementWeightAndNormalize(originalValue, valueOfElementOfPair, indexListOfIdInLowerShapeId[k], lowerPairs);

                            upperIds.Add(allMatricesListWithTheIndex[k].UpperElementID);
                            ownerClusterIds.Add(allMatricesListWithTheIndex[k].OwnerClusterID);
                            lowerPairsList.Add(lowerPairs);
                        }
                        bool isInnerDepend = false;
                        // Steps whose supermatrix recalculation returns null are dropped, so the
                        // result can hold fewer than stepOfSensitive + 1 rows.
                        List<BaseData> dataList = CalcSuperWithSpecialWeightOfAElement(upperIds, ownerClusterIds, jmForCalcClone, lowerPairsList, isInnerDepend);
                        if (dataList != null)
                        {
                            vectorsLineData.Add(dataList);
                        }
                    }
                }
            }
            return vectorsLineData;
        }
    }
}
