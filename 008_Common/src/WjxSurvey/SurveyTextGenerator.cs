/*
 * Builds the text of a pairwise-comparison survey as one string, using [ENDLINE], [TAB] and
 * TABLECSS markers as layout tokens. Generate walks the PairwiseInformation list in order, numbers
 * each pair from 1, and picks a builder by the pair's QuesType: proportion, absolute matrix with a
 * numbered scale row, or single choice with a list of ranked options. Each builder writes the same
 * question sentence from the caller's about, compare, and, suffix strings plus the pair's matrix
 * and element names. The single-choice path passes the option list to GenAbsoluteMatrix19, which
 * writes each option through AppendChoice. All methods are static and no state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace Common.WjxSurvey
{
    public class SurveyTextGenerator
    {
        /// <summary>
        /// 根据PairwiseInformationList和levelNumberOfMatrix生成WjxText
        /// </summary>
        public static string Generate(List<PairwiseInformation> pwInfos, int levelNumberOfMatrixType, string nameTitle, string aboutString, string compareString, string andString, string suffixString)
        {
            // Declared outside the loop, but every switch branch assigns it, so no text from the
            // previous pair is carried over.
            string generated = null;

            StringBuilder textBuild = new StringBuilder();
            // Question numbers start at 1 and follow list order, so the third pair is written as
            // "3[ENDLINE]...".
            int index = 1;

            foreach (PairwiseInformation pw in pwInfos)
            {
                // Any QuesType other than the three named cases falls through to the proportion
                // layout.
                switch (pw.QuesType)
                {
                    case QuestionType.Proportion:
                        generated = GenProportion(pw, index, aboutString, compareString,andString, suffixString);
                        break;
                    case QuestionType.AbsoluteMatrix:
                        generated = GenAbsoluteMatrix(pw, index, levelNumberOfMatrixType, aboutString, compareString,andString, suffixString);
                        break;
                    case QuestionType.SingleChoice:
                        generated = GenSingleChoice(pw, index,levelNumberOfMatrixType, aboutString, compareString,andString, suffixString);
                        break;
                    default:
                        generated = GenProportion(pw, index, aboutString, compareString,andString, suffixString);
                        break;
                }
                // Every builder returns a StringBuilder result, so in practice each pair adds its
                // text.
                if (generated != null)
                {
                    textBuild.Append(generated);
                }
                // The number advances for each pair whether or not text was appended, keeping
                // numbers aligned with list positions.
                index++;
            }

            // An empty list returns just the title followed by the marker; a null list throws at
            // the foreach. The StringBuilder is turned into text by the string concatenation.
            return nameTitle + $"[TABLECSS table=格|3|1]" + textBuild;
        }

        /// <summary>
        /// The pair arrives as object and is cast at each use, so anything other than a
        /// PairwiseInformation throws InvalidCastException.
        /// </summary>
        private static string GenProportion(object pw, int index, object aboutString, object compareString, object andString, object suffixString)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(index + "[ENDLINE]");
            sb.Append(aboutString);
            sb.Append(((PairwiseInformation)pw).JudgmentMatrixName);
            sb.Append(compareString);
            sb.Append(((PairwiseInformation)pw).Element1Name);
            sb.Append(andString);
            sb.Append(((PairwiseInformation)pw).Element2Name);
            sb.Append(suffixString);
            string reference;
            // Any exception during the lookup, for example when no WPF Application is running or
            // the lookup yields null, leaves the reference text empty instead of failing the whole
            // survey.
            try
            {
                reference = Application.Current.Resources[$"[TABLECSS table=格|3|1]"].ToString();
            }
            catch (Exception)
            {
                reference = "";
            }

            sb.Append(reference);
            sb.Append("[ENDLINE]");
            // The two element names become the two answer lines, each on its own
            // [ENDLINE]-separated line, with the marker closing the question.
            sb.Append(((PairwiseInformation)pw).Element1Name);
            sb.Append("[ENDLINE]");
            sb.Append(((PairwiseInformation)pw).Element2Name);
            sb.Append($"[TABLECSS table=格|3|1]");
            return sb.ToString();
        }

        /// <summary>
        /// Same question sentence and resource lookup as GenProportion, plus a numbered scale row
        /// between the header and the two element lines.
        /// </summary>
        private static string GenAbsoluteMatrix(object pw, int index, int levelNumber, object aboutString,
            object compareString, object andString, object suffixString)
        {
            StringBuilder sb = new StringBuilder();
            
            sb.Append(index + "[ENDLINE]");
            sb.Append(aboutString);
            sb.Append(((PairwiseInformation)pw).JudgmentMatrixName);
            sb.Append(compareString);
            sb.Append(((PairwiseInformation)pw).Element1Name);
            sb.Append(andString);
            sb.Append(((PairwiseInformation)pw).Element2Name);
            sb.Append(suffixString);
            string reference;
            try
            {
                reference = Application.Current.Resources[$"[TABLECSS table=格|3|1]"].ToString();
            }
            catch (Exception)
            {
                reference = "";
            }

            sb.Append(reference);
            sb.Append("[ENDLINE]");

            // Writes one cell per level, so levelNumber 5 yields "1[TAB]" plus the marker, then
            // "2[TAB]" plus the marker, through 5; zero or a negative value writes no cells, but
            // the row's [ENDLINE] is still added.
            for (int i = 1; i <= levelNumber; i++)
            {
                sb.Append(i + "[TAB][TABLECSS table=格|3|1]");
            }

            sb.Append("[ENDLINE]");
            sb.Append(((PairwiseInformation)pw).Element1Name);
            sb.Append("[ENDLINE]");
            sb.Append(((PairwiseInformation)pw).Element2Name);
            sb.Append($"[TABLECSS table=格|3|1]");

            return sb.ToString();
        }

        /// <summary>
        /// Unlike the other builders it does no resource lookup; the sentence ends with [ENDLINE]
        /// and the ranked options follow directly.
        /// </summary>
        private static string GenSingleChoice(object pw, int index, int levelNumberOfMatrixType, object aboutString, object compareString,
            object andString, object suffixString)
        {
            StringBuilder textBuilder = new StringBuilder();
            textBuilder.Append(index + "[ENDLINE]");
            textBuilder.Append(aboutString);
            textBuilder.Append(((PairwiseInformation)pw).JudgmentMatrixName);
            textBuilder.Append(compareString);
            textBuilder.Append(((PairwiseInformation)pw).Element1Name);
            textBuilder.Append(andString);
            textBuilder.Append(((PairwiseInformation)pw).Element2Name);
            textBuilder.Append(suffixString);
            textBuilder.Append("[ENDLINE]");

            // The option text depends only on the level count; for counts other than 9, 5, 3 or 2
            // it is empty, leaving a question with no options.
            string rates = GenAbsoluteMatrix19(pw, levelNumberOfMatrixType);

            textBuilder.Append(rates);
            textBuilder.Append($"[TABLECSS table=格|3|1]");
            return textBuilder.ToString();
        }


        /// <summary>
        /// Options are joined by [ENDLINE] with none after the last. In each option the preferred
        /// element is written first: element1 in the first half, element2 in the second half.
        /// </summary>
        private static string GenAbsoluteMatrix19(object pw, int levelNumberOfMatrixType)
        {
            StringBuilder sb = new StringBuilder();
            object element1 = ((PairwiseInformation)pw).Element1Name;
            object element2 = ((PairwiseInformation)pw).Element2Name;

            // Levels 9 and 5 produce the same nine options: four favouring element1, one equal,
            // four favouring element2.
            if (levelNumberOfMatrixType == 9 || levelNumberOfMatrixType == 5)
            {
                // first element preferred, strongest degree first
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                // both equal
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                // second element preferred, weakest degree first
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
            }

            // Three levels give five options: three listing element1 first, then two listing
            // element2 first.
            if (levelNumberOfMatrixType == 3)
            {
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
            }

            // Two levels give three options: two listing element1 first, then one listing element2
            // first.
            if (levelNumberOfMatrixType == 2)
            {
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]");
                sb.Append("[ENDLINE]");
                AppendChoice(sb, $"[TABLECSS table=格|3|1]", element2, $"[TABLECSS table=格|3|1]", element1, $"[TABLECSS table=格|3|1]");
            }

            // Separate if blocks rather than else-if, but the tested values exclude each other, so
            // at most one block runs.
            return sb.ToString();
        }

        /// <summary>
        /// Writes one option as label, first element, link, second element, degree in that order;
        /// the elements go through Append(object), so their ToString text is used.
        /// </summary>
        private static void AppendChoice(StringBuilder sb, string label, object first, string link, object second, string degree)
        {
            sb.Append(label);
            sb.Append(first);
            sb.Append(link);
            sb.Append(second);
            sb.Append(degree);
        }
    }
}
