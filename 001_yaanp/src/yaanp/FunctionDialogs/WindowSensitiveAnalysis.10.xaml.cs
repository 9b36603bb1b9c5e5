/*
 * Runs a sensitivity sweep for a window that shows its results on a bar chart and a range chart,
 * and also toggles labels and grid lines on both charts. The sweep is a BackgroundWorker DoWork
 * handler. It gathers comparison targets from the matrix tree, with AddChildrenToList flattening
 * that tree. For each target it sets the target's weight in every judgement matrix that contains
 * it to a series of evenly spaced values and recalculates the overall weights through the AHP,
 * integrated or ANP supermatrix routines. It records the lowest and highest weight the selected
 * item reaches as one RangeData per target. Progress goes to the UI thread through the Dispatcher,
 * errors go to _errorMsgOfCalc, and the ranges go to _resultsRangeOfHorizalAnalysis.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using FensaZa;
using FensaZa.DataStructure;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using yaanp.Models;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        // 停止计算
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StopCalcThread()
        {
            // CancelAsync only raises the worker's CancellationPending flag, and the work stops
            // once its DoWork handler next polls that flag, as the sweep below does between
            // samples. When no worker is stored, nothing happens.
            if (_currentBkWorker != null)
            {
                _currentBkWorker.CancelAsync();
            }
        }

        #region 单准则权重分析

        #endregion

        ////  递归算法  ////
        /// <summary>
        /// 子方法-获取比较对象列表
        /// </summary>
        /// <param name="item"></param>
        /// <param name="list"></param>
        //递归方法获取所有子节点，将节点添加到list中
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddChildrenToList(MatrixItemOfTree item, List<MatrixItemOfTree> list)
        {
            // Walks the tree depth-first and appends each child before its own descendants, so
            // parents come before their children in the list. The item passed in is never added
            // itself. A child with a null Uuid is left out but is still searched, so its
            // descendants can still be added. A null or empty Children collection ends the call at
            // once.
            if (item.Children != null && item.Children.Count > 0) //判断元素是否有子元素
            {
                foreach (MatrixItemOfTree i in item.Children)
                {
                    if (i.Uuid != null)
                    {
                        list.Add(i);
                    }
                    AddChildrenToList(i, list);
                }
            }
        }

        // 参数控制事件
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CbWeightsShowLabel_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state does not equal true
            // and hides the labels just as unchecked does. The bar and range charts are always set
            // together, so they stay in step.
            var isChecked = CbWeightsShowLabel.IsChecked;
            const bool trueValue = true;
            if (isChecked == trueValue)
            {
                FensaZaControlBar.ShowLabel = true;
                FensaZaControlRange.ShowLabel = true;
            }
            else
            {
                FensaZaControlBar.ShowLabel = false;
                FensaZaControlRange.ShowLabel = false;
            }
        }

        /// <summary>
        /// Uses the same tri-state rule as the label toggle: only a checked box shows horizontal
        /// (Y) major grid lines, and unchecked or indeterminate removes them. Each chart's
        /// ChartProperties is cast to ChartProp, which throws if the control holds another type, is
        /// edited, and is then assigned back through the property setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CbWeightsShowGrid_Click(object sender, RoutedEventArgs e)
        {
            var isChecked = CbWeightsShowGrid.IsChecked;
            const bool trueValue = true;
            if (isChecked == trueValue)
            {
                var gridLineVisibility = (FensaZa.ChartProp) FensaZaControlBar.ChartProperties;
                gridLineVisibility.MajorLinesVisibility =
                    Telerik.Windows.Controls.ChartView.GridLineVisibility.Y;
                FensaZaControlBar.ChartProperties = gridLineVisibility;

                var gridLineVisibilityRange = (FensaZa.ChartProp) FensaZaControlRange.ChartProperties;
                gridLineVisibilityRange.MajorLinesVisibility =
                    Telerik.Windows.Controls.ChartView.GridLineVisibility.Y;
                FensaZaControlRange.ChartProperties = gridLineVisibilityRange;
            }
            else
            {
                var gridLineVisibility = (FensaZa.ChartProp) FensaZaControlBar.ChartProperties;
                gridLineVisibility.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.None;
                FensaZaControlBar.ChartProperties = gridLineVisibility;

                var gridLineVisibilityRange = (FensaZa.ChartProp) FensaZaControlRange.ChartProperties;
                gridLineVisibilityRange.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.None;
                FensaZaControlRange.ChartProperties = gridLineVisibilityRange;
            }
        }

        // 单准则权重分析   
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WorkerCalcHorizalDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs as a BackgroundWorker DoWork handler. If the argument is not a
            // ThreadParaForSensitive, the handler returns with no result and no error message. The
            // fields written here (_selectedItemText, _errorMsgOfCalc,
            // _resultsRangeOfHorizalAnalysis) are shared with the rest of the window.
            _showMsgInBusyUi = false;
            ThreadParaForSensitive tPara = null;
            if (e.Argument is ThreadParaForSensitive)
                tPara = (ThreadParaForSensitive) e.Argument;
            else tPara = null;
            if (tPara == null) return;
            // VerboseFactor sets the sweep resolution, because each step moves the target weight
            // by 1/pointCount. A value of 10 gives steps of 0.1.
            var pointCount = tPara.VerboseFactor;
            _selectedItemText = tPara.SelectedItemText;
            // 获取所有针对目标，准则或子准则进行的成对比较矩阵
            var opc = new List<MatrixItemOfTree>();
            // The targets are the top-level items that have a path, plus every descendant that has
            // a Uuid.
            foreach (MatrixItemOfTree item in tPara.MatrixItems)
            {
                if (CommonController.GetPath(item) != null)
                {
                    opc.Add(item);
                }
                AddChildrenToList(item, opc);

            }

            var rangesOfHorizal = new List<RangeData>();
            // The progress denominator assumes pointCount samples per target. A percentage is sent
            // only when its integer value rises, so at most one synchronous Dispatcher.Invoke
            // happens per percent.
            var totoalItems = pointCount * opc.Count;
            var progressCount = 0;
            var lastPercentage = 0;
            for (var j = 0; j < opc.Count; j++)
            {
                // 保存权重值
                var resultsOfAhp = new List<List<AhpResultItem>>(); // 保存
                var baseDatasOfWeights = new List<List<BaseData>>();

                // 关联动态权重
                // 相对理想解对象有自己保存的权重
                var opcItem = opc[j];

                // A fresh clone is made for each target and passed to every recalculation of that
                // target's samples.
                var judgeMats = (JudgementMatrices) _model.JudgementMatrices.Clone();
                var isOkToCalcWightsForHorizal = false;
                // In Rir and Rafsir projects, an element whose parent is not a cluster goes
                // through the hierarchical branch, the same way an AHP element does.
                if ((_model.ProjectType == ProjectType.Rir || _model.ProjectType == ProjectType.Rafsir) &&
                    opcItem.ModelElement != null)
                {
                    if (!ModelController.CheckParentIsCluster(_model, opcItem.ModelElement))
                    {
                        isOkToCalcWightsForHorizal = true;
                    }
                }

                if ((_model.ProjectType == ProjectType.Ahp) || isOkToCalcWightsForHorizal)
                {
                    // typeText is the id that is looked for in the matrices, and parentText serves
                    // only as a null check. If either is null, no samples are taken and the target
                    // is dropped at the empty-weights check further down.
                    var typeText = (string)CommonController.GetPath(opcItem);
                    var parentText = opcItem.ModelElement as string;
                    if (typeText != null && parentText != null)
                    {
                        // 过滤出不必参加计算的矩阵
                        var matricesCalc = new List<JudgementMatrix4Calc>();
                        var ignoreIndexs = new List<int>(); // 获取跳过的行
                        // Each matrix is read as a pair: entry [0] is an object[] of element ids
                        // and entry [1] is a double[] of their weights, in the same order. Only
                        // matrices that contain the target and have at least two elements are
                        // kept. The target's row goes into ignoreIndexs at the same position as
                        // its matrix in matricesCalc.
                        foreach (var item in _resultMatricesOfAhp)
                        {
                            int rowNum;
                            for (rowNum = 0; rowNum < ((object[]) item[0]).Length; rowNum++)
                            {
                                if (ModelCommon.EffectModelStringCompare(((object[]) item[0])[rowNum] as string, typeText))
                                    break;
                            }
                            if (rowNum >= ((object[]) item[0]).Length) continue; // 不包含当前比较对象的矩阵

                            // 如果矩阵不合理，则跳过
                            if (((object[]) item[0]).Length <= 1)
                            {
                                continue;
                            }
                            ignoreIndexs.Add(rowNum);
                            matricesCalc.Add(item);
                        }

                        // In this branch, finding no usable matrix ends the whole run, not just
                        // this target, and _resultsRangeOfHorizalAnalysis is left unassigned.
                        if (matricesCalc.Count == 0) // 受本次分析影响之外，其它判断矩阵均无法通过
                        {
                            _errorMsgOfCalc = ResStrings.Res_ResultReport; //"影响类型的数据均不合法，无法进行相应的计算";

                            return;
                        }
                        if (ignoreIndexs.Count <= 0 || ignoreIndexs.Count != matricesCalc.Count)
                        {
                            _errorMsgOfCalc = ResStrings.Res_ResultReport2; //"影响类型与模型不符";
                            return;
                        }

                        // 循环计算
                        for (var i = 0; i <= pointCount; i++)
                        {
                            // Cancellation is checked once per sample. Setting e.Cancel reports
                            // the run as cancelled to RunWorkerCompleted, and the result field is
                            // not written.
                            if (_bkHorizalWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            // 报告进度
                            var perentageOfCurrent = (int)(100.0 * progressCount / totoalItems);
                            if (perentageOfCurrent > lastPercentage)
                            {
                                lastPercentage = perentageOfCurrent;
                                Dispatcher.Invoke(new Action<int>(SetProgressValueHorizal), perentageOfCurrent);
                            }
                            progressCount = progressCount + 1;
                            // 统一调整权重
                            var newWeight = i * (1.0 / pointCount);
                            var newJMatrixs = new List<List<PairOfElementIdAndWeight>>();
                            var newParentTexts = new List<string>();

                            double newOppWeight = 0;

                            for (var k = 0; k < matricesCalc.Count; k++)
                            {
                                // 获取权重值
                                var pairOfIdAndWeight = new List<PairOfElementIdAndWeight>();
                                var oppPairOfIdAndWeight = matricesCalc[k];

                                // Copies each id and weight of the matrix, but puts newWeight in
                                // the target's row. For ids [A,B,C] with weights [0.5,0.3,0.2] and
                                // target B at newWeight 0.4, the list becomes
                                // (A,0.5),(B,0.4),(C,0.2) and newOppWeight is 0.3.
                                for (var l = 0; l < ((object[]) oppPairOfIdAndWeight[0]).Length; l++)
                                {
                                    PairOfElementIdAndWeight weight;
                                    if (l == ignoreIndexs[k])
                                    {
                                        weight = new PairOfElementIdAndWeight(
                                            ((object[]) oppPairOfIdAndWeight[0])[l] as string, newWeight);
                                        // newOppWeight is overwritten for every matrix before the
                                        // adjustment call. That call therefore receives this
                                        // matrix's own original weight for the target, not a value
                                        // left over from an earlier matrix.
                                        newOppWeight = ((double[])oppPairOfIdAndWeight[1])[l];
                                    }
                                    else
                                    {
                                        weight = new PairOfElementIdAndWeight(
                                            ((object[])oppPairOfIdAndWeight[0])[l] as string,
                                            ((double[])oppPairOfIdAndWeight[1])[l]);
                                    }
                                    pairOfIdAndWeight.Add(weight);
                                }

                                // 3、第i个判断矩阵的处理
                                SetAElementWeightAndNormalize(newOppWeight, newWeight, ignoreIndexs[k], pairOfIdAndWeight); // 按要求进行权重调整，并归一化

                                // 4、获取父文本，使得后续方案层的组合计算可以计算
                                newParentTexts.Add( (string)CommonController.GetPath(matricesCalc[k]));

                                // newJMatrixs and newParentTexts are filled in the same order, so
                                // each adjusted weight list stays paired with its matrix's path
                                // when CalcAhpWithSpecialWeightOfAElement receives them.
                                newJMatrixs.Add(pairOfIdAndWeight);
                            }
                            // 5、使用该调整的权重重新计算
                            var resultsOfSpecial = CalcAhpWithSpecialWeightOfAElement(typeText,
                               newParentTexts, judgeMats, newJMatrixs);

                            // 6、计算集成权重
                            resultsOfAhp.Add(resultsOfSpecial);
                        }
                    }

                    // Each sample's result becomes one BaseData list, so baseDatasOfWeights holds
                    // one list per sample in rising newWeight order. For AHP, the node and weight
                    // of each AhpResultItem are wrapped directly. For Rir and Rafsir, the results
                    // go through CalcIntegrateWeights with _itemRelations.
                    if (_model.ProjectType == ProjectType.Ahp)
                    {
                       foreach (var rs in resultsOfAhp)
                        {
                             var baseDataList = new List<BaseData>();
                             foreach (var item in rs)
                             {
                                 BaseData iBaseData =
                                            new BaseData(item.Node, null, null, item.Weight,
                                                -1, null, 0, 0);
                                 baseDataList.Add(iBaseData);
                             }
                             baseDatasOfWeights.Add(baseDataList);
                         }
                     }
                    else
                    {
                        for (var i = 0; i < resultsOfAhp.Count; i++)
                        {
                             // 完成集成计算
                             var items = resultsOfAhp[i];
                             var baseDatas = CalcIntegrateWeights(items, _itemRelations);
                             baseDatasOfWeights.Add(baseDatas); // 放在末尾
                         }
                     }
                } // 满足Ahp，RIR判断矩阵已做具体赋值处理
                // An element whose parent is a cluster lies in a network and goes on to the
                // network branch below.
                else if (opcItem.ModelElement != null && !ModelController.CheckParentIsCluster(_model, opcItem.ModelElement))
                {
                    for (var i = 0; i < resultsOfAhp.Count; i++)
                    {
                        // 完成集成计算
                        var items = resultsOfAhp[i];
                        var baseDatas = CalcIntegrateWeights(items, _itemRelations);
                        baseDatasOfWeights.Add(baseDatas); // 放在末尾
                    }
                }

                // 为ANP对象所准备的矩阵
                else
                {
                    // Element not tied to a model element, or under a cluster: treat it as an ANP
                    // cluster or node and find which network contains it.
                    var oppType = (string)CommonController.GetPath(opcItem);
                    // Searches the clusters of every network. A match on a cluster id marks the
                    // target as a cluster, and a match on a node inside a cluster marks it as a
                    // node. clusterName holds the path of the containing network, and the non-null
                    // checks leave the outer loops at the first match.
                    string clusterName = null;
                  
                    AnpNetwork currentNetwork = null;
                    var isAnpNodeOrCluster = false;
                    // 获取名称
                    if (_model.Networks != null)
                    {
                        foreach (var network in _model.Networks)
                        {
                            if (network.Clusters == null || network.Clusters.Count <= 0) continue;
                            foreach (var cluster in network.Clusters)
                            {
                                if (ModelCommon.EffectModelStringCompare(oppType, cluster.Id))
                                {
                                    isAnpNodeOrCluster = true;
                                    clusterName = (string)CommonController.GetPath(network);
                                    currentNetwork = network;
                                    break; // 对象比较矩阵
                                }
                                foreach (var node in cluster.ElementsOfCluster)
                                {
                                    if (ModelCommon.EffectModelStringCompare(oppType, node.Id))
                                    {
                                        isAnpNodeOrCluster = false;
                                        clusterName = (string)CommonController.GetPath(network);
                                        currentNetwork = network;
                                        break;
                                    } // 关键属性对象比较矩阵
                                }
                                if (clusterName != null)
                                    break;
                            }
                            if (clusterName != null)
                                break;
                        }
                    }
                    // 计算结果矩阵
                    if (clusterName == null || currentNetwork == null) // 计算结果矩阵
                    {
                        // Finding no network that contains the target ends the whole run with this
                        // error.
                        _errorMsgOfCalc = ResStrings.Res_ResultReport4; //"选择的分析对象未参于ANP计算";
                        return;
                    }
                    try
                    {
                        // Any exception from ChangeActiveElement is swallowed, so the analysis
                        // goes on whether or not the active element changed.
                        ModelCommon.ChangeActiveElement(_model.AnpResultsOfMatrix, CommonController.GetPath(currentNetwork));
                    }
                    catch (Exception)
                    {
                        /* ignored */
                    }
                    var ignoreIndexs = new List<int>(); // 获取跳过的行
                    var matricesCalc = new List<JudgementMatrix4Calc>();
                    CalcResultDataOfNetwork layerResult = null;
                    // Picks the stored network result whose Key matches the network path. Its
                    // cluster or node matrices are then used, depending on what the search above
                    // found.
                    foreach (var item in _calcResultDataOfNetworks)
                    {
                        if (!ModelCommon.EffectModelStringCompare(item.Key, clusterName)) continue;
                        layerResult = item;
                        break;
                    }
                    if (layerResult == null)
                    {
                        _errorMsgOfCalc = ResStrings.Res_ResultReport5;
                        return;
                    }
                    List<JudgementMatrix4Calc> currentMatrixResults = null;
                    if (isAnpNodeOrCluster)
                    {
                        currentMatrixResults = layerResult.ClusterMatricesResult;
                    }
                    else
                    {
                        currentMatrixResults = layerResult.NodeMatricesResult;
                    }
                    // Uses the same filter as the hierarchical branch: keep matrices that contain
                    // the target and have two or more elements, and record the target's row for
                    // each one.
                    foreach (var item in currentMatrixResults)
                    {
                        var rowNum = 0;
                        for (rowNum = 0; rowNum < ((object[]) item[0]).Length; rowNum++)
                        {
                            if (ModelCommon.EffectModelStringCompare(((object[]) item[0])[rowNum] as string, oppType))
                            {
                                break;
                            } // 有该元素则必有该比较矩阵，不用再进行循环
                        }
                        if (rowNum >= ((object[]) item[0]).Length)
                        {
                            continue;
                        }
                        // 如果矩阵不合理，则跳过
                        if (((object[]) item[0]).Length <= 1)
                        {
                            continue;
                        }
                        ignoreIndexs.Add(rowNum);
                        matricesCalc.Add(item);
                    }

                    // 没有相关的判断矩阵，跳过该比较对象
                    if (matricesCalc.Count == 0)
                    {
                        // Unlike the hierarchical branch, here the loop only moves on to the next
                        // target.
                        continue;
                    }
                    if (ignoreIndexs.Count <= 0 || ignoreIndexs.Count != matricesCalc.Count)
                    {
                        _errorMsgOfCalc = ResStrings.Res_ResultReport2; //"影响类型与模型不符";
                        return;
                    }
                    // 循环计算
                    for (var i = 1; i < pointCount; i++)
                    {
                        // This sweep leaves out both ends because i runs from 1 to pointCount-1,
                        // so newWeight never reaches 0 or 1. With pointCount 4, the samples are
                        // 0.25, 0.5 and 0.75.
                        if (_bkHorizalWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // 报告进度
                        var perentageOfCurrent = (int)(100.0 * progressCount / totoalItems);
                        if (perentageOfCurrent > lastPercentage)
                        {
                            lastPercentage = perentageOfCurrent;
                            Dispatcher.Invoke(new Action<int>(SetProgressValueHorizal), perentageOfCurrent);
                        }
                        progressCount = progressCount + 1;

                        var newWeight = i * (1.0 / pointCount); // 新权重值，统一调整方式
                        var newJMatrixs = new List<List<PairOfElementIdAndWeight>>();
                        var newParentTexts = new List<string>();
                        var ntTexts = new List<string>();
                        double newOppWeight = 0;
                        for (var k = 0; k < matricesCalc.Count; k++)
                        {
                            // 获取权重值
                            var pairOfIdAndWeight = new List<PairOfElementIdAndWeight>();
                            var oppPairOfIdAndWeight = matricesCalc[k];

                            for (var l = 0; l < ((object[]) oppPairOfIdAndWeight[0]).Length; l++)
                            {
                                PairOfElementIdAndWeight weight;
                                if (l == ignoreIndexs[k])
                                {
                                    weight = new PairOfElementIdAndWeight(
                                        ((object[]) oppPairOfIdAndWeight[0])[l] as string, newWeight);
                                    newOppWeight = ((double[])oppPairOfIdAndWeight[1])[l];
                                }
                                else
                                {
                                    weight = new PairOfElementIdAndWeight(
                                        ((object[])oppPairOfIdAndWeight[0])[l] as string,
                                        ((double[])oppPairOfIdAndWeight[1])[l]);
                                }
                                pairOfIdAndWeight.Add(weight);
                            }

                            // 3、第i个判断矩阵的处理
                            SetAElementWeightAndNormalize(newOppWeight, newWeight, ignoreIndexs[k], pairOfIdAndWeight); // 按要求进行权重调整，并归一化

                            // 4、获取父文本，使得后续方案层的组合计算可以计算
                            newParentTexts.Add((string)CommonController.GetPath(matricesCalc[k]));
                            // ntTexts runs parallel to newParentTexts and takes each matrix's
                            // ModelElement. The hard cast throws if that element is not a string,
                            // while a null passes through.
                            ntTexts.Add((string)matricesCalc[k].ModelElement);
                            newJMatrixs.Add(pairOfIdAndWeight);
                        }

                        // This flag is always false on this path, so the supermatrix call treats
                        // the compared items as nodes.
                        var isClusterType = false; //cluster 自己和另一个进行比较，肯定是节点，非准则
                        // 5、使用该调整的权重重新计算
                        var baseDatas = CalcSuperWithSpecialWeightOfAElement(newParentTexts,
                            ntTexts, judgeMats, newJMatrixs, isClusterType);
                        // A null result is dropped, so the ANP sweep can produce fewer weight
                        // lists than samples. The remaining lists still stay in rising newWeight
                        // order.
                        if (baseDatas != null)
                            baseDatasOfWeights.Add(baseDatas);
                    }
                } //单网络计算矩阵的整体权重计算

                // A target that produced no weight lists gets no range entry.
                if (baseDatasOfWeights == null || baseDatasOfWeights.Count <= 0) continue;
                // 寻找与比较对象相等的索引，从而可以固定其权重
                var selIndex = -1;
                // The selected item's position is looked up in the first sample only and then used
                // for every sample, so each sample's list must order its elements the same way.
                // The match compares XLabel with _selectedItemText and passes ClusterName as the
                // third argument.
                for (var i = 0; i < baseDatasOfWeights[0].Count; i++)
                {
                    if (!ModelCommon.EffectModelStringCompare(baseDatasOfWeights[0][i].XLabel, _selectedItemText, baseDatasOfWeights[0][i].ClusterName))
                        continue;
                    selIndex = i; // 获取所选对象，无论如何要保持它在水平轴固定
                    break;
                }
                if (selIndex < 0) continue;

                // 寻找最大与最小权重值
                double minWeightValue = 1;
                // The minimum starts at 1 and the maximum at 0, so the weights are taken to lie in
                // [0,1]. Strict comparisons keep the first sample of a tie. For the weights [0.2,
                // 0.35, 0.35, 0.3], the minimum is 0.2 at index 0 and the maximum is 0.35 at index
                // 1.
                double maxWeightValue = 0;
                var selMinIndex = 0;
                var selMaxIndex = 0;
                for (var i = 0; i < baseDatasOfWeights.Count; i++)
                {
                    if (baseDatasOfWeights[i][selIndex].YValue < minWeightValue)
                    {
                        minWeightValue = baseDatasOfWeights[i][selIndex].YValue;
                        selMinIndex = i;
                    }
                    if (baseDatasOfWeights[i][selIndex].YValue <= maxWeightValue) continue;
                    maxWeightValue = baseDatasOfWeights[i][selIndex].YValue;
                    selMaxIndex = i;
                }
                // 将最大值与最小值置于List中

                var name = "";
                // The range label is the item's Text when it has one, and its ToString otherwise.
                if (opcItem.Text == null)
                {
                    name = opcItem.ToString();
                }
                else
                {
                    name = (string)opcItem.Text;
                }

                bool lessThanZeroPointFive = false;
                // The samples are in rising newWeight order, so this flag is set when the selected
                // item peaks at a lower target weight than the one where it bottoms out. For the
                // weights [0.4,0.3,0.2], selMaxIndex 0 is below selMinIndex 2, so the flag is
                // true. For [0.2,0.3,0.4], it is false.
                if (selMaxIndex < selMinIndex) lessThanZeroPointFive = true;
                var rangeData = new RangeData((string)CommonController.GetPath(opcItem), name, minWeightValue,
                    maxWeightValue, null, lessThanZeroPointFive);
                // Each target that reaches this point adds one RangeData with the selected item's
                // lowest and highest weight over the sweep.
                rangesOfHorizal.Add(rangeData);
            }

            // This field is assigned only when every target has been processed. An error return or
            // a cancellation above leaves the value it held before.
            _resultsRangeOfHorizalAnalysis = rangesOfHorizal;
        }
    }
}
