/*
 * Computes limit matrices of square matrices and reads weight vectors out of them, delegating
 * every matrix primitive to MatrixCalculator. CalcLimitMatrixStandard is the central routine. It
 * sends a matrix whose powers vanish to CalcLimitMatrixHiearhcy. Otherwise it multiplies by the
 * matrix until successive results agree or repeat, with DistanceOfColumns as the equality test.
 * CalcLimitMatrixSinks and CalcLimitMatrixNewHierarchy split a matrix into 2×2 blocks by a column
 * partition, solve blocks through CalcLimitMatrixStandard and write the pieces back at their
 * original indices. CalcWeightsFromLimitMatrix consumes a finished limit matrix; the class keeps
 * no state, so calls need no order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.DataStructure;

namespace AnpLib.Algorithm
{
    /// <summary>
    /// 提供计算极限矩阵的类
    /// </summary>
    public class LimitMatrixCalculator
    {
        /// <summary>
        /// 列比例的计算方法
        /// </summary>
        public enum ColumnScaleType
        {
            /// <summary>
            /// Divides the whole normalized matrix by its single largest entry before comparing.
            /// </summary>
            All,
            /// <summary>
            /// Divides each normalized column by that column's own largest entry; every call inside
            /// this class uses this value.
            /// </summary>
            Column
        }

        /// <summary>
        /// 计算方正的极限矩阵
        /// </summary>
        /// <param name="matrix">方正</param>
        /// <param name="normalize">是否将列进行规范化</param>
        /// <returns>极限矩阵</returns>
        public static double[][] CalcLimitMatrixHiearhcy(double[][] matrix, bool normalize = true)
        {
            int matrixSize;
            double[][] lastB, nextB, nextM;

            // Invalid input yields null here rather than an exception, and only the first row's
            // length is checked against the row count.
            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length != matrix.Length)
                return null;

            matrixSize = matrix.Length;

            // The matrix counts as hierarchical only if its power with exponent n+1 has no nonzero
            // entry; otherwise null is returned, and CalcLimitMatrixNewHierarchy passes that null
            // on to its own caller.
            if (MatrixCalculator.NonZeroItemNumberOfMatrix(
                    MatrixCalculator.Power4Limit(matrix, matrixSize + 1) as double[][]) != 0)
                return null;

            // nextB accumulates the running sum and lastB holds the most recent power.
            nextB = MatrixCalculator.MatrixClone(matrix) as double[][];
            lastB = MatrixCalculator.MatrixClone(matrix) as double[][];

            // Runs n-2 times, so the sum covers M through M^(n-1): for n=3 the single pass leaves
            // M + M·M, and for n of 1 or 2 the loop is skipped and M itself is returned.
            for (var i = 0; i < matrixSize - 2; i++)
            {
                nextM = MatrixCalculator.SquareMulti(lastB, matrix) as double[][];
                nextB = MatrixCalculator.SquareAdd(nextB, nextM) as double[][];
                lastB = nextM;
            }

            if (normalize) return MatrixCalculator.Normalize(nextB) as double[][];
            return nextB;
        }

        /// <summary>
        /// 计算一般矩阵的极限矩阵
        /// </summary>
        /// <param name="matrix">矩阵数据</param>
        /// <param name="normalize">是否将列进行标准化</param>
        /// <param name="isHiearhcy">是否是方正</param>
        /// <param name="cycleTimes">周期</param>
        /// <returns></returns>
        public static double[][] CalcLimitMatrixStandard(double[][] matrix, bool normalize, out bool isHiearhcy,
            out int cycleTimes)
        {
            int matrixSize;
            double[][] lastB, nextB, limitB;

            List<double[][]> lambdaList;
            List<double[][]> bList;

            // Unlike the hierarchy routine, invalid input throws here instead of returning null.
            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length == 0 ||
                matrix.Length != matrix[0].Length)
                throw new Exceptions.InvalidateMatrixDataException("非法的矩阵数据或空矩阵");

            matrixSize = matrix.Length;

            // The exponent grows with the square of the size, e.g. 190 for a 3×3 matrix; if even
            // that power is all zero, exponent n is tried, and zero there too sends the matrix to
            // CalcLimitMatrixHiearhcy with cycleTimes -1.
            var power = 20 * matrixSize * matrixSize + 10;

            lastB = MatrixCalculator.Power4Limit(matrix, power) as double[][];
            if (MatrixCalculator.NonZeroItemNumberOfMatrix(lastB) == 0)
            {
                // When the high power vanishes but the n-th power does not, lastB keeps the n-th
                // power and the general path continues from it.
                power = matrixSize;
                lastB = MatrixCalculator.Power4Limit(matrix, power) as double[][];
                if (MatrixCalculator.NonZeroItemNumberOfMatrix(lastB) == 0)
                {
                    isHiearhcy = true;
                    cycleTimes = -1;
                    return CalcLimitMatrixHiearhcy(matrix, normalize);
                }
            }

            isHiearhcy = false;

            // lambdaList and later bList hold successive products starting from lastB, so each
            // index counts one more multiplication by matrix.
            lambdaList = new List<double[][]> {lastB};

            // At most n-1 further products are formed, stopping once the newest two agree within
            // 1e-12. The last one then goes through Normalize and NormalizeAllColumn whatever the
            // normalize flag says, with cycleTimes -1.
            if (MatrixCalculator.IsMatrixIrreducible(matrix))
            {
                for (var i = 0; i < matrixSize - 1; i++)
                {
                    lambdaList.Add(
                        MatrixCalculator.SquareMulti(matrix, lambdaList[lambdaList.Count - 1]) as double[][]);
                    if (DistanceOfColumns(lambdaList[lambdaList.Count - 1], lambdaList[lambdaList.Count - 2],
                            ColumnScaleType.Column) < 1e-12)
                        break;
                }

                limitB = MatrixCalculator.Normalize(lambdaList[lambdaList.Count - 1]) as double[][];
                limitB = MatrixCalculator.NormalizeAllColumn(limitB) as double[][];
                cycleTimes = -1;
                return limitB;
            }

            // Reached only for a matrix that is not irreducible, so lambdaList still holds just
            // lastB and the loop starts with index 0.
            bList = new List<double[][]>(lambdaList);
            var lambdaCount = lambdaList.Count;

            // Each pass appends exactly one product, so bList[index + 1] is always the newest
            // entry; 1000 caps the number of passes.
            for (var index = lambdaCount - 1; index < 1000; index++)
            {
                bList.Add(MatrixCalculator.SquareMulti(matrix, bList[index]) as double[][]);

                // The newest product matches its predecessor after column scaling, so it is taken
                // as the limit and cycleTimes is -1.
                if (DistanceOfColumns(bList[index], bList[index + 1], ColumnScaleType.Column) < 1e-12)
                {
                    limitB = MatrixCalculator.Normalize(bList[index + 1]) as double[][];
                    limitB = MatrixCalculator.NormalizeAllColumn(limitB) as double[][];
                    cycleTimes = -1;
                    return limitB;
                }

                // Searches backwards for an earlier entry equal to the newest; the nearest match
                // starts a cycle that ends one before the newest. Example: six entries with a
                // match at index 2 give cycleStart 2, cycleEnd 4 and period 3.
                nextB = bList[bList.Count - 1];
                var cycleStart = -1;
                var cycleEnd = -1;
                for (var x = bList.Count - 2; x >= 0; x--)
                {
                    if (DistanceOfColumns(nextB, bList[x], ColumnScaleType.Column) < 1e-12)
                    {
                        cycleStart = x;
                        cycleEnd = bList.Count - 2;
                        break;
                    }
                }

                // No repeat yet, so the next pass multiplies again.
                if (cycleStart < 0 || cycleEnd < 0)
                    continue;

                // Zeroed explicitly so the cycle sum starts from zero whatever InitMatrix fills in
                // with its false flag.
                var averageB = MatrixCalculator.InitMatrix(matrix.Length, matrix.Length, false);
                for (var i = 0; i < matrixSize; i++)
                {
                    for (var j = 0; j < matrixSize; j++)
                        averageB[i][j] = 0;
                }

                // Summing the cycle members and dividing by the period gives their average; with
                // period 3 this is (bList[2] + bList[3] + bList[4]) / 3.
                for (var k = cycleStart; k <= cycleEnd; k++)
                    averageB = MatrixCalculator.SquareAdd(averageB, bList[k]) as double[][];

                var period = cycleEnd - cycleStart + 1;
                for (var i = 0; i < matrixSize; i++)
                {
                    for (var j = 0; j < matrixSize; j++)
                        averageB[i][j] = averageB[i][j] / period;
                }

                // In the general path only this cycle average honours the normalize flag; the
                // converged results above are always normalized.
                if (normalize)
                {
                    averageB = MatrixCalculator.Normalize(averageB) as double[][];
                    averageB = MatrixCalculator.NormalizeAllColumn(averageB) as double[][];
                }

                // cycleTimes carries the period here, while -1 marks every non-cyclic result.
                cycleTimes = period;
                return averageB;
            }

            // Reached only after 1000 passes without convergence or repeat; lambdaList's last
            // entry is still lastB, and cycleTimes -1000 marks this outcome.
            limitB = MatrixCalculator.Normalize(lambdaList[lambdaList.Count - 1]) as double[][];
            limitB = MatrixCalculator.NormalizeAllColumn(limitB) as double[][];
            cycleTimes = -1000;
            return limitB;
        }

        /// <summary>
        /// 从极限矩阵获取指定列或者多列加权的结果
        /// </summary>
        /// <param name="limitMatrix">极限矩阵</param>
        /// <param name="isHiearhcy">矩阵是否是方正</param>
        /// <param name="columns">若矩阵是方正，这些是欲加权的列序号</param>
        /// <returns></returns>
        public static double[] CalcWeightsFromLimitMatrix(double[][] limitMatrix, bool isHiearhcy, List<int> columns)
        {
            // Only the first row's length is compared with the row count.
            if (limitMatrix == null || limitMatrix.Length == 0 || (limitMatrix.Length != limitMatrix[0].Length))
                return null;

            // Hierarchy mode needs at least one column index; null or an empty list gives null.
            if (isHiearhcy)
            {
                if (columns == null || columns.Count == 0)
                    return null;
            }

            var result = new double[limitMatrix.Length];

            // Picks one column: rows are scanned from last to first, and in the first row holding
            // an entry above 1e-100 in magnitude, the leftmost such column is copied. Example: in
            // a 3×3 matrix with an all-zero last row and middle row [0, 0.4, 0.6], column 1 is
            // returned.
            if (isHiearhcy == false)
            {
                int column = -1;
                for (var row = limitMatrix.Length - 1; row >= 0; row--)
                {
                    for (var c = 0; c < limitMatrix.Length; c++)
                    {
                        if (Math.Abs(limitMatrix[row][c]) > 1e-100)
                        {
                            column = c;
                            break;
                        }
                    }
                    if (column >= 0) break;
                }

                // An all-zero matrix yields a zero vector.
                if (column < 0)
                {
                    for (var i = 0; i < limitMatrix.Length; i++)
                    {
                        result[i] = 0;
                    }
                }
                else
                {
                    for (var i = 0; i < limitMatrix.Length; i++)
                    {
                        result[i] = limitMatrix[i][column];
                    }
                }
            }
            else
            {
                var tmp = new double[limitMatrix.Length];
                for (var i = 0; i < tmp.Length; i++)
                {
                    tmp[i] = 0;
                }

                // Adds the chosen columns row by row; a repeated index is added twice, and an
                // index outside 0..n-1 throws.
                for (var r = 0; r < limitMatrix.Length; r++)
                    foreach (var c in columns)
                        tmp[r] += limitMatrix[r][c];

                var tmpSum = 0.0;
                for (var r = 0; r < tmp.Length; r++)
                    tmpSum += tmp[r];

                // Dividing by the total makes the result sum to 1, e.g. tmp [1, 3] becomes [0.25,
                // 0.75]; a zero total yields NaN or infinity.
                for (var i = 0; i < tmp.Length; i++)
                    result[i] = tmp[i] / tmpSum;
            }

            return result;
        }

        /// <summary>
        /// 计算两个矩阵按比例缩放后对应元素之差的绝对值的最大值
        /// </summary>
        /// <param name="matrix1">第一个矩阵</param>
        /// <param name="matrix2">第二个矩阵</param>
        /// <param name="scaleType">列比例的计算方法</param>
        /// <returns>差距，矩阵非法时返回-1</returns>
        public static double DistanceOfColumns(double[][] matrix1, double[][] matrix2,
            ColumnScaleType scaleType = ColumnScaleType.Column)
        {
            // -1 comes back for null or empty input or for differing row counts; column counts
            // past the first row are not compared.
            if (matrix1 == null || matrix1.Length == 0 || matrix1[0] == null || matrix1[0].Length == 0)
                return -1;
            if (matrix2 == null || matrix2.Length == 0 || matrix2[0] == null || matrix2[0].Length == 0)
                return -1;
            if (matrix1.Length != matrix2.Length)
                return -1;

            // These buffers are overwritten entry by entry by the scaling loops below, so only
            // their shape is used.
            var scaled1 = MatrixCalculator.MatrixClone(matrix1) as double[][];
            var scaled2 = MatrixCalculator.MatrixClone(matrix1) as double[][];
            var normalized1 = MatrixCalculator.Normalize(matrix1) as double[][];
            var normalized2 = MatrixCalculator.Normalize(matrix2) as double[][];

            if (scaleType == ColumnScaleType.All)
            {
                var max1 = MatrixCalculator.MaximumItem(normalized1);
                var max2 = MatrixCalculator.MaximumItem(normalized2);
                // Near-zero maxima are replaced by 1 so an all-zero matrix stays zero instead of
                // dividing by zero.
                if (Math.Abs(max1) < 1e-100)
                    max1 = 1;
                if (Math.Abs(max2) < 1e-100)
                    max2 = 1;

                for (var i = 0; i < normalized1.Length; i++)
                    for (var j = 0; j < normalized1[0].Length; j++)
                        scaled1[i][j] = normalized1[i][j] / max1;

                for (var i = 0; i < normalized2.Length; i++)
                    for (var j = 0; j < normalized2[0].Length; j++)
                        scaled2[i][j] = normalized2[i][j] / max2;
            }
            else
            {
                var columnMax1 = MatrixCalculator.MaxmumOfEachColumn(normalized1) as double[];
                var columnMax2 = MatrixCalculator.MaxmumOfEachColumn(normalized2) as double[];

                // Same replacement per column; e.g. a normalized column [0.25, 0.5] with maximum
                // 0.5 scales to [0.5, 1].
                for (var i = 0; i < columnMax1.Length; i++)
                {
                    if (Math.Abs(columnMax1[i]) < 1e-100)
                        columnMax1[i] = 1;
                }

                for (var i = 0; i < columnMax2.Length; i++)
                {
                    if (Math.Abs(columnMax2[i]) < 1e-100)
                        columnMax2[i] = 1;
                }

                for (var j = 0; j < normalized1[0].Length; j++)
                    for (var i = 0; i < normalized1.Length; i++)
                        scaled1[i][j] = normalized1[i][j] / columnMax1[j];

                for (var j = 0; j < normalized2[0].Length; j++)
                    for (var i = 0; i < normalized2.Length; i++)
                        scaled2[i][j] = normalized2[i][j] / columnMax2[j];
            }

            // The distance is the largest absolute entry of the difference, so 0 means the scaled
            // matrices are equal.
            var difference = MatrixCalculator.MatrixSubtract(scaled1, scaled2) as double[][];
            for (var i = 0; i < difference.Length; i++)
                for (var j = 0; j < difference[0].Length; j++)
                    difference[i][j] = Math.Abs(difference[i][j]);

            return MatrixCalculator.MaximumItem(difference);
        }

        /// <summary>
        /// 获取层次结构中判断矩阵可归一化的列：归一化后列中的元素不全为0的列
        /// </summary>
        /// <param name="matrix">矩阵数据</param>
        /// <returns>列序号集合</returns>
        private static List<int> GetHierarchyNodeColumns(object matrix)
        {
            // The argument arrives as object; a non-array value fails the cast, and null, empty or
            // a null first row raise MatrixCalcException.
            if (matrix == null || ((Array) matrix).Length == 0 || ((object[]) matrix)[0] == null)
                throw new Exceptions.MatrixCalcException("非法的矩阵数据或空矩阵");

            // Columns are chosen from the matrix raised to its size n, not from the matrix itself,
            // using GetZeroColumns with the false flag.
            var ret = MatrixCalculator.GetZeroColumns(
                MatrixCalculator.Power4Limit((double[][]) matrix, ((Array) matrix).Length), false);

            return ret;
        }

        /// <summary>
        /// 计算含有Sink节点的网络结构的极限矩阵
        /// </summary>
        /// <param name="networkStructureType">网络结构类型</param>
        /// <param name="matrix">需要计算的矩阵</param>
        /// <param name="normalizeLimitB">是否标准化极限矩阵的列</param>
        /// <returns></returns>
        public static double[][] CalcLimitMatrixSinks(NetworkType networkStructureType, double[][] matrix,
            bool normalizeLimitB = true)
        {
            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length == 0 ||
                matrix.Length != matrix[0].Length)
                throw new Exceptions.InvalidateMatrixDataException("非法的矩阵数据或空矩阵");

            int matrixSize;
            List<int> subMatrixColumns;
            List<int> otherColumns;
            List<double[][]> splitBlock;

            matrixSize = matrix.Length;

            // subMatrixColumns drives the block split and indexes the rows and columns of B1,
            // while otherColumns indexes the rows of D.
            subMatrixColumns = MatrixCalculator.GetZeroColumns(matrix, true);
            otherColumns = MatrixCalculator.GetZeroColumns(matrix, false);
            // When every column lands in subMatrixColumns no split is made, and the whole matrix
            // goes to CalcLimitMatrixStandard with normalization on.
            if (subMatrixColumns.Count == matrixSize)
            {
                bool isHiearhcy;
                int cycleTimes;
                return CalcLimitMatrixStandard(matrix, true, out isHiearhcy, out cycleTimes);
            }

            splitBlock = MatrixCalculator.SplitMatrixTo2X2BlockMatrix(matrix, subMatrixColumns);

            if (splitBlock == null || splitBlock.Count != 4)
                throw new Exceptions.MatrixCalcException(
                    "极限矩阵计算期间矩阵转换为分块矩阵时出现错误。由于不清楚错误具体原因，请检查您的分块算法流程或检查矩阵。");

            // Only blocks 0 and 2 of the split are used in this routine.
            var A = splitBlock[0];
            var C = splitBlock[2];
            bool isSubHiearhcy;

            int cycleTime;
            // B1 comes back unnormalized, so normalizeLimitB alone decides whether Normalize is
            // applied to it.
            var B1 = CalcLimitMatrixStandard(A, false, out isSubHiearhcy, out cycleTime);
            if (normalizeLimitB)
                B1 = MatrixCalculator.Normalize(B1) as double[][];

            // Row k of D = C·B1 is written to row otherColumns[k] of Q.
            var D = MatrixCalculator.Multi(C, B1) as double[][];

            // Entries outside the two placed blocks keep whatever InitMatrix fills in with its
            // true flag.
            var Q = MatrixCalculator.InitMatrix(matrixSize, matrixSize, true);

            for (var i = 0; i < subMatrixColumns.Count; i++)
            {
                var row = subMatrixColumns[i];
                for (var j = 0; j < subMatrixColumns.Count; j++)
                {
                    Q[row][subMatrixColumns[j]] = B1[i][j];
                }
            }

            for (var k = 0; k < otherColumns.Count; k++)
            {
                var row = otherColumns[k];
                for (var j = 0; j < subMatrixColumns.Count; j++)
                {
                    Q[row][subMatrixColumns[j]] = D[k][j];
                }
            }

            // Without normalizeLimitB, Q goes through Normalize and is returned without the column
            // rescaling below.
            if (!normalizeLimitB)
                return MatrixCalculator.Normalize(Q) as double[][];

            // Each column's rows from subMatrixColumns are rescaled to add up to 1 - otherValue.
            // Example: otherValue 0.3 and sub entries 0.2 and 0.6 (subValue 0.8) become 0.175 and
            // 0.525, so the column totals 1. A near-zero subValue only multiplies by 1 -
            // otherValue.
            for (var j = 0; j < matrixSize; j++)
            {
                var otherValue = 0.0;
                var subValue = 0.0;
                for (var r = 0; r < matrixSize; r++)
                {
                    if (otherColumns.IndexOf(r) < 0)
                        continue;
                    otherValue += Q[r][j];
                }

                for (var r = 0; r < matrixSize; r++)
                {
                    if (subMatrixColumns.IndexOf(r) < 0)
                        continue;
                    subValue += Q[r][j];
                }

                for (var r = 0; r < matrixSize; r++)
                {
                    if (subMatrixColumns.IndexOf(r) < 0)
                        continue;
                    if (Math.Abs(subValue) < 1e-100)
                        Q[r][j] = Q[r][j]*(1.0 - otherValue);
                    else
                        Q[r][j] = Q[r][j]/subValue*(1.0 - otherValue);
                }
            }

            return Q;
        }

        ///<summary>
        ///计算新分层递归算法的极限矩阵
        ///</summary>
        ///<param name="networkStructureType">网络结构类型</param>
        ///<param name="matrix">需要计算的矩阵</param>
        ///<param name="doLimitBeforeReform">是否在重构之前先处理极限</param>
        ///<returns>计算得到的矩阵</returns>
        public static double[][] CalcLimitMatrixNewHierarchy(NetworkType networkStructureType, double[][] matrix,
            bool doLimitBeforeReform = false)
        {
            int matrixSize;

            List<int> reductibleNodes;
            List<int> otherNodes;
            List<double[][]> splitBlock;

            double[][]
                B1,
                B2,
                Y,
                LastY,
                reducedMatrix,
                returnMatrix;

            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length == 0 ||
                matrix.Length != matrix[0].Length)
                throw new Exceptions.InvalidateMatrixDataException("非法的矩阵数据或空矩阵");

            matrixSize = matrix.Length;

            // otherNodes is the complement of reductibleNodes, kept in ascending index order.
            reductibleNodes = GetHierarchyNodeColumns(matrix);
            otherNodes = new List<int>();
            for (var i = 0; i < matrixSize; i++)
            {
                if (reductibleNodes.IndexOf(i) >= 0)
                    continue;
                otherNodes.Add(i);
            }

            // No reducible node means the plain limit; all nodes reducible sends the matrix to
            // CalcLimitMatrixHiearhcy, which may return null.
            if (otherNodes.Count == matrixSize)
            {
                bool isSubHiearhcy;
                int cycleTime;
                return CalcLimitMatrixStandard(matrix, true, out isSubHiearhcy, out cycleTime);
            }

            if (reductibleNodes.Count == matrixSize)
                return CalcLimitMatrixHiearhcy(matrix, true);

            // otherNodes forms the first group of the split; blocks 0, 2 and 3 are used below.
            splitBlock = MatrixCalculator.SplitMatrixTo2X2BlockMatrix(matrix, otherNodes);

            if (splitBlock == null || splitBlock.Count != 4)
                throw new Exceptions.MatrixCalcException(
                    "极限矩阵计算期间矩阵转换为分块矩阵时出现错误。由于不清楚错误具体原因，请检查您的分块算法流程或检查矩阵。");

            bool isHiearhcy;
            int cycleTimes;

            var bigA = splitBlock[0];
            var C = splitBlock[2];
            var subB = splitBlock[3];

            //计算A的极限子矩阵
            B1 = CalcLimitMatrixStandard(bigA, true, out isHiearhcy, out cycleTimes);
            // B2 is the limit of block 3; both calls overwrite isHiearhcy and cycleTimes.
            B2 = CalcLimitMatrixStandard(subB, true, out isHiearhcy, out cycleTimes);

            //计算化简后的矩阵
            reducedMatrix = MatrixCalculator.Add(
                MatrixCalculator.Multi(C, B1) as double[][],
                    MatrixCalculator.Multi(subB, C) as double[][]) as double[][];
            // reducedMatrix = C·B1 + subB·C, normalized; it later fills the rows of reducible
            // nodes under the columns of the other nodes.
            reducedMatrix = MatrixCalculator.Normalize(reducedMatrix) as double[][];

            // Optionally repeats Y = LastY·B1 + B2·LastY until two successive iterates agree
            // within 1e-12 or 1000 passes run; d starts at 1, so at least one pass runs and Y is
            // never null afterwards, and the result is not normalized again here.
            if (doLimitBeforeReform)
            {
                double d = 1;
                int jj = 0;
                LastY = MatrixCalculator.MatrixClone(reducedMatrix) as double[][];
                Y = null;
                while (d > 1e-12 && jj < 1000)
                {
                    Y = MatrixCalculator.Add(MatrixCalculator.Multi(LastY, B1) as double[][],
                                         MatrixCalculator.Multi(B2, LastY) as double[][]) as double[][];
                    d = DistanceOfColumns(LastY, Y, ColumnScaleType.Column);
                    LastY = MatrixCalculator.MatrixClone(Y) as double[][];
                    jj += 1;
                }

                reducedMatrix = Y;
            }

            // Reassembles the blocks at the original node indices.
            returnMatrix = MatrixCalculator.InitMatrix(matrixSize, matrixSize, true);

            // B1 fills the rows and columns of the other nodes.
            for (var r = 0; r < otherNodes.Count; r++)
            {
                var oldI = otherNodes[r];
                for (var c = 0; c < otherNodes.Count; c++)
                {
                    var oldJ = otherNodes[c];
                    returnMatrix[oldI][oldJ] = B1[r][c];
                }
            }

            // Rows of reducible nodes take reducedMatrix under the other nodes' columns and the
            // original block subB, not its limit B2, under their own columns.
            for (var r = 0; r < reductibleNodes.Count; r++)
            {
                var oldI = reductibleNodes[r];
                for (var c = 0; c < otherNodes.Count; c++)
                {
                    var oldJ = otherNodes[c];
                    returnMatrix[oldI][oldJ] = reducedMatrix[r][c];
                }

                for (var c = 0; c < reductibleNodes.Count; c++)
                {
                    var oldJ = reductibleNodes[c];
                    returnMatrix[oldI][oldJ] = subB[r][c];
                }
            }

            // One final Normalize over the assembled matrix produces the result.
            return MatrixCalculator.Normalize(returnMatrix) as double[][];
        }
    }
}
