using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.Base;
using System.Runtime.CompilerServices;
using AnpLib.Exceptions;

namespace AnpLib.Algorithm
{
    using System;
    using System.Collections.Generic;
    using AnpLib.Base;
    using AnpLib.Exceptions;

    /// <summary>
    /// Matrix Calculator
    /// </summary>
    public class MatrixCalculator
    {
        /// <summary>
        /// The class has no fields and every other member is static, so an instance carries no
        /// state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MatrixCalculator()
        {
        }

        /// <summary>
        /// Matrix power
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[][] Power(int[][] matrix, int power)
        {
            // Builds matrix^power by right-multiplying a clone by the original: count starts at 1
            // and each pass sets temp = temp × matrix. For power 3 this gives M, then M², then M³,
            // and stops once count reaches 3. A power of 0, 1 or any negative value returns the
            // plain clone. The input must be square, because SquareMulti sizes its result from the
            // row count.
            int[][] matrixTemp = null;

            // Cloning first means the result never shares rows with the caller's matrix, even when
            // no multiplication happens.
            matrixTemp = MatrixClone(matrix);

            int count = 1;
            while (true)
            {
                // At this test matrixTemp always equals matrix^count.
                if (count >= power)
                    break;

                matrixTemp = SquareMulti(matrixTemp, matrix);
                count++;
            }

            return matrixTemp;
        }

        /// <summary>
        /// Matrix power
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] Power(double[][] matrix, int power)
        {
            // Works like the int overload: it starts from a clone and right-multiplies by matrix
            // until count reaches power, so power ≤ 1 returns an unchanged copy.
            double[][] matrixTemp = null;

            matrixTemp = MatrixClone(matrix);

            int count = 1;
            while (true)
            {
                if (count >= power)
                    break;

                matrixTemp = SquareMulti(matrixTemp, matrix);
                count++;
            }

            return matrixTemp;
        }

