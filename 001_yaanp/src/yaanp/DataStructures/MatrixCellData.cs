/*
 * Holds one matrix cell as a mutable pair: a RowColumn giving its position and a double giving its
 * value.
 */
namespace yaanp.DataStructures
{
    public class MatrixCellData
    {
        /// <summary>
        /// 矩阵数据的行列
        /// </summary>
        private RowColumn m_changedRowColumn;
        /// <summary>
        /// 矩阵数据的行列
        /// </summary>
        public RowColumn ChangedRowColumn
        {
            get { return m_changedRowColumn; }
            set { m_changedRowColumn = value; }
        }
        /// <summary>
        /// 矩阵数据的值
        /// </summary>
        private double m_value;
        /// <summary>
        /// 矩阵数据的值
        /// </summary>
        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        /// <summary>
        /// rc is stored by reference with no null check, so later changes to that RowColumn's Row
        /// or Column also show through ChangedRowColumn.
        /// </summary>
        public MatrixCellData(RowColumn rc, double val)
        {
            ChangedRowColumn = rc;
            Value = val;
        }
    }
}
