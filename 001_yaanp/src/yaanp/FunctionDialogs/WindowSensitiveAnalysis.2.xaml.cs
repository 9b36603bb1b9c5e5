/*
 * Exports the sensitivity charts to image files and runs the sensitivity sweep. The sweep moves
 * one element's local weight from 0 to 1 in equal steps, rescales the sibling weights, and
 * recomputes global results at each step. StartSensitiveAnalyse takes the AHP path for plain AHP
 * models and for non-leaf control-tree nodes, and the supermatrix path otherwise. Both paths first
 * collect every judgement matrix whose lower elements include the selected element, and then
 * rebuild those matrices' weight vectors at every step. The window fields _model,
 * _resultMatricesOfAhp, _calcResultDataOfNetworks, _aggregatedMatrices and _itemRelations are read
 * but never written here. Lookup failures show a message and return null.
 */
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Microsoft.Win32;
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
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        #region 界面交互
        /// <summary>
        /// Exports the linear chart, FensaZaControlLinear, as PNG. The default file name is the
        /// export folder plus a prefix plus the Text of the selected tree matrix item. If nothing
        /// suitable is selected, the default name is just the folder resource.
        /// </summary>
        private void BnVerticalSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            string title = Application.Current.Resources["ActionEnterFileName"].ToString();
            string saveDefaultPath = Application.Current.Resources["MatchingToolExportFolder"].ToString();
            string fileName = saveDefaultPath;
            // The `is` test already rejects null, so the name is only extended when a
            // MatrixItemOfTree is selected.
            if (this.TreeMatrixVertical.SelectedItem != null && this.TreeMatrixVertical.SelectedItem is MatrixItemOfTree)
            {
                fileName = saveDefaultPath + "MatrixSensitiveAnalyse_" + (this.TreeMatrixVertical.SelectedItem as MatrixItemOfTree).Text;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = title;
            sfd.FileName = fileName;
            sfd.Filter = (Application.Current.Resources["ChartExportExcelFileFilter"]).ToString();
            // ShowDialog returns bool?, and a null result counts as a cancel, just like false.
            bool e1 = sfd.ShowDialog() ?? false;
            if (!e1)
            {
                return;
            }
            fileName = sfd.FileName;
            try
            {
                // Any exception from the export, such as an unwritable path, is caught below and
                // shown together with its message.
                FensaZaControlLinear.ExportToPng(fileName);
                // Three resource strings and the final path are joined with no separators. The
                // alert then shows for 5000 ms at the bottom right.
                string strMessage = Application.Current.Resources["MessageExportDataSuccessfully"].ToString() + Application.Current.Resources["MessageOperationSuccessfully"].ToString() + Application.Current.Resources["MessageExportToPathIs"].ToString() + fileName;
                UiUtilities.UiUtilities.ShowDesktopAlert(
                    Application.Current.Resources["MessageModelCheck"].ToString(),
                    strMessage,
                    5000, null, MessageLevel.Information, true, true,
                    null, AlertScreenPosition.BottomRight);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    Application.Current.Resources["MessageExportDataFaildDueToReasonColonIs"].ToString() + ex.Message,
                    Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Horizontal counterpart of the vertical export. The default name uses the selected
        /// alternative, which must be a string, instead of a tree item.
        /// </summary>
        private void BnHorizalSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            string title = Application.Current.Resources["ActionEnterFileName"].ToString();
            string saveDefaultPath = Application.Current.Resources["MatchingToolExportFolder"].ToString();
            string fileName = saveDefaultPath;
            // Only a string selection extends the default name; any other selection leaves just
            // the folder path.
            if (this.ListBoxAlternatives.SelectedItem != null && this.ListBoxAlternatives.SelectedItem is string)
            {
                fileName = saveDefaultPath + "MatrixSensitiveAnalyse_" + this.ListBoxAlternatives.SelectedItem?.ToString();
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = title;
            sfd.FileName = fileName;
            sfd.Filter = (Application.Current.Resources["ChartExportExcelFileFilter"]).ToString();
            bool e1 = sfd.ShowDialog() ?? false;
            if (!e1)
            {
                return;
            }
            fileName = sfd.FileName;
            // Tab 0 exports the bar chart and any other tab exports the range chart. An export
            // failure is shown as an error dialog with the exception text, as in the vertical
            // export.
            try
            {
                if (TabControlHorizon.SelectedIndex == 0)
                {
                    FensaZaControlBar.ExportToPng(fileName);
                }
                else
                {
                    FensaZaControlRange.ExportToPng(fileName);
                }
                string strMessage = Application.Current.Resources["MessageExportDataSuccessfully"].ToString() + Application.Current.Resources["MessageOperationSuccessfully"].ToString() + Application.Current.Resources["MessageExportToPathIs"].ToString() + fileName;
                UiUtilities.UiUtilities.ShowDesktopAlert(
                    Application.Current.Resources["MessageModelCheck"].ToString(),
                    strMessage,
                    5000, null, MessageLevel.Information, true, true,
                    null, AlertScreenPosition.BottomRight);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    Application.Current.Resources["MessageExportDataFaildDueToReasonColonIs"].ToString() + ex.Message,
                    Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region 敏感性分析


        /// <summary>
        /// 设置组内元素之间的权重
        /// </summary>
        /// <param name="oriVal"></param>
        /// <param name="val"></param>
        /// <param name="indexOfElementInMatrix"></param>
        /// <param name="lowerShapeIdWeightPairs"></param>
        private void SetAElementWeightAndNormalize(double oriVal, double val, int indexOfElementInMatrix, List<PairOfElementIdAndWeight> lowerShapeIdWeightPairs)
        {
            // When the new value is 1 (within 1e-9), the selected element takes weight 1 and every
            // sibling takes 0. The steps below then find a zero sibling sum and take the zero-sum
            // branch, which returns.
            if (Math.Abs(val - 1) < 0.000000001)
            {
                for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
                {
                    if (k != indexOfElementInMatrix)
                    {
                        lowerShapeIdWeightPairs[k].Weight = 0;

                    }
                    else
                    {
                        lowerShapeIdWeightPairs[k].Weight = 1;
                    }
                }
            }

            // delta is the weight the selected element gave up. For example, lowering it from 0.5
            // to 0.2 gives delta 0.3, which is spread over the siblings.
            double delta = oriVal - val;
            double totalDelta = 0;
            // totalDelta is the sum of the sibling weights, excluding the element at
            // indexOfElementInMatrix.
            for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
            {
                if (k != indexOfElementInMatrix)
                {
                    totalDelta += lowerShapeIdWeightPairs[k].Weight;
                }
            }

            // If the siblings sum to zero, there is nothing to scale proportionally. The selected
            // element is then forced to 1 and all siblings to 0.
            if (Math.Abs(totalDelta) < 0.000000001)
            {
                for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
                {
                    if (k != indexOfElementInMatrix)
                    {
                        lowerShapeIdWeightPairs[k].Weight = 0;

                    }
                    else
                    {
                        lowerShapeIdWeightPairs[k].Weight = 1;
                    }
                }
                return;
            }
            // Each sibling gains delta in proportion to its share of the sibling sum, so the total
            // over the list keeps its original value. Example: weights [0.5, 0.3, 0.2] with index
            // 0 changed to 0.2 give delta 0.3 and total 0.5. Then 0.3 becomes 0.3 + 0.3·0.6 = 0.48
            // and 0.2 becomes 0.2 + 0.3·0.4 = 0.32. The new sum is 0.2 + 0.48 + 0.32 = 1. The
            // entry at the index itself is not touched here; the caller has already set it to val.
            for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
            {
                if (k != indexOfElementInMatrix)
                {
                    lowerShapeIdWeightPairs[k].Weight += delta * (lowerShapeIdWeightPairs[k].Weight / totalDelta);
                }
            }
        }

        /// <summary>
        /// 获取选中网络的超矩阵目标列
        /// </summary>
        /// <param name="modelAnpModelData"></param>
        /// <param name="superMatricesOfNetwork"></param>
        /// <returns></returns>
        private List<int> GetGoalIndexColumns(AnpModel modelAnpModelData, SuperMatricesOfNetwork superMatricesOfNetwork)
        {
            // If any input is null, or no network matches, the result stays an empty list.
            List<int> goalIndexColumns = new List<int>();
            if (superMatricesOfNetwork != null && modelAnpModelData != null && modelAnpModelData.Networks != null)
            {
                AnpNetwork selectedNetwork = null;
                // The matching network is the first one whose CtrlCriterionId equals the
                // supermatrix set's NetworkId.
                foreach (AnpNetwork network in modelAnpModelData.Networks)
                {
                    if (network.CtrlCriterionId.Equals(superMatricesOfNetwork.NetworkId))
                    {
                        selectedNetwork = network;
                        break;
                    }
                }
                if (selectedNetwork != null && selectedNetwork.Clusters != null)
                {
                    List<ModelElement> inCountZeroElements = new List<ModelElement>();
                    foreach (ModelElement cluster in selectedNetwork.Clusters)
                    {
                        if (cluster.InCount == 0)
                        {
                            inCountZeroElements.Add(cluster);
                        }
                    }
                    // Collects, across every cluster, the elements that have an InCount of zero.
                    List<ModelElement> clustersInZeroCluster = new List<ModelElement>();
                    foreach (ModelElement cluster in selectedNetwork.Clusters)
                    {
                        foreach (var cc in cluster.ElementsOfCluster)
                        {
                            if (cc.InCount == 0)
                            {
                                clustersInZeroCluster.Add(cc);
                            }
                        }
                    }
                    foreach (ModelElement cluster in clustersInZeroCluster)
                    {
                        // Each collected element is mapped to its position in the weighted
                        // supermatrix. Elements with a negative index are skipped, so the result
                        // can be shorter than the list of collected elements.
                        int rowIndex = superMatricesOfNetwork.WeightedSuperMatrix.GetIndexByElementId(cluster.Id);
                        if (rowIndex >= 0)
                        {
                            goalIndexColumns.Add(rowIndex);
                        }
                    }
                }
            }
            return goalIndexColumns;
        }
        #endregion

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
            // The three outputs are filled by CalcAhp4Sensitive. Only the global results are
            // returned.
            List<JudgementMatrix4Calc> resultMatrices = null;
            List<AhpResultItem> localResults = null;
            List<AhpResultItem> globalResults = null;
            // Runs on the matrices passed in, with the model's control tree and layers and
            // _aggregatedMatrices. upperIds and lowerShapeIDWeightPairsOfMatices are parallel
            // lists: entry k replaces the weights of the matrix whose upper element is
            // upperIds[k].
            matrixAndRelationsData.CalcAhp4Sensitive(_model.ControlTree, _model.ControlLayers, _aggregatedMatrices, false, default(AdjustMethod), out resultMatrices, out localResults, out globalResults, true, upperIds, lowerShapeIDWeightPairsOfMatices, true);
            return globalResults;
        }

        /// <summary>
        /// 敏感性分析
        /// </summary>
        /// <param name="stepOfSensitive"></param>
        /// <param name="selectedItem"></param>
        private List<List<BaseData>> StartSensitiveAnalyse(int stepOfSensitive, MatrixItemOfTree selectedItem)
        {
            // vectorsLine holds one list of global AHP results per step. It is filled only on the
            // AHP path.
            List<List<AhpResultItem>> vectorsLine = new List<List<AhpResultItem>>();

            // vectorsLineData is the returned table, with one row of BaseData per step. A null
            // return means an error was already reported.
            List<List<BaseData>> vectorsLineData = new List<List<BaseData>>();
            // Every step's recalculation receives the result of Clone() instead of the model's own
            // JudgementMatricesData.
            JudgementMatrices jmForCalcClone = _model.JudgementMatricesData.Clone();

            bool isCluster = false;
            // In network, clustered AHP, control-layer and BOCR models, a selected control-tree
            // node (its Id names the node it is compared under, which is no leaf) is handled by
            // the AHP path as a cluster; its weights are then combined through _itemRelations.
            if (_model.ModelType == ProjectType.ANP || _model.ModelType == ProjectType.AHPCLUSTER || _model.ModelType == ProjectType.MainAlt || _model.ModelType == ProjectType.BocrModel)
            {
                // Only a non-null Id that names a non-leaf control-tree node switches these model
                // types to the AHP path.
                if (selectedItem.Id != null && !_model.ControlTree.IsLeafNodeById(selectedItem.Id))
                {
                    isCluster = true;
                }
            }

            if (_model.ModelType == ProjectType.AHP || isCluster)
            {
                //ahp calc
                string elementIdOfPair = selectedItem.Uuid;
                // The Uuid identifies the element whose weight is swept, and the Id identifies its
                // column node. If either is missing, an empty table is returned without any
                // message.
                string elementIDofColumn = selectedItem.Id;
                if (elementIdOfPair == null || elementIDofColumn == null)
                {
                    return vectorsLineData;
                }

                List<JudgementMatrix4Calc> allMatricesListWithTheIndex = new List<JudgementMatrix4Calc>();
                List<int> indexListOfIdInLowerShapeId = new List<int>();
                // Finds every AHP result matrix that lists the element among its lower elements.
                // Each match records both the matrix and the element's position in it. Matrices
                // with a single lower element are skipped.
                foreach (JudgementMatrix4Calc jm in _resultMatricesOfAhp)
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
                if (allMatricesListWithTheIndex.Count == 0)
                {
                    MessageBox.Show(Application.Current.Resources["MessageElementPairerIsNotFoundAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                // The position list must pair one-to-one with the matrix list. Otherwise the
                // analysis stops with an error.
                if ((indexListOfIdInLowerShapeId.Count < 0 || indexListOfIdInLowerShapeId.Count != allMatricesListWithTheIndex.Count))
                {
                    MessageBox.Show(Application.Current.Resources["MessageFaildToFindElementMatrixAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                // stepOfSensitive must be positive. With 10 steps, the loop runs for i = 0…10 and
                // produces 11 values: 0, 0.1, …, 1.0.
                for (int i = 0; i <= stepOfSensitive; i++)
                {
                    double valueOfElementOfPair = i * (1.0 / stepOfSensitive);

                    List<List<PairOfElementIdAndWeight>> lowerPairsList = new List<List<PairOfElementIdAndWeight>>();
                    List<string> upperIds = new List<string>();
                    double originalValue = 0;
                    // For each matching matrix, the method copies its current weights, puts the
                    // sweep value at the element's position, and then rescales the siblings.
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
                                // The element's weight before the change, read from
                                // WeightinessScales. SetAElementWeightAndNormalize uses it to work
                                // out how much weight to hand back to the siblings.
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
                        lowerPairsList.Add(lowerPairs);
                    }
                    // One full AHP recalculation per step, with all matching matrices overridden
                    // at the same time.
                    List<AhpResultItem> vectors = CalcAhpWithSpecialWeightOfAElement(elementIdOfPair, upperIds, jmForCalcClone, lowerPairsList);
                    vectorsLine.Add(vectors);
                }
                // For plain AHP, each global result becomes a BaseData row made of its text and
                // value.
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
                        // For cluster nodes, each step's global results are combined through
                        // _itemRelations into one row.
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
                        // The rows for the network node case come from vectorsLine, which is
                        // filled only on the AHP path.
                        List<AhpResultItem> originalNodeList = vectorsLine[k];
                        List<BaseData> dataRecord = CalcIntegrateWeights(originalNodeList, _itemRelations);

                        vectorsLineData.Add(dataRecord);
                    }
                }
                else
                {
                    // 元素间灵敏度分析
                    string elementIdOfPair = selectedItem.Uuid;

                    // Searches the networks for the element's Uuid. A cluster Id match sets
                    // isClusterElement to true, and a match inside a cluster's elements sets it to
                    // false. The nested breaks stop the search at the first match.
                    string ownerNetworkId = null;
                    AnpNetwork selectedNetwork = null;
                    bool isClusterElement = false;
                    if (_model.Networks != null)
                    {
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
                    // If the element belongs to no network, the analysis is not feasible and
                    // returns null.
                    if (ownerNetworkId == null || selectedNetwork == null)
                    {
                        MessageBox.Show(Application.Current.Resources["MessageElementPairerIsNotFoundAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }
                    var criterion = string.Empty;
                    try
                    {
                        // Looks up the control criterion's text. Any exception during the lookup
                        // leaves criterion empty.
                        criterion = _model.AnpModelData.GetElementById(selectedNetwork.CtrlCriterionId).MainText;
                    }
                    catch (Exception ee)
                    {
                    }
                    List<JudgementMatrix4Calc> allMatricesListWithTheIndex = new List<JudgementMatrix4Calc>();
                    List<int> indexListOfIdInLowerShapeId = new List<int>();
                    CalcResultDataOfNetwork targetCalRsultOfNetwork = null;
                    // Picks the stored calculation result whose NetworkId equals the owner
                    // network's control criterion.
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
                    // A cluster is swept through the cluster comparison matrices. An element is
                    // swept through the node comparison matrices.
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
                    // No matrix varies the selected element. Instead of a dialog, the message is
                    // shown through the view model's MessageStringVertical with the busy indicator
                    // turned on. If DataContext is null, the method returns null silently.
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

                    // Same one-to-one pairing rule as on the AHP path.
                    if ((indexListOfIdInLowerShapeId.Count < 0 || indexListOfIdInLowerShapeId.Count != allMatricesListWithTheIndex.Count))
                    {
                        MessageBox.Show(Application.Current.Resources["MessageFaildToFindElementMatrixAndSensitiveAnalysisIsNotFeasible"].ToString(), Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }

                    for (int i = 0; i <= stepOfSensitive; i++)
                    {
                        double valueOfElementOfPair = i * (1.0 / stepOfSensitive);
                        // At the last step, the value 1 is replaced by 1 − 0.9/step (0.991, 0.9991
                        // or 0.99991) for 100, 1000 or 10000 steps. This keeps the value below 1,
                        // so SetAElementWeightAndNormalize rescales the siblings instead of
                        // zeroing them. Any other step count keeps 1.0.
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

                        // Built per step as three parallel lists: upper element ids, owner cluster
                        // ids and rescaled weight lists, one entry per matching matrix.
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
                            // The supermatrix calculation also needs each matrix's owner cluster.
                            ownerClusterIds.Add(allMatricesListWithTheIndex[k].OwnerClusterID);
                            lowerPairsList.Add(lowerPairs);
                        }
                        bool isInnerDepend = false;
                        // Rebuilds the supermatrix with the overridden matrices and returns one
                        // row of results, with inner dependence passed as false.
                        List<BaseData> dataList = CalcSuperWithSpecialWeightOfAElement(upperIds, ownerClusterIds, jmForCalcClone, lowerPairsList, isInnerDepend);
                        // A step that yields null is dropped, so the table can have fewer than
                        // stepOfSensitive + 1 rows.
                        if (dataList != null)
                        {
                            vectorsLineData.Add(dataList);
                        }
                    }
                }
            }
            // An empty list is returned when no step produced data.
            return vectorsLineData;
        }
    }
}
