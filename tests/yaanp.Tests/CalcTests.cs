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
    /// The calculation as the program hands it to AnpLib (MainViewModel_workerCalc). The RI table is the static
    /// RiUtil.RiList, loaded from an RI file as the program does.
    /// </summary>
    public class CalcTests
    {
        public CalcTests()
        {
            AnpLibTests.LoadSaatyRi();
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
