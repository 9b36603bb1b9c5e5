using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.Exceptions;
using AnpLib.FormulaRelated;
using AnpLib.GroupDecision;
using AnpLib.JudgementMatrix;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// AnpLib's jobs as the program calls them: priorities and consistency of a judgement matrix,
    /// adjustment, limit matrix, group aggregation, control-criteria formula. The RI table is the
    /// static RiUtil.RiList, loaded from an RI file as the program does, so these tests run in one
    /// class, one after the other.
    /// </summary>
    public class AnpLibTests
    {
        public AnpLibTests()
        {
            LoadSaatyRi();
        }

        /// <summary>
        /// Hands RiUtil the RI table file that the program ships (Saaty's random indices), as the program does at start.
        /// </summary>
        internal static void LoadSaatyRi()
        {
            RiUtil.RiList = null;
            RiUtil.ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "38901980.dat");
        }

        private static JudgementMatrix Matrix(string[] ids, params double[] upper)
        {
            var jm = new JudgementMatrix(null, "goal", "cluster", new List<string>(ids), false, MatrixType.Control);
            int k = 0;
            for (int i = 0; i < ids.Length; i++)
                for (int j = i + 1; j < ids.Length; j++)
                    jm.SetRelative(ids[i], ids[j], upper[k++]);
            return jm;
        }

        private static readonly string[] Abc = { "a", "b", "c" };

        [Theory]
        [InlineData(EmMethod.Power, 0.6370, 0.2583, 0.1047)]
        [InlineData(EmMethod.Root, 0.6370, 0.2583, 0.1047)]
        [InlineData(EmMethod.Sum, 0.6333, 0.2605, 0.1062)]
        public void PrioritiesAndConsistencyRatioOfAJudgementMatrix(EmMethod method, double wa, double wb, double wc)
        {
            var jm = Matrix(Abc, 3, 5, 3);
            jm.MatrixEmMethod = method;

            double cr = jm.Calculate();

            var result = jm.CalcResultMatrix;
            Assert.Equal(wa, result.Weights[0], 3);
            Assert.Equal(wb, result.Weights[1], 3);
            Assert.Equal(wc, result.Weights[2], 3);
            Assert.Equal(0.58, result.RI, 10);
            Assert.Equal((result.LambdaMax - 3) / 2, result.CI, 10);
            Assert.Equal(result.CI / 0.58, cr, 10);
            Assert.InRange(cr, 0.02, 0.05);
            Assert.Equal(MatrixStatus.FullFilledAndConsistent, jm.Status);
        }

        [Theory]
        [InlineData(AdjustMethod.OptimalDirection, false, MatrixAdjustAlgorithm.OptimalDirection)]
        [InlineData(AdjustMethod.MinimumChange, true, MatrixAdjustAlgorithm.IntervalNumber)]
        [InlineData(AdjustMethod.Auto, true, MatrixAdjustAlgorithm.IntervalNumber)]
        // Auto falls back to the optimal direction when the minimum change leaves the CR too high.
        [InlineData(AdjustMethod.Auto, false, MatrixAdjustAlgorithm.OptimalDirection)]
        public void AdjustmentOfAnInconsistentMatrix(AdjustMethod method, bool mild, MatrixAdjustAlgorithm expected)
        {
            var jm = mild ? Matrix(Abc, 3, 2, 3) : Matrix(new[] { "a", "b", "c", "d" }, 3, 1.0 / 3, 5, 3, 3, 0.5);
            double before = jm.Calculate();
            Assert.True(before > 0.1);
            Assert.Equal(MatrixStatus.FullFilledNoConsistent, jm.Status);

            JudgementMatrix4Calc adjusted = jm.AdjustMatrix(method);

            Assert.Equal(expected, adjusted.AdjustAlgorithm);
            double after = adjusted.CalWeightiness(EmMethod.Power);
            Assert.True(after < 0.1, "CR after adjustment: " + after);
            // The judgements as given are kept beside the adjusted ones.
            Assert.Equal(3.0, adjusted.GetNoAdjustedMatrixValueByIndex(0, 1), 10);
            int n = adjusted.InnerMatrix.Length;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    Assert.Equal(1.0, adjusted.InnerMatrix[i][j] * adjusted.InnerMatrix[j][i], 6);
        }

        private static readonly double[][] Network =
        {
            new[] { 0.0, 0.7, 0.4 },
            new[] { 0.5, 0.0, 0.6 },
            new[] { 0.5, 0.3, 0.0 }
        };

        private static readonly double[] NetworkPriorities = { 0.36123348, 0.35242291, 0.28634361 };

        [Fact]
        public void LimitMatrixPrioritiesOfANetwork()
        {
            var super = new AnpLib.JudgementMatrix.SuperMatrixRelated.SuperMatrix(3);
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    super.SetItemInfo(r, c, Network[r][c]);
            double[][] weighted = super.GetSuperMatrixArray();

            bool isHierarchy;
            int cycleTimes;
            double[][] limit = LimitMatrixCalculator.CalcLimitMatrixStandard(weighted, true, out isHierarchy, out cycleTimes);

            Assert.False(isHierarchy);
            for (int c = 0; c < 3; c++)
                for (int r = 0; r < 3; r++)
                    Assert.Equal(NetworkPriorities[r], limit[r][c], 6);
            double[] priorities = LimitMatrixCalculator.CalcWeightsFromLimitMatrix(limit, false, null);
            for (int r = 0; r < 3; r++)
                Assert.Equal(NetworkPriorities[r], priorities[r], 6);
        }

        [Fact]
        public void LimitMatrixOfAHierarchySumsThePathsFromTheGoal()
        {
            // goal -> criteria c1, c2 (0.6, 0.4) -> alternatives x, y
            double[][] weighted =
            {
                new[] { 0.0, 0.0, 0.0, 0.0, 0.0 },
                new[] { 0.6, 0.0, 0.0, 0.0, 0.0 },
                new[] { 0.4, 0.0, 0.0, 0.0, 0.0 },
                new[] { 0.0, 0.75, 0.25, 0.0, 0.0 },
                new[] { 0.0, 0.25, 0.75, 0.0, 0.0 }
            };
            bool isHierarchy;
            int cycleTimes;

            double[][] limit = LimitMatrixCalculator.CalcLimitMatrixStandard(weighted, true, out isHierarchy, out cycleTimes);
            double[] priorities = LimitMatrixCalculator.CalcWeightsFromLimitMatrix(limit, isHierarchy, new List<int> { 0 });

            Assert.True(isHierarchy);
            Assert.Equal(0.6 * 0.75 + 0.4 * 0.25, priorities[3] / (priorities[3] + priorities[4]), 10);
            Assert.Equal(0.6 / 0.4, priorities[1] / priorities[2], 10);
        }

        [Theory]
        [InlineData(AggregateAlgorithm.WeightedGeometricMean)]
        [InlineData(AggregateAlgorithm.WeightedArithmeticMean)]
        [InlineData(AggregateAlgorithm.WeightedAverageOfGeometricMean)]
        [InlineData(AggregateAlgorithm.WeightedAverageOfArithmeticMean)]
        public void AggregationOfSeveralExperts(AggregateAlgorithm algorithm)
        {
            var expert1 = Matrix(Abc, 2, 4, 2);
            var expert2 = Matrix(Abc, 8, 4, 0.5);
            var experts = new List<ExpertData4Aggregate>();
            foreach (var jm in new[] { expert1, expert2 })
            {
                jm.Calculate();
                experts.Add(new ExpertData4Aggregate
                {
                    Id = Guid.NewGuid().ToString(), Weight = 1,
                    Matrices = new List<JudgementMatrix4Calc> { jm.CalcResultMatrix }
                });
            }

            List<JudgementMatrix4Calc> group = new DataAggregate(true, algorithm, EmMethod.Power, experts).AggregateGroupData();

            Assert.Single(group);
            var result = group[0];
            Assert.Equal("goal", result.UpperElementID);
            bool geometric = algorithm == AggregateAlgorithm.WeightedGeometricMean
                             || algorithm == AggregateAlgorithm.WeightedAverageOfGeometricMean;
            // a/b: 2 and 8 give 4 (geometric) or 5 (arithmetic); b/c: 2 and 1/2 give 1 or 1.25.
            Assert.Equal(geometric ? 4.0 : 5.0, result.InnerMatrix[0][1], 10);
            Assert.Equal(geometric ? 1.0 : 1.25, result.InnerMatrix[1][2], 10);
            Assert.Equal(1.0, result.InnerMatrix[1][0] * result.InnerMatrix[0][1], 10);
            double sum = 0;
            foreach (var w in result.Weights) sum += w;
            Assert.Equal(1.0, sum, 10);
            if (algorithm == AggregateAlgorithm.WeightedGeometricMean)
            {
                // The geometric mean of 2,4,2 and 8,4,1/2 is the consistent 4,4,1: weights 4:1:1.
                Assert.Equal(4.0 / 6, result.Weights[0], 6);
                Assert.Equal(0.0, result.CR, 6);
            }
            if (algorithm == AggregateAlgorithm.WeightedAverageOfArithmeticMean)
            {
                double mean = (expert1.CalcResultMatrix.Weights[0] + expert2.CalcResultMatrix.Weights[0]) / 2;
                Assert.Equal(mean, result.Weights[0], 6);
            }
        }

        [Fact]
        public void ExpertWeightsCountInTheAggregation()
        {
            var heavy = Matrix(Abc, 2, 4, 2);
            var light = Matrix(Abc, 8, 4, 0.5);
            heavy.Calculate();
            light.Calculate();
            var experts = new List<ExpertData4Aggregate>
            {
                new ExpertData4Aggregate { Id = "h", Weight = 3, Matrices = new List<JudgementMatrix4Calc> { heavy.CalcResultMatrix } },
                new ExpertData4Aggregate { Id = "l", Weight = 1, Matrices = new List<JudgementMatrix4Calc> { light.CalcResultMatrix } }
            };

            var weighted = new DataAggregate(false, AggregateAlgorithm.WeightedArithmeticMean, EmMethod.Power, experts).AggregateGroupData()[0];

            Assert.Equal(0.75 * 2 + 0.25 * 8, weighted.InnerMatrix[0][1], 10);
        }

        private static SuperMatricesOfNetwork Network4Criterion(string criterionId, params ResultWeight[] weights)
        {
            return new SuperMatricesOfNetwork(criterionId, criterionId, NetworkType.InnerDependenceCyclic,
                null, null, null, null, null, null, null) { FinalWeights = new List<ResultWeight>(weights) };
        }

        private static ElementRelation Alternative(string text, string idUnderC1, string idUnderC2)
        {
            return new ElementRelation(text, text, "alternatives", true, new List<RelationItemOfNetwork>
            {
                new RelationItemOfNetwork("C1", "c1", "k1", "alternatives", idUnderC1, text),
                new RelationItemOfNetwork("C2", "c2", "k2", "alternatives", idUnderC2, text)
            });
        }

        [Fact]
        public void ControlCriteriaFormulaWithVariables()
        {
            var formula = new CtrlCriteriaIntegerFormula("W1+W2", "W1*V1+W2*V2", new List<VariableOfFormula>
            {
                new VariableOfFormula("W1", "C1", 0), new VariableOfFormula("W2", "C2", 0)
            });
            var ahpResult = new List<AhpResultItem> { new AhpResultItem("C1", "c1", 0.6), new AhpResultItem("C2", "c2", 0.4) };
            var networks = new List<SuperMatricesOfNetwork>
            {
                Network4Criterion("C1", new ResultWeight("x1", 0.7), new ResultWeight("y1", 0.3)),
                Network4Criterion("C2", new ResultWeight("x2", 0.2), new ResultWeight("y2", 0.6))
            };
            var relations = new List<ElementRelation> { Alternative("x", "x1", "x2"), Alternative("y", "y1", "y2") };

            List<RelationWeight> weights = RelationWeightsIntegrator.WeightsIntegrate(ahpResult, networks, relations, formula);

            Assert.Equal(0.6 * 0.7 + 0.4 * 0.2, weights[0].Weight, 10);
            Assert.Equal(0.6 * 0.3 + 0.4 * 0.6, weights[1].Weight, 10);
            Assert.Equal(0.5 / 0.92, weights[0].WeightOfCluster, 10);
            Assert.Equal(0, weights[1].ClusterIndex);
        }

        [Fact]
        public void FormulaHelperChecksAndEvaluatesFormulasInX()
        {
            string message;
            Assert.True(FormulaHelper.FormulaStringCheck("2*x^2 - sqrt(x) / (1 + x)", out message));
            Assert.Equal("", message);
            Assert.Equal(2 * 9 - Math.Sqrt(3) / 4, FormulaHelper.FormulaCalc("2*x^2 - sqrt(x) / (1 + x)", 3), 10);
            Assert.Equal(-4.0, FormulaHelper.FormulaCalc("-x^2", 2), 10);

            Assert.False(FormulaHelper.FormulaStringCheck("2*(x+1", out message));
            Assert.NotEqual("", message);
            Assert.False(FormulaHelper.FormulaStringCheck("x*y", out message));
            Assert.False(FormulaHelper.FormulaStringCheck("foo(x)", out message));
        }

        [Fact]
        public void IncompleteMatrices()
        {
            var ids = new[] { "a", "b", "c", "d" };
            var jm = new JudgementMatrix(null, "goal", "cluster", new List<string>(ids), false, MatrixType.Control);
            Assert.Equal(-1.0, jm.Calculate());
            Assert.Equal(MatrixStatus.Empty, jm.Status);

            // a-b and c-d alone leave two unconnected groups.
            jm.SetRelative("a", "b", 2);
            jm.SetRelative("c", "d", 3);
            jm.RefreshStatus();
            Assert.Equal(MatrixStatus.PartFilledNotAccepted, jm.Status);

            // b-c joins them: the matrix is computed with the missing judgements left out.
            jm.SetRelative("b", "c", 2);
            jm.RefreshStatus();
            Assert.Equal(MatrixStatus.PartFilledAcceptedConsistent, jm.Status);
            var w = jm.CalcResultMatrix.Weights;
            Assert.Equal(2.0, w[0] / w[1], 3);
            Assert.Equal(2.0, w[1] / w[2], 3);
            Assert.Equal(3.0, w[2] / w[3], 3);
        }

        [Fact]
        public void AJudgementOfAnImportedAhpModelIsRead()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<matrix id=\"u0\"><lower>u1</lower><lower>u2</lower><relatives Id1=\"u1\" Id2=\"u2\" DirectValue=\"-3\" /></matrix>");
            var ids = new List<IdUidPair> { new IdUidPair("goal", "u0"), new IdUidPair("a", "u1"), new IdUidPair("b", "u2") };
            var jm = new JudgementMatrix();

            jm.ReadAhp(doc.DocumentElement, ids);

            // -3 on the other tool's scale is the reciprocal judgement 1/3.
            Assert.Equal(1.0 / 3, jm.GetRelative("a", "b"), 10);
        }

        [Fact]
        public void InconsistentMatrixStatusAndMissingRiTable()
        {
            var ids = new[] { "a", "b", "c", "d" };
            var jm = Matrix(ids, 3, 1.0 / 3, 5, 3, 3, 0.5);
            jm.IsAdjustMatrix = true;
            jm.RefreshStatus();
            Assert.Equal(MatrixStatus.FullFilledNoConsistentSetToAutoAdjust, jm.Status);

            try
            {
                RiUtil.ConfigFile = null;
                RiUtil.RiList = null;
                Assert.Equal(-1.0, jm.Calculate());
                Assert.Equal(MatrixStatus.NA, jm.Status);
            }
            finally
            {
                LoadSaatyRi();
            }
        }

        [Fact]
        public void MatrixErrorPaths()
        {
            var jm = Matrix(Abc, 3, 5, 3);
            Assert.Throws<MatrixCalcException>(() => jm.SetRelative("b", "a", 2));
            Assert.Throws<MatrixCalcException>(() => jm.SetAbsolute("a", -2));

            bool isHierarchy;
            int cycleTimes;
            var notSquare = new[] { new[] { 0.5, 0.5 }, new[] { 0.5, 0.5 }, new[] { 0.0, 0.0 } };
            Assert.Throws<InvalidateMatrixDataException>(() => LimitMatrixCalculator.CalcLimitMatrixStandard(notSquare, true, out isHierarchy, out cycleTimes));
            Assert.Throws<InvalidateMatrixDataException>(() => LimitMatrixCalculator.CalcLimitMatrixSinks(NetworkType.Unknown, notSquare));
            Assert.Throws<BlockedSuperMatrixException>(() => new AnpLib.JudgementMatrix.SuperMatrixRelated.BlockedSuperMatrix(notSquare, new List<SubMatrixInfo>()));
        }

        [Fact]
        public void FormulaWithAnElementThatHasNoAhpResultIsRefused()
        {
            var formula = new CtrlCriteriaIntegerFormula("W1", "W1*V1", new List<VariableOfFormula> { new VariableOfFormula("W1", "C9", 0) });
            var relations = new List<ElementRelation> { Alternative("x", "x1", "x2") };

            Assert.Throws<WeigthsIntegrateException>(() => RelationWeightsIntegrator.WeightsIntegrate(
                new List<AhpResultItem> { new AhpResultItem("C1", "c1", 1) }, new List<SuperMatricesOfNetwork>(), relations, formula));
        }

        [Fact]
        public void TheOneToFiveScaleHasFiveLevelsUpToFive()
        {
            var scale = new PairwiseScale(ScaleType.Scale15);

            Assert.Equal(5, scale.NumberOfScaleLevel());
            Assert.Equal(5.0, scale.GetScaleLevelValueByIndex(5));
            Assert.True(scale.VerifyScaleData());
        }
    }
}
