/*
 * Holds a square grid of weighted cells, each tagged with a pair of cluster ids, and lets callers
 * read or write a cell either by its row and column or by its pair of ids. Reads return -1 and
 * writes return false when no cell fits. Clone copies every cell through the same index-based
 * getters and setters. SetValue4Sensitive rewrites one column so that one entry takes a new value
 * and the others absorb the difference in proportion to their own sizes.
 */
using System;

namespace AnpLib.JudgementMatrix.SuperMatrixRelated
{
    public class WeightMatrix
    {
        /// <summary>
        /// Jagged array of Dimense rows by Dimense columns, all filled by the constructor, so no
        /// cell is null after construction.
        /// </summary>
        private ItemOfWeightMatrix[][] _weightMatrix;

        public int Dimense { get; set; }

        /// <summary>
        /// Allocates every row first, then fills each cell, so every index pair in range has an
        /// item that stores its own row and column.
        /// </summary>
        public WeightMatrix(int dimense)
        {
            _weightMatrix = new ItemOfWeightMatrix[dimense][];

            for (int i = 0; i < dimense; i++)
            {
                _weightMatrix[i] = new ItemOfWeightMatrix[dimense];
            }

            this.Dimense = dimense;

            for (int i = 0; i < dimense; i++)
            {
                for (int n = 0; n < dimense; n++)
                {
                    _weightMatrix[i][n] = new ItemOfWeightMatrix(i, n, null, null, -1);
                }
            }
        }

        /// <summary>
        /// Scans the grid row by row for the first cell whose two ids both equal the arguments;
        /// cells with a null id are skipped. If nothing matches, it returns -1 and both out indexes
        /// are -1.
        /// </summary>
        public double GetItemInfo(string cluster1, string cluster2, out int rowOfItem, out int columnOfItem)
        {
            double result = -1;
            int row = -1,
                column = -1;

            ItemOfWeightMatrix[][] matrix = _weightMatrix;

            ItemOfWeightMatrix[] rowArray;

            for (int i = 0; i < matrix.Length; i++)
            {
                rowArray = matrix[i];

                for (int n = 0; n < rowArray.Length; n++)
                {
                    ItemOfWeightMatrix item = rowArray[n];

                    if (item.Cluster1Id != null && item.Cluster2Id != null)
                    {
                        if (item.Cluster1Id.Equals(cluster1) && item.Cluster2Id.Equals(cluster2))
                        {
                            result = item.Value;
                            row = item.Row;
                            column = item.Column;

                            break;
                        }
                    }
                }

                // The inner break leaves only the current row, so the scan stops here only for a
                // positive value. A match whose value is zero or less lets later rows be searched,
                // and a later match would replace it.
                if (result > 0)
                {
                    break;
                }
            }

            rowOfItem = row;
            columnOfItem = column;

            return result;
        }

