using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Utilities;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using NPOI.SS.UserModel;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The survey workbook the FCE survey wizard writes on its way to the finish page, read back at the rows and
    /// columns where the import (MainViewModel.Read, GetFceInfoFromExcel, V2) reads it, through the library steps it
    /// runs on those cells.
    /// </summary>
    public class FceSurveyTests
    {
        [Fact]
        public void WrittenSurveyHoldsWhatTheImportReads()
        {
            const string header = "2019-05-23 00：49：04"; // Const.FceSurveyHeaderV2 in the program
            var weights = new AHPWeights("goal", 2, 0);
            weights.AddWeightVector("id1", "Cost-A", 0.25);
            weights.AddWeightVector("id2", "Quality", 0.75);
            var levelTypes = new List<EvalLevelTypes> { new EvalLevelTypes("Grade", new[] { "good", "fair", "poor" }) };
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".xlsx");
            try
            {
                FceSurveyWorkbook.Write(file, header, "FCE", "Plant survey", "Plant 3", weights, levelTypes, new[] { "Grade", "Grade" });

                ISheet sheet;
                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    IWorkbook wk = WorkbookFactory.Create(fs);
                    sheet = wk.GetSheetAt(wk.NumberOfSheets - 1);
                }
                string Cell(int r, int c) => sheet.GetRow(r).GetCell(c).ToString();

                Assert.Equal(header, Cell(0, 2).Trim());
                Assert.Equal("WITHOUTAHP", Cell(1, 2).Trim().ToUpper());
                Assert.Equal("Plant survey", Cell(2, 2));
                Assert.Null(sheet.GetRow(2).GetCell(3));
                var read = AHPWeights.ReadFromString(Cell(3, 2));
                Assert.Equal(new[] { "Cost-A", "Quality" }, read.WeightVectors.Select(w => w.Text).ToArray());
                Assert.Equal(new[] { 0.25, 0.75 }, read.WeightVectors.Select(w => w.Value).ToArray());
                var model = new FCEModel { LevelTypes = TextUtilities.GetLevelsFromTextV2(Cell(5, 2)) };
                Assert.False(System.Convert.ToBoolean(Cell(6, 2)));
                Assert.Equal("Plant 3", Cell(7, 2));
                Assert.NotNull(sheet.GetRow(9).GetCell(11));
                Assert.Equal("评分人", Cell(12, 1));

                // One row per criterion from row 14 (after the rater header and the row it skips), then END.
                Assert.Equal("Grade", Cell(14, 1));
                Assert.Equal("Cost_A", Cell(14, 3));
                Assert.Equal("Quality", Cell(15, 3));
                Assert.Equal("END", Cell(16, 1));
                Assert.Equal(2, model.GetLevelValByLevelNameFromLevelType("fair", Cell(15, 1)));
            }
            finally
            {
                File.Delete(file);
            }
        }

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
