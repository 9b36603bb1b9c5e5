using AnpLib.JudgementMatrix;

namespace yaanp.Models.CalcRelated
{
    /// <summary>
    /// The matrix whose consistency the preprocessing reported, as the calculation reads it.
    /// </summary>
    public partial class ProcessDataConsistentPart
    {
        public JudgementMatrix ConsistentMatrix => Matrix;
    }
}
