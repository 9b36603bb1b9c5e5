using System;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The FCE calculation as the program runs it: an imported FCEModel (criteria weights, level values,
    /// testees with their examiners' grades) goes to CalcFCE with the chosen integration algorithm.
    /// </summary>
    public class FceTests
    {
        // Two criteria weighted 3 and 7 (CalcFCE normalises them to 0.3 and 0.7), two levels worth 90 and 60.
        private static FCEModel NewModel()
        {
            var model = new FCEModel(2, 0, 2, 2);
            model.AddWeightVector("c1", "Criterion 1", 3);
            model.AddWeightVector("c2", "Criterion 2", 7);
            model.AddLevelValue(1, "good", 90);
            model.AddLevelValue(2, "poor", 60);
            return model;
        }

        // grades[e][c]: the 1-based level examiner e gave criterion c, -1 for none.
        private static Testee NewTestee(string id, params int[][] grades)
        {
            var testee = new Testee(id, "Testee " + id);
            for (int e = 0; e < grades.Length; e++)
            {
                var examiner = new ExaminerScore("e" + e, "Examiner " + e, 2);
                for (int c = 0; c < grades[e].Length; c++)
                    examiner.AddScore("c" + (c + 1), grades[e][c]);
                testee.AddExaminerScore(examiner);
            }
            return testee;
        }

        // Membership matrix of testee A: c1 = [0.5, 0.5], c2 = [1, 0].
        private static Testee TesteeA() => NewTestee("A", new[] { 1, 1 }, new[] { 2, 1 });

        [Theory]
        [InlineData(FceFuzzyIntegrationAlgoruthm.WeightedMean, 0.85, 0.15, 85.5)]
        [InlineData(FceFuzzyIntegrationAlgoruthm.MaxMin, 0.7, 0.3, 81.0)]
        [InlineData(FceFuzzyIntegrationAlgoruthm.MaxWeightedMean, 0.7, 0.15, 72.0 / 0.85)]
        [InlineData(FceFuzzyIntegrationAlgoruthm.MinSum, 1.0, 0.3, 108.0 / 1.3)]
        public void EachIntegrationAlgorithmGivesItsVectorAndScore(FceFuzzyIntegrationAlgoruthm algorithm,
            double good, double poor, double score)
        {
            var model = NewModel();
            model.AddTestee(TesteeA());

            var result = Assert.Single(model.CalcFCE(algorithm));

            Assert.Equal("A", result.ID);
            Assert.Equal(new[] { 0.5, 0.5 }, result.EvaMatrix[0]);
            Assert.Equal(new[] { 1.0, 0.0 }, result.EvaMatrix[1]);
            Assert.Equal(good, result.EvaVector[0], 10);
            Assert.Equal(poor, result.EvaVector[1], 10);
            Assert.Equal(score, result.Result, 10);
        }

        [Fact]
        public void SeveralTesteesAreScoredInOrderAndAnUngradedCriterionCountsOnlyItsGraders()
        {
            var model = NewModel();
            model.AddTestee(TesteeA());
            // Examiner 1 left c1 blank: c1 = [0, 1] from the one examiner who graded it, c2 = [0.5, 0.5].
            model.AddTestee(NewTestee("B", new[] { 2, 2 }, new[] { -1, 1 }));

            var results = model.CalcFCE(FceFuzzyIntegrationAlgoruthm.WeightedMean);

            Assert.Equal(new[] { "A", "B" }, results.ConvertAll(r => r.ID));
            Assert.Equal(85.5, results[0].Result, 10);
            Assert.Equal(new[] { 0.0, 1.0 }, results[1].EvaMatrix[0]);
            Assert.Equal(0.35, results[1].EvaVector[0], 10);
            Assert.Equal(70.5, results[1].Result, 10);
        }

        [Fact]
        public void ScoreOfEachCriterionIsItsMembershipRowTimesTheLevelValues()
        {
            var model = NewModel();

            var results = model.CalcAlternativeScoreForTestee(TesteeA());

            Assert.Equal(new[] { "c1", "c2" }, results.ConvertAll(r => r.ID));
            Assert.Equal(75.0, results[0].Result, 10);
            Assert.Equal(90.0, results[1].Result, 10);
        }

        [Fact]
        public void GradesThatDoNotMatchTheCriteriaGiveNoResult()
        {
            var model = NewModel();
            Assert.Null(model.CalcFCE(FceFuzzyIntegrationAlgoruthm.WeightedMean));

            // One grade for two weighted criteria.
            var tooFew = NewTestee("short", new[] { 1 });
            // The second examiner graded one criterion more than the first.
            var uneven = NewTestee("uneven", new[] { 1, 1 }, new[] { 1, 1, 1 });
            model.AddTestee(tooFew);
            model.AddTestee(uneven);

            foreach (var result in model.CalcFCE(FceFuzzyIntegrationAlgoruthm.WeightedMean))
            {
                Assert.Equal(-1.0, result.Result);
                Assert.Null(result.EvaVector);
                Assert.Null(result.EvaMatrix);
            }
            Assert.Null(model.CalcAlternativeScoreForTestee(tooFew));
            Assert.Null(model.CalcAlternativeScoreForTestee(uneven));
        }

        [Fact]
        public void LevelNamesResolveToTheirOneBasedPositionAndAnEmptyLevelSetResolvesNone()
        {
            var model = NewModel();
            model.LevelTypes.Add(new EvalLevelTypes("grades", new[] { "good", "fair", "poor" }));
            model.LevelTypes.Add(new EvalLevelTypes("empty", null));

            Assert.Equal(3, model.GetLevelValByLevelNameFromLevelType("poor", "grades"));
            Assert.Throws<Exception>(() => model.GetLevelValByLevelNameFromLevelType("good", "empty"));
            Assert.Throws<Exception>(() => model.GetLevelValByLevelNameFromLevelType("good", "missing"));
        }

        [Fact]
        public void CloneDropsObjectiveGradesUnlessAskedToKeepThem()
        {
            var model = NewModel();
            var testee = TesteeA();
            testee.ExaminerScores[0].AddScore("c3", 1, null, true, 42.0);
            model.AddTestee(testee);

            Assert.Equal(2, model.Clone().Testees[0].ExaminerScores[0].Scores.Length);
            var kept = model.Clone(true).Testees[0].ExaminerScores[0].Scores[2];
            Assert.True(kept.IsObjective);
            Assert.Equal(42.0, kept.OriObjectiveValue);
        }
    }
}
