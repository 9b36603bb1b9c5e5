/*
 * Holds column indexes and placeholder strings as static fields set by the static constructor, and
 * turns a QuestionType into display text taken from the running WPF application's resources.
 */
namespace Common.WjxSurvey
{
    using System.Windows;
    public class WjxConsts
    {
        public static int ExpertColumnIndex;
        /// <summary>
        /// The column of the testee name in an FCE survey export: the one after the expert.
        /// </summary>
        public static int TesteeNameColumnIndex;
        public static string EmptyString1;
        public static string EmptyString2;
        public static string EmptyString3;
        public static string EmptyString4;
        /// <summary>
        /// Needs Application.Current and the named resource keys to exist. Proportion, and any type
        /// other than the three listed, yield the text of Phrase_JM_Type_QP.
        /// </summary>
        public static string GetQuestionTypeName(QuestionType qt)
        {
            string questionTypeName = null;
            switch (qt)
            {
                case QuestionType.Proportion:
                    questionTypeName = Application.Current.Resources["Phrase_JM_Type_QP"].ToString();
                    break;
                case QuestionType.SingleChoice:
                    questionTypeName = Application.Current.Resources["Phrase_JM_Type_QJC"].ToString();
                    break;
                case QuestionType.AbsoluteMatrix:
                    questionTypeName = Application.Current.Resources["Phrase_JM_Type_QJD"].ToString();
                    break;
                default:
                    questionTypeName = Application.Current.Resources["Phrase_JM_Type_QP"].ToString();
                    break;
            }
            return questionTypeName;
        }
        static WjxConsts()
        {
            WjxConsts.EmptyString1 = "_";
            WjxConsts.EmptyString2 = "&nbsp;";
            WjxConsts.EmptyString4 = "　";
            WjxConsts.EmptyString3 = "#EMPTY";
            WjxConsts.ExpertColumnIndex = 6;
            // Must come after ExpertColumnIndex is assigned, because it is derived from it: 6 + 1
            // gives 7. Reversing the two lines would give 1, since the field would still be 0.
            WjxConsts.TesteeNameColumnIndex = WjxConsts.ExpertColumnIndex + 1;
        }
    }
}
