/*
 * Pairs a count with a piece of text in a mutable holder. Neither value is checked, so a negative
 * count or null text is kept exactly as given.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 单元总格显示数量类
    /// </summary>
    public class MaxInfluencedItem
    {
        /// <summary>
        /// 显示数量
        /// </summary>
        private int m_showCount;
        /// <summary>
        /// 显示数量
        /// </summary>
        public int ShowCount
        {
            get { return m_showCount; }
            set { m_showCount = value; }
        }
        /// <summary>
        /// 显示文本
        /// </summary>
        private string m_textContent;
        /// <summary>
        /// 显示文本
        /// </summary>
        public string TextContent
        {
            get { return m_textContent; }
            set { m_textContent = value; }
        }
        /// <summary>
        /// Both arguments go through the public setters, which only assign the fields, so later
        /// property writes replace them freely.
        /// </summary>
        public MaxInfluencedItem(int count, string text)
        {
            ShowCount = count;
            TextContent = text;
        }
    }
}
