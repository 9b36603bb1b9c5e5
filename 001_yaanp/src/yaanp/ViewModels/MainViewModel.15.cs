/*
 * Builds a selection tree of criteria, clusters and elements from the loaded model, opens the
 * sensitivity-analysis dialog on it, and sends the four export commands to the main result chart.
 * The tree's shape depends on the project type: goal projects list control-layer criteria with
 * their subtrees, influence projects list the clusters of the first network, and other projects
 * combine an optional control-layer entry with one entry per network. Alternative clusters are
 * included only when _sensitiveAnalysisWithAlternatives is set, and then carry a localized prefix.
 * The dialog receives the calculation-result fields as they stand; this method checks only the
 * model and its structure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 灵敏度分析
        /// <summary>
        /// Each guard shows a localized message and returns before any dialog opens, so the first
        /// missing piece found decides which message the user sees.
        /// </summary>
        public void ButtonSensitivityAnalysis()
        {
            string messageDefault = "灵敏度分析";
            string messageTemp    = "控制层判断矩阵本身是灵敏度分析矩阵，因此无需进行灵敏度分析矩阵的构造。";
            if (_model == null) {
                MessageBox.Show(LanguageHelper.GetString("A14").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Rebuilt on each call so entries from a previous run do not carry over; only the
            // control-layer branches add to it here.
            _elementsInSensitiveTree = new List<string>();
            List<MatrixItemOfTree> matrixList = new List<MatrixItemOfTree>();

            if (_model.GetProjectType() == ProjectType.TO_GOAL)
            {
                if (_model.DbModelOfControlLayer == null) {
                    MessageBox.Show(LanguageHelper.GetString("A16").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (_model.ControlLayers == null) {
                    MessageBox.Show(LanguageHelper.GetString("A16").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Three or more control levels are required here; two or fewer are rejected with
                // an information box instead of an error box.
                if (_model.ControlLayers.Count <= 2) {
                    MessageBox.Show(LanguageHelper.GetString("A18").ToString(), messageDefault, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Level 1 holds the criteria directly under the root; each becomes a top-level
                // entry whose parent is the root's opp element.
                foreach (CtrlNodeInfo c in _model.ControlLayers[1])
                {
                    string countScore2Rate;
                    // Any lookup failure, such as a name absent from the control-layer database,
                    // gives an empty display name instead of stopping the build.
                    try
                    {
                        countScore2Rate = _model.XmlDatabaseOfControlLayer[c.Name].Name;
                    }
                    catch (Exception)
                    {
                        countScore2Rate = "";
                    }

                    MatrixItemOfTree ctrlItem = new MatrixItemOfTree(c.Name, _model.GetOppElement(_model.DbModelOfControlLayer.RootLabel), null, countScore2Rate, -1, MatrixStatus.CONTROL_LAYER);
                    ctrlItem.ElementName = countScore2Rate;
                    // The search result is used without a null check, so every level-1 name must
                    // exist in the control-layer tree.
                    AhpTreeNode node = _model.DbModelOfControlLayer.Search(c.Name);
                    _elementsInSensitiveTree.Add(node.GetOppElement());
                    // The third argument is true here and false in the mixed branch below; that
                    // flag is the only difference in how the two branches pass nodes to
                    // AddChildrenToItem4Sensitive.
                    AddChildrenToItem4Sensitive(node, ctrlItem, true); 
                    matrixList.Add(ctrlItem);
                }
            }
            else if (_model.GetProjectType() == ProjectType.TO_INFLUECNCE)
            {
                if (_model.Networks == null) {
                    MessageBox.Show(LanguageHelper.GetString("A15").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (_model.Networks.Count == 0) {
                    MessageBox.Show(LanguageHelper.GetString("A15").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                MatrixItemOfTree item = null;
                // Influence projects read only the first network; later networks are not listed.
                foreach (ModelElement cluster in _model.Networks[0].Clusters)
                {
                    bool needCheckChildren = false;
                    // A cluster counts as an alternative cluster when its opp element equals that
                    // of any AlternativeCluster; the first match ends the scan.
                    foreach (AlternativeCluster alterCluster in _model.AlternativeClusters)
                    {
                        // 是备选子准则
                        if (cluster.GetOppElement().Equals(alterCluster.GetOppElement()))
                        {
                            needCheckChildren = true;
                            break;
                        }
                    }
                        
                    // 备选子准则不需要检验 或 不是备选子准则
                    if (_sensitiveAnalysisWithAlternatives || !needCheckChildren)
                    {
                        // 每个聚类因素名
                        string showName = needCheckChildren ? $"{LanguageHelper.GetString("E6")}{cluster.Name}" : cluster.Name;
                        // Cluster entries in this branch get no ElementName, only their children
                        // do, and a cluster without elements is still added as an empty entry.
                        item = new MatrixItemOfTree(cluster.GetOppElement(), null, null, showName, -1, MatrixStatus.CLUSTER_COMMON);
                        if (cluster.ElementsOfCluster != null && cluster.ElementsOfCluster.Count > 0)
                        {
                            foreach (ModelElement node in cluster.ElementsOfCluster)
                            {
                                string nodeName = needCheckChildren ? $"{LanguageHelper.GetString("E6")}{node.Name}" : node.Name;
                                // For cluster C and element X the name is C, then the E5 text,
                                // then X; for an alternative cluster the E6 text goes in front of
                                // the whole string.
                                string elementName = needCheckChildren
                                    ? $"{LanguageHelper.GetString("E6")}{cluster.Name}{LanguageHelper.GetString("E5")}{node.Name}"
                                    : $"{cluster.Name}{LanguageHelper.GetString("E5")}{node.Name}";
                                MatrixItemOfTree subItem = new MatrixItemOfTree(node.GetOppElement(), null, null, nodeName);
                                subItem.ElementName = elementName;

                                item.Children.Add(subItem);
                            }
                        }
                        matrixList.Add(item);
                    }
                }
            }
            else
            {
                // One control level beyond the root is enough here, unlike the goal branch;
                // without a control layer the tree starts directly with the networks.
                if (_model.DbModelOfControlLayer != null && _model.ControlLayers != null && _model.ControlLayers.Count > 1)
                {
                    MatrixItemOfTree controlItem = new MatrixItemOfTree(null, null, null, messageDefault, -1, MatrixStatus.CONTROL_LAYER_ROOT);
                    // Grouping entries (this control entry and each network entry) set
                    // IsCheckedHasValue to false; criteria, clusters and elements keep their
                    // default.
                    controlItem.IsCheckedHasValue = false;

                    foreach (CtrlNodeInfo c in _model.ControlLayers[1])
                    {
                        string countScore2Rate;
                        try
                        {
                            countScore2Rate = _model.XmlDatabaseOfControlLayer[c.Name].Name;
                        }
                        catch (Exception)
                        {
                            countScore2Rate = "";
                        }

                        MatrixItemOfTree ctrlItem = new MatrixItemOfTree(c.Name, _model.GetOppElement(_model.DbModelOfControlLayer.RootLabel), null, countScore2Rate, -1, MatrixStatus.CONTROL_LAYER);
                        ctrlItem.ElementName = countScore2Rate;
                        AhpTreeNode node = _model.DbModelOfControlLayer.Search(c.Name);
                        _elementsInSensitiveTree.Add(node.GetOppElement());
                        AddChildrenToItem4Sensitive(node, ctrlItem, false);
                        controlItem.Children.Add(ctrlItem);
                    }
                    matrixList.Add(controlItem);
                }

                // This check runs after the control-layer entry is built, so a model without
                // networks stops here and that entry is dropped along with the rest of the list.
                if (_model.Networks == null)
                {
                    MessageBox.Show(LanguageHelper.GetString("A15").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (_model.Networks.Count == 0)
                {
                    MessageBox.Show(LanguageHelper.GetString("A15").ToString(), messageTemp, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                int networkIndex = 0;
                foreach (AnpNetwork network in _model.Networks)
                {
                    // Networks without clusters are skipped before networkIndex is advanced, so
                    // the index counts only networks that produce an entry.
                    if (network.Clusters == null || network.Clusters.Count == 0)
                    {
                        continue;
                    }

                    networkIndex++;
                    string networkPrefix = LanguageHelper.GetString("E3").ToString();
                    string rootName, networkName;
                    // The network's root label is looked up in the control-layer database for its
                    // display name; if that throws, rootName stays empty and the label falls back
                    // to the prefix followed by a number.
                    try
                    {
                        rootName    = _model.XmlDatabaseOfControlLayer[network.RootLabel].Name;
                        networkName = $"{networkPrefix}{LanguageHelper.GetString("E5")}{rootName}";
                    }
                    catch (Exception)
                    {
                        rootName    = "";
                        networkName = networkPrefix + "" + (networkIndex + 1).ToString();
                    }

                    MatrixItemOfTree networkItem = new MatrixItemOfTree(null, null, null, networkName, -1, MatrixStatus.NETWORK);
                    networkItem.ElementName       = networkName;
                    networkItem.IsCheckedHasValue = false;

                    foreach (ModelElement cluster in network.Clusters)
                    {
                        bool needCheckChildren = false;
                        foreach (AlternativeCluster alterCluster in _model.AlternativeClusters)
                        {
                            // 是备选子准则
                            if (cluster.GetOppElement().Equals(alterCluster.GetOppElement()))
                            {
                                needCheckChildren = true;
                                break;
                            }
                        }

                        // 备选子准则不需要检验 或 不是备选子准则
                        if (_sensitiveAnalysisWithAlternatives || !needCheckChildren)
                        {
                            // 每个聚类因素名
                            string showName = needCheckChildren ? $"{LanguageHelper.GetString("E6")}{cluster.Name}" : cluster.Name;
                            // Names here are qualified by the network's root name so that clusters
                            // with the same name in different networks stay distinct; root R,
                            // cluster C and element X give R, E5, C, E5, X.
                            string clusterName = needCheckChildren
                                ? $"{LanguageHelper.GetString("E6")}{rootName}{LanguageHelper.GetString("E5")}{cluster.Name}"
                                : $"{rootName}{LanguageHelper.GetString("E5")}{cluster.Name}";
                            MatrixItemOfTree clusterItem = new MatrixItemOfTree(cluster.GetOppElement(), null, null, showName, -1, MatrixStatus.CLUSTER_COMMON);
                            clusterItem.ElementName = clusterName;

                            if (cluster.ElementsOfCluster != null && cluster.ElementsOfCluster.Count > 0)
                            {
                                foreach (ModelElement node in cluster.ElementsOfCluster)
                                {
                                    string nodeName = needCheckChildren ? $"{LanguageHelper.GetString("E6")}{node.Name}" : node.Name;
                                    string elementName = needCheckChildren
                                        ? $"{LanguageHelper.GetString("E6")}{rootName}{LanguageHelper.GetString("E5")}{cluster.Name}{LanguageHelper.GetString("E5")}{node.Name}"
                                        : $"{rootName}{LanguageHelper.GetString("E5")}{cluster.Name}{LanguageHelper.GetString("E5")}{node.Name}";
                                    MatrixItemOfTree subItem = new MatrixItemOfTree(node.GetOppElement(), null, null, nodeName);
                                    subItem.ElementName = elementName;

                                    clusterItem.Children.Add(subItem);
                                }
                                // Unlike the influence branch, a cluster is attached only when it
                                // has elements, while the network entry is added even if none of
                                // its clusters qualify.
                                networkItem.Children.Add(clusterItem);
                            }
                        }
                    }
                    matrixList.Add(networkItem);
                }
            }

            // Reached when every guard passed but nothing was collected, for example in an
            // influence project whose clusters are all alternative clusters while alternatives are
            // excluded.
            if (matrixList.Count == 0)
            {
                MessageBox.Show(LanguageHelper.GetString("A21").ToString(), messageDefault, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The dialog gets the tree together with the calculation results held in fields, is
            // owned by the model's window, and ShowDialog blocks until the user closes it.
            WindowSensitiveAnalysis w = new WindowSensitiveAnalysis(matrixList, _data2View,
                                                                    _resultMatricesOfAhpOfThisCalculation,
                                                                    _model,
                                                                    _aggregatedMatricesOfThisCalculation, 
                                                                    _calcResultDataOfNetworks, _finalResultsOfAhpOfThisCalculation,
                                                                    _itemRelations,
                                                                    _calcMethodOfLimitMatrix) {Owner = _model.GetWindow()};
            w.ShowDialog();
        }

        #endregion

        #region 导出
        /// <summary>
        /// The four export commands differ only in the code passed to ExportResults, pairing 1 to 4
        /// with Excel, PDF, CSV and text as the method names do; the chart decides what each code
        /// writes.
        /// </summary>
        public void ExportExcel()
        {
            _resultChartMain.ExportResults(1);
        }

        public void ExportPdf()
        {
            _resultChartMain.ExportResults(2);
        }

        public void ExportCsv()
        {
            _resultChartMain.ExportResults(3);
        }

        public void ExportTxt()
        {
            _resultChartMain.ExportResults(4);
        }
        #endregion
    }
}
