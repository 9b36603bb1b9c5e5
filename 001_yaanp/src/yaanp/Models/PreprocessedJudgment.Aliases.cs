using AnpLib.JudgementMatrix;

namespace yaanp.Models
{
    /// <summary>
    /// A preprocessed matrix under the names the calculation reads it by: the expert it belongs to (by id) and
    /// the calculated matrix.
    /// </summary>
    public partial class PreprocessedJudgment
    {
        public string ExpertName => ExpertId;

        public JudgementMatrix4Calc JudgeMatrix => Matrix;
    }
}
