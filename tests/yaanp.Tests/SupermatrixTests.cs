using System;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using Xunit;
using static yaanp.Tests.DrawingTests;

namespace yaanp.Tests
{
    /// <summary>
    /// The supermatrix of a network as AnpLib makes it from the network's judgements
    /// (JudgementMatrices.CalcNetworkMatricesAndGenSuperMatrix): weighted and normalised.
    /// </summary>
    public class SupermatrixTests
    {
        /// <summary>
        /// A network of two clusters, criteria k1 (c1, c2) and alternatives k2 (x, y), each element linked to
        /// the other cluster's elements and x also to y, with its judgements: k2's cluster matrix k1:k2 = 3,
        /// c1's x:y = 3, c2's x:y = 1, x's c1:c2 = 2, y's c1:c2 = 1.
        /// </summary>
        private static ModelParser JudgedNetwork(out JudgementMatrices matrices)
        {
            string network = Network("__goal__", "x", "y").Replace("</connection>", Link("x", "y") + "</connection>");
            var parser = new ModelParser(ProjectType.AHPNetwork, Model(Goal, "", network));
            Assert.Empty(parser.CheckAll(true));
            matrices = parser.GenMatrices(MinimumChangePrecise.Low);
            Assert.True(matrices.SetMatrixItemRelativeValue("k2", null, "k1", "k2", 3));
            Assert.True(matrices.SetMatrixItemRelativeValue("c1", "k2", "x", "y", 3));
            Assert.True(matrices.SetMatrixItemRelativeValue("c2", "k2", "x", "y", 1));
            Assert.True(matrices.SetMatrixItemRelativeValue("x", "k1", "c1", "c2", 2));
            Assert.True(matrices.SetMatrixItemRelativeValue("y", "k1", "c1", "c2", 1));
            return parser;
        }

        private static double[,] SuperMatrices(JudgementMatrices matrices, ModelParser parser, out double[,] weighted)
        {
            Assert.True(matrices.CalcNetworkMatricesAndGenSuperMatrix("__goal__", parser.AnpModelData.Networks, null, false, AdjustMethod.None,
                out _, out _, out _, out _, out _, out SuperMatrix weightedMatrix, out SuperMatrix normalized));
            var n = new double[4, 4];
            weighted = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    weighted[i, j] = Math.Round(weightedMatrix.GetItemInfo(i, j), 6);
                    n[i, j] = Math.Round(normalized.GetItemInfo(i, j), 6);
                }
            return n;
        }

        [Fact]
        public void SupermatrixOfANetworkFromItsJudgements()
        {
            var parser = JudgedNetwork(out JudgementMatrices matrices);

            double[,] normalized = SuperMatrices(matrices, parser, out double[,] weighted);

            // Rows and columns c1, c2, x, y. Column x: c1, c2 get 2/3 and 1/3 of k1's cluster weight 3/4,
            // y gets all of k2's 1/4. Column y has no judgement inside k2, so its k1 part (3/8 each) is
            // normalised to 1/2 each.
            Assert.Equal(new[,]
            {
                { 0, 0, 0.5, 0.375 },
                { 0, 0, 0.25, 0.375 },
                { 0.75, 0.5, 0, 0 },
                { 0.25, 0.5, 0.25, 0 }
            }, weighted);
            Assert.Equal(new[,]
            {
                { 0, 0, 0.5, 0.5 },
                { 0, 0, 0.25, 0.5 },
                { 0.75, 0.5, 0, 0 },
                { 0.25, 0.5, 0.25, 0 }
            }, normalized);
        }
    }
}
