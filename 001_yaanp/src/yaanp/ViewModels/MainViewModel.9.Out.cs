// Out of the build: InitMatricesTree of MainViewModel.9, moved unchanged. It labels the matrix tree with
// ConstParam.WHERE_SPLIT_STRING_FORMAT, GOAL_NODE_ID and TOP_LAST_CLUSTER_NODE_ID; nothing declares ConstParam and no caller shows
// the reserved ids or texts. Its only caller, GenMatrixAndCopyData (.23.Out.cs), is out as well.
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
        /// 初始化判断矩阵树
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitMatricesTree(AnpModel anpModel, List<AnpLib.JudgementMatrix.JudgementMatrix> ctrlMatrices, List<AnpLib.JudgementMatrix.JudgementMatricesOfANetwork> clusterMatrices, List<AnpLib.JudgementMatrix.JudgementMatricesOfANetwork> nodeMatrices)
        {
            // 临时变量
            List<MatrixItemOfTree> treeRoot = new List<MatrixItemOfTree>();

            // 矩阵类型 - 名称
            var controlFirst = Application.Current.Resources["ControlLayerMatrices"].ToString();
            var clusterFirst = Application.Current.Resources["ClusterLayerMatrices"].ToString();
            var nodeFirst = Application.Current.Resources["NodeLayerMatrices"].ToString();

            // 颜色，浅灰色
            var secondLevelGray = Colors.DarkGray;

            // 第一层
            MatrixItemOfTree controlRootNode;
            // The control root is still added when this is false; only its "(count)" suffix is
            // dropped. Null or empty control matrices, or a single matrix with at most one lower
            // element, all end up without a count.
            bool controlMatrixCanShow = true;    // 若控制层矩阵个数为1，且没有元素，则不显示第一层节点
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
                controlRootNode = new MatrixItemOfTree(null, null, controlFirst + Environment.NewLine + "(" + ctrlMatrices.Count + ")", 0, MatrixStatus.ControlGroupNode); // 控制层矩阵
            }
            else
            {
                controlRootNode = new MatrixItemOfTree(null, null, controlFirst, 0, MatrixStatus.ControlGroupNode); // 控制层矩阵
            }
            controlRootNode.TextColor = secondLevelGray;
            treeRoot.Add(controlRootNode);

            // 计算元素矩阵个数
            int TotalMatrixSizeCluster = 0;
            // clusterMatrices is enumerated before the null check further down, so a null list
            // throws here. The count covers only matrices with more than one lower element, so it
            // can be less than the sum of all Matrices counts.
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
            // Same counting rule as for the cluster matrices. nodeMatrices is also enumerated
            // before its null check, so a null list throws here.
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
                List<MatrixItemOfTree> tempItemList = new List<MatrixItemOfTree>(ctrlMatrices.Count);    // 临时节点

                // Only matrices with more than one lower element get a tree node; a one-element
                // matrix has nothing to compare, so it is skipped here and in the counts shown on
                // the group nodes.
                foreach (AnpLib.JudgementMatrix.JudgementMatrix item in ctrlMatrices)
                {
                    if (item.LowerElementsId.Count > 1)
                    {
                        // 根据UpperElementId判断是否为目标层元素
                        string element_mainText;
                        int element_index;
                        // The goal node is not looked up in the model; its label comes from
                        // resources and its sort index is fixed at 0, so it is placed before
                        // elements with positive SortIndex.
                        if (item.UpperElementId.Equals(ConstParam.GOAL_NODE_ID))
                        {
                            element_mainText = Application.Current.Resources["GoalLayerElement"].ToString();
                            element_index = 0;
                        }
                        else
                        {
                            // For anything other than the goal node, the upper element must exist
                            // in the model, because MainText is read from it with no null check.
                            ModelElement element = anpModel.GetElementById(item.UpperElementId);
                            element_mainText = element.MainText;
                            element_index = element.SortIndex;
                        }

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
                    var rootCluster = Application.Current.Resources["OuterDependencyName"].ToString();


                    ModelElement cluster = anpModel.GetElementById(item.NetworkId);

                    // 聚类名称
                    string itemSubtitle;
                    // The fixed outer-dependency label is used only when all three conditions
                    // hold: at most one network, the reserved top cluster id, and no model element
                    // for that id. In every other case cluster must be non-null or MainText
                    // throws.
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
                            if(itemx.LowerElementsId.Count > 1)
                            {
                                hasElementsSubMatrices = true;
                                break;
                            }
                        }

                        // A network whose matrices all have at most one lower element produces no
                        // group node, so no empty group appears under the root.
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
                            cluster_matrixNode.TextColor = secondLevelGray;



                            // 第四层
                            List<MatrixItemOfTree> tempItemList = new List<MatrixItemOfTree>(item.Matrices.Count);
                            foreach (AnpLib.JudgementMatrix.JudgementMatrix item2 in item.Matrices)
                            {
                                if (item2.LowerElementsId.Count > 1)
                                {
                                    ModelElement element = anpModel.GetElementById(item2.UpperElementId);
                                    MatrixItemOfTree element_matrixNode = new MatrixItemOfTree(item2.Uuid, item2.UpperElementId, element.MainText, element.SortIndex, item2.Status);
                                    tempItemList.Add(element_matrixNode);
                                }
                            }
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
                    clusterRootNode.Children.Add(item);
                }
            }






            //若存在集群内矩阵
            if (nodeMatrices != null && nodeMatrices.Count > 0)
            {
                List<MatrixItemOfTree> tempNodeList = new List<MatrixItemOfTree>(nodeMatrices.Count);

                foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork item in nodeMatrices)
                {

                    var subnodeFirst = Application.Current.Resources["ClusterLayerSubmatricesFormat"].ToString();
                    var rootCluster = Application.Current.Resources["OuterDependencyName"].ToString();


                    ModelElement cluster = anpModel.GetElementById(item.NetworkId);

                    // 聚类名称
                    string itemSubtitle;
                    // This test reads clusterMatrices.Count, not nodeMatrices.Count, so the
                    // outer-dependency label for within-cluster matrices depends on how many
                    // between-cluster networks exist.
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
                                    var subnodeElementWithin = Application.Current.Resources["OuterDependencyInnerDependencyFormatWithin"].ToString();
                                    var subnodeElementA = Application.Current.Resources["OuterDependencyInnerDependencyFormatA"].ToString();
                                    var subnodeElementEnd = Application.Current.Resources["OuterDependencyInnerDependencyFormatEnd"].ToString();

                                    ModelElement element = anpModel.GetElementById(item2.UpperElementId);

                                    
                                    // 查找父集群
                                    string clusterBefore = null;
                                    MatrixItemOfTree element_matrixNode;
                                    // Failing to find the parent cluster is not fatal. Any
                                    // exception, or a null id, falls back to a label that has no
                                    // cluster prefix.
                                    try
                                    {
                                        string clusterBeforeId = GetClusterIdOfElement(item2.UpperElementId);
                                        if(clusterBeforeId != null)
                                        {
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
                                        // This overload also takes OwnerClusterId. The owner
                                        // cluster must resolve in the model in both branches,
                                        // because its MainText is read directly.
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
                                        element_matrixNode = new MatrixItemOfTree(
                                        item2.Uuid,
                                        item2.UpperElementId,
                                        item2.OwnerClusterId,
                                        element.MainText + subnodeElementA + anpModel.GetElementById(item2.OwnerClusterId).MainText + subnodeElementEnd,
                                        element.SortIndex,
                                        item2.Status);
                                    }


                                    tempItemList.Add(element_matrixNode);
                                }
                            }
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