        /// <summary>
        /// super matrix power
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] SuperMatrixPower(double[][] matrix, int power)
        {
            // Works like Power, except that each step multiplies the original on the left (matrix
            // × matrixSuper) instead of on the right. A power of 1 or less returns a copy of the
            // input.
            double[][] matrixSuper = null;

            matrixSuper = MatrixClone(matrix);

            int count = 1;
            while (true)
            {
                if (count >= power)
                    break;

                // Powers of one matrix commute, so the left-hand order gives the same product in
                // exact arithmetic; only the order of the floating-point sums differs.
                matrixSuper = SquareMulti(matrix, matrixSuper);
                count++;
            }

            return matrixSuper;
        }

        /// <summary>
        /// Matrix multi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] Multi(double[][] matrix1, double[][] matrix2)
        {
            // Handles the general m×p times p×n product, taking every dimension from the first row
            // of each operand. For example, a 2×3 matrix times a 3×4 matrix gives a 2×4 result.
            int m = matrix1.Length;
            int p = matrix2.Length;
            int n = matrix2[0].Length;

            // Only the first row of matrix1 is checked against the row count of matrix2, so the
            // rows after it are assumed to have the same length.
            if (matrix1[0].Length != p)
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_multicols_rows_not_equal"));

            double[][] matrixresult = new double[m][];

            for (int r = 0; r < m; r++)
            {
                matrixresult[r] = new double[n];
                for (int j = 0; j < n; j++)
                {
                    // The helper runs over matrix1[0].Length terms, and that count was just
                    // matched to p, so non-square operands work here.
                    matrixresult[r][j] = AValueOfMatrixMultiDouble(matrix1, matrix2, r, j);
                }
            }
            return matrixresult;
        }

        /// <summary>
        /// Matrix Square Multi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[][] SquareMulti(int[][] matrix1, int[][] matrix2)
        {
            // Treats both operands as n×n, where n is the row count of matrix1. Each entry is a
            // dot product over n terms, so matrix2 needs at least n rows and n columns.
            int jVarMaxRow = matrix1.Length;
            int[][] matrixResult = new int[jVarMaxRow][];

            for (int i = 0; i < jVarMaxRow; i++)
            {
                matrixResult[i] = new int[jVarMaxRow];
                for (int j = 0; j < jVarMaxRow; j++)
                {
                    matrixResult[i][j] = AValueOfMatrixMulti(matrix1, matrix2, i, j);
                }
            }
            return matrixResult;
        }

        /// <summary>
        /// Matrix Square Multi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] SquareMulti(double[][] matrix1, double[][] matrix2)
        {
            // The double counterpart of the int SquareMulti, with the same square-shape assumption
            // and a freshly allocated n×n result.
            int jVarMaxRow = matrix1.Length;
            double[][] matrixResult = new double[jVarMaxRow][];

            for (int i = 0; i < jVarMaxRow; i++)
            {
                matrixResult[i] = new double[jVarMaxRow];
                for (int j = 0; j < jVarMaxRow; j++)
                {
                    matrixResult[i][j] = AValueOfMatrixMultiSquare(matrix1, matrix2, i, j);
                }
            }
            return matrixResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int AValueOfMatrixMulti(object matrix1, object matrix2, int row, int col)
        {
            // Computes the dot product of row `row` of matrix1 with column `col` of matrix2. Its
            // length comes from the row count of matrix1, so it is correct only for square
            // operands. The parameters are typed object and cast on every access, so passing an
            // array of another type throws InvalidCastException.
            int i = ((int[][])matrix1).Length;
            int temp = 0;
            for (int k = 0; k < i; k++)
            {
                temp += ((int[][])matrix1)[row][k] * ((int[][])matrix2)[k][col];
            }
            return temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double AValueOfMatrixMultiSquare(object matrix1, object matrix2, int row, int col)
        {
            // The same dot product for double arrays, again running over the row count of matrix1.
            int i = ((double[][])matrix1).Length;
            double temp = 0;
            for (int k = 0; k < i; k++)
            {
                temp += (((double[][])matrix1)[row][k] * ((double[][])matrix2)[k][col]);
            }
            return temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double AValueOfMatrixMultiDouble(object matrix1, object matrix2, int row, int col)
        {
            // The length is the column count of matrix1's first row, which is what a rectangular
            // product needs. Multi checks this count against matrix2's row count before calling
            // here.
            int i = ((double[][])matrix1)[0].Length;
            double temp = 0;
            for (int k = 0; k < i; k++)
            {
                temp += (((double[][])matrix1)[row][k] * ((double[][])matrix2)[k][col]);
            }
            return temp;
        }

        /// <summary>
        /// Judge whether the matrix is identity matrix
        /// </summary>
        /// <param name="matrix">The matrix to be judged</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsIdentityMatrix(double[][] matrix)
        {
            // A null matrix, an empty matrix or an empty first row is never reported as the
            // identity.
            bool ident = true;

            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length == 0)
            {
                return false;
            }

            // Both loops are bounded by the row count, so only the leading n×n block is read, and
            // every row needs at least n entries.
            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix.Length; j++)
                {
                    if (i == j)
                    {
                        // A tolerance of 1e-100 is effectively an exact comparison for values of
                        // ordinary size.
                        if (Math.Abs(matrix[i][j] - 1) > 1e-100)
                        {
                            ident = false;
                            // This break leaves only the inner loop; the check on ident after it
                            // stops the outer loop as well.
                            break;
                        }
                    }
                    else
                    {
                        if (Math.Abs(matrix[i][j] - 0) > 1e-100)
                        {
                            ident = false;
                            break;
                        }
                    }
                }
                if (!ident)
                {
                    break;
                }
            }

            return ident;
        }

        /// <summary>
        /// Matrix power 3
        /// </summary>
        /// <param name="tarMatrix">The 0/1 matrix, replaced by its cube with items reduced to 0/1</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MatrixPower3(ref int[][] tarMatrix)
        {
            // Computes the Boolean cube of a 0/1 adjacency matrix. It first forms A·A reduced to
            // 0/1, then multiplies that by A and reduces again, so entry (i,j) becomes 1 when a
            // walk of exactly three steps leads from i to j. For a 3-cycle 0→1→2→0, the square has
            // 0→2, 1→0 and 2→1, and the cube is the identity. On a jagged array, GetLength(0) is
            // simply the number of rows.
            int rowCount = tarMatrix.GetLength(0);
            int[][] square = new int[rowCount][];
            int[][] result = new int[rowCount][];
            int value = 0;

            for (int i = 0; i < rowCount; i++)
            {
                square[i] = new int[rowCount];
            }

            for (int i = 0; i < rowCount; i++)
            {
                result[i] = new int[rowCount];
            }

            // Reducing each product entry to 0 or 1 keeps the second product on 0/1 operands, so
            // its sums stay no larger than rowCount.
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    value = 0;

                    for (int k = 0; k < rowCount; k++)
                    {
                        value += tarMatrix[i][k] * tarMatrix[k][j];
                    }
                    if (value != 0)
                    {
                        square[i][j] = 1;
                    }
                    else
                    {
                        square[i][j] = 0;
                    }
                }
            }

            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    value = 0;

                    for (int k = 0; k < rowCount; k++)
                    {
                        value += square[i][k] * tarMatrix[k][j];
                    }
                    if (value != 0)
                    {
                        result[i][j] = 1;
                    }
                    else
                    {
                        result[i][j] = 0;
                    }
                }
            }
            // Only the caller's reference is replaced; the array it held before is not modified.
            tarMatrix = result;
        }

        /// <summary>
        /// Matrix clone
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] MatrixClone(double[][] matrix)
        {
            // Makes a deep copy that keeps each row's own length, so jagged shapes survive the
            // copy. A null or empty matrix, or a null first row, gives null.
            double[][] newMatrix = null;

            if (matrix == null || matrix.Length == 0 || matrix[0] == null)
            {
                return null;
            }

            newMatrix = new double[matrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
            {
                // A null row anywhere after the first discards the partly built copy and also
                // gives null.
                if (matrix[i] == null)
                {
                    return null;
                }

                newMatrix[i] = new double[matrix[i].Length];
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    newMatrix[i][j] = matrix[i][j];
                }
            }

            return newMatrix;
        }

        /// <summary>
        /// Initialize a double matrix
        /// </summary>
        /// <param name="row">The row count of matrix</param>
        /// <param name="column">The col count of matrix</param>
        /// <param name="initToZero">if true,each item value is 0.Otherwise, the items have no initial value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] InitMatrix(int row, int column, bool initToZero = false)
        {
            // A new double array is zero-filled by the runtime, so every item is 0 whether or not
            // initToZero is set; the flag only adds an extra pass that writes zeros again.
            double[][] matrix = null;

            matrix = new double[row][];
            for (int i = 0; i < row; i++)
            {
                matrix[i] = new double[column];
            }

            if (initToZero)
            {
                for (int i = 0; i < row; i++)
                {
                    for (int j = 0; j < column; j++)
                    {
                        matrix[i][j] = 0;
                    }
                }
            }

            return matrix;
        }

        /// <summary>
        /// Matrix Clone
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[][] MatrixClone(int[][] matrix)
        {
            int[][] newMatrix = null;
            if (matrix == null || matrix.Length == 0 || matrix[0] == null)
            {
                return null;
            }

            newMatrix = new int[matrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
            {
                if (matrix[i] == null)
                {
                    return null;
                }
                newMatrix[i] = new int[matrix[i].Length];
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    newMatrix[i][j] = matrix[i][j];
                }
            }
            return newMatrix;
        }

        /// <summary>
        /// Normalize the colums of the given matrix.
        /// </summary>
        /// <param name="matrix">The target matrix</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] Normalize(double[][] matrix)
        {
            // Makes each column sum to 1 by dividing its entries by the column total. For example,
            // the column [2, 6] has total 8 and becomes [0.25, 0.75]. The column count comes from
            // the first row, so every row needs at least that many entries.
            double[][] newMatrix = null;
            double temp = 0;
            if (matrix == null || matrix.Length == 0)
            {
                return null;
            }
            if (matrix[0] != null)
            {
                newMatrix = InitMatrix(matrix.Length, matrix[0].Length, false);
            }
            else
            {
                return null;
            }

            for (int j = 0; j < matrix[0].Length; j++)
            {
                temp = 0;
                for (int i = 0; i < matrix.Length; i++)
                {
                    temp += matrix[i][j];
                }
                // A column whose total is within 1e-100 of zero becomes all zeros instead of being
                // divided by zero. This also catches columns whose mixed signs cancel out.
                if (Math.Abs(temp) < 1e-100)
                {
                    for (int i = 0; i < matrix.Length; i++)
                    {
                        newMatrix[i][j] = 0;
                    }
                }
                else
                {
                    for (int i = 0; i < matrix.Length; i++)
                    {
                        newMatrix[i][j] = matrix[i][j] / temp;
                    }
                }
            }

            return newMatrix;
        }

        /// <summary>
        /// Normalize all items with same column
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] NormalizeAllColumn(double[][] matrix)
        {
            // Replaces every non-zero column with the same vector: each row's sum over the
            // non-zero columns, divided by the grand total. For [[1,0,3],[1,0,1]] the row sums are
            // 4 and 2 and the total is 6, so the result is [[2/3,0,2/3],[1/3,0,1/3]]. Columns that
            // are all zero stay zero.
            double[][] newMatrix = null;
            if (matrix == null || matrix.Length == 0)
            {
                return null;
            }
            if (matrix[0] != null)
            {
                newMatrix = InitMatrix(matrix.Length, matrix[0].Length, false);
            }
            else
            {
                return null;
            }

            // GetZeroColumns called with true returns the indexes of non-zero columns in ascending
            // order. The checks above have already ruled out the inputs that would make it throw.
            List<int> nonZeroIndices = GetZeroColumns(matrix, true);

            // When every column is zero, the result is the zero matrix of the same shape.
            if (nonZeroIndices.Count == 0)
            {
                for (int i = 0; i < matrix.Length; i++)
                {
                    for (int j = 0; j < matrix[0].Length; j++)
                    {
                        newMatrix[i][j] = 0;
                    }
                }
                return newMatrix;
            }

            double[] rowSum = new double[matrix.Length];
            double[] weights = new double[matrix.Length];
            double sumAll = 0;

            for (int iRow = 0; iRow < matrix.Length; iRow++)
            {
                rowSum[iRow] = 0;
                for (int iCol = 0; iCol < matrix[iRow].Length; iCol++)
                {
                    // Entries in zero columns are skipped here. IndexOf scans the list once for
                    // every cell, so the cost grows with rows × columns × non-zero columns.
                    if (nonZeroIndices.IndexOf(iCol) < 0)
                    {
                        continue;
                    }
                    rowSum[iRow] += matrix[iRow][iCol];
                }
            }

            for (int i = 0; i < rowSum.Length; i++)
            {
                sumAll += rowSum[i];
            }

            for (int i = 0; i < weights.Length; i++)
            {
                // If the row sums cancel to about zero, every weight is 0 rather than a division
                // by zero.
                if (Math.Abs(sumAll) < 1e-100)
                {
                    weights[i] = 0;
                }
                else
                {
                    weights[i] = rowSum[i] / sumAll;
                }
            }

            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    if (nonZeroIndices.IndexOf(j) < 0)
                    {
                        newMatrix[i][j] = 0;
                        continue;
                    }
                    newMatrix[i][j] = weights[i];
                }
            }

            return newMatrix;
        }

        /// <summary>
        /// Power matrix of 4 limited
        /// </summary>
        /// <param name="matrix">The target matrix</param>
        /// <param name="power">power</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] Power4Limit(double[][] matrix, int power)
        {
            // Uses repeated squaring. Each pass replaces newMatrix with its square and doubles
            // powerCount, so at every loop test newMatrix equals matrix^powerCount. The loop runs
            // while powerCount ≤ power, so the exponent returned is the first power of two greater
            // than power. A power of 4 runs M→M²→M⁴→M⁸ and returns M⁸, a power of 1 returns M²,
            // and a power ≤ 0 returns the clone.
            double[][] newMatrix = null;
            double[][] matrixClone = null;

            newMatrix = MatrixClone(matrix);
            matrixClone = MatrixClone(matrix);

            int powerCount = 1;
            while (true)
            {
                if (powerCount > power)
                {
                    break;
                }

                // SquareMulti always allocates a fresh array, so the swap below only moves
                // references; the array left in matrixClone is overwritten on the next pass.
                matrixClone = SquareMulti(newMatrix, newMatrix);

                {
                    double[][] temp = newMatrix;
                    newMatrix = matrixClone;
                    matrixClone = temp;
                }

                powerCount = powerCount * 2;
            }

            return newMatrix;
        }

        /// <summary>
        /// Count of the non-zero items of the matrix, -1 if the matrix is empty.
        /// </summary>
        /// <param name="matrix">The matrix to be judged.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int NonZeroItemNumberOfMatrix(double[][] matrix)
        {
            // Counts entries whose magnitude is above 1e-100 and returns -1 for a null or empty
            // matrix or a null first row. The column bound comes from the first row.
            int ZeroVectorCount = 0;

            if (matrix == null || matrix.Length == 0 || matrix[0] == null)
            {
                return -1;
            }

            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix[0].Length; j++)
                {
                    // This method and ZeroItemNumberOfMatrix use strict comparisons on opposite
                    // sides of 1e-100. Together they cover every entry except those exactly at
                    // that magnitude, and NaN entries fall into neither count.
                    if (Math.Abs(matrix[i][j]) > 1e-100)
                    {
                        ZeroVectorCount++;
                    }
                }
            }

            return ZeroVectorCount;
        }

        /// <summary>
        /// Count of the zero items of the matrix, -1 if the matrix is empty.
        /// </summary>
        /// <param name="matrix">The matrix to be judged.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ZeroItemNumberOfMatrix(double[][] matrix)
        {
            // Returns -1 under the same conditions as NonZeroItemNumberOfMatrix and otherwise
            // counts entries below 1e-100 in magnitude, reading as many columns per row as the
            // first row has.
            if (matrix == null || matrix.Length == 0 || matrix[0] == null)
            {
                return -1;
            }

            int ZeroVectorCount = 0;

            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix[0].Length; j++)
                {
                    if (Math.Abs(matrix[i][j]) < 1e-100)
                    {
                        ZeroVectorCount++;
                    }
                }
            }

            return ZeroVectorCount;
        }

        /// <summary>
        /// Matrix addition
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] Add(double[][] matrix1, double[][] matrix2)
        {
            // Returns null if either operand is null, has no rows or has an empty first row.
            // Shapes are compared only through the row counts and the first-row lengths.
            double[][] newMatrix = null;
            if (matrix1 != null && matrix1.Length != 0 && matrix2 != null && matrix2.Length != 0 && matrix1[0] != null && matrix1[0].Length != 0 && matrix2[0] != null && matrix2[0].Length != 0)
            {
                if (matrix1.Length != matrix2.Length || matrix1[0].Length != matrix2[0].Length)
                {
                    return null;
                }
                // The result takes the shape of matrix1, and every row of both operands must be at
                // least as long as the first row.
                newMatrix = InitMatrix(matrix1.Length, matrix1[0].Length, false);


                for (int i = 0; i < matrix1.Length; i++)
                {
                    for (int j = 0; j < matrix1[0].Length; j++)
                    {
                        newMatrix[i][j] = matrix1[i][j] + matrix2[i][j];
                    }
                }
            }
            return newMatrix;
        }

        /// <summary>
        /// Matrix addition,assume the two matrix are square matrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] SquareAdd(double[][] matrix1, double[][] matrix2)
        {
            // Only the row counts are compared. The column loop runs to the row count, while the
            // result rows take matrix1[0].Length, so the first row needs at least as many columns
            // as there are rows.
            double[][] newMatrix = null;
            if (matrix1 != null && matrix1.Length != 0 && matrix2 != null && matrix2.Length != 0 && matrix1[0] != null && matrix1[0].Length != 0 && matrix2[0] != null && matrix2[0].Length != 0)
            {
                if (matrix1.Length != matrix2.Length)
                {
                    return null;
                }
                newMatrix = InitMatrix(matrix1.Length, matrix1[0].Length, false);

                for (int i = 0; i < matrix1.Length; i++)
                {
                    for (int j = 0; j < matrix1.Length; j++)
                    {
                        newMatrix[i][j] = matrix1[i][j] + matrix2[i][j];
                    }
                }
            }
            return newMatrix;
        }

        /// <summary>
        /// Matrix subtract
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] MatrixSubtract(double[][] matrix1, double[][] matrix2)
        {
            // Uses the same null, empty and shape checks as Add, then computes matrix1 − matrix2
            // entry by entry into a new matrix.
            double[][] newMatrix = null;
            if (matrix1 != null && matrix1.Length != 0 && matrix2 != null && matrix2.Length != 0 && matrix1[0] != null && matrix1[0].Length != 0 && matrix2[0] != null && matrix2[0].Length != 0)
            {
                if (matrix1.Length != matrix2.Length || matrix1[0].Length != matrix2[0].Length)
                {
                    return null;
                }
                newMatrix = InitMatrix(matrix1.Length, matrix1[0].Length, false);


                for (int i = 0; i < matrix1.Length; i++)
                {
                    for (int j = 0; j < matrix1[0].Length; j++)
                    {
                        newMatrix[i][j] = matrix1[i][j] - matrix2[i][j];
                    }
                }
            }
            return newMatrix;
        }

        /// <summary>
        /// Maximum item of a double matrix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double MaximumItem(double[][] matrix)
        {
            // Throws MatrixCalcException for a null or empty matrix or a null first row, and an
            // empty first row fails when matrix[0][0] is read.
            double max = 0;
            if (matrix == null || matrix.Length == 0 || matrix[0] == null)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }

            // Seeding with a real entry instead of 0 keeps all-negative input correct: [[-3,-1]]
            // gives -1. Rows are walked at their own lengths, so jagged input is allowed.
            max = matrix[0][0];
            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    if (matrix[i][j] > max)
                    {
                        max = matrix[i][j];
                    }
                }
            }

            return max;
        }

        /// <summary>
        /// The maxmum item of each column and return as an array.
        /// </summary>
        /// <param name="matrix">The matrix to do calculation with.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[] MaxmumOfEachColumn(double[][] matrix)
        {
            // Each of the three checks throws the same MatrixCalcException, so callers cannot tell
            // which condition failed.
            double[] maxes;
            double max;
            if (matrix == null)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }
            if (matrix.Length == 0)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }
            if (matrix[0] == null)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }

            // The number of columns comes from the first row. Each maximum starts from row 0 and
            // compares the remaining rows, so [[1,5],[4,2]] gives [4,5].
            maxes = new double[matrix[0].Length];

            for (int j = 0; j < matrix[0].Length; j++)
            {
                max = matrix[0][j];
                for (int i = 1; i < matrix.Length; i++)
                {
                    if (matrix[i][j] > max)
                    {
                        max = matrix[i][j];
                    }
                }
                maxes[j] = max;
            }

            return maxes;
        }

        /// <summary>
        /// Returns the indexes of columns whose items are all zero, or of the other columns if isNonZero is true.
        /// </summary>
        /// <param name="matrix">Matrix</param>
        /// <param name="isNonZero">if true, the indexes of the non-zero columns are returned.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> GetZeroColumns(double[][] matrix, bool isNonZero = false)
        {
            // A column counts as zero when every entry is within 1e-100 of zero. Both lists are
            // filled in ascending column order, and the flag selects which one is returned.
            if (matrix == null || matrix.Length == 0 || matrix[0] == null)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }

            List<int> zerosCols = new List<int>();
            List<int> nonZeroCols = new List<int>();

            for (int iCol = 0; iCol < matrix[0].Length; iCol++)
            {
                bool isZeroCol = true;
                for (int iRow = 0; iRow < matrix.Length; iRow++)
                {
                    // No break is taken here, so every column is scanned in full even after a
                    // non-zero entry is found.
                    if (Math.Abs(matrix[iRow][iCol]) > 1e-100)
                    {
                        isZeroCol = false;
                    }
                }
                if (isZeroCol)
                {
                    zerosCols.Add(iCol);
                }
                else
                {
                    nonZeroCols.Add(iCol);
                }
            }

            if (isNonZero)
            {
                return nonZeroCols;
            }
            else
            {
                return zerosCols;
            }
        }

        /// <summary>
        /// The maxmum item of each row and return as an array.
        /// </summary>
        /// <param name="matrix">The matrix to do calculation with.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[] MaxmumOfEachRow(double[][] matrix)
        {
            // Every row is scanned to the first row's length, starting from its own entry 0, so
            // each row must be at least that long and non-empty.
            double[] maxes;
            double max;
            if (matrix == null)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }
            if (matrix.Length == 0)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }
            if (matrix[0] == null)
            {
                throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_data_error"));
            }

            maxes = new double[matrix.Length];

            for (int i = 0; i < matrix.Length; i++)
            {
                max = matrix[i][0];

                for (int j = 1; j < matrix[0].Length; j++)
                {
                    if (matrix[i][j] > max)
                    {
                        max = matrix[i][j];
                    }
                }

                maxes[i] = max;
            }

            return maxes;
        }

        /// <summary>
        /// Split a matrix into four blocks: upper left, upper right, lower left and lower right.
        /// </summary>
        /// <param name="matrix">The matrix to split</param>
        /// <param name="upperLeftIndices">The indexes that form the upper left block</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<double[][]> SplitMatrixTo2X2BlockMatrix(double[][] matrix, List<int> upperLeftIndices)
        {
            // Splits a square matrix into four blocks. The given indexes form the upper-left rows
            // and columns, and their complement forms the lower-right. With a 3×3 matrix and
            // upperLeftIndices [2], the complement is [0,1], UpperLeft is [[m22]], UpperRight is
            // [[m20,m21]], LowerLeft is [[m02],[m12]], and LowerRight is the top-left 2×2 block.
            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length == 0)
            {
                return null;
            }

            List<double[][]> ret = new List<double[][]>();

            List<int> lowerRightIndices = new List<int>();

            // The complement is built from row indexes in ascending order, while the upper-left
            // indexes keep the order the caller gave. A repeated index repeats its row and column
            // inside the blocks.
            for (int i = 0; i < matrix.Length; i++)
            {
                if (upperLeftIndices.IndexOf(i) < 0)
                {
                    lowerRightIndices.Add(i);
                }
            }

            int upperLeftSize = upperLeftIndices.Count;
            int lowerRightSize = lowerRightIndices.Count;

            double[][] UpperLeft = InitMatrix(upperLeftSize, upperLeftSize, false);
            double[][] UpperRight = InitMatrix(upperLeftSize, lowerRightSize, false);
            double[][] LowerLeft = InitMatrix(lowerRightSize, upperLeftSize, false);
            double[][] LowerRight = InitMatrix(lowerRightSize, lowerRightSize, false);

            for (int i = 0; i < upperLeftSize; i++)
            {
                int upperLeftRow = upperLeftIndices[i];
                for (int j = 0; j < upperLeftSize; j++)
                {
                    int upperLeftCol = upperLeftIndices[j];

                    UpperLeft[i][j] = matrix[upperLeftRow][upperLeftCol];
                }

                for (int j = 0; j < lowerRightSize; j++)
                {
                    int iLowerRightCol = lowerRightIndices[j];
                    UpperRight[i][j] = matrix[upperLeftRow][iLowerRightCol];
                }
            }

            for (int i = 0; i < lowerRightSize; i++)
            {
                int iLowerRightRow = lowerRightIndices[i];
                for (int j = 0; j < upperLeftSize; j++)
                {
                    int upperLeftCol = upperLeftIndices[j];

                    LowerLeft[i][j] = matrix[iLowerRightRow][upperLeftCol];
                }

                for (int j = 0; j < lowerRightSize; j++)
                {
                    int iLowerRightCol = lowerRightIndices[j];
                    LowerRight[i][j] = matrix[iLowerRightRow][iLowerRightCol];
                }
            }

            // Callers read the blocks by position: 0 is upper left, 1 is upper right, 2 is lower
            // left and 3 is lower right.
            ret.Add(UpperLeft);
            ret.Add(UpperRight);
            ret.Add(LowerLeft);
            ret.Add(LowerRight);

            return ret;
        }

        /// <summary>
        /// inverse matrix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] InverseMatrix(double[][] matrix)
        {
            // A null or empty matrix returns an empty array rather than null or an exception. A
            // non-square matrix, or one found to be singular, throws MatrixCalcException.
            double[][] retMatrix = null;
            int jVarMatrixRow = 0;
            double determinant;
            if (matrix == null || matrix.Length == 0)
            {
                return new double[0][];
            }
            else
            {
                jVarMatrixRow = matrix.Length;
                for (int i = 0; i < matrix.Length; i++)
                {
                    if (matrix[i].Length != jVarMatrixRow)
                    {
                        throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_square_matrix_required"));
                    }
                }
                // An order-1 matrix is inverted directly as a reciprocal. AdjointMatrix of a 1×1
                // matrix would produce a 0×0 minor, whose determinant is 0.
                if (jVarMatrixRow == 1)
                {
                    if (Math.Abs(matrix[0][0]) < 1e-100)
                    {
                        throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_has_no_inverse_matrix"));
                    }

                    retMatrix = new double[1][];
                    retMatrix[0] = new double[1];
                    retMatrix[0][0] = 1 / matrix[0][0];
                    return retMatrix;
                }
                else
                {
                    // The inverse is the adjugate divided by the determinant. Both come from
                    // recursive cofactor expansion, whose cost grows factorially with the order,
                    // so this path suits only small matrices.
                    retMatrix = AdjointMatrix(matrix);
                    determinant = Determinant(matrix);
                    // The singularity test is relative to the product of the row lengths, which
                    // bounds the determinant, so a matrix of small scale is not rejected only for
                    // its scale, while one that is singular but for rounding still is.
                    double scale = 1;
                    // The scale is the product of the Euclidean row norms. For [[2,0],[0,3]] it is
                    // 2·3 = 6, equal to |det|. A zero row makes both the scale and the determinant
                    // 0, and 0 ≤ 0 throws.
                    foreach (double[] row in matrix)
                    {
                        scale *= Math.Sqrt(row.Sum(item => item * item));
                    }
                    if (Math.Abs(determinant) <= Const.DoubleDeltaMorePrecise * scale)
                    {
                        throw new MatrixCalcException(StringResourcesManager.GetStringFromError("matrix_has_no_inverse_matrix"));
                    }
                    else
                    {
                        // The division happens in place on the array returned by AdjointMatrix,
                        // which is newly allocated, so the input is untouched.
                        for (int i = 0; i < retMatrix.Length; i++)
                        {
                            for (int j = 0; j < retMatrix[i].Length; j++)
                            {
                                retMatrix[i][j] = retMatrix[i][j] / determinant;
                            }
                        }
                    }
                }
            }
            return retMatrix;
        }


        /// <summary>
        /// Calculate the value of deterninate of a matrix
        /// </summary>
        /// <param name="matrix">The matrix to do the calculation</param>
        /// <returns>The value of desterminat of the matrix</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Determinant(double[][] matrix)
        {
            // Assumes a square matrix with no shape checks. Orders 1 and 2 are solved directly,
            // and larger orders recurse through minors until they reach order 2.
            double sum = 0;
            double changeSign = 1;
            double[][] retMatrix;

            // define a 0 order matrix determinate is 0.
            if (matrix.Length == 0)
            {
                return 0;
            }

            // if the order of matrix is 1, the matrix only has a element, return it
            if (matrix.Length == 1)
            {
                return matrix[0][0];
            }
            // if the order of matrix is 2, calculate the determinate directly
            else if (matrix.Length == 2)
            {
                return matrix[0][0] * matrix[1][1] - matrix[0][1] * matrix[1][0];
            }
            else
            {
                // expand along the first row
                for (int i = 0; i < matrix.Length; i++)
                {
                    // A new (n−1)×(n−1) minor is allocated for each column of the first row, so
                    // every recursion level allocates n minors.
                    retMatrix = new double[matrix.Length - 1][];
                    for (int j = 0; j < matrix.Length - 1; j++)
                    {
                        retMatrix[j] = new double[matrix.Length - 1];
                    }

                    for (int j = 0; j < retMatrix.Length; j++)
                    {
                        for (int k = 0; k < retMatrix.Length; k++)
                        {
                            // The minor drops row 0 and column i: source rows start at j+1, and
                            // source columns at k or above shift by one. For a 3×3 matrix with i =
                            // 1, it takes columns 0 and 2 of rows 1 and 2.
                            retMatrix[j][k] = matrix[j + 1][k >= i ? k + 1 : k];
                        }
                    }

                    // changeSign takes the values +1, −1, +1, … , which matches the cofactor sign
                    // (−1)^i for first-row entries.
                    sum += matrix[0][i] * changeSign * Determinant(retMatrix);
                    changeSign *= -1;
                }
            }

            return sum;
        }

        /// <summary>
        /// calculate the adjoint matrix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[][] AdjointMatrix(double[][] matrix)
        {
            // Builds the adjugate, which is the transpose of the cofactor matrix. For
            // [[a,b],[c,d]] it returns [[d,−b],[−c,a]].
            double[][] retMatrix;
            double[][] actualMatrix;

            retMatrix = new double[matrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
            {
                retMatrix[i] = new double[matrix[i].Length];
            }

            for (int j = 0; j < retMatrix.Length; j++)
            {
                for (int i = 0; i < retMatrix.Length; i++)
                {
                    actualMatrix = new double[retMatrix.Length - 1][];
                    for (int k = 0; k < retMatrix.Length - 1; k++)
                    {
                        // Minor rows take their length from the input rows minus one, so a square
                        // input is assumed.
                        actualMatrix[k] = new double[retMatrix[k].Length - 1];
                    }

                    for (int k = 0; k < actualMatrix.Length; k++)
                    {
                        for (int k2 = 0; k2 < actualMatrix.Length; k2++)
                        {
                            // Skipping source row j and column i gives the minor of entry (j,i),
                            // which is stored at [i][j]; that swap performs the transpose. Check
                            // with i=0, j=1 on [[a,b],[c,d]]: the minor is [b], and its sign is
                            // negative.
                            actualMatrix[k][k2] = matrix[k < j ? k : k + 1][k2 < i ? k2 : k2 + 1];
                        }
                    }

                    retMatrix[i][j] = (i + j) % 2 == 0 ? (1) * Determinant(actualMatrix) : (-1) * Determinant(actualMatrix);
                }
            }

            return retMatrix;
        }

        /// <summary>
        /// check if a matrix is irreducible
        /// </summary>
        /// <param name="matrix">the matrix to be checked</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMatrixIrreducible(double[][] matrix)
        {
            // Treats the matrix as a directed graph with an edge r→c wherever the entry is
            // positive. It returns true only when every node reaches every node, itself included,
            // by a walk of 1 to n steps.
            int[][] matrix4Check;

            int n = 0;
            bool ret = true;

            // Gen reachability matrix from the adjacency matrix
            matrix4Check = GenReachabilityMatrix(GenAdjacencyMatrix(matrix));

            n = matrix4Check.Length;

            // The diagonal must be 1 as well, so a 1×1 matrix counts as irreducible only if its
            // single entry is positive. Example: [[0,1],[1,0]] passes, because A² is the identity.
            // [[1,1],[0,1]] fails, because node 1 never reaches node 0.
            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    // The method returns at the first unreachable pair without scanning the rest.
                    if (matrix4Check[r][c] == 1)
                    {
                        continue;
                    }
                    else
                    {
                        ret = false;
                        return ret;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// generate adjacency matrix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int[][] GenAdjacencyMatrix(object m4Check)
        {
            // Entries strictly above 0 become 1, and zero or negative entries become 0. The size
            // is taken from the row count, so the input is assumed to be square.
            int n;
            int[][] _RET;

            n = ((double[][])m4Check).Length;
            _RET = new int[n][];

            for (int r = 0; r < n; r++)
            {
                _RET[r] = new int[n];
            }

            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    if (((double[][])m4Check)[r][c] > 0)
                    {
                        _RET[r][c] = 1;
                    }
                    else
                    {
                        _RET[r][c] = 0;
                    }
                }
            }

            return _RET;
        }

        /// <summary>
        /// Gen reachability Matrix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int[][] GenReachabilityMatrix(object matrixAdjacency)
        {
            // Collects the adjacency matrix A followed by A², A³ … Aⁿ. Each Power call starts
            // again from A, which makes about n²/2 matrix products in total. A nonzero entry in Aᵏ
            // means that at least one walk of k steps joins the pair.
            int n;
            List<int[][]> ml;
            int[][] mr;
            int[][] _RET;

            n = ((int[][])matrixAdjacency).Length;
            ml = new List<int[][]>(n);

            ml.Add(MatrixClone((int[][])matrixAdjacency));

            for (int i = 2; i <= n; i++)
            {
                mr = Power((int[][])matrixAdjacency, i);
                ml.Add(mr);
            }

            // Starts from a copy of A and ORs in A² through Aⁿ, so an entry is 1 when some walk of
            // 1 to n steps exists. For n = 1 the loop does not run and the result is just A.
            _RET = MatrixClone((int[][])matrixAdjacency);
            for (int i = 1; i <= n - 1; i++)
            {
                _RET = MatrixRelationSum(_RET, ml[i]);
            }
            return _RET;
        }

        /// <summary>
        /// sum method
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int[][] MatrixRelationSum(object matrixResult, object mi)
        {
            // Merges mi into matrixResult in place as a Boolean OR, and any nonzero walk count in
            // mi counts as 1. Both arguments must be n×n int arrays, where n is the row count of
            // matrixResult.
            int n;

            n = ((int[][])matrixResult).Length;

            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    // An entry that is already 1 stays 1, and a 0 becomes 1 only where mi is
                    // nonzero.
                    if (((int[][])matrixResult)[r][c] == 0)
                    {
                        ((int[][])matrixResult)[r][c] = ((int[][])mi)[r][c] == 0 ? 0 : 1;
                    }
                    else
                    {
                        ((int[][])matrixResult)[r][c] = 1;
                    }
                }
            }
            // The returned array is the same object that was passed in. GenReachabilityMatrix
            // hands in its own clone, so the adjacency matrix is never changed.
            return (int[][])matrixResult;
        }
    }
}
