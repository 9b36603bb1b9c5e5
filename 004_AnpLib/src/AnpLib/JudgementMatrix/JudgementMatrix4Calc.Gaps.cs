namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Members of JudgementMatrix4Calc that the matrix-check report and the calculation read and the first commit
    /// declares nowhere, written from their callers.
    /// </summary>
    public partial class JudgementMatrix4Calc
    {
        public double[][] Data => InnerMatrix;

        public double[][] OriginalMatrixData => OriMatrix;
    }
}
