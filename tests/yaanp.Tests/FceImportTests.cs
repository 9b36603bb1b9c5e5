using System;
using Common.Utilities;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// Importing FCE data from a workbook: the library step that the reader (MainViewModel.Read, GetFceInfoFromExcel)
    /// runs on the level-types cell refuses a cell that is not a survey's.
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
    }
}
