/*
 * Small mutable holder types that pair ids, display text, flags, question types and numbers. Each
 * constructor only copies its arguments into settable properties, with no null, empty or range
 * checks, so callers must supply valid values themselves.
 */
using AnpLib.DataStructure;
using Common.WjxSurvey;
using System.Diagnostics.CodeAnalysis;

namespace Common.DataStruct {
    /// <summary>
    /// Selected can be toggled after construction, since every property has a public setter.
    /// </summary>
    public class IdTextPairWithSelection {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Prefix { get; set; }
        public bool Selected { get; set; }
        public IdTextPairWithSelection(string id, string text, string prefix, bool selected) {
            Id = id;
            Text = text;
            Prefix = prefix;
            Selected = selected;
        }
    }

    /// <summary>
    /// Nothing checks that the name actually matches the QuestionType it is paired with.
    /// </summary>
    public class QuestionTypeSelectionItem {
        public QuestionType QuesType { get; set; }
        public string QuesTypeName { get; set; }
        public QuestionTypeSelectionItem(QuestionType qt, string name) {
            QuesType = qt;
            QuesTypeName = name;
        }
    }

    /// <summary>
    /// Equality is by reference, because this class declares no Equals override, so two pairs with
    /// the same Id and Value are not equal.
    /// </summary>
    public class StringDoublePair {
        public string Id { get; set; }
        public double Value { get; set; }
        public StringDoublePair(string id, double val) {
            Id = id;
            Value = val;
        }
    }

    public partial class StringStringDoubleTriple {
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public double Value { get; set; }
        /// <summary>
        /// The two texts are set by position, so passing them in swapped order raises no error.
        /// </summary>
        public StringStringDoubleTriple(string text1, string text2, double val) {
            Text1 = text1;
            Text2 = text2;
            Value = val;
        }
    }
}
