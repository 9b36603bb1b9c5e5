/*
 * Pairs a starting column with a QuestionType in one mutable object; the constructor sets both
 * through the properties, which store values without any checks.
 */
namespace Common.WjxSurvey
{
    #region IndexQuesTypePairwise
    public class IndexQuesTypePairwise
    {
        private int m;
        private QuestionType n;
        public int BeginColumn
        {
            get { return m; }
            set { m = value; }
        }

        public QuestionType QuesType
        {
            get { return n; }
            set { n = value; }
        }

        public IndexQuesTypePairwise(int beginColumn, QuestionType qt)
        {
            BeginColumn = beginColumn;
            QuesType = qt;
        }
    }
    #endregion
}
