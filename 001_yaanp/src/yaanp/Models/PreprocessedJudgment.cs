/*
 * Pairs an expert id with a JudgementMatrix4Calc. The constructor stores both as given, and both
 * properties stay settable afterwards.
 */
using AnpLib.JudgementMatrix;

namespace yaanp.Models
{
    public partial class PreprocessedJudgment
    {
        public string ExpertId { get; set; }
        public JudgementMatrix4Calc Matrix { get; set; }

        public PreprocessedJudgment(string eid, JudgementMatrix4Calc matrix)
        {
            ExpertId = eid;
            Matrix = matrix;
        }
    }
}
