using System.Collections.Generic;
using System.IO;
using System.Linq;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The online survey's metadata file that the FCE survey wizard writes, read back by the import
    /// (FceSurveyQuesGenerator.GetDataFromWjxMeta) as the survey model.
    /// </summary>
    public class FceSurveyTests
    {
        [Fact]
        public void OnlineSurveyMetadataReadsBackAsTheSurveyModel()
        {
            var weights = new AHPWeights("goal", 2, 0);
            weights.AddWeightVector("id1", "Cost-A", 0.25);
            weights.AddWeightVector("id2", "Quality", 0.75);
            var levelTypes = new List<EvalLevelTypes> { new EvalLevelTypes("Grade", new[] { "good", "fair", "poor" }) };
            FCEModel template = FceSurveyQuesGenerator.GetWjxModelTemplate(weights, levelTypes, new[] { "Grade", "Grade" });
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, FceSurveyQuesGenerator.GetWjxMetaText(template, true, "Plant 3"));
                FCEModel read = FceSurveyQuesGenerator.GetDataFromWjxMeta(file, out bool isSingle, out string name);

                Assert.True(isSingle);
                Assert.Equal("Plant 3", name);
                Assert.Equal("CFC", read.ModelType);
                Assert.Equal(new[] { "Cost-A", "Quality" }, read.WeightVectors.Select(w => w.Text).ToArray());
                Assert.Equal(new[] { 0.25, 0.75 }, read.WeightVectors.Select(w => w.Value).ToArray());
                Assert.Equal(new[] { "good", "fair", "poor" }, read.LevelTypes.Single().Levles.Select(l => l.Text).ToArray());
                // The import clones the one testee's one examiner per answer row and fills each score by its criterion.
                Score[] scores = read.Testees.Single().ExaminerScores.Single().Scores;
                Assert.Equal(new[] { "Cost-A", "Quality" }, scores.Select(sc => sc.ID).ToArray());
                Assert.All(scores, sc => Assert.Equal("Grade", sc.LevelTypeName));
                scores[1].Value = 2;
                Assert.Equal(new[] { false, true, false }, scores[1].Term);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
