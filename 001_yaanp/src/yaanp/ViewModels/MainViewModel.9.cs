/*
 * Supplies the main screen's bindable progress and busy state, ribbon handlers that record which
 * calculation and adjustment options are active, and helpers that build display trees of elements
 * and judgement matrices. Each ribbon handler only assigns a setting property, so the chosen
 * option takes effect when later code reads that property. GetElementName reads the shared _model
 * to turn element ids into a label. AddMatrixTreeChildrenToParentNode recursively copies an
 * AhpTree branch into MatrixItemOfTree nodes. InitMatricesTree turns three lists of judgement
 * matrices into a sorted tree of group and matrix nodes, then replaces the contents of the shared
 * _matricesData collection with its three root nodes.
 */
using AnpLib.Algorithm;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using yaanp.Models;
using Application = System.Windows.Application;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        /// <summary>
        /// 主进度环的进度
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return _progressValue;
            }
            set
            {
                // The new value is stored before the notification is raised, so bindings that read
                // ProgressValue in response to the notification get the new value.
                _progressValue = value;
                NotifyOfPropertyChange(() => ProgressValue);
            }
        }


        /// <summary>
        /// 子进度环的进度
        /// </summary>
        public int ProgressValueSub
        {
            get
            {
                return _progressValueSub;
            }
            set
            {
                // Same pattern as ProgressValue, for the secondary ring; no range check is made
                // here, so callers supply values the bound control accepts.
                _progressValueSub = value;
                NotifyOfPropertyChange(() => ProgressValueSub);
            }
        }



        /// <summary>
        /// 主进度环是否显示不确定进度
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return _isIndeterminate;
            }
            set
            {
                // Stored and announced on every assignment, even when the value is unchanged.
                _isIndeterminate = value;
                NotifyOfPropertyChange(() => IsIndeterminate);
            }
        }



        /// <summary>
        /// 是否处于工作中
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // The comparison only guards the field write; the notification below is raised
                // whether or not the value changed, so bindings refresh on every assignment.
                if (value != _isBusy)
                {
                    _isBusy = value;
                }
                NotifyOfPropertyChange(() => IsBusy);
            }
        }


        /// <summary>
        /// 根据ID获取元素名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetElementName(string upperId, string ownerId)
        {
            // Each half of the label is resolved on its own and falls back to an empty string, so
            // a bad id on one side does not blank the other.
            string beforeName;
            string behindName;

            // 获取元素名称
            try
            {
                // A null id, an empty id or an id made only of whitespace skips the lookup and
                // yields an empty name.
                if (upperId != null && upperId.Trim().Length > 0)
                {
                    // Any exception from the lookup or from reading MainText, including a lookup
                    // result with no element, is caught below and becomes an empty name.
                    beforeName = _model.AnpModelData.GetElementById(upperId).MainText;
                }
                else
                {
                    beforeName = "";
                }
            }
            catch (Exception)
            {
                beforeName = "";
            }

            // The owner id is handled exactly like the upper id, with its own catch block.
            try
            {
                if (ownerId != null && ownerId.Trim().Length > 0)
                {
                    behindName = _model.AnpModelData.GetElementById(ownerId).MainText;
                }
                else
                {
                    behindName = "";
                }
            }
            catch (Exception)
            {
                behindName = "";
            }

            // 合成名称
            if (behindName.Trim().Length > 0)
            {
                // With an upper name of "Price" and an owner name of "Cost", the result is
                // "Price", then the prefix constant, then "Cost", then the suffix constant; the
                // owner name is wrapped only when it is non-blank.
                return beforeName + Const.PrefixStringOfElementAndCluster + behindName + Const.SuffixStringOfElementAndCluster;
            }
            else
            {
                // When the owner part is blank, only the upper name is returned, which is "" when
                // both lookups came up empty.
                return beforeName;
            }
        }



        /// <summary>
        /// 将所有节点的子节点全部挂接到父节点上
        /// </summary>
        /// <param name="ahpTree"></param>
        /// <param name="dateTreeNode"></param>
        /// <param name="matrixTreeNode"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMatrixTreeChildrenToParentNode(AhpTree ahpTree, AhpTreeNode dateTreeNode, MatrixItemOfTree matrixTreeNode)
        {
            // 查找数据树的所有子项
            var children = ahpTree.GetChildren(dateTreeNode);


            // 没有子项则返回
            if (children.Count == 0)
            {
                // A leaf data node contributes nothing, which also ends the recursion.
                return;
            }

            // 若矩阵树没有子树，则新建子树列表引用
            var childTreeList = default(List<MatrixItemOfTree>);
            // The list always starts as null here, so a new list sized to the number of children
            // is created on every call.
            if (childTreeList == null)
            {
                childTreeList = new List<MatrixItemOfTree>(children.Count);
            }

            // 循环
            foreach (var child in children)
            {

                // 添加矩阵树节点
                var subMatrixNode = new MatrixItemOfTree(null, child.Element.Id, child.Element.MainText, 1, MatrixStatus.elementNode);

                // 如果有孙结点，继续递归
                if (child.IsLeaf == false)
                {
                    // Recursion fills subMatrixNode.Children with the grandchildren before this
                    // level's list is sorted.
                    AddMatrixTreeChildrenToParentNode(ahpTree, child, subMatrixNode);
                }


                // 若为矩阵结点，添加到子树列表中
                if (child.IsLeaf == true)
                {
                    // Only leaf children are placed in the list, so only leaf children are
                    // attached to matrixTreeNode below.
                    childTreeList.Add(subMatrixNode);
                }

            }


            // 排序
            childTreeList.Sort();

            // 将子列表按照顺序插入判断矩阵树此数据树节点下的 Children 属性中
            foreach (var item in childTreeList)
            {
                // Children are appended after sorting, so their order under the parent follows
                // MatrixItemOfTree's own comparison rather than the order GetChildren returned.
                matrixTreeNode.Children.Add(item);
            }
            
        }




        #region 极限超矩阵计算方法
        /// <summary>
        /// Each handler in this region only records the chosen limit-supermatrix algorithm in
        /// CalcMethodOfLimitMatrix for later calculations to read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcCalculusClick()
        {
            // Selects the calculus-based way of computing the limit supermatrix.
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.Calculus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcHierarchyWithLimitClick()
        {
            // Selects the hierarchy variant that takes a limit.
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.HierarchyWithLimit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixHierarchyWithoutLimitClick()
        {
            // Selects the hierarchy variant without a limit step.
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.HierarchyWithoutLimit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcSinksFormulaStraightNormalizeClick()
        {
            // Selects the sinks formula with direct normalization.
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.SinksFormulaStraightNormalize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcSinksFormulaNormalizeLimitBClick()
        {
            // Selects the sinks formula that normalizes the limit B.
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.SinksFormulaNormalizeLimitB;
        }

        #endregion

        #region 判断矩阵计算工具功能

        /// <summary>
        /// 按方根法计算特征根与特征向量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixCalcRootMethodClick()
        {
            // Only the selection is stored; no matrix is recomputed in this handler.
            MatrixCalcMethod = EmMethod.Root;
        }

        /// <summary>
        /// 按和积法计算特征根与特征向量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixCalcSumMethodClick()
        {
            // Only the selection is stored, as with the root method.
            MatrixCalcMethod = EmMethod.Sum;
        }

        /// <summary>
        /// 按幂法计算特征根与特征向量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixCalcPowerMethodClick()
        {
            // Only the selection is stored, as with the other eigenvector methods.
            MatrixCalcMethod = EmMethod.Power;
        }




        /// <summary>
        /// 使用自动方法调整不一致矩阵
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustAutoClick()
        {
            // The adjustment handlers replace each other's choice, because they all write the same
            // MatrixAdjustAlgorithm property.
            MatrixAdjustAlgorithm = AdjustMethod.AutoAdjust;
        }

        /// <summary>
        /// 使用最小变动法调整不一致矩阵
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustMinChangeClick()
        {
            // Replaces any earlier adjustment choice with the minimum-change algorithm.
            MatrixAdjustAlgorithm = AdjustMethod.AlgorithmBasedOnMinimumChange;
        }

        /// <summary>
        /// 使用最大方向法调整不一致矩阵
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustMaxChangeDirectionClick()
        {
            // Replaces any earlier adjustment choice with the maximum-change-direction algorithm.
            MatrixAdjustAlgorithm = AdjustMethod.AlgorithmBasedOnMaxChangeDirection;
        }

        /// <summary>
        /// 设置自动调整精度为高
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustPreciseHighClick()
        {
            // The precision setting is kept separate from the algorithm choice, so it keeps its
            // value when the adjustment algorithm is switched.
            MinimumChangeAdjustPrecise = MinimumChangePrecise.High;
        }

        /// <summary>
        /// 设置自动调整精度为中
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustPreciseMiddleClick()
        {
            // Sets the same precision property to its middle level.
            MinimumChangeAdjustPrecise = MinimumChangePrecise.Middle;
        }

        /// <summary>
        /// 设置自动调整精度为低
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustPreciseLowClick()
        {
            // Sets the same precision property to its low level.
            MinimumChangeAdjustPrecise = MinimumChangePrecise.Low;
        }

        #endregion


        /// <summary>
        /// 初始化判断矩阵树
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitMatricesTree(AnpModel anpModel, List<AnpLib.JudgementMatrix.JudgementMatrix> ctrlMatrices, List<AnpLib.JudgementMatrix.JudgementMatricesOfANetwork> clusterMatrices, List<AnpLib.JudgementMatrix.JudgementMatricesOfANetwork> nodeMatrices)
        {
            // 临时变量
            List<MatrixItemOfTree> treeRoot = new List<MatrixItemOfTree>();

            // 矩阵类型 - 名称
            var controlFirst = Application.Current.Resources["ControlLayerMatrices"].ToString();
            // The group captions come from application resources, so the keys must exist in the
            // loaded resource dictionaries or the indexer result will be null and ToString will
            // throw.
            var clusterFirst = Application.Current.Resources["ClusterLayerMatrices"].ToString();
            var nodeFirst = Application.Current.Resources["NodeLayerMatrices"].ToString();

            // 颜色，浅灰色
            var secondLevelGray = Colors.DarkGray;

            // 第一层
            MatrixItemOfTree controlRootNode;
            // Example: a single control matrix with one lower element has nothing to compare, so
            // the control group shows its caption without a count.
            bool controlMatrixCanShow = true;    // 若控制层矩阵个数为1，且没有元素，则不显示第一层节点
            // A null or empty control list also hides the count.
            if(ctrlMatrices != null && ctrlMatrices.Count > 0)
            {
                if(ctrlMatrices.Count == 1 && ctrlMatrices[0].LowerElementsId.Count <= 1)
                {
                    controlMatrixCanShow = false;
                }
            }
            else
            {
                controlMatrixCanShow = false;
            }


            if (controlMatrixCanShow)
            {
                // The count shown is ctrlMatrices.Count, meaning every control matrix, whereas the
                // children added later include only matrices with more than one lower element.
                controlRootNode = new MatrixItemOfTree(null, null, controlFirst + Environment.NewLine + "(" + ctrlMatrices.Count + ")", 0, MatrixStatus.ControlGroupNode); // 控制层矩阵
            }
            else
            {
                controlRootNode = new MatrixItemOfTree(null, null, controlFirst, 0, MatrixStatus.ControlGroupNode); // 控制层矩阵
            }
            controlRootNode.TextColor = secondLevelGray;
            // The three group nodes are always created, even when their lists are empty, and get
            // sort indices 0, 1 and 2 in that order.
            treeRoot.Add(controlRootNode);

            // 计算元素矩阵个数
            int TotalMatrixSizeCluster = 0;
            // This loop enumerates clusterMatrices before the null check below, so callers pass a
            // non-null list. Example: matrices with 2, 1 and 4 lower elements add 2 to the total.
            foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork item in clusterMatrices)
            {
                int a = 0;
                foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                {
                    if (item2.LowerElementsId.Count > 1)
                    {
                        a += 1;
                    }
                }
                TotalMatrixSizeCluster += a;
            }

            MatrixItemOfTree clusterRootNode;   // 网络层集群间矩阵
            if (clusterMatrices != null && clusterMatrices.Count > 0)
            {
                // The count appears only when at least one network is present; otherwise the bare
                // caption is used.
                clusterRootNode = new MatrixItemOfTree(null, null, clusterFirst + Environment.NewLine + "(" + TotalMatrixSizeCluster + ")", 1, MatrixStatus.ClusterGroupNode);  // 网络层集群间矩阵
            }
            else
            {
                clusterRootNode = new MatrixItemOfTree(null, null, clusterFirst, 1, MatrixStatus.ClusterGroupNode);  // 网络层集群间矩阵
            }
            clusterRootNode.TextColor = secondLevelGray;
            treeRoot.Add(clusterRootNode);


            // 计算元素矩阵个数
            int TotalMatrixSizeNode = 0;
            // Counted the same way as the cluster total, so nodeMatrices must also be non-null
            // here.
            foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork item in nodeMatrices)
            {
                int a = 0;
                foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                {
                    if (item2.LowerElementsId.Count > 1)
                    {
                        a += 1;
                    }
                }
                TotalMatrixSizeNode += a;
            }

            MatrixItemOfTree nodeRootNode;
            if (nodeMatrices != null && nodeMatrices.Count > 0)
            {
                // The within-cluster group has the same count rule as the between-cluster group.
                nodeRootNode = new MatrixItemOfTree(null, null, nodeFirst + Environment.NewLine + "(" + TotalMatrixSizeNode + ")", 2, MatrixStatus.NodeGroupNode); // 网络层集群内矩阵
            }
            else
            {
                nodeRootNode = new MatrixItemOfTree(null, null, nodeFirst, 2, MatrixStatus.NodeGroupNode); // 网络层集群内矩阵
            }
            nodeRootNode.TextColor = secondLevelGray;
            treeRoot.Add(nodeRootNode);



            // 分别生成控制层和网络层数据以供添加至第二层
            if (ctrlMatrices != null && ctrlMatrices.Count > 0)
            {
                // Control matrices go directly under the control group, one node per matrix that
                // has more than one lower element.
                List<MatrixItemOfTree> tempItemList = new List<MatrixItemOfTree>(ctrlMatrices.Count);    // 临时节点

                foreach (AnpLib.JudgementMatrix.JudgementMatrix item in ctrlMatrices)
                {
                    if (item.LowerElementsId.Count > 1)
                    {
                        // 根据UpperElementId判断是否为目标层元素
                        string element_mainText;
                        int element_index;
                        // The goal node is not looked up in the model; it gets a resource caption
                        // and sort index 0 so it can sort among the real elements.
                        if (item.UpperElementId.Equals(ConstParam.GOAL_NODE_ID))
                        {
                            element_mainText = Application.Current.Resources["GoalLayerElement"].ToString();
                            element_index = 0;
                        }
                        else
                        {
                            // Other upper ids are expected to resolve in anpModel, because
                            // MainText is read from the result without a null check.
                            ModelElement element = anpModel.GetElementById(item.UpperElementId);
                            element_mainText = element.MainText;
                            element_index = element.SortIndex;
                        }

                        // The matrix Uuid and status travel with the node, which links a tree
                        // entry back to its judgement matrix.
                        MatrixItemOfTree element_matrixNode = new MatrixItemOfTree(item.Uuid, item.UpperElementId, element_mainText, element_index, item.Status);

                        tempItemList.Add(element_matrixNode);
                    }

                }



                // 排序
                tempItemList.Sort();

                foreach (MatrixItemOfTree item in tempItemList)
                {
                    controlRootNode.Children.Add(item);
                }
            }


            if (clusterMatrices != null && clusterMatrices.Count > 0)
            {
                List<MatrixItemOfTree> tempNodeList = new List<MatrixItemOfTree>(clusterMatrices.Count);

                foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork item in clusterMatrices)
                {

                    var subclusterFirst = Application.Current.Resources["ClusterLayerSubmatricesFormat"].ToString();
                    // Both captions are read on every pass of the loop, although they do not
                    // depend on the current network.
                    var rootCluster = Application.Current.Resources["OuterDependencyName"].ToString();


                    // The network id is resolved to a cluster element to get its display name; the
                    // result can be null only in the root-cluster case handled next.
                    ModelElement cluster = anpModel.GetElementById(item.NetworkId);

                    // 聚类名称
                    string itemSubtitle;
                    // The generic root caption replaces a cluster name only when there is at most
                    // one network, its id is the top-cluster constant, and no model element has
                    // that id; in every other case the cluster must exist.
                    if (clusterMatrices.Count <= 1 && item.NetworkId.Equals(ConstParam.TOP_LAST_CLUSTER_NODE_ID) && cluster == null)
                    {
                        itemSubtitle = rootCluster;
                    }
                    else
                    {
                        itemSubtitle = cluster.MainText;
                    }

                    // 计算量值矩阵个数
                    int MatrixSize = 0;
                    // MatrixSize counts only comparable matrices, with more than one lower
                    // element, for the "(n)" suffix of this cluster's node.
                    foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                    {
                        if (item2.LowerElementsId.Count > 1)
                        {
                            MatrixSize += 1;
                        }
                    }



                    // 第三层
                    if (anpModel.ControlLayerTree.IsLeafNodeById(item.NetworkId))
                    {
                        // 若集群下元素个数大于1再添加
                        bool hasElementsSubMatrices = false;
                        // The search stops at the first matrix with more than one lower element,
                        // because one is enough to justify the group node.
                        foreach (var itemx in item.Matrices)
                        {
                            if(itemx.LowerElementsId.Count > 1)
                            {
                                hasElementsSubMatrices = true;
                                break;
                            }
                        }

                        // This check matches MatrixSize being greater than zero, so a group node
                        // never shows "(0)".
                        if (hasElementsSubMatrices)
                        {
                            // 第三层第一个节点
                            MatrixItemOfTree cluster_matrixNode = new MatrixItemOfTree(
                            null,
                            null,
                            subclusterFirst + ConstParam.WHERE_SPLIT_STRING_FORMAT + itemSubtitle +
                                 Environment.NewLine + "(" + MatrixSize + ")",
                            item.SortIndex,
                            MatrixStatus.GroupNode);
                            // Group nodes get the same gray text as the top-level groups, which
                            // separates them from the matrix nodes.
                            cluster_matrixNode.TextColor = secondLevelGray;



                            // 第四层
                            List<MatrixItemOfTree> tempItemList = new List<MatrixItemOfTree>(item.Matrices.Count);
                            foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                            {
                                if (item2.LowerElementsId.Count > 1)
                                {
                                    // Each comparable matrix becomes a child labelled with its
                                    // upper element's name and ordered by that element's
                                    // SortIndex.
                                    ModelElement element = anpModel.GetElementById(item2.UpperElementId);
                                    MatrixItemOfTree element_matrixNode = new MatrixItemOfTree(item2.Uuid, item2.UpperElementId, element.MainText, element.SortIndex, item2.Status);
                                    tempItemList.Add(element_matrixNode);
                                }
                            }
                            // Children are sorted inside each cluster before the clusters
                            // themselves are sorted.
                            tempItemList.Sort();

                            foreach (MatrixItemOfTree item2 in tempItemList)
                            {
                                cluster_matrixNode.Children.Add(item2);
                            }


                            // Cluster nodes are collected first and attached only after the sort
                            // below.
                            tempNodeList.Add(cluster_matrixNode);
                        }

                    }
                }


                // 排序
                tempNodeList.Sort();
                foreach (MatrixItemOfTree item in tempNodeList)
                {
                    clusterRootNode.Children.Add(item);
                }
            }






            //若存在集群内矩阵
            if (nodeMatrices != null && nodeMatrices.Count > 0)
            {
                // The within-cluster section builds its third level the same way as the
                // between-cluster section; the fourth-level labels differ and also name the owner
                // cluster.
                List<MatrixItemOfTree> tempNodeList = new List<MatrixItemOfTree>(nodeMatrices.Count);

                foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork item in nodeMatrices)
                {

                    var subnodeFirst = Application.Current.Resources["ClusterLayerSubmatricesFormat"].ToString();
                    var rootCluster = Application.Current.Resources["OuterDependencyName"].ToString();


                    ModelElement cluster = anpModel.GetElementById(item.NetworkId);

                    // 聚类名称
                    string itemSubtitle;
                    // This condition checks clusterMatrices.Count, not nodeMatrices.Count, so
                    // which caption is chosen here depends on the between-cluster list.
                    if (clusterMatrices.Count <= 1 && item.NetworkId.Equals(ConstParam.TOP_LAST_CLUSTER_NODE_ID) && cluster == null)
                    {
                        itemSubtitle = rootCluster;
                    }
                    else
                    {
                        itemSubtitle = cluster.MainText;
                    }

                    // 计算量值矩阵个数
                    int MatrixSize = 0;
                    foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                    {
                        if (item2.LowerElementsId.Count > 1)
                        {
                            MatrixSize += 1;
                        }
                    }



                    // 第三层
                    if (anpModel.ControlLayerTree.IsLeafNodeById(item.NetworkId))
                    {
                        // 若集群下元素个数大于1再添加
                        bool hasElementsSubMatrices = false;
                        foreach (var itemx in item.Matrices)
                        {
                            if (itemx.LowerElementsId.Count > 1)
                            {
                                hasElementsSubMatrices = true;
                                break;
                            }
                        }

                        if (hasElementsSubMatrices)
                        {
                            // 第三层第一个节点
                            MatrixItemOfTree cluster_matrixNode = new MatrixItemOfTree(
                                null, 
                                null, 
                                subnodeFirst + ConstParam.WHERE_SPLIT_STRING_FORMAT + itemSubtitle +
                                Environment.NewLine + "(" + MatrixSize + ")", 
                                item.SortIndex, 
                                MatrixStatus.GroupNode);
                            cluster_matrixNode.TextColor = secondLevelGray;



                            // 第四层
                            List<MatrixItemOfTree> tempItemList = new List<MatrixItemOfTree>(item.Matrices.Count);
                            foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                            {
                                if (item2.LowerElementsId.Count > 1)
                                {
                                    // These three resource strings are the pieces used to assemble
                                    // the label for each within-cluster matrix.
                                    var subnodeElementWithin = Application.Current.Resources["OuterDependencyInnerDependencyFormatWithin"].ToString();
                                    var subnodeElementA = Application.Current.Resources["OuterDependencyInnerDependencyFormatA"].ToString();
                                    var subnodeElementEnd = Application.Current.Resources["OuterDependencyInnerDependencyFormatEnd"].ToString();

                                    ModelElement element = anpModel.GetElementById(item2.UpperElementId);

                                    
                                    // 查找父集群
                                    string clusterBefore = null;
                                    MatrixItemOfTree element_matrixNode;
                                    try
                                    {
                                        // The parent cluster of the upper element only adds a
                                        // prefix, so any failure to find it is absorbed and the
                                        // label is built without it.
                                        string clusterBeforeId = GetClusterIdOfElement(item2.UpperElementId);
                                        if(clusterBeforeId != null)
                                        {
                                            // A cluster id that does not resolve to an element
                                            // throws here and is caught below, leaving
                                            // clusterBefore null.
                                            clusterBefore = anpModel.GetElementById(clusterBeforeId).MainText;
                                        }
                                        else
                                        {
                                            clusterBefore = null;
                                        }                                        
                                    }
                                    catch (Exception)
                                    {
                                        clusterBefore = null;
                                    }


                                    if (clusterBefore != null)
                                    {
                                        // Example label: parent cluster "Cost", split format,
                                        // element "Price", the A format, owner cluster "Market",
                                        // then the End format. The owner cluster must resolve,
                                        // because this line is not inside the try block.
                                        element_matrixNode = new MatrixItemOfTree(
                                        item2.Uuid,
                                        item2.UpperElementId,
                                        item2.OwnerClusterId,
                                        clusterBefore + ConstParam.WHERE_SPLIT_STRING_FORMAT + element.MainText + subnodeElementA + anpModel.GetElementById(item2.OwnerClusterId).MainText + subnodeElementEnd,
                                        element.SortIndex,
                                        item2.Status);
                                    }
                                    else
                                    {
                                        // Without a parent cluster the label starts at the element
                                        // name; the rest is built as in the branch above.
                                        element_matrixNode = new MatrixItemOfTree(
                                        item2.Uuid,
                                        item2.UpperElementId,
                                        item2.OwnerClusterId,
                                        element.MainText + subnodeElementA + anpModel.GetElementById(item2.OwnerClusterId).MainText + subnodeElementEnd,
                                        element.SortIndex,
                                        item2.Status);
                                    }


                                    // The six-argument constructor also records OwnerClusterId,
                                    // which ties the node to the cluster whose elements the matrix
                                    // compares.
                                    tempItemList.Add(element_matrixNode);
                                }
                            }
                            // Within-cluster matrices are ordered by the upper element's
                            // SortIndex, the same way as between-cluster matrices.
                            tempItemList.Sort();

                            foreach (MatrixItemOfTree item2 in tempItemList)
                            {
                                cluster_matrixNode.Children.Add(item2);
                            }


                            tempNodeList.Add(cluster_matrixNode);
                        }

                    }
                }


                // 排序
                tempNodeList.Sort();
                foreach (MatrixItemOfTree item in tempNodeList)
                {
                    nodeRootNode.Children.Add(item);
                }
            }







            // 绑定UI
            _matricesData.Clear();
            foreach (MatrixItemOfTree item in treeRoot)
            {
                _matricesData.Add(item);
            }

        }
    }
}
