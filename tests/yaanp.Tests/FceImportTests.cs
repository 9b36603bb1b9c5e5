using System;
using Common.Utilities;
using FuzzyComprehensiveEvaluation.Model;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// Importing FCE data from a workbook: the library steps that the reader (MainViewModel.Read, GetFceInfoFromExcel)
    /// runs on the level-types cell and on each chosen level refuse cells that are not a survey's.
    /// </summary>
    public class FceImportTests
    {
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
    }
}
