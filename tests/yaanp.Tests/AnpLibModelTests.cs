using System.Collections.Generic;
using System.Text.RegularExpressions;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.Exceptions;
using AnpLib.JudgementMatrix;
using Xunit;
using static yaanp.Tests.DrawingTests;

namespace yaanp.Tests
{
    /// <summary>
    /// The model text as the program hands it to AnpLib: ModelParser reads the control layer and
    /// the networks, CheckAll checks them, GenMatrices lays out the judgement matrices.
    /// </summary>
    public class AnpLibModelTests
    {
        [Fact]
        public void ModelTextToCheckedNetworkAndMatrices()
        {
            var parser = new ModelParser(ProjectType.AHPNetwork, Model(Goal, "", Network("__goal__", "x", "y")));

            List<CheckErrorOfModel> errors = parser.CheckAll(true);

            Assert.Empty(errors);
            Assert.Equal("g", parser.AnpModelData.GoalId);
            Assert.Equal("X", parser.AnpModelData.GetElementById("x").MainText);
            JudgementMatrices matrices = parser.GenMatrices(MinimumChangePrecise.Low);
            var layout = new List<string>();
            foreach (var m in matrices.ControlMatrices)
                layout.Add("control " + m.UpperElementId + ": " + string.Join(",", m.LowerElementsId));
            foreach (var n in matrices.NetworkClusterMatrices)
                foreach (var m in n.Matrices)
                    layout.Add("cluster " + m.UpperElementId + ": " + string.Join(",", m.LowerElementsId));
            foreach (var n in matrices.NetworkNodeMatrices)
                foreach (var m in n.Matrices)
                    layout.Add("node " + m.UpperElementId + " in " + m.OwnerClusterId + ": " + string.Join(",", m.LowerElementsId));
            // Without control criteria the network stands under the goal.
            Assert.Equal(new[]
            {
                "control g: __goal__",
                "cluster k1: k2", "cluster k2: k1",
                "node c1 in k2: x,y", "node c2 in k2: x,y", "node x in k1: c1,c2", "node y in k1: c1,c2"
            }, layout);
            Assert.Equal("__goal__", matrices.NetworkNodeMatrices[0].NetworkId);
            Assert.Equal(MatrixType.NetworkNode, matrices.NetworkNodeMatrices[0].Matrices[0].MatrixType);

            // The judgement entered for a matrix of the set gives that matrix's priorities.
            Assert.True(matrices.SetMatrixItemRelativeValue("c1", "k2", "x", "y", 3));
            Assert.Equal(3.0, matrices.GetMatrixItemRelativeValue("c1", "k2", "x", "y"));
            JudgementMatrix4Calc result = matrices.CalcMatrix("c1", "k2", false, AdjustMethod.None);
            Assert.Equal(0.75, result.GetWeightinessScaleByElementID("x"), 6);
            Assert.Equal(0.25, result.GetWeightinessScaleByElementID("y"), 6);
            Assert.False(matrices.SetMatrixItemRelativeValue("c1", "k1", "x", "y", 3));
        }

        [Fact]
        public void TheModelCheckRefusesANetworkWithoutConnections()
        {
            var parser = new ModelParser(ProjectType.AHPNetwork, Model(Goal, "", Regex.Replace(Network("__goal__", "x", "y"), "<connection>.*</connection>", "<connection></connection>")));

            List<CheckErrorOfModel> errors = parser.CheckAll(true);

            Assert.Contains(errors, e => e.EType == ErrorType.Error && e.ItemId == "__goal__");
        }

        [Fact]
        public void TheModelCheckRefusesMoreNodesThanAllowed()
        {
            var parser = new ModelParser(ProjectType.AHPNetwork, Model(Goal, "", Network("__goal__", "x", "y")), false, 18, 2, 3);

            List<CheckErrorOfModel> errors = parser.CheckAll(true);

            Assert.Contains(errors, e => e.EType == ErrorType.NoFree);
        }

        [Fact]
        public void AnEvaluationModelNeedsAGoal()
        {
            var parser = new ModelParser(ProjectType.EvaluateWithAnp, Model("", "", ""));

            Assert.Contains(parser.CheckControlLayer(), e => e.EType == ErrorType.Error);
        }

        /// <summary>
        /// An alternative of a model with control criteria: the relation the program builds for an element and its cluster
        /// (keyed "text" + prefix + "cluster" + suffix) is the one the alternatives dialog names by the chosen node and its
        /// cluster, and its integrated weight names the element by its text and cluster, as the results pick alternatives.
        /// </summary>
        [Fact]
        public void AnAlternativeKeepsItsTextFromTheDialogToTheIntegratedWeight()
        {
            var node = new ModelElement { Id = "x1", MainText = "Plan X", ShortText = "1" };
            var cluster = new AlternativeCluster("k1", "Alternatives", "C1", new List<string> { "x1" });
            var relation = new ElementRelation(node.Name + "E_" + cluster.ClusterName + "U_", node.Name, cluster.ClusterName, false,
                new List<RelationItemOfNetwork> { new RelationItemOfNetwork("C1", "c1", "k1", "Alternatives", "x1", "Plan X") });
            var network = new SuperMatricesOfNetwork("C1", "C1", NetworkType.InnerDependenceCyclic, null, null, null, null, null, null, null)
                { FinalWeights = new List<ResultWeight> { new ResultWeight("x1", 0.7) } };

            var weight = RelationWeightsIntegrator.WeightsIntegrate(new List<AhpResultItem> { new AhpResultItem("C1", "c1", 1) },
                new List<SuperMatricesOfNetwork> { network }, new List<ElementRelation> { relation },
                new CtrlCriteriaIntegerFormula("W1", "W1*V1", new List<VariableOfFormula> { new VariableOfFormula("W1", "C1", 0) }))[0];

            Assert.Equal($"{node.Number} {cluster.NameOfEvaluation}", relation.Header);
            Assert.Equal(node.MainText, weight.IdOfElement);
            Assert.Equal(cluster.ClusterName, weight.NetworkId);
            Assert.Equal(0.7, weight.Value, 10);
        }

        [Theory]
        [InlineData("not xml")]
        [InlineData("<project><relation>ahp</relation></project>")]
        [InlineData("<project><relation>ahpanp</relation><relations><connection/></relations><relation1/></project>")]
        public void ATextThatIsNoAnpModelIsRefused(string text)
        {
            var e = Assert.Throws<AnpModelParseException>(() => new ModelParser(ProjectType.AHPNetwork, text));
            Assert.Single(e.Errors);
        }
    }
}
