using AnpLib.DataStructure;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Xml;
using AnpLib.Exceptions;

namespace AnpLib.JudgementMatrix
{
    ///////////////////////////////////////////////////////////////////////////////
    /// <summary>判断矩阵集</summary>
    ///////////////////////////////////////////////////////////////////////////////
    public partial class JudgementMatrices
    {
        /// <summary>
        /// Identifier of this set of matrices. It is written to and read from XML, but Clone does
        /// not copy it: the copy keeps the fresh GUID from its own constructor.
        /// </summary>
        private String m_uuid;
        private List<JudgementMatrix> m_matrices;
        private List<JudgementMatricesOfANetwork> m_netClusterMatrices;
        private List<JudgementMatricesOfANetwork> m_netNodeMatrices;

        /////////////////////////////////////////////////////////////////////////
        #region 构建，资源申请与释放
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SuperMatricesOfNetwork SensitiveCalcByWeightMatrixAndFinalSupermatrix(AnpNetwork network, string networkName,
            List<SubMatrixInfo> subMatrixInfo, List<JudgementMatrix4Calc> clusterMatricesResult, List<JudgementMatrix4Calc> nodeMatricesResult,
            WeightMatrix weightMatrix, SuperMatrix unweightedSuperMatrix, SuperMatrix weightedSuperMatrix, SuperMatrix finalSuperMatrix)
        {
            // unweightedSuperMatrix and weightedSuperMatrix are not checked here, so either may be
            // null in the returned object while the other inputs may not.
            if (network == null || networkName == null || subMatrixInfo == null || clusterMatricesResult == null || 
                nodeMatricesResult == null || weightMatrix == null || finalSuperMatrix == null)
            {
                return null;
            }
            // Wraps the results of one network run together with the network's control criterion
            // id and structure type, so they can be used for sensitivity analysis later.
            SuperMatricesOfNetwork network4Sensitive = new SuperMatricesOfNetwork(network.CtrlCriterionId, networkName, network.StructureType,
                subMatrixInfo, clusterMatricesResult, nodeMatricesResult, weightMatrix, unweightedSuperMatrix, weightedSuperMatrix, finalSuperMatrix);
            return network4Sensitive;
        }

