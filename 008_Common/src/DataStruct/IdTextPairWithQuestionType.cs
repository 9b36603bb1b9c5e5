/*
 * Pairs a question's id, text and prefix with its current QuestionType, and gives each instance a
 * list of question types that can be selected for it. Each constructor call builds a new list with
 * three entries in a fixed order: Proportion, AbsoluteMatrix, then SingleChoice.
 */
using Common.WjxSurvey;
using System.Collections.Generic;

namespace Common.DataStruct
{
    public class IdTextPairWithQuestionType
    {
        public string Id { get; set; }

        public string Text { get; set; }

        public string Prefix { get; set; }

        public QuestionType QuesType { get; set; }

        public List<QuestionTypeSelectionItem> ItemsOfQuesTypeSelection { get; set; }

        public IdTextPairWithQuestionType(string id, string text, string prefix, QuestionType quesType)
        {
            Id = id;
            Text = text;
            Prefix = prefix;
            QuesType = quesType;
            // A new list per instance, so adding or removing choices on one pair leaves every
            // other pair's list untouched.
            ItemsOfQuesTypeSelection = new List<QuestionTypeSelectionItem>();

            // Display names come from WjxConsts at construction time and are not refreshed
            // afterwards.
            QuestionTypeSelectionItem item = new QuestionTypeSelectionItem(QuestionType.Proportion, WjxConsts.GetQuestionTypeName(QuestionType.Proportion));
            this.ItemsOfQuesTypeSelection.Add(item);

            item = new QuestionTypeSelectionItem(QuestionType.AbsoluteMatrix, WjxConsts.GetQuestionTypeName(QuestionType.AbsoluteMatrix));
            this.ItemsOfQuesTypeSelection.Add(item);

            //单选题
            item = new QuestionTypeSelectionItem(QuestionType.SingleChoice, WjxConsts.GetQuestionTypeName(QuestionType.SingleChoice));
            this.ItemsOfQuesTypeSelection.Add(item);
        }
    }
}
