/*
 * Records one pairwise comparison: the identifiers and display texts of a left item and a right
 * item, together with an integer comparison value. All five members are plain read-write
 * properties over private fields. Nothing keeps the ids and texts consistent with each other, or
 * ensures the left and right items differ.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 配对数据结构
    /// </summary>
    public class PairwiseValue
    {
        /// <summary>
        /// 左侧ItemID
        /// </summary>
        private string m_leftItemId;
        /// <summary>
        /// 左侧ItemID
        /// </summary>
        public string LeftItemId
        {
            get { return m_leftItemId; }
            set { m_leftItemId = value; }
        }
        /// <summary>
        /// 右侧ItemrId
        /// </summary>
        private string m_rightItemId;
        /// <summary>
        /// 右侧ItemrId
        /// </summary>
        public string RightItemId
        {
            get { return m_rightItemId; }
            set { m_rightItemId = value; }
        }
        /// <summary>
        /// 左侧文本
        /// </summary>
        private string m_leftItemText;
        /// <summary>
        /// 左侧文本
        /// </summary>
        public string LeftItemText
        {
            get { return m_leftItemText; }
            set { m_leftItemText = value; }
        }
        /// <summary>
        /// 右侧文本
        /// </summary>
        private string m_rightItemText;
        /// <summary>
        /// 右侧文本
        /// </summary>
        public string RightItemText
        {
            get { return m_rightItemText; }
            set { m_rightItemText = value; }
        }
        /// <summary>
        /// 比较值
        /// </summary>
        private int m_value;
        /// <summary>
        /// 比较值
        /// </summary>
        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        /// <summary>
        /// The constructor takes both ids first and then both texts, so the third and fourth
        /// arguments are leftText and rightText. Callers must not interleave an id with its text.
        /// </summary>
        public PairwiseValue(string leftId, string rightId, string leftText, string rightText, int val)
        {
            LeftItemId = leftId;
            RightItemId = rightId;
            LeftItemText = leftText;
            RightItemText = rightText;
            // Value is an int, so a caller holding a fractional comparison value must convert it
            // before constructing.
            Value = val;
        }
    }
}
