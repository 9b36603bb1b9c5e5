namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Members of JudgementMatrix4Calc that the matrix-check report and the calculation read.
    /// </summary>
    public partial class JudgementMatrix4Calc
    {
        public double[][] Data => InnerMatrix;

        public double[][] OriginalMatrixData => OriMatrix;

        /// <summary>
        /// A calculated matrix is known by its upper element and its owner cluster.
        /// </summary>
        public string Id => UpperElementID;

        public string NetworkId => OwnerClusterID;

        public double[][] Matrix => InnerMatrix;

        public double[][] OriginalMatrix => OriMatrix;

        /// <summary>
        /// The matrix's weight relative to the goal.
        /// </summary>
        public double Weight => WeightinessToGoal;

        public double GetValue(int row, int column)
        {
            return GetMatrixValueByIndex(row, column);
        }

        /// <summary>
        /// Names the sensitivity-analysis dialog (WindowSensitiveAnalysis .7 and .10) reads a calculated matrix under:
        /// the compared elements, the element the matrix is for, the cluster that owns its elements (ClusterId, and
        /// ModelElement as the horizontal analysis hands it on with the owners), and the pair [0] ids, [1] weights.
        /// </summary>
        public string[] ElementIds => LowerElementsId;

        public string TargetId => UpperElementID;

        public string ClusterId => OwnerClusterID;

        public object ModelElement => OwnerClusterID;

        public object this[int index] => index == 0 ? (object)LowerElementsId : Weights;
    }
}
