using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// 最终权重结果
    /// </summary>
    public partial class ResultWeight
    {
        #region 属性
        /// <summary>
        /// 结果唯一标识
        /// </summary>
        public string ElementId { get; set; }
        /// <summary>
        /// 最终权重
        /// </summary>
        public double Weight { get; set; }
        /// <summary>
        /// 簇的权重
        /// </summary>
        public double WeightOfCluster { get; set; }
        /// <summary>
        /// 簇文本信息
        /// </summary>
        public string ClusterText { get; set; }
        /// <summary>
        /// 簇索引
        /// </summary>
        public int ClusterIndex { get; set; }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="elementId">权重唯一标识</param>
        /// <param name="weight">权重值</param>
        public ResultWeight(string elementId, double weight)
        {
            // ClusterText, ClusterIndex and WeightOfCluster are not set here; they keep their
            // defaults of null, 0 and 0.0 until assigned.
            this.ElementId = elementId;
            this.Weight = weight;
        }
        #endregion
    }

    /// <summary>
    /// 网络对象计算传输过多信息
    /// </summary>
    public partial class SuperMatricesOfNetwork
    {
        #region 属性

        /// <summary>
        /// id
        /// </summary>
        public string NetworkId { get; set; }
        /// <summary>
        /// 网络名称
        /// </summary>
        public string NetworkName { get; set; }
        /// <summary>
        /// 网络结构类型，表示由几层构成
        /// </summary>
        public NetworkType NetworkStructureType { get; set; }
        /// <summary>
        /// 子矩阵信息
        /// </summary>
        public List<SubMatrixInfo> SubMatrixInfo { get; set; }
        /// <summary>
        /// 簇及簇关系元素层矩阵计算结果
        /// </summary>
        public List<JudgementMatrix4Calc> ClusterMatricesResult { get; set; }
        /// <summary>
        /// 节点层判断矩阵计算结果
        /// </summary>
        public List<JudgementMatrix4Calc> NodeMatricesResult { get; set; }
        /// <summary>
        /// 权重矩阵
        /// </summary>
        public WeightMatrix WeightMatrix { get; set; }
        /// <summary>
        /// 未加权超矩阵
        /// </summary>
        public SuperMatrix UnweightedSuperMatrix { get; set; }
        /// <summary>
        /// 加权超矩阵
        /// </summary>
        public SuperMatrix WeightedSuperMatrix { get; set; }
        /// <summary>
        /// 最终归一化超矩阵
        /// </summary>
        public SuperMatrix FinalNormalizedSuperMatrix { get; set; }
        /// <summary>
        /// 极限计算得到的极限超矩阵
        /// </summary>
        public double[][] LimitSuperMatrix { get; set; }
        /// <summary>
        /// 最终要素权重
        /// </summary>
        public List<ResultWeight> FinalWeights { get; set; }
        /// <summary>
        /// 极限超矩阵的计算方法
        /// </summary>
        public AnpLib.Algorithm.LimitMatrixCalcMethod LimitmatrixCalcMethod { get; set; }
        /// <summary>
        /// 是否是层级
        /// </summary>
        public bool IsHiearhcy { get; set; } = true;
        /// <summary>
        /// 计算极限矩阵的循环次数
        /// </summary>
        public int CycleTimes { get; set; } = -1;
        #endregion


        /// <summary>
        /// 通过要素id获得要素的权重
        /// </summary>
        /// <param name="id">要素id</param>
        /// <returns>要素的权重值</returns>
        public double GetWeightByElementId(string id)
        {
            bool isFind = false;//是否找到id，如未找到需要抛出异常
            // Starts at 0 but is only returned after a match sets it.
            double weight = 0;
            // A null or empty FinalWeights list is reported with the same not-found message as a
            // missing id, so callers cannot tell the two cases apart from the text.
            if (this.FinalWeights == null || this.FinalWeights.Count <= 0)
            {
                throw new Exception("在最终的要素权重中找不到id为'" + id + "'的要素");
            }
            foreach (var resultWeight in this.FinalWeights)
            {
                // ElementId.Equals is an ordinal, case-sensitive comparison; an entry whose
                // ElementId is null throws NullReferenceException here rather than being skipped.
                if (resultWeight.ElementId.Equals(id))
                {
                    weight = resultWeight.Weight;//将找到的权重赋值
                    // The flag, not the weight value, decides success, because a found element may
                    // legitimately carry a weight of 0.
                    isFind = true;//确保找到的情况下再退出循环
                    // Only the first entry with a matching id is used; later duplicates are
                    // ignored.
                    break;
                }
            }
            // Reaching this point without a match means the id is absent, so an exception is
            // thrown instead of returning the default 0.
            if (isFind == false)//如果未找到，抛出异常
            {
                throw new Exception("在最终的要素权重中找不到id为'" + id + "'的要素");
            }
            return weight;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">id，唯一标示</param>
        /// <param name="networkName">要素名称</param>
        /// <param name="networkStructureType">网络结构类型，表示该网络有几层</param>
        /// <param name="subMatrixInfo">子矩阵信息</param>
        /// <param name="clusterMatricesResult">簇及簇关系元素层矩阵计算结果</param>
        /// <param name="nodeMatricesResult">节点层判断矩阵计算结果</param>
        /// <param name="weightMatrix">权重矩阵</param>
        /// <param name="unweightedSuperMatrix">未加权超矩阵</param>
        /// <param name="weightedSuperMatrix">加权超矩阵</param>
        /// <param name="finalNormalizedSuperMatrix">最终归一化超矩阵</param>
        public SuperMatricesOfNetwork(string id, string networkName, NetworkType networkStructureType, 
            List<SubMatrixInfo> subMatrixInfo, List<JudgementMatrix4Calc> clusterMatricesResult, 
            List<JudgementMatrix4Calc> nodeMatricesResult, WeightMatrix weightMatrix, SuperMatrix unweightedSuperMatrix, 
            SuperMatrix weightedSuperMatrix, SuperMatrix finalNormalizedSuperMatrix)
        {
            // The constructor stores the given references as they are and performs no null checks;
            // the limit matrix, final weights, limit method and cycle count stay at their defaults
            // until assigned later.
            this.NetworkId = id;
            this.NetworkName = networkName;
            this.NetworkStructureType = networkStructureType;
            this.SubMatrixInfo = subMatrixInfo;
            // The cluster-level and node-level results are kept as separate lists, so lookups must
            // pick the list that matches the layer being inspected.
            this.ClusterMatricesResult = clusterMatricesResult;
            this.NodeMatricesResult = nodeMatricesResult;
            this.WeightMatrix = weightMatrix;
            this.UnweightedSuperMatrix = unweightedSuperMatrix;
            this.WeightedSuperMatrix = weightedSuperMatrix;
            this.FinalNormalizedSuperMatrix = finalNormalizedSuperMatrix;
        }
    }
    /// <summary>
    /// 子矩阵信息
    /// </summary>
    public partial class SubMatrixInfo
    {
        #region 属性
        /// <summary>
        /// 簇或簇关系的id（唯一标识）
        /// </summary>
        public string ClusterId { get; set; }
        /// <summary>
        /// 起始索引
        /// </summary>
        public int BeginIndex { get; set; }
        /// <summary>
        /// 截至索引
        /// </summary>
        public int EndIndex { get; set; }
        /// <summary>
        /// 子矩阵维度
        /// </summary>
        public int SubMatrixDimense
        {
            get
            {
                // EndIndex is inclusive, so a block spanning BeginIndex 3 to EndIndex 5 has
                // dimension 5 - 3 + 1 = 3; equal indices give a one-row block.
                return this.EndIndex - this.BeginIndex + 1;
            }
        }
        #endregion
    }
}
