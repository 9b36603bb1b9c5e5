/*
 * Two data holders each describe one matrix cell by row, column and numeric value. The
 * weight-matrix cell names the two clusters it links, while the supermatrix cell also names an
 * element inside each cluster.
 */
using System.Runtime.CompilerServices;

namespace AnpLib.JudgementMatrix.SuperMatrixRelated
{
    public class ItemOfWeightMatrix
    {
        public int Row { get; set; }

        public int Column { get; set; }

        public string Cluster1Id { get; set; }

        public string Cluster2Id { get; set; }

        public double Value { get; set; }

        /// <summary>
        /// Omitted ids default to null and the value to -1, so a cell built from row and column
        /// alone reads -1 until Value is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemOfWeightMatrix(int row, int column, string cluster1Id = null,
            string cluster2Id = null, double val = -1)
        {
            Row = row;
            Column = column;
            Cluster1Id = cluster1Id;
            Cluster2Id = cluster2Id;
            Value = val;
        }

        /// <summary>
        /// Copies all five fields into a new instance, so later changes to the copy's position or
        /// Value leave this cell unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemOfWeightMatrix Clone()
        {
            return new ItemOfWeightMatrix(Row, Column, Cluster1Id, Cluster2Id, Value);
        }
    }

    /// <summary>
    /// Represents an item of a supermatrix, for easier work with it.
    /// </summary>
    public class ItemOfSuperMatrix
    {
        public int Row { get; set; }

        public int Column { get; set; }

        public string OwnerCluster1Id { get; set; }

        public string Element1Id { get; set; }

        public string OwnerCluster2Id { get; set; }

        public string Element2Id { get; set; }

        public double Value { get; set; }

        /// <summary>
        /// Uses the same defaults as the weight-matrix cell: null ids and a value of -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemOfSuperMatrix(int row, int column, string ownerCluster1Id = null, string element1Id = null,
            string ownerCluster2Id = null, string element2Id = null, double val = -1)
        {
            Row = row;
            Column = column;
            OwnerCluster1Id = ownerCluster1Id;
            Element1Id = element1Id;
            OwnerCluster2Id = ownerCluster2Id;
            Element2Id = element2Id;
            Value = val;
        }
    }
}
