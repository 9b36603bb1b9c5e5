/*
 * Carries what is needed to show one weighted item: its text, the text of the group it belongs to,
 * its weight, its weight relative to that group, a maximum value and a color number. Every field
 * is a read-write property with no checks. Nothing ties Weight, WeightOfCluster and MaxValue to
 * each other; for example, Weight may exceed MaxValue.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 表示该属性的权重
    /// </summary>
    public class RealtimeWeightInfo
    {
        /// <summary>
        /// 文本
        /// </summary>
        private string m_text;
        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        /// <summary>
        /// 权重
        /// </summary>
        private double m_weight;
        /// <summary>
        /// 权重
        /// </summary>
        public double Weight
        {
            get { return m_weight; }
            set { m_weight = value; }
        }
        /// <summary>
        /// 相对于分类的权重
        /// </summary>
        private double m_weightOfCluster;
        /// <summary>
        /// 相对于分类的权重
        /// </summary>
        public double WeightOfCluster
        {
            get { return m_weightOfCluster; }
            set { m_weightOfCluster = value; }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        private double m_maxValue;
        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValue
        {
            get { return m_maxValue; }
            set { m_maxValue = value; }
        }
        /// <summary>
        /// 颜色编号
        /// </summary>
        private int m_colorIndex;
        /// <summary>
        /// 颜色编号
        /// </summary>
        public int ColorIndex
        {
            get { return m_colorIndex; }
            set { m_colorIndex = value; }
        }
        /// <summary>
        /// 分类文本
        /// </summary>
        private string m_clusterText;
        /// <summary>
        /// 分类文本
        /// </summary>
        public string ClusterText
        {
            get { return m_clusterText; }
            set { m_clusterText = value; }
        }
        /// <summary>
        /// The parameter order differs from the property order. clusterText comes second, before
        /// the three doubles, and colorIndex is last so that it can be optional.
        /// </summary>
        public RealtimeWeightInfo(string text, string clusterText, double weight, double weightOfCluster, double maxValue, int colorIndex = 0)
        {
            Text = text;
            ClusterText = clusterText;
            Weight = weight;
            WeightOfCluster = weightOfCluster;
            MaxValue = maxValue;
            // colorIndex defaults to 0 when the caller omits it, so every item built without an
            // explicit color gets color number 0.
            ColorIndex = colorIndex;
        }
    }
}