        /// <summary>
        /// Returns -1 when either index is not below Dimense or when the cell's stored row or
        /// column differs from the requested one. A stored value of -1 looks the same to the
        /// caller.
        /// </summary>
        public double GetItemInfo(int row, int column)
        {
            double result = -1;

            if (row < _weightMatrix.Length)
            {
                if (column < _weightMatrix.Length)
                {
                    if (_weightMatrix[row][column].Row == row)
                    {
                        if (_weightMatrix[row][column].Column == column)
                        {
                            result = _weightMatrix[row][column].Value;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only the first cell, in row-major order, that matches both ids is updated. Returns false
        /// if no cell carries that id pair.
        /// </summary>
        public bool SetItemInfo(string cluster1, string cluster2, double val)
        {
            bool result = false;

            ItemOfWeightMatrix[][] matrix = _weightMatrix;

            ItemOfWeightMatrix[] rowArray;

            for (int i = 0; i < matrix.Length; i++)
            {
                rowArray = matrix[i];

                for (int n = 0; n < rowArray.Length; n++)
                {
                    ItemOfWeightMatrix item = rowArray[n];

                    if (item.Cluster1Id != null && item.Cluster1Id.Equals(cluster1))
                    {
                        if (item.Cluster2Id != null && item.Cluster2Id.Equals(cluster2))
                        {
                            item.Value = val;

                            result = true;

                            break;
                        }
                    }
                }

                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same range and stored-index checks as the index-based getter before it writes.
        /// </summary>
        public bool SetItemInfo(int row, int column, double val, string id1 = null, string id2 = null)
        {
            bool result = false;

            if (row < _weightMatrix.Length)
            {
                if (column < _weightMatrix.Length)
                {
                    if (_weightMatrix[row][column].Row == row)
                    {
                        if (_weightMatrix[row][column].Column == column)
                        {
                            _weightMatrix[row][column].Value = val;

                            // A null id leaves the cell's current id unchanged, so callers can
                            // update just the value.
                            if(id1 != null)
                            {
                                _weightMatrix[row][column].Cluster1Id = id1;
                            }

                            if (id2 != null)
                            {
                                _weightMatrix[row][column].Cluster2Id = id2;
                            }

                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// When the cell is out of range or its stored indexes do not match, both ids come back
        /// null and the result is false.
        /// </summary>
        public bool GetClusterIdsByRowAndColumn(int row, int column, out string clusterId1, out string clusterId2)
        {
            bool result = false;

            string cluster1 = null,
                    cluster2 = null;

            if (row < _weightMatrix.Length)
            {
                if (column < _weightMatrix.Length)
                {
                    if (_weightMatrix[row][column].Row == row)
                    {
                        if (_weightMatrix[row][column].Column == column)
                        {
                            cluster1 = _weightMatrix[row][column].Cluster1Id;
                            cluster2 = _weightMatrix[row][column].Cluster2Id;

                            result = true;
                        }
                    }
                }
            }

            clusterId1 = cluster1;
            clusterId2 = cluster2;

            return result;
        }

        public WeightMatrix Clone()
        {
            // The new matrix starts with fresh constructor-built cells, and the loop then
            // overwrites each one.
            WeightMatrix newWeightMatrix = new WeightMatrix(this.Dimense);

            double val;
            string c1, c2;

            for (int i = 0; i < this.Dimense; i++)
            {
                for (int n = 0; n < this.Dimense; n++)
                {
                    val = this.GetItemInfo(i, n);

                    GetClusterIdsByRowAndColumn(i, n, out c1, out c2);

                    // A null id from the source leaves the copy's id as the constructor set it.
                    newWeightMatrix.SetItemInfo(i, n, val, c1, c2);
                }
            }

            return newWeightMatrix;
        }

        /// <summary>
        /// Row selects the entry being changed and column selects the column being rebalanced; the
        /// other rows of that column take up the change.
        /// </summary>
        public void SetValue4Sensitive(int row, int column, double value)
        {
            // sensitive 나아지거나 악화된 항목이 value 가 됨.
            int baseItem = row;
            int sensitiveItem = column;

            double originValue = this.GetItemInfo(baseItem, sensitiveItem);

            // A column whose chosen entry is zero is left untouched.
            if (Math.Abs(originValue) < 0.000000001)
            {
                return;
            }

            // For example, take column [0.5, 0.3, 0.2], row 0 and value 0.7: diffVal is -0.2 and
            // totalVal is 0.5.
            double diffVal = originValue - value;
            double restVal;
            double totalVal = 0d;

            for (int i = 0; i < this.Dimense; i++)
            {
                if (i != baseItem)
                {
                    totalVal += this.GetItemInfo(i, sensitiveItem);
                }
            }

            // If the other entries sum to zero, nothing can be spread across them, so the column
            // becomes 1 at the chosen row and 0 elsewhere, and value is ignored.
            if (Math.Abs(totalVal) < 0.000000001)
            {
                for (int i = 0; i < this.Dimense; i++)
                {
                    if (i == baseItem)
                    {
                        this.SetItemInfo(i, sensitiveItem, 1d);
                    }
                    else
                    {
                        this.SetItemInfo(i, sensitiveItem, 0d);
                    }
                }

                return;
            }

            for (int i = 0; i < this.Dimense; i++)
            {
                if (i == baseItem)
                {
                    this.SetItemInfo(i, sensitiveItem, value);

                    continue;
                }

                restVal = this.GetItemInfo(i, sensitiveItem);

                // Entries that are already near zero are set to exactly 0 and get no share of the
                // difference.
                if (Math.Abs(restVal) < 0.000000001)
                {
                    this.SetItemInfo(i, sensitiveItem, 0d);

                    continue;
                }

                // Each share is proportional to the entry's part of totalVal, so the column sum
                // stays unchanged. In the example, 0.3 becomes 0.18 and 0.2 becomes 0.12, which
                // with 0.7 still sums to 1.
                this.SetItemInfo(i, sensitiveItem, restVal + diffVal * (restVal / totalVal));
            }
        }
    }
}
