/*
 * Stores a model's judgement matrices in three lists: control matrices, grouped network cluster
 * matrices and grouped network node matrices. It provides lookups, value edits, status checks,
 * cloning and XML round-tripping over those lists. Lookups by upper element and owner cluster go
 * through GetMatrix. The value setters change one entry and then regenerate the matrix's paired
 * absolute or relative values. CalcAhp and CalcAhp4Sensitive calculate every control matrix, push
 * weights down an AhpTree from its root and normalize the leaf weights.
 * CalcNetworkMatricesAndGenSuperMatrix calculates one network's cluster and node matrices and
 * builds a cluster weight matrix plus unweighted, weighted and column-normalized supermatrices.
 */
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
        /// Identifier of this set. The constructor fills it with a new GUID string, Write stores it
        /// as an attribute of the root element, and Read restores it from that attribute.
        /// </summary>
        private String m_uuid;
        /// <summary>
        /// Backing list of ControlMatrices. GetMatrix searches it before the cluster matrices when
        /// no owner cluster is given, and both AHP calculations compute each entry in list order.
        /// </summary>
        private List<JudgementMatrix> m_matrices;
        /// <summary>
        /// Backing list of NetworkClusterMatrices. Each entry groups the cluster-level matrices of
        /// one network, and the supermatrix build picks them out by NetworkId.
        /// </summary>
        private List<JudgementMatricesOfANetwork> m_netClusterMatrices;
        /// <summary>
        /// Backing list of NetworkNodeMatrices. Each entry groups node-level matrices, which are
        /// addressed by upper element together with owner cluster.
        /// </summary>
        private List<JudgementMatricesOfANetwork> m_netNodeMatrices;

        /////////////////////////////////////////////////////////////////////////
        #region 构建，资源申请与释放
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SuperMatricesOfNetwork SensitiveCalcByWeightMatrixAndFinalSupermatrix(AnpNetwork network, string networkName,
            List<SubMatrixInfo> subMatrixInfo, List<JudgementMatrix4Calc> clusterMatricesResult, List<JudgementMatrix4Calc> nodeMatricesResult,
            WeightMatrix weightMatrix, SuperMatrix unweightedSuperMatrix, SuperMatrix weightedSuperMatrix, SuperMatrix finalSuperMatrix)
        {
            // Returns null as soon as any required input is null. unweightedSuperMatrix and
            // weightedSuperMatrix are not part of this check, so they reach the constructor as
            // given, null included.
            if (network == null || networkName == null || subMatrixInfo == null || clusterMatricesResult == null || 
                nodeMatricesResult == null || weightMatrix == null || finalSuperMatrix == null)
            {
                return null;
            }
            // Nothing is calculated here. The network's CtrlCriterionId and StructureType are
            // combined with the supplied results into one SuperMatricesOfNetwork, which is handed
            // back as is.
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
            // Each new set gets its own GUID string. Clone also goes through this constructor, so
            // a clone carries a different Uuid from its source.
            Uuid = Guid.NewGuid().ToString();
            // The three lists start empty rather than null so every lookup and loop below can
            // iterate them directly. Read later replaces them with freshly parsed lists.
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
                // The first control matrix whose UpperElementId equals upperId is returned; string
                // Equals compares ordinally and case-sensitively. Every stored matrix needs a
                // non-null UpperElementId, because Equals is called on it.
                if (mat.UpperElementId.Equals(upperId))
                {
                    return mat;
                }
            }

            // Reached only when no control matrix has this upper element.
            return null;
        }

        /// <summary>取得与上层元素ID匹配的集群矩阵</summary>
        /// <param name="upperId">上层元素ID</param>
        /// <returns>成功为判断矩阵，失败为null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JudgementMatrix GetMatrixByUpperOfClusterMatrix(string upperId)
        {
            // Stays null unless some cluster matrix in any network group has this upper element.
            // Unlike GetMatrix, the control matrices are not searched here.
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
            // Several node matrices can share an upper element while differing by OwnerClusterId,
            // so every match across all network groups is collected. The result is an empty list,
            // not null, when nothing matches.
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
                    // Both the upper element and the owning cluster must match. The first such
                    // node matrix ends the search and is returned at once.
                    if (jmat.UpperElementId.Equals(upperId) && jmat.OwnerClusterId.Equals(clusterId))
                    {
                        // 查找这个元素所属的判断矩阵
                        return jmat;
                    }
                }
            }
            // No node matrix in any group has this upper element and cluster pair.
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
            // -1 is returned both when no matrix matches and when the matrix has no entry for the
            // requested pair.
            double values = -1;
            // A null ownerClusterId makes GetMatrix look among the control and cluster matrices;
            // any other value selects a node matrix of that cluster.
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return values;
            }
            // 查找这个元素所属的判断矩阵
            foreach (RelativeValue tempRelativeElement in matrix.RelativeValues)
            {
                // The pair is ordered: only the entry whose Element1Id is lowerElement1Id and
                // whose Element2Id is lowerElement2Id matches. The reversed pair (B, A) is a
                // different entry and is not tried.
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
            // -1 marks a missing matrix or a lower element with no absolute value entry. Lookup
            // rules for upperId and ownerClusterId are the same as in GetMatrixItemRelativeValue.
            double values = -1;
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return values;
            }
            // 查找这个元素所属的判断矩阵
            foreach (AbsolutValue tempAbsolutElement in matrix.AbsolutValues)
            {
                // The first absolute entry with this element id supplies the value.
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
            // Becomes true only after the matching ordered pair is found and written.
            bool bret = false;
            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix == null)
            {
                return bret;
            }
            // 查找这个元素所属的判断矩阵
            foreach (RelativeValue tempRelativeElement in matrix.RelativeValues)
            {
                if ((tempRelativeElement.Element2Id.Equals(lowerElement2Id)) && (tempRelativeElement.Element1Id.Equals(lowerElement1Id)))
                {
                    // The value is written on the RelativeValue object held in the matrix's own
                    // list. The matrix then regenerates its absolute values from the relatives, so
                    // both representations agree before the method reports success.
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
            // False means either no matching matrix or no absolute entry for lowerElementId.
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
                    // The absolute entry is changed in place, and the matrix then rebuilds its
                    // relative values from the absolutes. This mirrors SetMatrixItemRelativeValue
                    // in the opposite direction.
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
            // A missing matrix gives false, the same answer as a matrix that is not inverse, so
            // callers cannot tell the two apart from this result.
            bool bret = false;

            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix != null)
            {
                // The value comes straight from the matrix's IsInversely property.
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
            // Stays false only when GetMatrix finds no matrix.
            bool bret = false;

            JudgementMatrix matrix = this.GetMatrix(upperId, ownerClusterId);
            if (matrix != null)
            {
                // Only the flag changes. This method recomputes no values; any effect depends on
                // how the matrix uses IsInversely in its own calculations.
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
            // A null ownerClusterId searches control matrices first, then cluster matrices. The
            // found matrix is calculated without an aggregated matrix (null is passed), and its
            // CalcResultMatrix is returned cast to JudgementMatrix4Calc.
            JudgementMatrix sourceMatrix = GetMatrix(upperId, ownerClusterId);
            if (sourceMatrix == null)
            {
                // Nothing is calculated when the upper element and cluster pair matches no matrix.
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
            // Remains null when neither search branch finds a match.
            JudgementMatrix findMatrix = null;

            // 查找矩阵
            if (ownerClusterId == null)
            {
                // With no owner cluster, control matrices take precedence: if a control matrix and
                // a cluster matrix share an upper element id, the control matrix is returned.
                // Cluster matrices are searched only when no control matrix matched.
                findMatrix = this.GetMatrixByUpperOfControlMatrix(upperId);
                if (findMatrix == null)
                {
                    // 查找网络集群判断矩阵
                    foreach (JudgementMatricesOfANetwork jmatn in NetworkClusterMatrices)
                    {
                        foreach (JudgementMatrix jmat in jmatn.Matrices)
                        {
                            // Cluster matrices are matched on the upper element alone; their owner
                            // cluster is not compared.
                            if (jmat.UpperElementId.Equals(upperId))
                            {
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
                        // Node matrices need both conditions. The upper element is checked first,
                        // then OwnerClusterId, which must be non-null on any matrix whose upper id
                        // matches.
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
            // The new set starts with its own fresh Uuid and empty lists. Each stored item is
            // replaced by the result of its own Clone call, so the clone owns separate lists; how
            // deep each item's copy goes is decided by those Clone methods.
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
            // Returns the weight cluster id1 receives in the calculated cluster matrix headed by
            // id2, so id2 is the influencing column and id1 the influenced row. For example, a
            // matrix with upper C2, lowers [C1, C3] and weights [0.6, 0.4] gives 0.6 for (C1, C2).
            // The result is 0 when no matrix is headed by id2.
            double weightBetweenCluster = 0;
            for (int j = 0; j < matrices.Count; j++)
            {
                // The first matrix headed by id2 decides the answer. If id1 is not among its lower
                // elements, 0.0 is returned without looking at later matrices.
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
            // Gives the first calculated matrix headed by elementID the weight it carries toward
            // the goal. An element that heads no matrix is silently ignored. CalcAhp uses this to
            // give the root's matrix a weight of 1.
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
            // Returns false only for null arguments. Otherwise it appends the tree children of
            // elementID to items and reports true even when nothing was added.
            if (ahpTree == null || elementID == null || items == null)
            {
                return false;
            }

            // The node is resolved by id and its children are enumerated from the tree. A child is
            // skipped when its id is already in the list, so an id appears at most once at any
            // moment; the check only covers the current list contents.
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
            // Linear search with ordinal Equals; every entry in the list must be non-null. Cost
            // grows with the list length for each call.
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
            // With ownerId null, only the upper element is compared and the owner cluster of the
            // candidates is ignored. Otherwise both must match, and each candidate then needs a
            // non-null OwnerClusterID. The first hit is returned, or null when there is none.
            JudgementMatrix4Calc matrix4Ret = null;
            foreach (JudgementMatrix4Calc m in matrices)
            {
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
            // The first calculated matrix whose upper element equals elementId is returned, or
            // null when there is none. The AHP code uses this to find the matrices whose weights
            // are overridden for sensitivity runs.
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
            // Picks the first queued element that is not in the bottom layer, so inner elements
            // are handled before leaves. For example, with queue [L1, C2, L3] where L1 and L3 are
            // bottom-layer ids, the result is 1 (C2). Handling inner elements first lets their
            // matrices receive a weight toward the goal before leaves below them are summed.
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
            // Every queued element is a bottom-layer id, so the front of the queue is taken. The
            // caller only calls this while the queue is non-empty, so index 0 exists.
            return 0;
        }
        /// <summary>判断判断矩阵运算结果中，是否存在指定的元素</summary>
        /// <param name="jm">判断矩阵运算结果</param>
        /// <param name="elementId">元素ID</param>
        /// <returns>计算结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasSpecialShapeID(JudgementMatrix4Calc jm, string elementId)
        {
            // True when elementId is one of the calculated matrix's lower elements, meaning that
            // matrix judges the element and contributes to its weight.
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
            // Stores the propagated weight on the first matrix headed by elementId. A false return
            // tells CalcAhp that the element heads no matrix and is therefore a result leaf.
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

        /// <summary>从矩阵状态获取检查错误</summary>
        /// <returns>检查结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<AnpLib.DataStructure.CheckErrorOfModel> CheckMatrix()
        {
            // Collects one error entry per matrix whose status needs attention, in the order
            // control, cluster, then node matrices. An empty list means no matrix reported a
            // problem.
            List<AnpLib.DataStructure.CheckErrorOfModel> lstRet = new List<AnpLib.DataStructure.CheckErrorOfModel>();
            AnpLib.DataStructure.CheckErrorOfModel temp = null;
            // 检查每个矩阵并添加到错误中
            foreach (JudgementMatrix matx in ControlMatrices)
            {
                // RefreshStatus must run first because GetMatrixErrorByStatus only reads the
                // Status property and would otherwise see a stale status.
                matx.RefreshStatus();
                temp = this.GetMatrixErrorByStatus(matx);
                if (temp != null)
                {
                    lstRet.Add(temp);
                }
            }
            // 每个判断矩阵
            foreach (JudgementMatricesOfANetwork jmatn in this.NetworkClusterMatrices)
            {
                // 每个判断矩阵
                foreach (JudgementMatrix jmat in jmatn.Matrices)
                {
                    jmat.RefreshStatus();
                    temp = this.GetMatrixErrorByStatus(jmat);
                    if (temp != null)
                    {
                        lstRet.Add(temp);
                    }
                }
            }
            // 每个判断矩阵
            foreach (JudgementMatricesOfANetwork jmatn in this.NetworkNodeMatrices)
            {
                // 每个判断矩阵
                foreach (JudgementMatrix jmat in jmatn.Matrices)
                {
                    jmat.RefreshStatus();
                    temp = this.GetMatrixErrorByStatus(jmat);
                    if (temp != null)
                    {
                        lstRet.Add(temp);
                    }
                }
            }

            return lstRet;
        }

        /// <summary>折算所有的判断矩阵，计算每个元素的权重</summary>
        /// <param name="ahpTree">Ahp树型</param>
        /// <param name="controlLayers">各控制层ID列表</param>
        /// <param name="aggregatedMatrices">聚合矩阵</param>
        /// <param name="isAdjust">是否修正</param>
        /// <param name="adjustMethod">修正方法</param>
        /// <param name="resultMatrices4Calc">所有计算后的判断矩阵</param>
        /// <param name="finalResults">最终权重结果列表</param>
        /// <param name="finalResultsSensitive">最终权重结果列表(用灵敏度分析参数)</param>
        /// <param name="isSpecialWeightOfMatrix">特殊权重矩阵</param>
        /// <param name="specialUpperId">特殊节点元素ID</param>
        /// <param name="lowerShapeIDWeightPairs">特殊节点的权重列表</param>
        /// <param name="isResultSensitive">结果是否为灵敏度分析</param>
        /// <returns>计算成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalcAhp(AhpTree ahpTree,
            List<List<CtrlNodeInfo>> controlLayers,
            List<JudgementMatrix4Calc> aggregatedMatrices,
            bool isAdjust, AdjustMethod adjustMethod,
            out List<JudgementMatrix4Calc> resultMatrices4Calc,
            out List<AhpResultItem> finalResults,
            out List<AhpResultItem> finalResultsSensitive,
            bool isSpecialWeightOfMatrix = false, string specialUpperId = null, List<PairOfElementIdAndWeight> lowerShapeIDWeightPairs = null,
            bool isResultSensitive = false)
        {
            // Every out parameter must be assigned before returning, so all three are set to null
            // on this failure path.
            if (ahpTree == null || controlLayers == null || aggregatedMatrices == null)
            {
                resultMatrices4Calc = null;
                finalResults = null;
                finalResultsSensitive = null;
                return false;
            }
            // At least one control layer is required, because the last layer serves as the bottom
            // layer for ordering the queue and naming the results.
            if (controlLayers.Count <= 0)
            {
                resultMatrices4Calc = null;
                finalResults = null;
                finalResultsSensitive = null;
                return false;
            }

            #region 声明变量，取得下层元素的形体ID，形体对应的权重
            // 最终权重结果
            List<AhpResultItem> list4Ret = new List<AhpResultItem>();
            // 最终权重结果(用灵敏度分析参数)
            List<AhpResultItem> list4RetSensitive = new List<AhpResultItem>();

            // 下层元素的层
            List<CtrlNodeInfo> lastLayer = controlLayers[controlLayers.Count - 1];
            // 要换算的判断矩阵集合
            List<JudgementMatrix4Calc> clacMatrices = new List<JudgementMatrix4Calc>();

            // 准则的形体ID
            string ctrlShapeID = ahpTree.Root.Element.Id;

            // 折算每个准则下的判断矩阵，准则层的判断矩阵将确定各准则的权重
            foreach (AnpLib.JudgementMatrix.JudgementMatrix tempMatrix in this.ControlMatrices)
            {
                // 找到外部导入的判断矩阵
                JudgementMatrix4Calc aggregatedMatrix = null;
                if (aggregatedMatrices != null)
                {
                    foreach (JudgementMatrix4Calc tempMatrix4Calc in aggregatedMatrices)
                    {
                        // An aggregated matrix applies to a control matrix only when it has no
                        // owner cluster and the same upper element. The string == operator
                        // compares contents, not references.
                        if (tempMatrix4Calc.OwnerClusterID == null &&
                            tempMatrix4Calc.UpperElementID == tempMatrix.UpperElementId)
                        {
                            // The first matching aggregated matrix is used; later ones with the
                            // same upper element are ignored.
                            aggregatedMatrix = tempMatrix4Calc;
                            break;
                        }
                    }
                }

                // 判断矩阵计算
                tempMatrix.Calculate(aggregatedMatrix, adjustMethod, isAdjust);
                // Calculate has just run with the matched aggregated matrix, or with null when
                // none matched, and its result is collected here. clacMatrices therefore holds one
                // result per control matrix, in ControlMatrices order.
                clacMatrices.Add(tempMatrix.CalcResultMatrix);
            }
            // 查询这个元素所属的判断矩阵
            JudgementMatrix4Calc matrix4Calc = null;
            // Has one slot per override pair, so the original weights can be written back on every
            // exit path after the run.
            double[] weightOfSpecialMatrixBackup = null;
            if (lowerShapeIDWeightPairs != null)
            {
                weightOfSpecialMatrixBackup = new double[lowerShapeIDWeightPairs.Count];
            }
            // For a sensitivity run, the matrix headed by specialUpperId has each listed lower
            // element's weight saved and then replaced by the supplied weight. The whole
            // propagation below then runs with these modified weights.
            if (isSpecialWeightOfMatrix)
            {
                // 寻找特殊的矩阵
                matrix4Calc = GetMatrixByShapeID(specialUpperId, clacMatrices);
                if (matrix4Calc != null && lowerShapeIDWeightPairs != null)
                {
                    for (int i = 0; i < lowerShapeIDWeightPairs.Count; i++)
                    {
                        // The backup is taken before the overwrite. Slot i always belongs to
                        // lowerShapeIDWeightPairs[i], and the restore loops rely on that
                        // alignment.
                        weightOfSpecialMatrixBackup[i] = matrix4Calc.GetWeightinessScaleByElementID(lowerShapeIDWeightPairs[i].ElementId);
                        // 设置其权重
                        matrix4Calc.SetWeightinessScaleByElementID(lowerShapeIDWeightPairs[i].ElementId,
                            lowerShapeIDWeightPairs[i].Weight);
                    }
                }
            }
            // The root's matrix gets weight 1, and every other weight is derived by multiplying
            // down from it. For example, if the root matrix gives C1 a weight of 0.6, C1's matrix
            // receives 0.6; if C1's matrix gives L1 a weight of 0.5, L1 collects 0.3 from that
            // path.
            SetItemWeightiness(ahpTree.Root.Element.Id, 1, clacMatrices);

            //生成底层项目队列
            List<string> itemProcessQueue = new List<string>();
            // The queue starts with the root's direct children; deeper elements are added as their
            // parents are processed.
            AddInfluencingShapeIDs(ahpTree, ahpTree.Root.Element.Id, itemProcessQueue);

            // 检查底层队列中有无元素
            if (itemProcessQueue.Count == 0)
            {
                // 恢复指定判断矩阵的特殊权重
                if (isSpecialWeightOfMatrix)
                {
                    // 寻找特殊的矩阵
                    matrix4Calc = GetMatrixByShapeID(specialUpperId, clacMatrices);
                    // The root has no children, so there is nothing to weigh. Any overridden
                    // weights are restored before returning false.
                    if (matrix4Calc != null && weightOfSpecialMatrixBackup != null)
                    {
                        for (int i = 0; i < weightOfSpecialMatrixBackup.Length; i++)
                        {
                            matrix4Calc.SetWeightinessScaleByElementID(lowerShapeIDWeightPairs[i].ElementId,
                                weightOfSpecialMatrixBackup[i]);
                        }
                    }
                }
                // The out values are nulled on this failure exit, as on the other early returns.
                resultMatrices4Calc = null;
                finalResults = null;
                finalResultsSensitive = null;
                return false;
            }
            #endregion
            #region 折算判断矩阵
            // 准则的权重
            matrix4Calc = GetMatrixByShapeID(ctrlShapeID, clacMatrices);
            List<JudgementMatrix4Calc> thisMatrixSelected = new List<JudgementMatrix4Calc>();
            // Each pass takes one queued element, sums its weighted contributions, and either
            // stores the sum on the matrix it heads or records it as a leaf result. The element is
            // then removed and its tree children are queued, and the loop ends once the queue is
            // empty.
            while (itemProcessQueue.Count > 0)
            {
                // The selection is rebuilt for every element because each element has its own set
                // of parent matrices.
                thisMatrixSelected.Clear();
                StringBuilder aaa = new StringBuilder();
                for (int j = 0; j < itemProcessQueue.Count; j++)
                {
                    AnpLib.DataStructure.AhpTreeNode ptn = ahpTree.GetNodeById(itemProcessQueue[j]);
                    aaa.Append(ptn.Element.MainText + ",");
                }

                // Inner elements are chosen ahead of bottom-layer ones, as explained at
                // GetNextIndexInItemProcessQueue.
                int index = GetNextIndexInItemProcessQueue(itemProcessQueue, lastLayer);
                string thItem = itemProcessQueue[index];
                foreach (JudgementMatrix4Calc jm in clacMatrices)
                {
                    // Every calculated matrix that lists thItem as a lower element contributes. An
                    // element judged under several parents therefore collects weight from each of
                    // them.
                    if (HasSpecialShapeID(jm, thItem))
                    {
                        thisMatrixSelected.Add(jm);
                    }
                }
                // 判断矩阵计算
                double levelWeight = 0;
                for (int i = 0; i < thisMatrixSelected.Count; i++)
                {
                    // A negative weight toward the goal on a contributing matrix stops the
                    // calculation with an exception. Its message text comes from the lookup call.
                    if (thisMatrixSelected[i].WeightinessToGoal < 0)
                    {
                        throw new Exception(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(952));
                    }
                    // The sum of local weight times parent weight. For example, with thItem
                    // weighted 0.5 in matrix A (weight toward goal 0.6) and 0.25 in matrix B
                    // (weight toward goal 0.4), levelWeight is 0.3 + 0.1 = 0.4.
                    levelWeight += thisMatrixSelected[i].GetWeightinessScaleByElementID(thItem) * thisMatrixSelected[i].WeightinessToGoal;
                }
                // If thItem heads a matrix, its level weight becomes that matrix's weight toward
                // the goal for its own children. Otherwise thItem is a leaf and becomes a result
                // item.
                if (!SetMatrixWeightinessByUpperID(clacMatrices, thItem, levelWeight))
                {
                    // 找最底层的节点名称
                    string elementName = null;
                    // Display text is taken only from the last control layer. elementName stays
                    // null if the leaf id is not listed there.
                    foreach (CtrlNodeInfo n in controlLayers[controlLayers.Count - 1])
                    {
                        if (n.Id.Equals(thItem))
                        {
                            elementName = n.Text;
                            break;
                        }
                    }

                    // 计算数值结果
                    AhpResultItem ari = new AhpResultItem(thItem, elementName, levelWeight);

                    // 放入对应列表
                    if (isResultSensitive)
                    {
                        // Sensitivity results go to their own list, so in any one run only one of
                        // the two result lists is filled.
                        list4RetSensitive.Add(ari);
                    }
                    else
                    {
                        // The ordinary result list; normalization below divides these values by
                        // their sum.
                        list4Ret.Add(ari);
                    }
                }
                // 从队列中删除
                itemProcessQueue.RemoveAt(index);
                // 添加到队列中的元素没有被移出的后续的子元素
                AddInfluencingShapeIDs(ahpTree, thItem, itemProcessQueue);
            }
            // 恢复指定判断矩阵的特殊权重
            if (isSpecialWeightOfMatrix)
            {
                // 寻找特殊的矩阵
                matrix4Calc = GetMatrixByShapeID(specialUpperId, clacMatrices);
                // Restores the saved weights once the queue has drained, so the returned
                // calculated matrices carry their original local weights again.
                if (matrix4Calc != null && weightOfSpecialMatrixBackup != null)
                {
                    for (int i = 0; i < weightOfSpecialMatrixBackup.Length; i++)
                    {
                        matrix4Calc.SetWeightinessScaleByElementID(lowerShapeIDWeightPairs[i].ElementId,
                            weightOfSpecialMatrixBackup[i]);
                    }
                }
            }
            #endregion
            #region 归一化计算结果
            // 归一化结果 - 非灵敏度结果
            double sum = 0;
            // The filled list is rescaled so its values add up to 1. For example, leaves with 0.3
            // and 0.1 (sum 0.4) become 0.75 and 0.25.
            if (!isResultSensitive)
            {
                foreach (AhpResultItem la in list4Ret)
                {
                    sum += la.Value;
                }
                foreach (AhpResultItem la in list4Ret)
                {
                    // Each value is replaced in place by its share of the sum.
                    la.Value = la.Value / sum;
                }
            }
            else
            {
                // 归一化结果 - 灵敏度结果
                foreach (AhpResultItem la in list4RetSensitive)
                {
                    sum += la.Value;
                }
                foreach (AhpResultItem la in list4RetSensitive)
                {
                    la.Value = la.Value / sum;
                }
            }
            #endregion
            // 返回结果
            resultMatrices4Calc = clacMatrices;
            // The calculated control matrices are returned with the weight toward the goal each
            // received during propagation. Both result lists are returned, and one of them is
            // empty.
            finalResults = list4Ret;
            finalResultsSensitive = list4RetSensitive;
            return true;
        }

        /// <summary>折算所有的判断矩阵，计算每个元素的权重，将所有的层次打平</summary>
        /// <param name="ahpTree">Ahp树型</param>
        /// <param name="controlLayers">各控制层ID列表</param>
        /// <param name="aggregatedMatrices">聚合矩阵</param>
        /// <param name="isAdjust">是否修正</param>
        /// <param name="adjustMethod">修正方法</param>
        /// <param name="resultMatrices4Calc">所有计算后的判断矩阵</param>
        /// <param name="finalResults">最终权重结果列表</param>
        /// <param name="finalResultsSensitive">最终权重结果列表(用灵敏度分析参数)</param>
        /// <param name="isSpecialWeightOfMatrix">特殊权重矩阵</param>
        /// <param name="specialUpperIds">特殊节点元素ID</param>
        /// <param name="lowerShapeIDWeightPairsOfMatices">特殊节点的权重列表</param>
        /// <param name="isResultSensitive">结果是否为灵敏度分析</param>
        /// <returns>计算成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalcAhp4Sensitive(AhpTree ahpTree,
            List<List<CtrlNodeInfo>> controlLayers,
            List<JudgementMatrix4Calc> aggregatedMatrices,
            bool isAdjust, AdjustMethod adjustMethod,
            out List<JudgementMatrix4Calc> resultMatrices4Calc,
            out List<AhpResultItem> finalResults,
            out List<AhpResultItem> finalResultsSensitive,
            bool isSpecialWeightOfMatrix = false, List<string> specialUpperIds = null, List<List<PairOfElementIdAndWeight>> lowerShapeIDWeightPairsOfMatices = null,
            bool isResultSensitive = false)
        {
            // Follows the same steps as CalcAhp. The difference is that several matrices can be
            // overridden at once, each given by its upper id in specialUpperIds and paired by
            // index with a list in lowerShapeIDWeightPairsOfMatices.
            if (ahpTree == null || controlLayers == null || aggregatedMatrices == null)
            {
                resultMatrices4Calc = null;
                finalResults = null;
                finalResultsSensitive = null;
                return false;
            }
            if (controlLayers.Count <= 0)
            {
                resultMatrices4Calc = null;
                finalResults = null;
                finalResultsSensitive = null;
                return false;
            }

            #region 声明变量，取得下层元素的形体ID，形体对应的权重
            // 最终权重结果
            List<AhpResultItem> list4Ret = new List<AhpResultItem>();
            // 最终权重结果(用灵敏度分析参数)
            List<AhpResultItem> list4RetSensitive = new List<AhpResultItem>();

            // 下层元素的层
            List<CtrlNodeInfo> lastLayer = controlLayers[controlLayers.Count - 1];
            // 要换算的判断矩阵集合
            List<JudgementMatrix4Calc> clacMatrices = new List<JudgementMatrix4Calc>();

            // 准则的形体ID
            string ctrlShapeID = ahpTree.Root.Element.Id;

            // 折算每个准则下的判断矩阵，准则层的判断矩阵将确定各准则的权重
            foreach (AnpLib.JudgementMatrix.JudgementMatrix tempMatrix in this.ControlMatrices)
            {
                // 找到外部导入的判断矩阵
                JudgementMatrix4Calc aggregatedMatrix = null;
                // Aggregated matrices are matched to control matrices exactly as in CalcAhp: no
                // owner cluster and the same upper element.
                if (aggregatedMatrices != null)
                {
                    foreach (JudgementMatrix4Calc tempMatrix4Calc in aggregatedMatrices)
                    {
                        if (tempMatrix4Calc.OwnerClusterID == null &&
                            tempMatrix4Calc.UpperElementID == tempMatrix.UpperElementId)
                        {
                            aggregatedMatrix = tempMatrix4Calc;
                            break;
                        }
                    }
                }

                // 判断矩阵计算
                tempMatrix.Calculate(aggregatedMatrix, adjustMethod, isAdjust);
                // One calculated result per control matrix, in ControlMatrices order, as in
                // CalcAhp.
                clacMatrices.Add(tempMatrix.CalcResultMatrix);
            }
            // 查询这个元素所属的判断矩阵
            JudgementMatrix4Calc matrix4Calc = null;
            // One backup array per override list, sized to that list. Index i of this list
            // corresponds to specialUpperIds[i] and lowerShapeIDWeightPairsOfMatices[i].
            List<double[]> weightOfSpecialMatrixBackupList = new List<double[]>();
            if (lowerShapeIDWeightPairsOfMatices != null)
            {
                for (int i = 0; i < lowerShapeIDWeightPairsOfMatices.Count; i++)
                {
                    double[] d = new double[lowerShapeIDWeightPairsOfMatices[i].Count];
                    weightOfSpecialMatrixBackupList.Add(d);
                }
            }
            // When overriding is requested, specialUpperIds must be non-null, and each of its
            // entries needs a matching pair list at the same index.
            if (isSpecialWeightOfMatrix)
            {
                // 寻找特殊的矩阵
                for (int i = 0; i < specialUpperIds.Count; i++) 
                {
                    // Each listed upper id is resolved separately. An id with no calculated matrix
                    // is skipped, and its backup slots keep their default of 0.
                    string specialUpperId = specialUpperIds[i];
                    matrix4Calc = GetMatrixByShapeID(specialUpperId, clacMatrices);
                    if (matrix4Calc != null && lowerShapeIDWeightPairsOfMatices != null)
                    {
                        for (int j = 0; j < lowerShapeIDWeightPairsOfMatices[i].Count; j++)
                        {
                            // The original weight is saved in backup slot [i][j] before the
                            // override is written, so the restore loops can put it back.
                            weightOfSpecialMatrixBackupList[i][j] = matrix4Calc.GetWeightinessScaleByElementID(lowerShapeIDWeightPairsOfMatices[i][j].ElementId);
                            // 设置其权重
                            matrix4Calc.SetWeightinessScaleByElementID(lowerShapeIDWeightPairsOfMatices[i][j].ElementId,
                                lowerShapeIDWeightPairsOfMatices[i][j].Weight);
                        }
                    }
                }                
            }
            // As in CalcAhp, the root's matrix is given weight 1 before propagation starts.
            SetItemWeightiness(ahpTree.Root.Element.Id, 1, clacMatrices);

            //生成底层项目队列
            List<string> itemProcessQueue = new List<string>();
            // Seeds the queue with the root's direct children.
            AddInfluencingShapeIDs(ahpTree, ahpTree.Root.Element.Id, itemProcessQueue);

            // 检查底层队列中有无元素
            if (itemProcessQueue.Count == 0)
            {
                // 恢复指定判断矩阵的特殊权重
                if (isSpecialWeightOfMatrix)
                {
                    // 寻找特殊的矩阵
                    for (int i = 0; i < specialUpperIds.Count; i++)
                    {
                        string specialUpperId = specialUpperIds[i];
                        matrix4Calc = GetMatrixByShapeID(specialUpperId, clacMatrices);
                        // The root has no children: every overridden matrix is restored and the
                        // method fails.
                        if (matrix4Calc != null && weightOfSpecialMatrixBackupList != null)
                        {
                            for (int j = 0; j < weightOfSpecialMatrixBackupList[i].Length; j++)
                            {
                                matrix4Calc.SetWeightinessScaleByElementID(lowerShapeIDWeightPairsOfMatices[i][j].ElementId,
                                    weightOfSpecialMatrixBackupList[i][j]);
                            }
                        }
                    }
                }
                // All out parameters are nulled on this failure exit.
                resultMatrices4Calc = null;
                finalResults = null;
                finalResultsSensitive = null;
                return false;
            }
            #endregion
            #region 折算判断矩阵
            // 准则的权重
            matrix4Calc = GetMatrixByShapeID(ctrlShapeID, clacMatrices);
            List<JudgementMatrix4Calc> thisMatrixSelected = new List<JudgementMatrix4Calc>();
            // Same processing loop as CalcAhp: pick an element, sum its parents' contributions,
            // store the sum or record a leaf result, then queue its children.
            while (itemProcessQueue.Count > 0)
            {
                thisMatrixSelected.Clear();
                StringBuilder aaa = new StringBuilder();
                for (int j = 0; j < itemProcessQueue.Count; j++)
                {
                    AnpLib.DataStructure.AhpTreeNode ptn = ahpTree.GetNodeById(itemProcessQueue[j]);
                    aaa.Append(ptn.Element.MainText + ",");
                }

                // Inner elements are handled before bottom-layer ones so parent weights exist
                // before leaves are summed.
                int index = GetNextIndexInItemProcessQueue(itemProcessQueue, lastLayer);
                string thItem = itemProcessQueue[index];
                foreach (JudgementMatrix4Calc jm in clacMatrices)
                {
                    if (HasSpecialShapeID(jm, thItem))
                    {
                        thisMatrixSelected.Add(jm);
                    }
                }
                // 判断矩阵计算
                double levelWeight = 0;
                for (int i = 0; i < thisMatrixSelected.Count; i++)
                {
                    // A contributing matrix with a negative weight toward the goal aborts the
                    // calculation, as in CalcAhp.
                    if (thisMatrixSelected[i].WeightinessToGoal < 0)
                    {
                        throw new Exception(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(952));
                    }
                    // Adds this parent's share: local weight of thItem times the parent matrix's
                    // weight toward the goal.
                    levelWeight += thisMatrixSelected[i].GetWeightinessScaleByElementID(thItem) * thisMatrixSelected[i].WeightinessToGoal;
                }
                // Elements that head no matrix are leaves and become result items; all other
                // elements pass their weight down.
                if (!SetMatrixWeightinessByUpperID(clacMatrices, thItem, levelWeight))
                {
                    // 找最底层的节点名称
                    string elementName = null;
                    foreach (CtrlNodeInfo n in controlLayers[controlLayers.Count - 1])
                    {
                        if (n.Id.Equals(thItem))
                        {
                            elementName = n.Text;
                            break;
                        }
                    }

                    // 计算数值结果
                    AhpResultItem ari = new AhpResultItem(thItem, elementName, levelWeight);

                    // 放入对应列表
                    if (isResultSensitive)
                    {
                        list4RetSensitive.Add(ari);
                    }
                    else
                    {
                        list4Ret.Add(ari);
                    }
                }
                // 从队列中删除
                itemProcessQueue.RemoveAt(index);
                // 添加到队列中的元素没有被移出的后续的子元素
                AddInfluencingShapeIDs(ahpTree, thItem, itemProcessQueue);
            }
            // 恢复指定判断矩阵的特殊权重
            if (isSpecialWeightOfMatrix)
            {
                // 寻找特殊的矩阵
                for (int i = 0; i < specialUpperIds.Count; i++)
                {
                    // After the loop, each overridden matrix gets the weights saved for it back.
                    string specialUpperId = specialUpperIds[i];
                    matrix4Calc = GetMatrixByShapeID(specialUpperId, clacMatrices);
                    if (matrix4Calc != null && weightOfSpecialMatrixBackupList != null)
                    {
                        for (int j = 0; j < weightOfSpecialMatrixBackupList[i].Length; j++)
                        {
                            matrix4Calc.SetWeightinessScaleByElementID(lowerShapeIDWeightPairsOfMatices[i][j].ElementId,
                                weightOfSpecialMatrixBackupList[i][j]);
                        }
                    }
                }
            }

            #endregion
            #region 归一化计算结果
            // 归一化结果 - 非灵敏度结果
            double sum = 0;
            // Only the list filled during this run is normalized so its values add up to 1.
            if (!isResultSensitive)
            {
                foreach (AhpResultItem la in list4Ret)
                {
                    sum += la.Value;
                }
                foreach (AhpResultItem la in list4Ret)
                {
                    la.Value = la.Value / sum;
                }
            }
            else
            {
                // 归一化结果 - 灵敏度结果
                foreach (AhpResultItem la in list4RetSensitive)
                {
                    sum += la.Value;
                }
                foreach (AhpResultItem la in list4RetSensitive)
                {
                    la.Value = la.Value / sum;
                }
            }
            #endregion
            // 返回结果
            resultMatrices4Calc = clacMatrices;
            // The results are returned together with the calculated matrices, whose local weights
            // have been restored.
            finalResults = list4Ret;
            finalResultsSensitive = list4RetSensitive;
            return true;
        }

        /// <summary>折算判断矩阵，计算指定网络中的权重超矩阵</summary>
        /// <param name="networkId">网络ID（为控制准则的ID）</param>
        /// <param name="networks">网络列表</param>
        /// <param name="aggregatedMatrices">聚合矩阵</param>
        /// <param name="isAdjust">是否修正</param>
        /// <param name="adjustMethod">修正方法</param>
        /// <param name="subMatrixInfo">返回：超矩阵的子阵信息</param>
        /// <param name="clusterMatricesResult">返回：打算计算后的簇矩阵</param>
        /// <param name="nodeMatricesResult">返回：打算计算后的节点矩阵</param>
        /// <param name="weightMatrix">返回：权重矩阵</param>
        /// <param name="unweightedSuperMatrix">返回：未加权超矩阵</param>
        /// <param name="weightedSuperMatrix">返回：加权超矩阵</param>
        /// <param name="finalNormalizedSuperMatrix">返回：最终标准化超矩阵</param>
        /// <returns>计算成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalcNetworkMatricesAndGenSuperMatrix(string networkId, List<AnpNetwork> networks,
            List<JudgementMatrix4Calc> aggregatedMatrices,
            bool isAdjust, AdjustMethod adjustMethod,
            out List<SubMatrixInfo> subMatrixInfo,
            out List<JudgementMatrix4Calc> clusterMatricesResult, out List<JudgementMatrix4Calc> nodeMatricesResult,
            out WeightMatrix weightMatrix, out SuperMatrix unweightedSuperMatrix, out SuperMatrix weightedSuperMatrix, out SuperMatrix finalNormalizedSuperMatrix,
            bool isSensitive = false)
        {
            // Turns false only when no network matches networkId. Other problems in the build
            // raise MatrixCalcException instead of returning false.
            bool calcSuccess = true;
            List<SubMatrixInfo> subMatrixInfoTmp = null;
            List<JudgementMatrix> clusterMatrices = new List<JudgementMatrix>();
            List<JudgementMatrix> nodeMatrices = new List<JudgementMatrix>();
            List<JudgementMatrix4Calc> clusterMatricesResult4CalcTmp = new List<JudgementMatrix4Calc>();
            List<JudgementMatrix4Calc> nodeMatricesResult4CalcTmp = new List<JudgementMatrix4Calc>();

            #region 寻找这个网络对应的判断矩阵
            // 寻找这个网络对应的判断矩阵
            bool gotNetwork = false;
            AnpNetwork network4Calc = null;
            // The network is chosen by matching its CtrlCriterionId to networkId, and the first
            // match is used.
            foreach (AnpNetwork n in networks)
            {
                if (n.CtrlCriterionId.Equals(networkId))
                {
                    gotNetwork = true;
                    network4Calc = n;
                    break;
                }
            }
            if (gotNetwork)
            {
                foreach (JudgementMatricesOfANetwork en in this.NetworkClusterMatrices)
                {
                    foreach (JudgementMatrix m in en.Matrices)
                    {
                        // Cluster matrices belong to this network when their NetworkId matches.
                        // Their results are gathered in the order NetworkClusterMatrices is
                        // traversed.
                        if (m.NetworkId.Equals(networkId))
                        {
                            clusterMatrices.Add(m);
                            // 查找考虑矩阵
                            JudgementMatrix4Calc consJmat = null;
                            if (aggregatedMatrices != null)
                            {
                                foreach (JudgementMatrix4Calc jmat4 in aggregatedMatrices)
                                {
                                    // An aggregated cluster matrix is used only if it has no owner
                                    // cluster and the same upper element.
                                    if (jmat4.OwnerClusterID == null && jmat4.UpperElementID == m.UpperElementId)
                                    {
                                        consJmat = jmat4;
                                        break;
                                    }
                                }
                            }

                            // 判断矩阵计算
                            if (!isSensitive)
                            {
                                // Normal mode calculates the matrix, using the aggregated matrix
                                // when one matched, and keeps its result.
                                m.Calculate(consJmat, adjustMethod, isAdjust);
                                clusterMatricesResult4CalcTmp.Add(m.CalcResultMatrix);
                            }
                            else
                            {
                                // Sensitivity mode calculates nothing and takes the matched
                                // aggregated matrix as the result, so aggregatedMatrices must
                                // already hold calculated matrices for this network. With no
                                // match, null is what gets added.
                                clusterMatricesResult4CalcTmp.Add(consJmat);
                            }
                        }
                    }
                }
                foreach (JudgementMatricesOfANetwork en in this.NetworkNodeMatrices)
                {
                    foreach (JudgementMatrix m in en.Matrices)
                    {
                        if (m.NetworkId.Equals(networkId))
                        {
                            nodeMatrices.Add(m);
                            JudgementMatrix4Calc consJmat = null;
                            if (aggregatedMatrices != null)
                            {
                                foreach (JudgementMatrix4Calc jmat4 in aggregatedMatrices)
                                {
                                    // A node match requires the same owner cluster, the same upper
                                    // element and the same number of lower elements. The owner
                                    // cluster comparison uses ==, so two null ids are equal.
                                    if (jmat4.OwnerClusterID == m.OwnerClusterId &&
                                        jmat4.UpperElementID == m.UpperElementId &&
                                        jmat4.LowerElementsId.Length == m.LowerElementsId.Count)
                                    {
                                        bool isEqual = true;
                                        for (int i = 0; i < jmat4.LowerElementsId.Length; i++)
                                        {
                                            // Every aggregated lower id must appear somewhere in
                                            // the matrix's lower list, in any order. For example,
                                            // [a, b] matches [b, a], while [a, c] does not match
                                            // [a, b].
                                            if (m.LowerElementsId.IndexOf(jmat4.LowerElementsId[i]) < 0)
                                            {
                                                // 忽略了该元素的属性给与属性判断矩阵
                                                isEqual = false;
                                                break;
                                            }
                                        }
                                        if (isEqual)
                                        {
                                            consJmat = jmat4;
                                            break;
                                        }
                                    }
                                }
                            }

                            // 判断矩阵计算
                            if (!isSensitive)
                            {
                                m.Calculate(consJmat, adjustMethod, isAdjust);
                                nodeMatricesResult4CalcTmp.Add(m.CalcResultMatrix);
                            }
                            else
                            {
                                // As with the cluster matrices, sensitivity mode uses the matched
                                // aggregated node matrix directly, or null when none matched.
                                nodeMatricesResult4CalcTmp.Add(consJmat);
                            }
                        }
                    }
                }
            }
            else
            {
                // 错误，没有找到目标网络
                calcSuccess = false;

                // The target network was not found, so every out value is nulled and false is
                // returned.
                subMatrixInfo = null;
                clusterMatricesResult = null;
                nodeMatricesResult = null;
                weightMatrix = null;
                unweightedSuperMatrix = null;
                weightedSuperMatrix = null;
                finalNormalizedSuperMatrix = null;
                return calcSuccess;
            }
            #endregion

            #region 准备超矩阵数据
            // 为超矩阵准备数据
            List<ItemOfSuperMatrix> properties = new List<ItemOfSuperMatrix>();
            int itemIndex = 0;
            // One entry is added per element of each cluster, cluster by cluster in network order.
            // This sequence fixes the row and column order of all three supermatrices.
            foreach (AnpLib.DataStructure.ModelElement cluster in network4Calc.Clusters)
            {
                foreach (AnpLib.DataStructure.ModelElement sub in cluster.ElementsOfCluster)
                {
                    ItemOfSuperMatrix property = new ItemOfSuperMatrix(itemIndex, itemIndex, cluster.Id, sub.Id, cluster.Id, sub.Id, -1);
                    properties.Add(property);
                }
            }

            // 准备权重矩阵维度
            WeightMatrix weightMatrixTmp = new WeightMatrix(network4Calc.Clusters.Count);
            // The weight matrix has one row and one column per cluster; the supermatrices have one
            // per element across all clusters.
            SuperMatrix superMatrixTmp = new SuperMatrix(properties.Count);
            SuperMatrix weightedSuperMatrixTmp = new SuperMatrix(properties.Count);
            SuperMatrix finalNormalizedSuperMatrixTmp = new SuperMatrix(properties.Count);

            #region 准备权重矩阵
            // 根据簇矩阵折算，生成权重矩阵
            for (int i = 0; i < network4Calc.Clusters.Count; i++)
            {
                for (int j = 0; j < network4Calc.Clusters.Count; j++)
                {
                    string clusterId1 = network4Calc.Clusters[i].Id;
                    string clusterId2 = network4Calc.Clusters[j].Id;

                    #region 判断两个簇之间是否影响
                    // Entry (i, j) holds the weight cluster i receives in the cluster matrix
                    // headed by cluster j, or 0 when no such matrix or entry exists.
                    double weightBetweenCluster = GetWeightFromClusterMatrix(clusterId1, clusterId2, clusterMatricesResult4CalcTmp);
                    #endregion

                    weightMatrixTmp.SetItemInfo(i, j, weightBetweenCluster, clusterId1, clusterId2);
                }
            }
            #endregion
            #region 准备超矩阵和加权矩阵
            // 根据节点矩阵折算，生成超矩阵和加权矩阵
            for (int i = 0; i < properties.Count; i++)
            {
                // Entry (i, k) is element i's weight in the node matrix headed by element k. Rows
                // are influenced elements and columns are influencing elements.
                for (int k = 0; k < properties.Count; k++)
                {
                    string clusterA = properties[i].OwnerCluster1Id;
                    string elementA = properties[i].Element1Id;
                    string clusterB = properties[k].OwnerCluster1Id;
                    string elementB = properties[k].Element1Id;
                    bool findMatrix = false;
                    double weightBetweenNode = -1;

                    for (int j = 0; j < nodeMatricesResult4CalcTmp.Count; j++)
                    {
                        // Node matrices for different owner clusters can share an upper element. A
                        // matrix headed by elementB that does not list elementA does not end the
                        // search; the next matrix headed by elementB is tried.
                        if (nodeMatricesResult4CalcTmp[j].UpperElementID.Equals(elementB))
                        {
                            for (int j1 = 0; j1 < nodeMatricesResult4CalcTmp[j].LowerElementsId.Length; j1++)
                            {
                                if (nodeMatricesResult4CalcTmp[j].LowerElementsId[j1].Equals(elementA))
                                {
                                    findMatrix = true;
                                    weightBetweenNode = nodeMatricesResult4CalcTmp[j].Weights[j1];
                                    break;
                                }
                            }
                            // Stops at the first node matrix that lists elementA.
                            if (findMatrix)
                                break;
                        }
                    }

                    // The weight found in a node matrix goes into the unweighted supermatrix.
                    if (findMatrix)
                    {
                        #region 间接影响因素(有判断矩阵)
                        superMatrixTmp.SetItemInfo(i, k, weightBetweenNode, clusterA, elementA, clusterB, elementB);
                        #endregion
                    }
                    else
                    {
                        #region 直接影响因素(无判断矩阵)
                        // No node matrix links these two elements, so the entry is 0.
                        superMatrixTmp.SetItemInfo(i, k, 0, clusterA, elementA, clusterB, elementB);
                        #endregion
                    }
                }
            }

            // 计算子超矩阵信息
            subMatrixInfoTmp = superMatrixTmp.GetSubMatrixInfo();
            #endregion

            #region 根据权重矩阵和超矩阵生成加权矩阵
            // Each weighted entry is the weight of its row cluster within its column cluster,
            // multiplied by the unweighted entry.
            for (int i = 0; i < superMatrixTmp.Dimense; i++)
            {
                for (int j = 0; j < superMatrixTmp.Dimense; j++)
                {
                    // 从dimension取得集群ID
                    string clusterId1RC;
                    string nodeId1RC;
                    string clusterId2RC;
                    string nodeId2RC;
                    // Resolves the cluster and node ids of row i and column j. When they cannot be
                    // resolved, the build stops with MatrixCalcException.
                    if (superMatrixTmp.GetClusterIdsByRowAndColumn(i, j, out clusterId1RC, out nodeId1RC, out clusterId2RC, out nodeId2RC))
                    {
                        // 从超矩阵和权重矩阵计算数据
                        int rowIndex = 0;
                        int columnIndex = 0;

                        // 找到权重矩阵数值
                        double weight = weightMatrixTmp.GetItemInfo(clusterId1RC, clusterId2RC, out rowIndex, out columnIndex);
                        //没有找到权重矩阵
                        if (weight < 0)
                        {
                            // A negative weight from the weight matrix means no entry exists for
                            // this cluster pair. Both cluster ids are turned into display text by
                            // searching every network's clusters and nodes for the message, and a
                            // looked-up placeholder is used when an id is not found.
                            string cluster1;
                            string cluster2;
                            // 找集群名称
                            cluster1 = null;
                            cluster2 = null;
                            foreach (AnpLib.DataStructure.AnpNetwork net in networks)
                            {
                                foreach (AnpLib.DataStructure.ModelElement cl in net.Clusters)
                                {
                                    if (cl.Id.Equals(clusterId1RC))
                                    {
                                        cluster1 = cl.MainText;
                                    }
                                    if (cl.Id.Equals(clusterId2RC))
                                    {
                                        cluster2 = cl.MainText;
                                    }
                                }
                                foreach (AnpLib.DataStructure.ModelElement cl in net.Nodes)
                                {
                                    if (cl.Id.Equals(clusterId1RC))
                                    {
                                        cluster1 = cl.MainText;
                                    }
                                    if (cl.Id.Equals(clusterId2RC))
                                    {
                                        cluster2 = cl.MainText;
                                    }
                                }
                            }

                            throw new AnpLib.Exceptions.MatrixCalcException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1052) + (cluster1==null?btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1178):cluster1) + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1190) + (cluster2==null?btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1178):cluster2));
                        }
                        // 找到加权超矩阵
                        if (weight >= 0)
                        {
                            // 计算加权超矩阵的数值
                            double value = superMatrixTmp.GetItemInfo(i, j);
                            // An unweighted entry below zero aborts the build. Every entry set
                            // above is a matrix weight or 0.
                            double valueWeightedSM;
                            if (value < 0)
                            {
                                throw new AnpLib.Exceptions.MatrixCalcException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1216));
                            }
                            else
                            {
                                // For example, a cluster weight of 0.5 and an unweighted entry of
                                // 0.4 give 0.2.
                                valueWeightedSM = weight * value;
                                weightedSuperMatrixTmp.SetItemInfo(i, j, valueWeightedSM, clusterId1RC, nodeId1RC, clusterId2RC, nodeId2RC);
                            }
                        }
                    }
                    else
                    {
                        // Row or column ids could not be resolved for this cell.
                        throw new AnpLib.Exceptions.MatrixCalcException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1332));
                    }
                }
            }
            #endregion
            #region 准备标准化后的超矩阵
            // Normalizes column by column: first the column sum, then each entry divided by it, so
            // each column adds up to 1. For example, [0.2, 0.3, 0] with sum 0.5 becomes [0.4, 0.6,
            // 0].
            for (int j = 0; j < weightedSuperMatrixTmp.Dimense; j++)
            {
                double sum = 0;
                for (int i = 0; i < weightedSuperMatrixTmp.Dimense; i++)
                {
                    string clusterId1RC;
                    string nodeId1RC;
                    string clusterId2RC;
                    string nodeId2RC;
                    // Summing is done over all rows of column j, and any cell whose ids cannot be
                    // resolved aborts the build.
                    if (weightedSuperMatrixTmp.GetClusterIdsByRowAndColumn(i, j, out clusterId1RC, out nodeId1RC, out clusterId2RC, out nodeId2RC))
                    {
                        double value = weightedSuperMatrixTmp.GetItemInfo(i, j);
                        sum += value;
                    }
                    else
                    {
                        throw new AnpLib.Exceptions.MatrixCalcException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1332));
                    }
                }

                for (int i = 0; i < weightedSuperMatrixTmp.Dimense; i++)
                {
                    string clusterId1RC;
                    string nodeId1RC;
                    string clusterId2RC;
                    string nodeId2RC;
                    if (weightedSuperMatrixTmp.GetClusterIdsByRowAndColumn(i, j, out clusterId1RC, out nodeId1RC, out clusterId2RC, out nodeId2RC))
                    {
                        double value = weightedSuperMatrixTmp.GetItemInfo(i, j);
                        double valueNormalized;
                        // A column sum within 1e-12 of zero is treated as zero and the values are
                        // copied unchanged. This avoids dividing by almost nothing, and an
                        // all-zero column stays all zero.
                        if (Math.Abs(sum - 0) > 0.000000000001)
                        {
                            valueNormalized = value / sum;
                        }
                        else
                        {
                            valueNormalized = value;
                        }
                        // The normalized value keeps the same row and column ids as the weighted
                        // entry it came from.
                        finalNormalizedSuperMatrixTmp.SetItemInfo(i, j, valueNormalized, clusterId1RC, nodeId1RC, clusterId2RC, nodeId2RC);
                    }
                    else
                    {
                        throw new AnpLib.Exceptions.MatrixCalcException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1332));
                    }
                }
            }
            #endregion
            #endregion

            #region 返回结果
            // The out values receive the built objects only here, after every stage has succeeded.
            subMatrixInfo = subMatrixInfoTmp;
            clusterMatricesResult = clusterMatricesResult4CalcTmp;
            nodeMatricesResult = nodeMatricesResult4CalcTmp;
            weightMatrix = weightMatrixTmp;
            unweightedSuperMatrix = superMatrixTmp;
            weightedSuperMatrix = weightedSuperMatrixTmp;
            finalNormalizedSuperMatrix = finalNormalizedSuperMatrixTmp;
            return calcSuccess;
            #endregion
        }

        /// <summary>根据判断矩阵状态返回错误，如果状态正常则返回null</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AnpLib.DataStructure.CheckErrorOfModel GetMatrixErrorByStatus(JudgementMatrix matrix)
        {
            // Stays null for statuses that need no report.
            AnpLib.DataStructure.CheckErrorOfModel eom = null;
            MatrixStatus matStatus;
            // 检查判断矩阵的状态
            matStatus = matrix.Status;
            // Maps each problem status to an error entry for the matrix's upper element and owner
            // cluster. PartFilledAcceptedConsistent and any status not listed produce none.
            switch (matStatus)
            {
                // Empty, PartFilledNotAccepted and NA pass true as the first flag. The two
                // not-consistent cases pass false. The second flag is true in every case.
                case MatrixStatus.Empty:
                    // 矩阵是空的
                    eom = new AnpLib.DataStructure.CheckErrorOfModel(matrix.UpperElementId, matrix.OwnerClusterId,
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1440), true, true, AnpLib.DataStructure.ErrorType.Error);
                    break;
                // Fully filled but not consistent. The message text comes from the lookup call.
                case MatrixStatus.FullFilledNoConsistent:
                    // 矩阵尚未通过一致性检验
                    eom = new AnpLib.DataStructure.CheckErrorOfModel(matrix.UpperElementId, matrix.OwnerClusterId,
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1466), false, true, AnpLib.DataStructure.ErrorType.Error);
                    break;
                // Partly filled and accepted but not consistent. This case uses the same flags as
                // FullFilledNoConsistent with a different message.
                case MatrixStatus.PartFilledAcceptedNoConsistent:
                    // 矩阵尚未通过一致性检验
                    eom = new AnpLib.DataStructure.CheckErrorOfModel(matrix.UpperElementId, matrix.OwnerClusterId,
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1604), false, true, AnpLib.DataStructure.ErrorType.Error);
                    break;
                // Partly filled and not accepted.
                case MatrixStatus.PartFilledNotAccepted:
                    // 矩阵部分填写且未被接受
                    eom = new AnpLib.DataStructure.CheckErrorOfModel(matrix.UpperElementId, matrix.OwnerClusterId,
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1546), true, true, AnpLib.DataStructure.ErrorType.Error);
                    break;
                // Accepted partial fill that is consistent is treated as fine, and no entry is
                // created.
                case MatrixStatus.PartFilledAcceptedConsistent:
                    // 接受过半填写
                    // 本方法实现不返回正常信息
                    break;
                // NA status is reported as an error.
                case MatrixStatus.NA:
                    // 矩阵状态不正常
                    eom = new AnpLib.DataStructure.CheckErrorOfModel(matrix.UpperElementId, matrix.OwnerClusterId,
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1526), true, true, AnpLib.DataStructure.ErrorType.Error);
                    break;
                default:
                    // 作为特例，其他正常情况不返回任何错误
                    break;
            }

            return eom;
        }

        /// <summary>将判断矩阵写入到XML节点中</summary>
        /// <param name="xmlDoc">从此Xml文档创建节点</param>
        /// <returns>创建的XML节点</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlElement Write(XmlDocument xmlDoc)
        {
            // Builds a root element that holds the Uuid attribute and three containers: control
            // matrices, network cluster groups and network node groups. Read finds the attribute
            // and containers through the same lookup calls, so both methods must keep using
            // identical names.
            XmlElement root;
            root = xmlDoc.CreateElement(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1680));

            // The same lookup supplies the attribute name that Read uses to restore Uuid.
            XmlAttribute ida = xmlDoc.CreateAttribute(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1718));
            ida.Value = this.Uuid;
            root.Attributes.Append(ida);

            XmlElement matricesRoot = xmlDoc.CreateElement(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1730));
            XmlElement matricesOfAnNetworkRoot = xmlDoc.CreateElement(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1764));
            XmlElement matricesOfANetworkRoot = xmlDoc.CreateElement(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1812));

            // Empty or null lists still leave their container in place, so Read can find all
            // three.
            if (ControlMatrices != null && ControlMatrices.Count > 0)
            {
                foreach (JudgementMatrix m in ControlMatrices)
                {
                    // Each matrix writes its own element, which is appended under the control
                    // container.
                    XmlElement newNode = (XmlElement)m.Write(xmlDoc);
                    matricesRoot.AppendChild(newNode);
                }
            }
            if (NetworkClusterMatrices != null && NetworkClusterMatrices.Count > 0)
            {
                foreach (JudgementMatricesOfANetwork jmon in NetworkClusterMatrices)
                {
                    // Each network cluster group writes its own element, which goes under the
                    // second container.
                    XmlElement newNode = (XmlElement)jmon.Write(xmlDoc);
                    matricesOfAnNetworkRoot.AppendChild(newNode);
                }
            }
            if (NetworkNodeMatrices != null && NetworkNodeMatrices.Count > 0)
            {
                foreach (JudgementMatricesOfANetwork jmon in NetworkNodeMatrices)
                {
                    // Each network node group goes under the third container.
                    XmlElement newNode = (XmlElement)jmon.Write(xmlDoc);
                    matricesOfANetworkRoot.AppendChild(newNode);
                }
            }
            // The three containers are appended in a fixed order: control, cluster groups, node
            // groups.
            root.AppendChild(matricesRoot);
            root.AppendChild(matricesOfAnNetworkRoot);
            root.AppendChild(matricesOfANetworkRoot);
            return root;
        }

        /// <summary>从Xml节点中解析判断矩阵</summary>
        /// <param name="dataNode">判断矩阵信息的Xml</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(XmlElement dataNode)
        {
            // Everything is parsed into local lists first, and the fields are replaced only after
            // all three containers have been read. An exception partway through leaves the current
            // contents untouched.
            string v1 = dataNode.GetAttribute(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1718));
            List<JudgementMatrix> matricesList = new List<JudgementMatrix>();
            List<JudgementMatricesOfANetwork> matricesOfNetworkList = new List<JudgementMatricesOfANetwork>();
            List<JudgementMatricesOfANetwork> matricesOfNetworkList2 = new List<JudgementMatricesOfANetwork>();

            // The XmlElement indexer returns the first child element with the given name. The
            // three containers are found by the names Write used.
            XmlElement matricesNode = (XmlElement)dataNode[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1730)];
            XmlElement matricesOfNetworkNode = (XmlElement)dataNode[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1764)];
            XmlElement matricesOfNetworkNode2 = (XmlElement)dataNode[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(1812)];

            // Each child is cast to XmlElement by the foreach, so the containers may hold only
            // element nodes. Write produces exactly that.
            foreach (XmlElement eachMatrixNode in matricesNode.ChildNodes)
            {
                JudgementMatrix jmatrix = new JudgementMatrix();
                jmatrix.Read(eachMatrixNode);
                matricesList.Add(jmatrix);
            }
            // Network cluster groups are rebuilt by creating each group and having it read its own
            // node.
            foreach (XmlElement eachMatricesOfNetworkNode in matricesOfNetworkNode.ChildNodes)
            {
                JudgementMatricesOfANetwork jmoan = new JudgementMatricesOfANetwork();
                jmoan.Read(eachMatricesOfNetworkNode);
                matricesOfNetworkList.Add(jmoan);
            }
            // Network node groups are rebuilt the same way from the third container.
            foreach (XmlElement eachMatricesOfNetworkNode in matricesOfNetworkNode2.ChildNodes)
            {
                JudgementMatricesOfANetwork jmoan = new JudgementMatricesOfANetwork();
                jmoan.Read(eachMatricesOfNetworkNode);
                matricesOfNetworkList2.Add(jmoan);
            }

            // Uuid and the three lists are replaced together, only after every container has been
            // parsed.
            this.Uuid = v1;
            ControlMatrices = matricesList;
            NetworkClusterMatrices = matricesOfNetworkList;
            NetworkNodeMatrices = matricesOfNetworkList2;
        }
    }
}
