using System.Collections.Generic;
using System.IO;
using System.Linq;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using NPOI.SS.UserModel;
using Xunit;
using yaanp.DataStructures;
using yaanp.Helper;
using yaanp.ViewModels;

namespace yaanp.Tests
{
    /// <summary>
    /// The survey wizards' outputs read back by the program's own readers: the survey workbook by the FCE import
    /// (MainViewModel.Read, compiled in from the program) and then calculated, and the level-type file the level-type
    /// dialog saves (FceLvlsTypeHelper).
    /// </summary>
    public class FceWizardTests
    {
        [Fact]
        public void WrittenSurveyFilledInIsReadAndCalculated()
        {
            // Two criteria under the goal of an AHP model, whose id holds '-' as the program's default goal does.
            var weights = new AHPWeights("GOAL-1", 2, 0);
            weights.AddWeightVector("id1", "Cost-A", 0.25);
            weights.AddWeightVector("id2", "Quality", 0.75);
            var matrices = new AhpMatricesResult(1);
            var goalMatrix = new AhpMatrixResult("GOAL-1", 2);
            goalMatrix.AddLower("Cost-A", 0.25);
            goalMatrix.AddLower("Quality", 0.75);
            matrices.AddMatrix(goalMatrix);
            var levelTypes = new List<EvalLevelTypes> { new EvalLevelTypes("Grade", new[] { "good", "fair", "poor" }) };
            string file = WriteFilledSurvey(weights, levelTypes, new[] { "Grade", "Grade" }, matrices, "fair", "good");
            try
            {
                FCEModel model = new MainViewModel().Read(file, out string error);

                Assert.Equal("", error);
                Assert.Equal("AHP", model.ModelType);
                Assert.Equal("GOAL_1", model.GoalId);
                Assert.Equal(model.GoalId, model.Matrices.Single().UpperId);
                Assert.Equal(new[] { "Cost_A", "Quality" }, model.Matrices.Single().LowerIds);
                // As the calculation takes it (GenFceDataForCalc, SetLevelValue): the level type's levels, spread evenly.
                model.LevelValues = model.LevelTypes[0].Levles.Select(l => l.Clone()).ToArray();
                model.LevelValues[0].Value = 100;
                model.LevelValues[1].Value = 50;
                model.LevelValues[2].Value = 0;
                FCEResult result = model.CalcFCE(FceFuzzyIntegrationAlgoruthm.WeightedMean).Single();

                Assert.Equal("Plant 3 North", result.Name);
                Assert.Equal(new[] { 0.75, 0.25, 0.0 }, result.EvaVector);
                Assert.Equal(87.5, result.Result, 6);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void WrittenSurveyWithoutAhpIsRead()
        {
            // Written without AHP matrices: the method cell reads WithoutAHP and the matrix cell is empty.
            var weights = new AHPWeights("GOAL", 1, 0);
            weights.AddWeightVector("id1", "Cost", 1);
            var levelTypes = new List<EvalLevelTypes> { new EvalLevelTypes("Grade", new[] { "good", "poor" }) };
            string file = WriteFilledSurvey(weights, levelTypes, new[] { "Grade" }, null, "good");
            try
            {
                FCEModel model = new MainViewModel().Read(file, out string error);

                Assert.Equal("", error);
                Assert.Equal("WithoutAHP", model.ModelType);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Writes the survey workbook and fills it in as an expert does: number, name, address and a level per criterion.
        /// </summary>
        private static string WriteFilledSurvey(AHPWeights weights, List<EvalLevelTypes> levelTypes, string[] levelTypeOfCriterion,
            AhpMatricesResult matrices, params string[] levels)
        {
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".xlsx");
            FceSurveyWorkbook.Write(file, MainViewModel.Const.FceSurveyHeaderV2, "FCE", "Plant survey", "Plant 3",
                weights, levelTypes, levelTypeOfCriterion, matrices);
            IWorkbook wk;
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                wk = WorkbookFactory.Create(fs);
            }
            ISheet sheet = wk.GetSheetAt(0);
            sheet.GetRow(10).CreateCell(4).SetCellValue("01");
            sheet.GetRow(10).CreateCell(6).SetCellValue("Expert");
            sheet.GetRow(11).CreateCell(3).SetCellValue("North");
            for (int i = 0; i < levels.Length; i++)
            {
                sheet.GetRow(14 + i).CreateCell(11).SetCellValue(levels[i]);
            }
            using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                wk.Write(fs);
            }
            return file;
        }

        [Fact]
        public void SavedLevelTypesReadBack()
        {
            var levels = new List<AFceLevel>
            {
                new AFceLevel(0, "Grade: A-B", new List<FceLevel> { new FceLevel("good"), new FceLevel("so-so") }),
                new AFceLevel(1, "Yes|No", new List<FceLevel> { new FceLevel("yes"), new FceLevel("no"), new FceLevel("n/a") }),
            };
            try
            {
                FceLvlsTypeHelper.SaveFceLevelSettings(levels, true);
                List<AFceLevel> read = FceLvlsTypeHelper.GetFceLevelSettings(true);

                Assert.Equal(new[] { 0, 1 }, read.Select(l => l.Index));
                Assert.Equal(new[] { "Grade: A-B", "Yes|No" }, read.Select(l => l.LevelsName));
                Assert.Equal(new[] { "good", "so-so" }, read[0].FceLevels.Select(l => l.Name));
                Assert.Equal(new[] { "yes", "no", "n/a" }, read[1].FceLevels.Select(l => l.Name));
            }
            finally
            {
                File.Delete(FceLvlsTypeHelper.Const.FceLvlsConfigFilePathnameWithYaanp);
            }
        }

        [Fact]
        public void LevelTypeWithoutLevelsIsLeftOutAndTheOthersReadBack()
        {
            var levels = new List<AFceLevel>
            {
                new AFceLevel(0, "Grade", new List<FceLevel> { new FceLevel("good"), new FceLevel("poor") }),
                new AFceLevel(1, "Empty", new List<FceLevel>()),
                new AFceLevel(2, "Yes|No", new List<FceLevel> { new FceLevel("yes"), new FceLevel("no") }),
            };
            try
            {
                FceLvlsTypeHelper.SaveFceLevelSettings(levels, true);
                List<AFceLevel> read = FceLvlsTypeHelper.GetFceLevelSettings(true);

                Assert.Equal(new[] { "Grade", "Yes|No" }, read.Select(l => l.LevelsName));
                Assert.Equal(new[] { "yes", "no" }, read[1].FceLevels.Select(l => l.Name));
            }
            finally
            {
                File.Delete(FceLvlsTypeHelper.Const.FceLvlsConfigFilePathnameWithYaanp);
            }
        }
    }

