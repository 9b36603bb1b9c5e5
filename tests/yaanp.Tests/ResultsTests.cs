using System.Collections.Generic;
using AnpLib.Common;
using AnpLib.JudgementMatrix;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// A calculated matrix as the results show it.
    /// </summary>
    public class ResultsTests
    {
        [Fact]
        public void AChosenMatrixShowsItsJudgementsPrioritiesAndConsistency()
        {
            var ids = new[] { "a", "b", "c" };
            var jm = new JudgementMatrix(null, "goal", "cluster", new List<string>(ids), false, MatrixType.Control);
            jm.SetRelative("a", "b", 3);
            jm.SetRelative("a", "c", 5);
            jm.SetRelative("b", "c", 3);

            double cr = jm.Calculate();

            // What ResultChartCtrl.13/.14 read for the matrix view: the table, the priority column, the caption.
            var result = jm.Result;
            Assert.Equal(5, result.Matrix[0][2], 10);
            Assert.Equal(1 / 3d, result.Matrix[2][1], 10);
            Assert.Equal(result.mat0[0][1], result.Matrix[0][1], 10);
            Assert.Equal(0.637, result.Weights[0], 3);
            Assert.Equal(cr, result.Consistense, 10);
            Assert.True(result.LambdaMax > 3);
        }
    }
}
