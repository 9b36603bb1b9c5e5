using System.Collections.Generic;
using System.Linq;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Xunit;
using static yaanp.Tests.DrawingTests;

namespace yaanp.Tests
{
    /// <summary>
    /// A drawn hierarchy as the results show it after the calculation (ResultChartCtrl.13's matrix caption).
    /// </summary>
    public class DrawnModelTests
    {
        public DrawnModelTests()
        {
            AnpLibTests.LoadSaatyRi();
        }

        [Fact]
        public void AMatrixShowsItsConsistencyRelativeToTheGoal()
        {
            string elements = Element("e", "g", 201, 0) + Element("e", "a", 202, 1) + Element("e", "b", 202, 2)
                              + Element("e", "x", 202, 3) + Element("e", "y", 202, 4) + Element("e", "z", 202, 5);
            string links = Link("g", "a") + Link("g", "b");
            foreach (var criterion in new[] { "a", "b" })
                links += Link(criterion, "x") + Link(criterion, "y") + Link(criterion, "z");
            var parser = new ModelParser(ProjectType.Ahp, Model(elements, links, ""));
            Assert.Empty(parser.CheckAll(false));
            JudgementMatrices jms = parser.GenMatrices(MinimumChangePrecise.Low);
            JudgementMatrix goal = jms.ControlMatrices.Single(m => m.UpperElementId == "g");
            JudgementMatrix a = jms.ControlMatrices.Single(m => m.UpperElementId == "a");
            JudgementMatrix b = jms.ControlMatrices.Single(m => m.UpperElementId == "b");
            goal.SetRelative("a", "b", 3);
            a.SetRelative("x", "y", 3);
            a.SetRelative("x", "z", 1 / 3d);
            a.SetRelative("y", "z", 5);
            b.SetRelative("x", "y", 1);
            b.SetRelative("x", "z", 1);
            b.SetRelative("y", "z", 1);

            Assert.True(jms.CalcAhp(parser.AnpModelData.ControlLayerTree, parser.AnpModelData.ControlLayers,
                new List<JudgementMatrix4Calc>(), false, AdjustMethod.None, out _, out _, out _));

            // a weighs 0.75 under the goal, so its inconsistency counts three quarters towards the goal.
            Assert.True(a.Result.Consistense > 0.1);
            Assert.Equal(0.75 * a.Result.Consistense, a.Result.GlobalConsistense, 6);
            Assert.Equal(goal.Result.Consistense, goal.Result.GlobalConsistense, 10);
        }
    }
}
