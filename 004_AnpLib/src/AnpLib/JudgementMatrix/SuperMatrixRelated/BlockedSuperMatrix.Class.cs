/*
 * Splits a square matrix into a d-by-d grid of SubMatrix blocks, where d is the number of
 * SubMatrixInfo entries. Each entry gives the start index and size of one group of rows and
 * columns. Block [r][c] takes the rows of group r and the columns of group c. The values are
 * copied, so later changes to the source array do not reach the blocks.
 */
using System.Collections.Generic;

using AnpLib.DataStructure;
using AnpLib.Exceptions;

namespace AnpLib.JudgementMatrix.SuperMatrixRelated
{
    public class BlockedSuperMatrix
    {
        private SubMatrix[][] _subMatrices;

        public BlockedSuperMatrix(double[][] matrix,
            List<SubMatrixInfo> subMatrixInfo)
        {
            // Rejects null, empty or non-square input, with squareness judged by the first row's
            // length against the row count.
            if (matrix == null || matrix.Length == 0 ||
                matrix[0] == null || matrix[0].Length != matrix.Length ||
                subMatrixInfo == null)
            {
                throw new BlockedSuperMatrixException(Strings.STR_B_SM1);
            }

            int d = subMatrixInfo.Count;
            _subMatrices = new SubMatrix[d][];
            for (int i = 0; i < d; i++)
            {
                _subMatrices[i] = new SubMatrix[d];
            }

            for (int r = 0; r < d; r++)
            {
                for (int c = 0; c < d; c++)
                {
                    int rCount = subMatrixInfo[r].SubMatrixDimense,
                        cCount = subMatrixInfo[c].SubMatrixDimense;
                    int rBegin = subMatrixInfo[r].BeginIndex,
                        rEnd = subMatrixInfo[r].EndIndex,
                        cBegin = subMatrixInfo[c].BeginIndex,
                        cEnd = subMatrixInfo[c].EndIndex;

                    _subMatrices[r][c] = new SubMatrix(r, c, rCount, cCount);
                    for (int rr = 0; rr < rCount; rr++)
                    {
                        for (int rc = 0; rc < cCount; rc++)
                        {
                            // Example: on a 5×5 matrix with groups of size 2 and 3 starting at 0
                            // and 2, block [1][0] is a 3×2 copy of rows 2–4 and columns 0–1.
                            _subMatrices[r][c][rr, rc] = matrix[rBegin + rr][cBegin + rc];
                        }
                    }
                }
            }
        }

        public SubMatrix this[int row, int column]
        {
            get
            {
                return _subMatrices[row][column];
            }
            set
            {
                _subMatrices[row][column] = value;
            }
        }

        /// <summary>
        /// Counts blocks along one side, not matrix elements.
        /// </summary>
        public int Dimense
        {
            get
            {
                if (_subMatrices != null)
                {
                    return (_subMatrices.Length);
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