        /// <summary>套装Guid</summary>
        public String Uuid { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_uuid; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_uuid = value; } }
        /// <summary>准则判断矩阵集合</summary>
        public List<JudgementMatrix> ControlMatrices { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_matrices; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_matrices = value; } }
        /// <summary>网络集群判断矩阵集合</summary>
        public List<JudgementMatricesOfANetwork> NetworkClusterMatrices { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_netClusterMatrices; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_netClusterMatrices = value; } }
        /// <summary>网络节点判断矩阵集合</summary>
        public List<JudgementMatricesOfANetwork> NetworkNodeMatrices { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_netNodeMatrices; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_netNodeMatrices = value; } }
        /// <summary>构建，资源申请与释放</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrices()
        {
            // Every new set gets a fresh GUID. The three lists start empty rather than null, so
            // the lookup loops below can run on a new instance.
            Uuid = Guid.NewGuid().ToString();
            ControlMatrices = new List<JudgementMatrix>();
            NetworkClusterMatrices = new List<JudgementMatricesOfANetwork>();
            NetworkNodeMatrices = new List<JudgementMatricesOfANetwork>();
        }
        #endregion
        /////////////////////////////////////////////////////////////////////////
        #region 存取控制判断矩阵中的各项目
        /// <summary>通过上层元素ID，取得网络控制矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <returns>成功为判断矩阵，失败为null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix GetMatrixByUpperOfControlMatrix(string upperId)
        {
            // 查找网络控制判断矩阵
            foreach (JudgementMatrix mat in ControlMatrices)
            {
                // The search order is the list order, and the first control matrix with this upper
                // element wins.
                if (mat.UpperElementId.Equals(upperId))
                {
                    return mat;
                }
            }

            return null;
        }

        /// <summary>取得与上层元素ID匹配的集群矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <returns>成功为判断矩阵，失败为null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix GetMatrixByUpperOfClusterMatrix(string upperId)
        {
            // The break below only leaves the inner loop. When several networks hold a cluster
            // matrix with the same upper element, the last network in the list decides the result.
            JudgementMatrix mat_ret = null;
            // 查找这个元素所属的判断矩阵的ID
            foreach (JudgementMatricesOfANetwork jmatn in NetworkClusterMatrices)
            {
                foreach (JudgementMatrix jmat in jmatn.Matrices)
                {
                    if (jmat.UpperElementId.Equals(upperId))
                    {
                        mat_ret = jmat;
                        // 查找成功
                        break;
                    }
                }
            }

            return mat_ret;
        }

        /// <summary>取得与上层元素ID匹配的集合矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <returns>成功为判断矩阵，失败为null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JudgementMatrix> GetMatricesByUpperOfNodeMatrix(string upperId)
        {
            // Returns every node matrix under this upper element across all networks, one per
            // owner cluster. When nothing matches, the result is an empty list, not null.
            List<JudgementMatrix> listret = new List<JudgementMatrix>();
            // 查找这个元素所属的判断矩阵的ID
            foreach (JudgementMatricesOfANetwork jmatn in NetworkNodeMatrices)
            {
                foreach (JudgementMatrix jmat in jmatn.Matrices)
                {
                    if (jmat.UpperElementId.Equals(upperId))
                    {
                        listret.Add(jmat);
                    }
                }
            }
            // 查找这个元素所属的判断矩阵
            return listret;
        }

        /// <summary>取得与上层元素ID和集群ID匹配的集合矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="clusterId">集群元素ID</param>
        /// <returns>成功为判断矩阵，失败为null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix GetMatricesByUpperAnClusterIDOfNodeMatrix(string upperId, string clusterId)
        {
            // 查找这个元素所属的判断矩阵的ID
            foreach (JudgementMatricesOfANetwork jmatn in NetworkNodeMatrices)
            {
                foreach (JudgementMatrix jmat in jmatn.Matrices)
                {
                    // A node matrix is identified by its upper element together with its owner
                    // cluster, because one upper element can have one node matrix per cluster.
                    if (jmat.UpperElementId.Equals(upperId) && jmat.OwnerClusterId.Equals(clusterId))
                    {
                        // 查找这个元素所属的判断矩阵
                        return jmat;
                    }
                }
            }
            return null;
        }

        #region 判断矩阵数值存取
        /// <summary>取得判断矩阵中的某一个判断项目值</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <param name="lowerElement1Id">下层元素ID</param>
        /// <param name="lowerElement2Id">下层元素ID</param>
        /// <returns>成功为元素m_nStrength成员的值，不成功则为-1</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetMatrixItemRelativeValue(string upperId, string ownerClusterId,
            string lowerElement1Id, string lowerElement2Id)
        {
            // -1 is the not-found result. It covers both a missing matrix and a missing pair, so
            // callers cannot tell the two apart.
            double values = -1;
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return values;
            }
            // 查找这个元素所属的判断矩阵
            foreach (RelativeValue tempRelativeElement in matrix.RelativeValues)
            {
                // The pair is ordered, so (a, b) and (b, a) are different entries and only the
                // exact order given is matched.
                if ((tempRelativeElement.Element1Id.Equals(lowerElement1Id)) && (tempRelativeElement.Element2Id.Equals(lowerElement2Id)))
                {
                    values = tempRelativeElement.Value;
                    break;
                }
            }
            return values;
        }
        /// <summary>取得判断矩阵中的某一个判断项目值</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <param name="lowerElementId">下层元素ID</param>
        /// <returns>成功为元素m_nStrength成员的值，不成功则为-1</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetMatrixItemAbsolutValue(string upperId, string ownerClusterId, string lowerElementId)
        {
            // -1 signals that either the matrix or the element is missing.
            double values = -1;
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return values;
            }
            // 查找这个元素所属的判断矩阵
            foreach (AbsolutValue tempAbsolutElement in matrix.AbsolutValues)
            {
                if (tempAbsolutElement.ElementId.Equals(lowerElementId))
                {
                    values = tempAbsolutElement.Value;
                    break;
                }
            }
            return values;
        }

        /// <summary>设置判断矩阵中的某一个判断项目值</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <param name="lowerElement1Id">下层元素ID</param>
        /// <param name="lowerElement2Id">下层元素ID</param>
        /// <param name="value">设置值</param>
        /// <returns>是否更新成功，成功为元素m_nStrength成员的值；不成功为false</returns>
        /// <remarks>
        /// 各种之前取得的指针和判断矩阵对象的地址可能失效
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetMatrixItemRelativeValue(string upperId, string ownerClusterId,
            string lowerElement1Id, string lowerElement2Id, double value)
        {
            // Editing a pair changes the matrix's relative values, so the absolute values are
            // regenerated right after the edit to keep both views consistent.
            bool bret = false;
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return bret;
            }
            // 查找这个元素所属的判断矩阵
            foreach (RelativeValue tempRelativeElement in matrix.RelativeValues)
            {
                // Only the first matching ordered pair is updated. When no pair matches, the
                // matrix is left untouched and false is returned.
                if ((tempRelativeElement.Element2Id.Equals(lowerElement2Id)) && (tempRelativeElement.Element1Id.Equals(lowerElement1Id)))
                {
                    tempRelativeElement.Value = value;

                    // 将相对数值刷新为绝对数值
                    matrix.GenAbsolutesByRelatives();

                    bret = true;
                    break;
                }
            }
            return bret;
        }
        /// <summary>设置判断矩阵中的某一个判断项目值</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <param name="lowerElementId">下层元素ID</param>
        /// <param name="value">设置值</param>
        /// <returns>是否更新成功，成功为元素m_nStrength成员的值；不成功为false</returns>
        /// <remarks>
        /// 各种之前取得的指针和判断矩阵对象的地址可能失效
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetMatrixItemAbsolutValue(string upperId, string ownerClusterId,
            string lowerElementId, double value)
        {
            // This is the mirror of the relative setter: editing an absolute value regenerates the
            // relative values from the absolutes.
            bool bret = false;
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return bret;
            }
            // 查找这个元素所属的判断矩阵
            foreach (AbsolutValue tempAbsolutElement in matrix.AbsolutValues)
            {
                if (tempAbsolutElement.ElementId.Equals(lowerElementId))
                {
                    tempAbsolutElement.Value = value;
                    // 将绝对数值刷新为相对数值
                    matrix.GenRelativesByAbsolutes();
                    bret = true;
                    break;
                }
            }
            return bret;
        }
        #endregion
        #region 判断矩阵逆向处理
        /// <summary>查询某判断矩阵是否逆向</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <returns>是否逆置</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMatrixInversely(string upperId, string ownerClusterId)
        {
            // A missing matrix reports false, which is the same answer as a matrix that is not
            // inverted.
            bool bret = false;

            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix != null)
            {
                bret = matrix.IsInversely;
            }

            return bret;
        }
        /// <summary>设置判断矩阵的逆向状态</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <param name="isInversely">是否逆向</param>
        /// <returns>是否设置成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetMatrixInversely(string upperId, string ownerClusterId, bool isInversely)
        {
            // Returns false only when no matrix matches. The flag is stored as given, and nothing
            // is recalculated here.
            bool bret = false;

            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix != null)
            {
                matrix.IsInversely = isInversely;
                bret = true;
            }

            return bret;
        }
        #endregion
        #endregion
        /////////////////////////////////////////////////////////////////////////
        #region 按照ID来折算判断矩阵
        /// <summary>通过指向判断项目的指针折算判断矩阵</summary>
        /// <param name="upperId">判断矩阵的上层元素的ID</param>
        /// <param name="ownerClusterId">集群的ID，如果为NULL则表示准则层集群</param>
        /// <param name="isAdjust">是否作修正</param>
        /// <param name="adjustMethod">修正方法</param>
        /// <returns>折算后的矩阵</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix4Calc CalcMatrix(string upperId, string ownerClusterId, bool isAdjust, AdjustMethod adjustMethod)
        {
            // A null owner cluster looks in the control matrices first and then in the cluster
            // matrices. A non-null owner cluster looks only in the node matrices.
            JudgementMatrix sourceMatrix = GetMatrix(upperId, ownerClusterId);
            if (sourceMatrix == null)
            {
                // No matrix is calculated when the lookup fails, so a null result means the matrix
                // was not found.
                return null;
            }
            // 计算判断矩阵
            sourceMatrix.Calculate(null, adjustMethod, isAdjust);

            // 返回计算结果
            return (JudgementMatrix4Calc)sourceMatrix.CalcResultMatrix;
        }
        #endregion

        #region 检查CheckModel
        #endregion

        /////////////////////////////////////////////////////////////////////////
        #region Ahp方式的排序和折算
        #endregion
        /////////////////////////////////////////////////////////////////////////
        #region 折算判断矩阵，计算指定网络中的权重超矩阵
        #endregion
        /////////////////////////////////////////////////////////////////////////
        #region 私有的支持函数
        /// <summary>通过上层元素ID，取得档案中的任何判断矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerClusterId">所有者集群ID</param>
        /// <returns>成功为判断矩阵，失败为null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private JudgementMatrix GetMatrix(string upperId, string ownerClusterId)
        {
            // A null owner cluster searches the control matrices and then the cluster matrices.
            // Otherwise only the node matrices are searched, by upper element and owner cluster.
            JudgementMatrix findMatrix = null;

            // 查找矩阵
            if (ownerClusterId == null)
            {
                findMatrix = this.GetMatrixByUpperOfControlMatrix(upperId);
                if (findMatrix == null)
                {
                    // 查找网络集群判断矩阵
                    foreach (JudgementMatricesOfANetwork jmatn in NetworkClusterMatrices)
                    {
                        foreach (JudgementMatrix jmat in jmatn.Matrices)
                        {
                            if (jmat.UpperElementId.Equals(upperId))
                            {
                                // The break only leaves the inner loop, so a later network holding
                                // a matching matrix replaces an earlier match.
                                findMatrix = jmat;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // 查找矩阵，在网络中
                foreach (JudgementMatricesOfANetwork jmatn in NetworkNodeMatrices)
                {
                    foreach (JudgementMatrix jmat in jmatn.Matrices)
                    {
                        if (jmat.UpperElementId.Equals(upperId))
                        {
                            if (jmat.OwnerClusterId.Equals(ownerClusterId))
                            {
                                findMatrix = jmat;
                                break;
                            }
                        }
                    }
                }
            }

            // 没有找到的话，返回空
            return findMatrix;
        }

        #endregion

        #region 辅助函数
        /// <summary>克隆</summary>
        /// <returns>克隆的判断矩阵集</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrices Clone()
        {
            // Each matrix is cloned one by one, so edits to the copy do not reach this set. The
            // copy keeps its own new id.
            JudgementMatrices matrix4Ret = new JudgementMatrices();

            foreach (JudgementMatrix m in ControlMatrices)
            {
                matrix4Ret.ControlMatrices.Add((JudgementMatrix)m.Clone());
            }
            foreach (JudgementMatricesOfANetwork m in NetworkClusterMatrices)
            {
                matrix4Ret.NetworkClusterMatrices.Add((JudgementMatricesOfANetwork)m.Clone());
            }
            foreach (JudgementMatricesOfANetwork m in NetworkNodeMatrices)
            {
                matrix4Ret.NetworkNodeMatrices.Add((JudgementMatricesOfANetwork)m.Clone());
            }
            return matrix4Ret;
        }
        #endregion

        #region Ahp
        /// <summary>从一个矩阵集合中，找到一个簇影响另外一个簇，返回他们之间影响权重</summary>
        /// <param name="id1">簇1ID</param>
        /// <param name="id2">簇2ID</param>
        /// <param name="matrices">矩阵集合</param>
        /// <returns>权重</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetWeightFromClusterMatrix(string id1, string id2, List<JudgementMatrix4Calc> matrices)
        {
            // The first matrix whose upper element is id2 decides the result. When it does not
            // list id1, the result is 0.0, and when no matrix matches, the result is 0 as well.
            double weightBetweenCluster = 0;
            for (int j = 0; j < matrices.Count; j++)
            {
                if (matrices[j].UpperElementID.Equals(id2))
                {
                    bool matrixFound = false;
                    for (int i = 0; i < matrices[j].LowerElementsId.Length; i++)
                    {
                        if (matrices[j].LowerElementsId[i].Equals(id1))
                        {
                            weightBetweenCluster = matrices[j].Weights[i];
                            matrixFound = true;
                            break;
                        }
                    }
                    if (matrixFound)
                    {
                        return weightBetweenCluster;
                    }
                    else
                    {
                        return 0.0;
                    }
                }
            }
            return weightBetweenCluster;
        }
        /// <summary>从矩阵中找到对应元素,并设置权重</summary>
        /// <param name="elementID">元素ID</param>
        /// <param name="weight">权重</param>
        /// <param name="matrices">矩阵集合</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemWeightiness(string elementID, double weight, List<JudgementMatrix4Calc> matrices)
        {
            // Only the first matrix with this upper element gets the weight, and no match is
            // silently ignored.
            foreach (JudgementMatrix4Calc mat in matrices)
            {
                if (mat.UpperElementID.Equals(elementID))
                {
                    mat.WeightinessToGoal = weight;
                    return;
                }
            }
        }
        /// <summary>把位于下层的对应上层元素的元素ID添加到列表中</summary>
        /// <param name="ahpTree">Ahp树型</param>
        /// <param name="elementID">上层元素ID</param>
        /// <param name="items">下层元素ID列表</param>
        /// <returns>成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddInfluencingShapeIDs(AnpLib.DataStructure.AhpTree ahpTree, string elementID, List<string> items)
        {
            // Returns false on null input without changing the list. Children already in the list
            // are skipped, so an element shared by two parents is queued once.
            if (ahpTree == null || elementID == null || items == null)
            {
                return false;
            }

            AnpLib.DataStructure.AhpTreeNode ptn = ahpTree.GetNodeById(elementID);
            foreach (AnpLib.DataStructure.AhpTreeNode item in ahpTree.GetChildren(ptn))
            {
                if (IsItemsInArrayList(items, item.Element.Id) == false)
                {
                    items.Add(item.Element.Id);
                }
            }
            return true;
        }
        /// <summary>判断由元素ID组成的列表中是否存在指定的元素</summary>
        /// <param name="rst">元素ID列表</param>
        /// <param name="id">元素ID</param>
        /// <returns>存在与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsItemsInArrayList(List<string> rst, string id)
        {
            bool bret = false;
            foreach (string eachID in rst)
            {
                if (eachID.Equals(id))
                {
                    bret = true;
                    break;
                }
            }
            return bret;
        }
        /// <summary>寻找对应上下层元素的判断矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <param name="ownerId">上层元素的父元素ID</param>
        /// <param name="matrices">判断矩阵列表</param>
        /// <returns>判断矩阵</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix4Calc GetMatrixByUpperIdAndOwnerId(string upperId, string ownerId, List<JudgementMatrix4Calc> matrices)
        {
            JudgementMatrix4Calc matrix4Ret = null;
            foreach (JudgementMatrix4Calc m in matrices)
            {
                // A null ownerId matches on the upper element alone. Otherwise both the upper
                // element and the owner cluster must match.
                if (ownerId == null)
                {
                    if (m.UpperElementID.Equals(upperId))
                    {
                        matrix4Ret = m;
                        break;
                    }
                }
                else
                {
                    if (m.UpperElementID.Equals(upperId) && m.OwnerClusterID.Equals(ownerId))
                    {
                        matrix4Ret = m;
                        break;
                    }
                }
            }
            return matrix4Ret;
        }
        /// <summary>寻找对应上层元素的判断矩阵</summary>
        /// <param name="elementId">上层元素ID</param>
        /// <param name="matrices">判断矩阵列表</param>
        /// <returns>判断矩阵</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix4Calc GetMatrixByShapeID(string elementId, List<JudgementMatrix4Calc> matrices)
        {
            JudgementMatrix4Calc matrix4Ret = null;
            foreach (JudgementMatrix4Calc m in matrices)
            {
                if (m.UpperElementID.Equals(elementId))
                {
                    matrix4Ret = m;
                    break;
                }
            }
            return matrix4Ret;
        }
        /// <summary>对指定元素ID的子元素队列，寻找下一个需要运算的元素</summary>
        /// <param name="subItems">子元素队列</param>
        /// <param name="bottomLayer">最底层子元素ID链表</param>
        /// <returns>下一个元素的索引</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNextIndexInItemProcessQueue(List<string> subItems, List<AnpLib.DataStructure.CtrlNodeInfo> bottomLayer)
        {
            // Returns the index of the first element that is not in the bottom layer. When every
            // element is in the bottom layer, it returns 0, which assumes a non-empty list.
            string element;
            int index;
            int maxIndex = subItems.Count;

            for (index = 0; index < maxIndex; index++)
            {
                element = subItems[index];
                bool inTheArray = false;
                foreach (AnpLib.DataStructure.CtrlNodeInfo m in bottomLayer)
                {
                    if (m.Id.Equals(element))
                    {
                        inTheArray = true;
                        break;
                    }
                }
                if (!inTheArray)
                {
                    return index;
                }
            }
            return 0;
        }
        /// <summary>判断判断矩阵运算结果中，是否存在指定的元素</summary>
        /// <param name="jm">判断矩阵运算结果</param>
        /// <param name="elementId">元素ID</param>
        /// <returns>计算结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasSpecialShapeID(JudgementMatrix4Calc jm, string elementId)
        {
            int i;
            int maximum = jm.LowerElementsId.Length;
            for (i = 0; i < maximum; i++)
            {
                if (elementId.Equals(jm.LowerElementsId[i]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>折算判断矩阵，计算权重</summary>
        /// <param name="matrices">判断矩阵</param>
        /// <param name="elementId">元素ID</param>
        /// <param name="weight">权重</param>
        /// <returns>计算成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetMatrixWeightinessByUpperID(List<JudgementMatrix4Calc> matrices, string elementId,
            double weight)
        {
            // Returns true only when the element is the upper element of some matrix, and only
            // that first matrix is updated. Callers read false as "this element is a leaf".
            foreach (JudgementMatrix4Calc m in matrices)
            {
                if (elementId.Equals(m.UpperElementID))
                {
                    m.WeightinessToGoal = weight;
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
