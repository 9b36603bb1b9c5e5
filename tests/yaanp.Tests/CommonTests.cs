using System;
using System.Collections.Generic;
using System.IO;
using Common.Settings;
using Common.Utilities;
using Common.WjxSurvey;
using Xunit;

// Mono's class loader can crash when test classes run side by side, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace yaanp.Tests
{
    /// <summary>
    /// The jobs that Common carries for the program: the recent-file list, the survey text and the conversion of
    /// survey answers into scale values.
    /// </summary>
    public class CommonTests : IDisposable
    {
        private readonly string _dir;

        public CommonTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "CommonTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void RecentFilesKeepTheListAcrossSaveAndLoad()
        {
            // A missing settings file is made from the template shipped in ressources/, which
            // RecentFiles looks for under the current directory.
            // The settings folder does not exist yet on a first run.
            var settings = Path.Combine(_dir, "user", "recent.xml");
            var cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                var recent = new RecentFiles(settings);
                recent.InsertRecentFile(@"C:\models\a.anp");
                recent.InsertRecentFile(@"C:\models\b.anp");
                recent.InsertRecentFile(@"C:\models\c.anp");
                // Opening a listed file again moves it to the newest place instead of adding it.
                recent.InsertRecentFile(@"C:\models\a.anp");
                recent.DeleteRecentFile(@"C:\models\b.anp");
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            var loaded = new RecentFiles(settings);
            loaded.ReadRecentFilesList();
            Assert.Equal(new[] { @"C:\models\c.anp", @"C:\models\a.anp" }, loaded.RecentFilesList);

            loaded.CleanRecentFileList();
            var cleaned = new RecentFiles(settings);
            cleaned.ReadRecentFilesList();
            Assert.Empty(cleaned.RecentFilesList);
        }

        [Fact]
        public void RecentFilesDropTheOldestBeyondThirtySix()
        {
            var settings = Path.Combine(_dir, "recent.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ressources", "Openrecentfile.xml"), settings);
            var recent = new RecentFiles(settings);
            for (int i = 0; i < 37; i++)
            {
                recent.InsertRecentFile("file" + i);
            }

            var loaded = new RecentFiles(settings);
            loaded.ReadRecentFilesList();
            Assert.Equal(36, loaded.RecentFilesList.Count);
            Assert.Equal("file1", loaded.RecentFilesList[0]);
            Assert.Equal("file36", loaded.RecentFilesList[35]);
        }

        [Fact]
        public void ACorruptRecentFileListStartsAgainFromTheTemplate()
        {
            var settings = Path.Combine(_dir, "recent.xml");
            File.WriteAllText(settings, "<RecentFiles><File>C:\\models\\a.an");
            var cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                var recent = new RecentFiles(settings);
                recent.ReadRecentFilesList();
                Assert.Empty(recent.RecentFilesList);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void SurveyTextNumbersOneQuestionPerComparison()
        {
            var comparisons = new List<PairwiseInformation>
            {
                new PairwiseInformation(QuestionType.SingleChoice, "m1", "Goal", "Cost", "Quality"),
                new PairwiseInformation(QuestionType.SingleChoice, "m1", "Goal", "Cost", "Time"),
            };

            string text = SurveyTextGenerator.Generate(comparisons, 3, "Title", "About ", ": ", " and ", "?");

            Assert.StartsWith("Title", text);
            Assert.Contains("1[ENDLINE]About Goal: Cost and Quality?[ENDLINE]", text);
            Assert.Contains("2[ENDLINE]About Goal: Cost and Time?[ENDLINE]", text);
            // A three-level scale offers five graded choices: the first element preferred first,
            // the second element preferred last.
            string[] lines = text.Substring(text.IndexOf("2[ENDLINE]", StringComparison.Ordinal))
                .Split(new[] { "[ENDLINE]" }, StringSplitOptions.None);
            const string mark = "[TABLECSS table=格|3|1]";
            Assert.Equal(7, lines.Length);
            Assert.Equal(mark + "Cost" + mark + "Time" + mark, lines[2]);
            Assert.Equal(mark + "Time" + mark + "Cost" + mark + mark, lines[6]);
        }

        [Fact]
        public void SurveyTextOffersNoChoicesForAnUnknownScale()
        {
            var comparisons = new List<PairwiseInformation>
            {
                new PairwiseInformation(QuestionType.SingleChoice, "m1", "Goal", "Cost", "Quality"),
            };

            string text = SurveyTextGenerator.Generate(comparisons, 7, "T", "A ", ": ", " and ", "?");

            Assert.EndsWith("1[ENDLINE]A Goal: Cost and Quality?[ENDLINE][TABLECSS table=格|3|1]", text);
        }

        [Fact]
        public void SurveyAnswersBecomeScaleValuesWithinTheScale()
        {
            // Two ratings 5 and 7 give the judgement 5/7; both rated 9 and 1 the other way round
            // give the reciprocal values.
            Assert.Equal(5.0 / 7, ScaleValueConverter.Reciprocal(5, 7, 9, false), 12);
            Assert.Equal(1.0 / 9, ScaleValueConverter.Reciprocal(1, 9, 9, false), 12);
            Assert.Equal(9.0, ScaleValueConverter.Reciprocal(9, 1, 9, false), 12);
            // Beyond the scale the value is held at its limits unless the model allows more.
            Assert.Equal(1.0 / 9, ScaleValueConverter.Reciprocal(0, 9, 9, false), 12);
            Assert.Equal(5.0, ScaleValueConverter.Reciprocal(9, 1, 5, false), 12);
            Assert.Equal(9.0, ScaleValueConverter.Reciprocal(9, 1, 5, true), 12);
            // Complementary judgements share one: 3 against 1 gives 0.75.
            Assert.Equal(0.75, ScaleValueConverter.Complementation(3, 1), 12);
        }
    }
}
