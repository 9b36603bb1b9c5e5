namespace yaanp.DataStructures
{
    /// <summary>
    /// 表格行列数据类，表示第几行和第几列
    /// </summary>
    public class RowColumn
    {
        /// <summary>
        /// 行
        /// </summary>
        private int m_row;
        /// <summary>
        /// 行
        /// </summary>
        public int Row
        {
            get { return m_row; }
            set { m_row = value; }
        }
        /// <summary>
        /// 列
        /// </summary>
        private int m_column;
        /// <summary>
        /// 列
        /// </summary>
        public int Column
        {
            get { return m_column; }
            set { m_column = value; }
        }
        /// <summary>
        /// Row and column are stored as given. Negative values are accepted, and nothing ties them
        /// to a matrix size. As a class, one instance can be shared and changed by several holders.
        /// </summary>
        public RowColumn(int row, int column)
        {
            Row = row;
            Column = column;
        }
    }
}
