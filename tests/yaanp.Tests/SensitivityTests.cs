using System;
using System.Collections.Generic;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The vertical sensitivity analysis as the dialog calls AnpLib (WindowSensitiveAnalysis.2,
    /// CalcAhpWithSpecialWeightOfAElement): a criterion's weight in its matrix is forced, the others are rescaled, and
    /// CalcAhp4Sensitive gives the alternatives' priorities at that weight.
    /// Model: goal g over criteria c1, c2 (c1 : c2 = 3, weights 0.75, 0.25); under c1 a : b = 3 (0.75, 0.25), under
    /// c2 a : b = 1/3 (0.25, 0.75).
    /// </summary>
    public class SensitivityTests
    {
        public SensitivityTests()
        {
            AnpLibTests.LoadSaatyRi();
        }

        private static ModelElement Element(string id)
        {
            return new ModelElement { Id = id, MainText = id.ToUpper() };
        }

        private static JudgementMatrix Matrix(string upper, string first, string second, double relative)
        {
            var jm = new JudgementMatrix(null, upper, null, new List<string> { first, second }, false, MatrixType.Control);
            jm.SetRelative(first, second, relative);
            return jm;
        }

        private static List<AhpResultItem> Priorities(JudgementMatrices matrices, AhpTree tree, List<List<CtrlNodeInfo>> layers, double weightOfC1)
        {
            var pairs = new List<List<PairOfElementIdAndWeight>>
            {
                new List<PairOfElementIdAndWeight> { new PairOfElementIdAndWeight("c1", weightOfC1), new PairOfElementIdAndWeight("c2", 1 - weightOfC1) }
            };
            Assert.True(matrices.CalcAhp4Sensitive(tree, layers, new List<JudgementMatrix4Calc>(), false, default(AdjustMethod),
                out var resultMatrices, out var results, out var sensitive, true, new List<string> { "g" }, pairs, true));
            // The forced weights are given back to the matrix after the run.
            Assert.Equal(0.75, resultMatrices.Find(m => m.UpperElementID == "g").GetWeightinessScaleByElementID("c1"), 6);
            Assert.Empty(results);
            return sensitive;
        }

        [Fact]
        public void PrioritiesOfTheAlternativesAtAForcedWeightOfACriterion()
        {
            var tree = new AhpTree(Element("g"));
            var c1 = tree.AddChild(tree.Root, new AhpTreeNode(Element("c1")));
            var c2 = tree.AddChild(tree.Root, new AhpTreeNode(Element("c2")));
            foreach (var c in new[] { c1, c2 })
            {
                tree.AddChild(c, new AhpTreeNode(Element("a")));
                tree.AddChild(c, new AhpTreeNode(Element("b")));
            }
            var layers = new List<List<CtrlNodeInfo>>
            {
                new List<CtrlNodeInfo> { new CtrlNodeInfo("g", "G") },
                new List<CtrlNodeInfo> { new CtrlNodeInfo("c1", "C1"), new CtrlNodeInfo("c2", "C2") },
                new List<CtrlNodeInfo> { new CtrlNodeInfo("a", "A"), new CtrlNodeInfo("b", "B") }
            };
            var matrices = new JudgementMatrices();
            matrices.ControlMatrices.Add(Matrix("g", "c1", "c2", 3));
            matrices.ControlMatrices.Add(Matrix("c1", "a", "b", 3));
            matrices.ControlMatrices.Add(Matrix("c2", "a", "b", 1d / 3));

            // c1 at 0.2: a = 0.2 * 0.75 + 0.8 * 0.25 = 0.35, b = 0.2 * 0.25 + 0.8 * 0.75 = 0.65.
            var at02 = Priorities(matrices, tree, layers, 0.2);
            Assert.Equal(new[] { "a", "b" }, new[] { at02[0].ElementId, at02[1].ElementId });
            Assert.Equal("A", at02[0].Text);
            Assert.Equal(0.35, at02[0].Value, 6);
            Assert.Equal(0.65, at02[1].Value, 6);
        }

        [Fact]
        public void TheSelectedElementMatchesOnlyTheLabelsOfItsOwnCluster()
        {
            // The horizontal analysis labels "A" of cluster c as "A(c)" or by its relation's name; the element "A(x)"
            // of c is "A(x)(c)".
            Assert.True(FunctionDialogs.ModelCommon.EffectModelStringCompare("A(c)", "A", "c"));
            Assert.True(FunctionDialogs.ModelCommon.EffectModelStringCompare("A" + FunctionDialogs.Const.PrefixStringOfElementAndCluster
                + "c" + FunctionDialogs.Const.SuffixStringOfElementAndCluster, "A", "c"));
            Assert.False(FunctionDialogs.ModelCommon.EffectModelStringCompare("A(x)(c)", "A", "c"));
        }
    }
}

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// What the program's sensitivity comparisons (CommonController) use beside them: the parts of a relation's name.
    /// </summary>
    internal static class Const
    {
        internal static string PrefixStringOfElementAndCluster => "E_";
        internal static string SuffixStringOfElementAndCluster => "U_";
    }
}

namespace yaanp.Models
{
    /// <summary>
    /// The model and the tree item that CommonController reads, with only the members it reads.
    /// </summary>
    public class MainModel
    {
        public List<AnpNetwork> Networks { get; set; }
    }

    public class MatrixItemOfTree
    {
        public string Uuid { get; set; }
    }
}
