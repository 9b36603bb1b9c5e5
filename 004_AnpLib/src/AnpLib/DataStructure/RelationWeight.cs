namespace AnpLib.DataStructure
{
    /// <summary>
    /// 关系权重
    /// </summary>
    public partial class RelationWeight
    {
        #region 属性
        /// <summary>
        /// 关系节点文本
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 节点(簇)文本
        /// </summary>
        public string NodeText { get; set; }
        /// <summary>
        /// 节点所在的簇文本
        /// </summary>
        public string ClusterText { get; set; }
        /// <summary>
        /// 簇索引
        /// </summary>
        public int ClusterIndex { get; set; }
        /// <summary>
        /// 权重
        /// </summary>
        public double Weight { get; set; }
        /// <summary>
        /// 簇的权重
        /// </summary>
        public double WeightOfCluster { get; set; }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="text">关系节点文本</param>
        /// <param name="nodeText">节点(簇)文本</param>
        /// <param name="clusterText">节点所在的簇文本</param>
        /// <param name="weight">权重</param>
        public RelationWeight(string text, string nodeText, string clusterText, double weight)
        {
            // The constructor leaves ClusterIndex at 0 and WeightOfCluster at 0.0, so both must be
            // assigned separately before they carry meaning.
            this.Text = text;
            this.NodeText = nodeText;
            this.ClusterText = clusterText;
            // The weight is stored exactly as given, with no range check or normalisation.
            this.Weight = weight;
        }
        #endregion
    }
}
