using System;
using System.Collections.Generic;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The matrix check and the calculation as the program hands them to AnpLib (MainViewModel.6/.8 and
    /// MainViewModel_workerCalc). The RI table is the static RiUtil.RiList, loaded from an RI file as the program does.
    /// </summary>
    public class CalcTests
    {
        public CalcTests()
        {
            AnpLibTests.LoadSaatyRi();
        }

        private static JudgementMatrix Matrix(string upper, string[] ids, params double[] values)
        {
            var jm = new JudgementMatrix(null, upper, "cluster", new List<string>(ids), false, MatrixType.Control);
            int k = 0;
            for (int i = 0; i < ids.Length; i++)
                for (int j = i + 1; j < ids.Length; j++)
                    jm.SetRelative(ids[i], ids[j], values[k++]);
            return jm;
        }

        /// <summary>
        /// The check of one matrix as MainViewModel.CheckMatrix makes it: a consistent matrix gives no result, an
        /// inconsistent one is adjusted and reported.
        /// </summary>
        private static MatrixCheckResult CheckMatrix(string expertId, JudgementMatrix matrix)
        {
            double consistencyRatio = matrix.Calculate(null, AdjustMethod.Auto, false);
            double ci = matrix.CalcResultMatrix.CI;
            if (!(consistencyRatio > 0.1))
                return null;
            double adjustedConsistencyRatio = matrix.Calculate(null, AdjustMethod.Auto, true);
            double adjustedCi = matrix.CalcResultMatrix.CI;
            return new MatrixCheckResult(expertId, matrix.NetworkId, matrix, "upper", "", matrix.LowerElementsId.Count,
                matrix.CalcResultMatrix.AdjustAlgorithm, consistencyRatio, adjustedConsistencyRatio, ci, adjustedCi, 0, false);
        }

        [Fact]
        public void TheMatrixCheckReportsTheInconsistentMatrixAndSkipsTheIncompleteOne()
        {
            var abcd = new[] { "a", "b", "c", "d" };
            var inconsistent = Matrix("p", abcd, 3, 1.0 / 3, 5, 3, 3, 0.5);
            var incomplete = new JudgementMatrix(null, "q", "cluster", new List<string>(abcd), false, MatrixType.Control);
            incomplete.SetRelative("a", "b", 2);
            incomplete.SetRelative("b", "c", 9);
            incomplete.SetRelative("c", "d", 3);
            var consistent = Matrix("r", new[] { "a", "b", "c" }, 3, 5, 3);

            // As WorkerMatrixCheckDoWork: an incomplete matrix is not checked, the others are.
            var results = new List<MatrixCheckResult>();
            foreach (var jm in new[] { inconsistent, incomplete, consistent })
            {
                if (jm.NaCount > 0) continue;
                var result = CheckMatrix("expert1", jm);
                if (result != null) results.Add(result);
            }

            Assert.Equal(3, incomplete.NaCount);
            var reported = Assert.Single(results);
            Assert.Same(inconsistent, reported.Matrix);
            Assert.Equal("expert1", reported.MatrixType);
            Assert.True(reported.ConsistencyRatioBeforeAdjust > 0.1);
            Assert.True(reported.ConsistencyRatioAfterAdjust <= 0.1, "CR after adjustment: " + reported.ConsistencyRatioAfterAdjust);
            Assert.Equal(MatrixAdjustAlgorithm.OptimalDirection, reported.MAAlgorithControlled);
            Assert.Equal(MatrixCheckResultType.MaxOptimalDirectionChangeMulti, reported.CheckResultType);
            Assert.NotEqual(MatrixCheckResultLevel.OK, reported.Level);
        }

        [Fact]
        public void TheCalculationHandsTheAhpPrioritiesToTheResults()
        {
            string elements = "<e id='g' typenumber='201' text='Goal' shorttext='G' comment='' sortindex='0'/>"
                              + "<e id='a' typenumber='202' text='A' shorttext='a' comment='' sortindex='1'/>"
                              + "<e id='b' typenumber='202' text='B' shorttext='b' comment='' sortindex='2'/>"
                              + "<e id='c' typenumber='202' text='C' shorttext='c' comment='' sortindex='3'/>";
            string links = "<l id='l1' typenumber='901' text='' source='g' target='a'/>"
                           + "<l id='l2' typenumber='901' text='' source='g' target='b'/>"
                           + "<l id='l3' typenumber='901' text='' source='g' target='c'/>";
            var parser = new ModelParser(ProjectType.Ahp, "<project><relation>ahpanp</relation><relations><relation0>" + elements
                + "</relation0><connection>" + links + "</connection></relations><relation1></relation1></project>");
            Assert.Empty(parser.CheckAll(false));
            JudgementMatrices modelMatrices = parser.GenMatrices(MinimumChangePrecise.Low);

            // The expert's judgements, preprocessed as the worker does (PreprocessMatrixForCalcMatrixToItem).
            JudgementMatrices expertMatrices = modelMatrices.Clone();
            var goalMatrix = expertMatrices.ControlMatrices[0];
            goalMatrix.SetRelative("a", "b", 3);
            goalMatrix.SetRelative("a", "c", 5);
            goalMatrix.SetRelative("b", "c", 3);
            var processed = new JudgementMatrix4Calc(goalMatrix, RiUtil.RiList);
            processed.CalWeightiness(goalMatrix.MatrixEmMethod, goalMatrix.EmPrecise);

            bool ok = modelMatrices.CalcAhp(parser.AnpModelData.ControlLayerTree, parser.AnpModelData.ControlLayers,
                new List<JudgementMatrix4Calc> { processed }, false, AdjustMethod.None,
                out List<JudgementMatrix4Calc> resultMatrices, out List<AhpResultItem> finalResults,
                out List<AhpResultItem> sensitive, false, null, null, false);

            Assert.True(ok);
            // The results list shows each element's text with its weight (the worker's _data2View).
            var weights = new Dictionary<string, double>();
            foreach (var item in finalResults)
                weights[item.Id] = item.Weight;
            Assert.Equal(0.6370, weights["a"], 3);
            Assert.Equal(0.2583, weights["b"], 3);
            Assert.Equal(0.1047, weights["c"], 3);
        }
    }
}
