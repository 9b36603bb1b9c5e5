namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Members of JudgementMatrix that the matrix-check report and the calculation read and the first commit
    /// declares nowhere, written from their callers.
    /// </summary>
    public partial class JudgementMatrix
    {
        public string Id => Uuid;

        /// <summary>
        /// The calculated matrix (weights, data before and after adjustment) that the report shows.
        /// </summary>
        public JudgementMatrix4Calc JudgementData => CalcResultMatrix;

        /// <summary>
        /// The checker's resulting matrix, rows and columns in the order of LowerElementsId.
        /// </summary>
        public double[][] JudgementResult => CalcResultMatrix?.InnerMatrix;

        /// <summary>
        /// The judgement of the row element over the column element: 1 on the diagonal, the stored value,
        /// or the reciprocal of the stored reverse pair; a missing judgement stays -1.
        /// </summary>
        public double this[string rowElementId, string columnElementId]
        {
            get
            {
                if (rowElementId == columnElementId) return 1d;
                foreach (var value in RelativeValues)
                {
                    if (value.Element1Id == rowElementId && value.Element2Id == columnElementId) return value.Value;
                    if (value.Element1Id == columnElementId && value.Element2Id == rowElementId)
                        return value.Value < 0 ? value.Value : 1d / value.Value;
                }
                return -1d;
            }
        }
    }
}
