using System;
using System.Linq;
using Common.Utilities;
using FuzzyComprehensiveEvaluation.Model;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// Importing FCE data from a workbook. The reader (MainViewModel.Read, GetFceInfoFromExcel) lives in the WPF
    /// program, which does not load here; these tests take the library steps it runs on the cells of a survey
    /// workbook in the same order: the weights cell (AHPWeights JSON), the level-types cell, one row per criterion
    /// (level type, criterion, chosen level), then the calculation the imported model goes to. The online-survey
    /// import starts from the model template in the survey's metadata file, which the library reads.
    /// </summary>
    public class FceImportTests
    {
        // The weights cell as the program writes it: two criteria under the goal, one with a '-' in its name.
        private static string WeightsCell()
        {
            var weights = new AHPWeights("goal", 2, 0);
            weights.AddWeightVector("id1", "Cost-A", 0.25);
            weights.AddWeightVector("id2", "Quality", 0.75);
            return weights.GetJsonString();
        }

        [Fact]
        public void SurveyCellsReadBackIntoTheModelAndCalculate()
        {
            // Weights (V2 turns '-' into '_' in the item names).
            AHPWeights ahpWeights = AHPWeights.ReadFromString(WeightsCell());
            ahpWeights.ItemNames = ahpWeights.ItemNames.Replace("-", "_");
            var levels = TextUtilities.GetLevelsFromTextV2("Grade;good;fair;poor#");

            var model = new FCEModel(ahpWeights.WeightVectors.Length, ahpWeights.MiddleWeights.Length, levels.Count, 1);
            model.LevelTypes = levels;
            model.InitWeightVectors(ahpWeights.ItemNames);
            foreach (WeightVector wVector in ahpWeights.WeightVectors)
            {
                model.SetWeight(wVector.ID, wVector.Text, wVector.Value);
            }
            Assert.Equal(new[] { "Cost_A", "Quality" }, model.WeightVectors.Select(w => w.Text).ToArray());
            Assert.Equal(new[] { "id1", "id2" }, model.WeightVectors.Select(w => w.ID).ToArray());
            Assert.Equal(new[] { 0.25, 0.75 }, model.WeightVectors.Select(w => w.Value).ToArray());

            // One expert's rows: level type, criterion, chosen level.
            var expert = new ExaminerScore("x", "01-Expert", levels[0].Levles.Count);
            expert.AddScore("Cost_A", model.GetLevelValByLevelNameFromLevelType("fair", "Grade"), "Grade");
            expert.AddScore("Quality", model.GetLevelValByLevelNameFromLevelType("good", "Grade"), "Grade");
            var testee = new Testee("t", "3 Plant");
            testee.AddExaminerScore(expert);
            model.AddTestee(testee);

            // The level values the program sets before calculating (SetLevelValue): 100, 50, 0.
            model.AddLevelValue(1, "good", 100);
            model.AddLevelValue(2, "fair", 50);
            model.AddLevelValue(3, "poor", 0);
            FCEResult result = model.CalcFCE(FceFuzzyIntegrationAlgoruthm.WeightedMean).Single();

            Assert.Equal(new[] { 0.75, 0.25, 0.0 }, result.EvaVector);
            Assert.Equal(87.5, result.Result, 6);
            Assert.Equal(new[] { "good", "fair", "poor" }, model.EvaLevelNames);
            Assert.Equal(new[] { "Cost_A", "Quality" }, model.ElementNames);
        }

        [Fact]
        public void CellsThatAreNotASurveysAreRefusedWithTheirMessage()
        {
            // A level-types cell without the survey's '#' layout.
            var e1 = Assert.Throws<Exception>(() => TextUtilities.GetLevelsFromTextV2("good, fair, poor"));
            Assert.Equal("没有配置要素等级", e1.Message);

            // A chosen level that the level type does not hold.
            var model = new FCEModel { LevelTypes = TextUtilities.GetLevelsFromTextV2("Grade;good;poor#") };
            var e2 = Assert.Throws<Exception>(() => model.GetLevelValByLevelNameFromLevelType("excellent", "Grade"));
            Assert.Contains("excellent", e2.Message);
        }

        [Fact]
        public void OnlineSurveyMetadataGivesBackItsModelTemplate()
        {
            var template = new FCEModel();
            template.AddWeightVector("id1", "Cost", 0.4);
            template.LevelTypes = TextUtilities.GetLevelsFromTextV2("Grade;good;poor#");
            var doc = new System.Xml.XmlDocument();
            var root = doc.CreateElement("WjxMeta");
            root.SetAttribute("IsSingleTestee", "true");
            root.SetAttribute("SingleTesteeName", "Plant 3");
            root.InnerText = template.GetJsonString();
            doc.AppendChild(root);
            string file = System.IO.Path.GetTempFileName();
            try
            {
                doc.Save(file);
                FCEModel read = FceSurveyQuesGenerator.GetDataFromWjxMeta(file, out bool isSingle, out string name);

                Assert.True(isSingle);
                Assert.Equal("Plant 3", name);
                Assert.Equal("Cost", read.WeightVectors.Single().Text);
                Assert.Equal(new[] { "good", "poor" }, read.LevelTypes.Single().Levles.Select(l => l.Text).ToArray());
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
