using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using Common.Anp;
using Common.Exceptions;
using Common.Utilities;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// AnpLib's judgement matrices, whose messages and XML names come through the hidden-string stand-in:
    /// the supermatrix of a network and the judgements saved into the encrypted model file and read back.
    /// </summary>
    public class HiddenStringsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "HiddenStringsTests-" + Guid.NewGuid().ToString("N"));

        public HiddenStringsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static string Node(string id, int sort)
        {
            return "<n id='" + id + "' typenumber='0' text='" + id.ToUpper() + "' shorttext='" + id + "' comment='' sortindex='" + sort + "'/>";
        }

        private static string Link(string id, string source, string target)
        {
            return "<l id='" + id + "' typenumber='901' text='' source='" + source + "' target='" + target + "'/>";
        }

        /// <summary>
        /// A network of two clusters, criteria k1 (c1, c2) and alternatives k2 (x, y), each element linked to
        /// the other cluster's elements and x also to y, with its judgements: k2's cluster matrix k1:k2 = 3,
        /// c1's x:y = 3, c2's x:y = 1, x's c1:c2 = 2, y's c1:c2 = 1.
        /// </summary>
        private static ModelParser Model(out JudgementMatrices matrices)
        {
            string links = Link("l1", "c1", "x") + Link("l2", "c1", "y") + Link("l3", "c2", "x") + Link("l4", "c2", "y")
                           + Link("l5", "x", "c1") + Link("l6", "x", "c2") + Link("l7", "y", "c1") + Link("l8", "y", "c2") + Link("l9", "x", "y");
            string model = "<project><relation>ahpanp</relation><relations><relation0>"
                           + "<e id='g' typenumber='201' text='Goal' shorttext='G' comment='' sortindex='0'/>"
                           + "</relation0><connection></connection></relations><relation1><network criterion='__goal__'><relationset>"
                           + "<c id='k1' typenumber='0' text='Criteria' shorttext='k1' comment='' sortindex='1'>" + Node("c1", 1) + Node("c2", 2) + "</c>"
                           + "<c id='k2' typenumber='0' text='Alternatives' shorttext='k2' comment='' sortindex='2'>" + Node("x", 3) + Node("y", 4) + "</c>"
                           + "</relationset><connection>" + links + "</connection></network></relation1></project>";
            var parser = new ModelParser(ProjectType.AHPNetwork, model);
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
            var parser = Model(out JudgementMatrices matrices);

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

        private const string Key = "model-key";
        private static readonly byte[] Iv = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };

        [Fact]
        public void JudgementsOfTheExpertsAreSavedEncryptedAndReadBack()
        {
            var parser = Model(out JudgementMatrices matrices);
            var expert = new Expert("Expert 1", true, 2) { Matrices = matrices };
            var file = Path.Combine(_dir, "model.anp");

            XmlCrypter.EncryptXmlStringsAndSave("v1", ProjectType.Anp, "<Model />", new List<AnpNetworkDiagram> { new AnpNetworkDiagram("__goal__", "<Diagram />") },
                new List<Expert> { expert }, new PairwiseScale(ScaleType.Absolute), null, null, "ANP-2.0", "AnpModel", Key, Iv, file);
            string text = XmlCrypter.GetDecryptedStringsFromXml(file, "ANP-2.0", "AnpModel", Key, Iv, out string versionId, out _,
                out List<AnpNetworkDiagram> networks, out List<Expert> experts, out _, out _, out _);

            Assert.Equal("<Model />", text);
            Assert.Equal("v1", versionId);
            Assert.Equal("<Diagram />", Assert.Single(networks).DiagramData);
            Expert read = Assert.Single(experts);
            Assert.Equal("Expert 1", read.Name);
            Assert.Equal(matrices.Uuid, read.Matrices.Uuid);
            Assert.Equal(3.0, read.Matrices.GetMatrixItemRelativeValue("c1", "k2", "x", "y"));
            Assert.Equal(SuperMatrices(matrices, parser, out double[,] weighted), SuperMatrices(read.Matrices, parser, out double[,] weightedRead));
            Assert.Equal(weighted, weightedRead);

            // A network's data changed in the file no longer matches its MD5.
            var doc = new XmlDocument();
            doc.Load(file);
            var network = (XmlElement)doc.DocumentElement.GetElementsByTagName("Network")[0];
            network.InnerText += "AAAA";
            doc.Save(file);
            Assert.Throws<Md5VerifyFailedException>(() => XmlCrypter.GetDecryptedStringsFromXml(file, "ANP-2.0", "AnpModel", Key, Iv,
                out _, out _, out _, out _, out _, out _, out _));
        }

        [Fact]
        public void ModelCheckOfTheControlLayerAndOfEachNetwork()
        {
            // The model check buttons (MainViewModel.75) hand the model text to ModelParser: the control layer
            // (goal g over criteria a and b), the network of a (linked both ways) and the network of b (no links).
            string control = "<e id='g' typenumber='201' text='Goal' shorttext='G' comment='' sortindex='0'/>"
                             + "<e id='a' typenumber='202' text='A' shorttext='a' comment='' sortindex='1'/>"
                             + "<e id='b' typenumber='202' text='B' shorttext='b' comment='' sortindex='2'/>";
            string controlLinks = Link("m1", "g", "a") + Link("m2", "g", "b");
            string network = "<relationset>"
                             + "<c id='{0}1' typenumber='0' text='Criteria' shorttext='k1' comment='' sortindex='1'>" + Node("{0}c", 3) + "</c>"
                             + "<c id='{0}2' typenumber='0' text='Alternatives' shorttext='k2' comment='' sortindex='2'>" + Node("{0}x", 4) + Node("{0}y", 5) + "</c>"
                             + "</relationset><connection>{1}</connection>";
            string linked = Link("l1", "ac", "ax") + Link("l2", "ac", "ay") + Link("l3", "ax", "ac") + Link("l4", "ay", "ac");
            string model = "<project><relation>ahpanp</relation><relations><relation0>" + control + "</relation0><connection>" + controlLinks
                           + "</connection></relations><relation1>"
                           + "<network criterion='a'>" + string.Format(network, "a", linked) + "</network>"
                           + "<network criterion='b'>" + string.Format(network, "b", "") + "</network></relation1></project>";
            var parser = new ModelParser(ProjectType.MultiLayer, model);

            Assert.Empty(parser.CheckControlLayer());
            Assert.Empty(parser.CheckNetworkLayer("a"));
            Assert.Contains(parser.CheckNetworkLayer("b"), e => e.EType == ErrorType.Error && e.ItemId == "b");
            Assert.Contains(parser.CheckAll(true), e => e.ItemId == "b");
        }
    }
}
