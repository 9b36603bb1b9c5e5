/*
 * Computes a limit matrix for a square supermatrix, either by filling in chained block products
 * for a hierarchy or by repeatedly multiplying until the result stops changing. CalcAhpLimitMatrix
 * validates the input, wraps it with its block layout in a BlockedSuperMatrix and dispatches on a
 * network type that is fixed to InnerIndependenceHierarchical, so the hierarchical path is the one
 * taken. That path writes products of consecutive sub-diagonal blocks into a copy of the input,
 * then rescales every column to sum to one. The iteration helper caps its passes and reports how
 * many it ran through a ref argument. Failed checks yield null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;

namespace AnpLib.Algorithm
{
    public class AhpSuperMatrixCalculator
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double[][] CalcAhpLimitMatrix(double[][] matrix, List<SubMatrixInfo> subMatrixInfo)
        {
            // Only a non-empty jagged matrix whose first row is as long as the matrix has rows
            // passes; the lengths of the other rows are not checked here.
            if (matrix == null || matrix.Length == 0 || matrix[0] == null || matrix[0].Length != matrix.Length)
            {
                return null;
            }

            // Fixed, so the switch below always runs the hierarchical case; the other cases are
            // reached only if this assignment changes.
            NetworkType networkType = NetworkType.InnerIndependenceHierarchical;
            int matrixDimention = matrix.Length;                                // matrix Rank           
            Double[][] limitMatrix = null;
            // subMatrixInfo gives each cluster's inclusive row and column range; the same list is
            // passed on so computed blocks land in the right place.
            BlockedSuperMatrix blockedWSuperMatrix = new BlockedSuperMatrix(matrix, subMatrixInfo);

            switch (networkType)
            {
                case NetworkType.InnerIndependenceHierarchical:
                {
                    limitMatrix = InnerIndependenceHierarchicalLimitMatrixCalc(blockedWSuperMatrix, matrix, subMatrixInfo);
                    break;
                }
                case NetworkType.InnerDependenceCyclic:
                    limitMatrix = InnerDependenceCyclicLimitMatrixCalc(matrix);
                    break;
                case NetworkType.Unknown:
                    break;
                default:
                    break;
            }


            // Null when the chosen calculation rejected its input or did not converge.
            return limitMatrix;

        }


        /// <summary>
        /// Fills in the hierarchy's limit blocks. For block row ix and any block column iy at least
        /// two levels above it, block (ix, iy) becomes W(ix,ix-1)·W(ix-1,ix-2)···W(iy+1,iy), the
        /// chain of sub-diagonal blocks linking them. Blocks on or next to the diagonal, and those
        /// above it, keep their input values, and afterwards each column is normalized. Block
        /// indices in blbm and in subMatrixInfo must refer to the same clusters in the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double[][] InnerIndependenceHierarchicalLimitMatrixCalc(Object bsm, Object matrix, List<SubMatrixInfo> subMatrixInfo)
        {

            BlockedSuperMatrix blbm = (BlockedSuperMatrix)bsm;

            if (blbm == null || blbm.Dimense == 0 ||
                matrix == null || ((Array)matrix).Length == 0 || ((double[][])matrix)[0] == null || ((Array)((double[][])matrix)[0]).Length != ((Array)matrix).Length)
            {
                return null;
            }


            // The total size is recovered by summing the row counts of the blocks in block column
            // 0; it must match the flat matrix, otherwise the block layout and the data disagree
            // and null is returned.
            int olDimense = blbm.Dimense;
            int matrixDimention = 0;
            for (int i = 0; i < olDimense; i++)
            {
                matrixDimention += blbm[i, 0].Matrix.Length;
            }

            if (((Array)matrix).Length != matrixDimention)
            {
                return null;
            }

            // Working on a clone leaves the caller's matrix untouched.
            Double[][] retLimitMatrix = MatrixCalculator.MatrixClone((double[][])matrix);


            // Starts at ix = 2 because block rows 0 and 1 have no block two levels above them. For
            // example, with four clusters ix = 2 fills (2,0), and ix = 3 fills (3,0) and (3,1).
            for (int ix = 2; ix < olDimense; ix++)
            {
                for (int iy = 0; iy < (ix - 1); iy++)
                {
                    // Number of factors multiplied onto the first block; since iy < ix - 1 it is
                    // at least 1. For example, ix = 3 and iy = 0 give wixs = 2, so W(3,2) is
                    // multiplied by W(2,1) and then by W(1,0).
                    int wixs = ix - iy - 1;

                    Double[][] mBufTemp = blbm[ix, ix - 1].Matrix;
                    for (int j = 0; j < wixs; j++)
                    {
                        mBufTemp = MatrixCalculator.Multi(mBufTemp, blbm[ix - j - 1, ix - j - 2].Matrix);
                    }

                    // Any null or empty product aborts the whole calculation with null.
                    if (mBufTemp == null || mBufTemp.Length == 0 || mBufTemp[0] == null || mBufTemp[0].Length == 0)  // Test if Correct Matrix
                    {
                        return null;
                    }

                    int beginRowItemNum = subMatrixInfo[ix].BeginIndex;
                    int endRowItemNum = subMatrixInfo[ix].EndIndex;


                    int beginColItemNum = subMatrixInfo[iy].BeginIndex;
                    int endColItemNum = subMatrixInfo[iy].EndIndex;

                    // The product's shape must equal the target region, with rows taken from
                    // cluster ix's range and columns from cluster iy's range (End - Begin + 1
                    // each); otherwise null is returned.
                    if (((endRowItemNum - beginRowItemNum + 1) != mBufTemp.Length) ||
                        ((endColItemNum - beginColItemNum + 1) != mBufTemp[0].Length))
                    {
                        return null;
                    }

                    // copy matrix for arryBase into big retLimitMatrix

                    for (int ik = 0; ik < mBufTemp.Length; ik++)
                    {
                        for (int il = 0; il < mBufTemp[0].Length; il++)
                        {
                            retLimitMatrix[beginRowItemNum + ik][beginColItemNum + il] = mBufTemp[ik][il];
                        }

                    }


                }

            }

            // Each column is divided by its sum so that it sums to one; for example, a column
            // holding 2 and 6 becomes 0.25 and 0.75.
            for (int i = 0; i < ((Array)matrix).Length; i++)
            {
                double remainder = 0.0;
                int j;
                for (j = 0; j < ((Array)matrix).Length; j++)
                {
                    remainder += retLimitMatrix[j][i];
                }

                // A column that sums to effectively zero is set to all zeros instead of being
                // divided, which avoids division by zero.
                if (Math.Abs(remainder - 0) < 1e-100)
                {
                    for (j = 0; j < ((Array)matrix).Length; j++)
                    {
                        retLimitMatrix[j][i] = 0.0;
                    }
                }
                else
                {
                    for (j = 0; j < ((Array)matrix).Length; j++)
                    {
                        retLimitMatrix[j][i] = retLimitMatrix[j][i] / remainder;
                    }
                }

            }
            return retLimitMatrix;
        }


        /// <summary>
        /// Returns the inverse of (I - M) for the given matrix M, or null for null or empty input.
        /// The size is taken from the row count alone, so each row must have at least that many
        /// entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double[][] InnerDependenceHierarchicalRightItemCalc(Object matrix)
        {
            if (matrix == null)
            {
                return null;
            }

            if ((((Array)matrix).Length == 0) || (((double[][])matrix)[0] == null) || (((Array)((double[][])matrix)[0]).Length == 0))
            {
                return null;   
            }

            double[][] resultArray = new double[((Array)matrix).Length][];  

            double[][] temArray = new double[((Array)matrix).Length][];

            for (int i = 0; i < ((Array)matrix).Length; i++)
            {
                resultArray[i] = new double[((Array)matrix).Length];
                temArray[i] = new double[((Array)matrix).Length];
            }

            for (int i = 0; i < ((Array)matrix).Length; i++)
            {
                for (int j = 0; j < ((Array)matrix).Length; j++)
                {
                    if (i != j)
                    {
                        temArray[i][j] = 0.0;
                    }
                    else
                    {
                        temArray[i][j] = 1.0;
                    }
                }
            }

            for (int i = 0; i < ((Array)matrix).Length; i++)
            {
                for (int j = 0; j < ((Array)matrix).Length; j++)
                {
                    // Element-wise I - M: a diagonal entry of 0.3 becomes 0.7, and an off-diagonal
                    // entry of 0.3 becomes -0.3.
                    resultArray[i][j] = temArray[i][j] - ((double[])((double[][])matrix)[i])[j];
                }
            }

            return (double[][])MatrixCalculator.InverseMatrix(resultArray);
        }



        /// <summary>
        /// Cyclic case: iterates with multiplication for up to 1000 passes, without diagonal
        /// handling, and returns null if the matrix does not settle in that many.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double[][] InnerDependenceCyclicLimitMatrixCalc(Object matrix)
        {
            int maxTimes = 1000;

            return MatrixPowerToLimit(matrix, ref maxTimes, false);
        }


        /// <summary>
        /// Repeatedly combines the running matrix with a copy of the input through SquareMulti
        /// until the first column stops changing, then returns a copy of the last result. On entry
        /// multiTimes is the pass limit; on exit it holds the count of unconverged passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double[][] MatrixPowerToLimit(Object matrix, ref int multiTimes, bool processDiagonal = false)
        {
            int times = 0;

            double[][] retMatrix = null;

            double[][] baseMatrix = MatrixCalculator.MatrixClone((double[][])matrix);

            bool isZeroMatrix = true;

            // When requested, an all-zero input is replaced by the identity, so the loop starts
            // from the identity rather than from the zero matrix.
            if (processDiagonal)
            {
                for (int i = 0; i < baseMatrix.Length; i++)
                {
                    for (int j = 0; j < baseMatrix.Length; j++)
                    {
                        if (Math.Abs(baseMatrix[i][j] - 0) > 1e-100)
                        {
                            isZeroMatrix = false;
                            break;
                        }
                    }

                    if (!isZeroMatrix)
                    {
                        break;
                    }
                }

                if (isZeroMatrix)
                {
                    for (int i = 0; i < baseMatrix.Length; i++)
                    {
                        baseMatrix[i][i] = 1;
                    }
                }
            }

            double[][] currMatrix = MatrixCalculator.MatrixClone(baseMatrix);
            double[][] nextMatrix = MatrixCalculator.MatrixClone(baseMatrix);

            bool isCompleted = false;
            while (true)
            {
                currMatrix = MatrixCalculator.MatrixClone(nextMatrix);

                nextMatrix = MatrixCalculator.SquareMulti(nextMatrix, baseMatrix);

                isCompleted = true;

                // Convergence is judged only on column 0 of each row, and with a 1e-100 tolerance
                // this amounts to exact equality of those entries; the other columns are not
                // compared.
                for (int i = 0; i < currMatrix.Length; i++)
                {
                    if (Math.Abs(currMatrix[i][0] - nextMatrix[i][0]) > 1e-100)
                    {
                        isCompleted = false;
                        break;
                    }
                }

                if (isCompleted)
                {
                    retMatrix = MatrixCalculator.MatrixClone(nextMatrix);
                    break;
                }

                times++;

                // With multiTimes = 1000, after 1001 passes without convergence times is 1001, the
                // limit is exceeded and null is returned.
                if (times > multiTimes)
                {
                    retMatrix = null;
                    break;
                }
            }

            // Reports the passes back through the ref parameter; on convergence this is the number
            // of unconverged passes before the last one.
            multiTimes = times;
            return retMatrix;
        }




    }
}