    /// <summary>
    /// The application the compiled-in program code looks resources up in: it has none, so a lookup throws.
    /// </summary>
    internal class ApplicationWithoutResources
    {
        internal static ApplicationWithoutResources Current { get; } = new ApplicationWithoutResources();

        internal Dictionary<string, object> Resources { get; } = new Dictionary<string, object>();
    }
}

namespace yaanp.ViewModels
{
    /// <summary>
    /// What the program's survey reader (MainViewModel.Read) uses beside it: the survey headers (Const), the
    /// application, and the first layout's level helpers, which the second layout does not reach.
    /// </summary>
    public partial class MainViewModel
    {
        internal static class Const
        {
            internal static string FceSurveyHeaderV1 => "2018-05-23 00：49：04";
            internal static string FceSurveyHeaderV2 => "2019-05-23 00：49：04";
        }

        private class Application : yaanp.Tests.ApplicationWithoutResources
        {
        }

        internal FCEModel Read(string filename, out string errorMsg) => GetFceInfoFromExcel(filename, out errorMsg, out _, out _);

        private List<string> GetLevelsFromText(string levelTexts) => null;

        private int GetLevelNumberByString(List<string> levelValues, string item) => -1;
    }
}

namespace yaanp.Helper
{
    /// <summary>
    /// What the program's level-type file helper uses beside it: the file (a temporary one) and the application.
    /// </summary>
    public partial class FceLvlsTypeHelper
    {
        internal static class Const
        {
            internal static readonly string FceLvlsConfigFilePathnameWithYaanp = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".cfg");
            internal static string FceLvlsConfigFilePathname => FceLvlsConfigFilePathnameWithYaanp;
        }

        private class Application : yaanp.Tests.ApplicationWithoutResources
        {
        }
    }
}
