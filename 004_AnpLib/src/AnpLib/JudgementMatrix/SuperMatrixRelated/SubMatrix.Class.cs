/*
 * Stores one rectangular block of a blocked super matrix, together with the block's row and column
 * position in the grid.
 */
using AnpLib.DataStructure;
using AnpLib.Exceptions;

namespace AnpLib.JudgementMatrix.SuperMatrixRelated
{
    public class SubMatrix
    {
        private double[][] _matrix;
        private int _row, _column;

        public int Row { get { return _row; } set { _row = value; } }
        public int Column { get { return _column; } set { _column = value; } }

        /// <summary>
        /// Returns the internal array itself, so writes through it change the block's values.
        /// </summary>
        public double[][] Matrix { get { return _matrix; } }

        public SubMatrix(int row, int column, int rowDimense, int colDimense)
        {
            Column = column;
            Row = row;
            _matrix = new double[rowDimense][];
            for (int i = 0; i < rowDimense; i++)
            {
                _matrix[i] = new double[colDimense];
            }
        }

        /// <summary>
        /// Indexes elements within the block, while Row and Column give the block's position in the
        /// grid.
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                return _matrix[row][column];
            }
            set
            {
                _matrix[row][column] = value;
            }
        }
    }
}
