using System;
using System.Collections.Generic;
using System.IO;
using Common.Utilities;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using NPOI.SS.UserModel;
using Xunit;
using yaanp.ViewModels;

namespace yaanp.Tests
{
    /// <summary>
    /// Importing FCE data from a workbook: the library step that the reader (MainViewModel.Read, GetFceInfoFromExcel)
    /// runs on the level-types cell refuses a cell that is not a survey's.
    /// The reader reads a survey whose method cell says it has no AHP without its matrices.
    /// </summary>
    public class FceImportTests
    {
        [Fact]
        public void ALevelTypesCellThatIsNotASurveysIsRefusedWithItsMessage()
        {
            // A level-types cell without the survey's '#' layout.
            var e1 = Assert.Throws<Exception>(() => TextUtilities.GetLevelsFromTextV2("good, fair, poor"));
            Assert.Equal("没有配置要素等级", e1.Message);
        }

        [Fact]
        public void ASurveyWithoutAhpIsRead()
        {
            // A survey written without AHP matrices: its method cell reads WithoutAHP and its matrix cell is empty.
            var weights = new AHPWeights("GOAL", 1, 0);
            weights.AddWeightVector("id1", "Cost", 1);
            var levelTypes = new List<EvalLevelTypes> { new EvalLevelTypes("Grade", new[] { "good", "poor" }) };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                FceSurveyWorkbook.Write(file, MainViewModel.Const.FceSurveyHeaderV2, "FCE", "Plant survey", "Plant 3",
                    weights, levelTypes, new[] { "Grade" });
                // The expert fills in the number, name, address and a level.
                IWorkbook wk;
                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    wk = WorkbookFactory.Create(fs);
                }
                ISheet sheet = wk.GetSheetAt(0);
                sheet.GetRow(10).CreateCell(4).SetCellValue("01");
                sheet.GetRow(10).CreateCell(6).SetCellValue("Expert");
                sheet.GetRow(11).CreateCell(3).SetCellValue("North");
                sheet.GetRow(14).CreateCell(11).SetCellValue("good");
                using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    wk.Write(fs);
                }

                FCEModel model = new MainViewModel().Read(file, out string error);

                Assert.Equal("", error);
                Assert.Equal("WithoutAHP", model.ModelType);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
