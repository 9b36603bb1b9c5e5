/*
 * Carries one pairwise judgment: the matrix it belongs to, by uuid and name, the two element names
 * being compared, its question type and a numeric value.
 */
namespace Common.WjxSurvey
{
    #region JudgmentMatrixInformation
    public class PairwiseInformation
    {
        private string p;
        private string q;
        private string r;
        private string t;
        private QuestionType u;
        private double v;
        public string JudgmentMatrixUuid
        {
            get { return p; }
            set { p = value; }
        }

        public string JudgmentMatrixName
        {
            get { return q; }
            set { q = value; }
        }

        public string Element1Name
        {
            get { return r; }
            set { r = value; }
        }

        public string Element2Name
        {
            get { return t; }
            set { t = value; }
        }

        public QuestionType QuesType
        {
            get { return u; }
            set { u = value; }
        }

        public double Value
        {
            get { return v; }
            set { v = value; }
        }

        /// <summary>
        /// Sets every property except Value, which stays 0 until assigned. A reader therefore
        /// cannot tell an unset Value from a real zero.
        /// </summary>
        public PairwiseInformation(QuestionType qt, string jmUuid, string jmName, string element1Name, string element2Name)
        {
            QuesType = qt;
            JudgmentMatrixUuid = jmUuid;
            JudgmentMatrixName = jmName;
            Element1Name = element1Name;
            Element2Name = element2Name;
        }
    }
    #endregion
}
