using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using Common.Anp;
using Common.Exceptions;
using Common.Utilities;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The model file as the program's save (MainModel.Save) writes it and its open (MainModel.OpenAnp) reads it:
    /// the encrypted model text with the network diagrams, the experts and their judgements, the scale and the
    /// alternatives beside it, through Common's XmlCrypter, under the program's file header and root element.
    /// </summary>
    public class ModelFileTests : IDisposable
    {
        // The program's model file header and root (yaanp Const.FileHeaderString without its trailing null
        // characters, which an XML attribute can't hold, and Const.XmlRootElementName).
        internal const string Header = "*HPDAT*";
        internal const string Root = "YaanpLayout";
        internal const string Key = "YaanpLayout-model-file-key-00001";
        internal static readonly byte[] Iv = System.Text.Encoding.UTF8.GetBytes("YaanpLayout-iv01");

        private readonly string _dir;

        public ModelFileTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "ModelFileTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static Expert ExpertWithJudgement(string name, double value)
        {
            var matrix = new JudgementMatrix("n1", "g", "k1", new List<string> { "a", "b" }, false, MatrixType.Control);
            matrix.RelativeValues = new List<RelativeValue> { new RelativeValue("a", "b", value) };
            var network = new JudgementMatricesOfANetwork { NetworkId = "crit1" };
            network.Matrices.Add(new JudgementMatrix("crit1", "c1", "k2", new List<string> { "x", "y" }, false, MatrixType.NetworkNode));
            network.Matrices[0].SetRelative("x", "y", value);
            var matrices = new JudgementMatrices { ControlMatrices = new List<JudgementMatrix> { matrix }, NetworkNodeMatrices = new List<JudgementMatricesOfANetwork> { network } };
            return new Expert(name, true, 1) { Matrices = matrices };
        }

        [Fact]
        public void ASavedModelOpensWithItsDiagramsJudgementsAndScale()
        {
            var file = Path.Combine(_dir, "model.ahpdoc");
            const string model = "<model><control>&lt;Diagram /&gt;</control></model>";
            var networks = new List<AnpNetworkDiagram> { new AnpNetworkDiagram("crit1", "<Diagram><Shape Id=\"c1\" /></Diagram>") };
            var experts = new List<Expert> { ExpertWithJudgement("Expert 1", 3), ExpertWithJudgement("Expert 2", 0.2) };
            var alternatives = new List<AlternativeCluster> { new AlternativeCluster("k2", "Alternatives", "crit1", new List<string> { "x", "y" }) };

            XmlCrypter.EncryptXmlStringsAndSave("v1", ProjectType.MultiLayer, model, networks, experts,
                new PairwiseScale(ScaleType.Absolute), null, alternatives, Header, Root, Key, Iv, file);

            Assert.DoesNotContain("Shape", File.ReadAllText(file));
            string text = XmlCrypter.GetDecryptedStringsFromXml(file, Header, Root, Key, Iv, out string version, out ProjectType type,
                out List<AnpNetworkDiagram> readNetworks, out List<Expert> readExperts, out PairwiseScale scale,
                out CtrlCriteriaIntegerFormula formula, out List<AlternativeCluster> readAlternatives);
            Assert.Equal(model, text);
            Assert.Equal("v1", version);
            Assert.Equal(ProjectType.MultiLayer, type);
            Assert.Equal("crit1", readNetworks[0].CriterionId);
            Assert.Equal(networks[0].DiagramData, readNetworks[0].DiagramData);
            Assert.Equal(new[] { "Expert 1", "Expert 2" }, readExperts.ConvertAll(e => e.Name));
            Assert.Equal(0.2, readExperts[1].Matrices.ControlMatrices[0].RelativeValues[0].Value);
            Assert.Equal(new[] { "a", "b" }, readExperts[0].Matrices.ControlMatrices[0].LowerElementsId);
            Assert.Equal(0.2, readExperts[1].Matrices.NetworkNodeMatrices[0].Matrices[0].GetRelative("x", "y"));
            Assert.Equal(ScaleType.Absolute, scale.TypeOfScale);
            Assert.Null(formula);
            Assert.Equal(new List<string> { "x", "y" }, readAlternatives[0].NodeIds);
        }

        /// <summary>
        /// The kind a new-model template gives a model opens as the kind the calculation tests, on the scale it was saved with.
        /// </summary>
        [Fact]
        public void ASavedModelOpensAsTheKindTheCalculationTestsOnItsScale()
        {
            var file = Path.Combine(_dir, "kind.ahpdoc");
            XmlCrypter.EncryptXmlStringsAndSave("v1", ProjectType.NoControlCriteria, "<model />", new List<AnpNetworkDiagram>(),
                new List<Expert>(), new PairwiseScale(ScaleType.Scale15), null, null, Header, Root, Key, Iv, file);
            XmlCrypter.GetDecryptedStringsFromXml(file, Header, Root, Key, Iv, out _, out ProjectType read, out _, out _,
                out PairwiseScale scale, out _, out _);

            Assert.Equal(ProjectType.ANP, read);
            Assert.Equal(ScaleType.Scale15, scale.TypeOfScale);
        }

        [Fact]
        public void ASavedModelOpensOnTheNineLevelsOfItsScale()
        {
            var file = Path.Combine(_dir, "levels.ahpdoc");
            XmlCrypter.EncryptXmlStringsAndSave("v1", ProjectType.MultiLayer, "<model />", new List<AnpNetworkDiagram>(),
                new List<Expert>(), new PairwiseScale(ScaleType.Scale19), null, null, Header, Root, Key, Iv, file);
            XmlCrypter.GetDecryptedStringsFromXml(file, Header, Root, Key, Iv, out _, out _, out _, out _,
                out PairwiseScale scale, out _, out _);

            Assert.Equal(9, scale.NumberOfScaleLevel());
            Assert.True(scale.VerifyScaleData());
        }

        /// <summary>
        /// A model saved where the decimal separator is a comma opens where it is a point with the same values.
        /// </summary>
        [Fact]
        public void AModelSavedUnderOneCultureOpensUnderAnotherWithItsValues()
        {
            var file = Path.Combine(_dir, "culture.ahpdoc");
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var expert = ExpertWithJudgement("Expert 1", 0.2);
                expert.WeightNotNormalized = 0.5;
                expert.Matrices.NetworkNodeMatrices[0].Matrices[0].SetAbsolute("x", 2.5);
                XmlCrypter.EncryptXmlStringsAndSave("v1", ProjectType.MultiLayer, "<model />", new List<AnpNetworkDiagram>(),
                    new List<Expert> { expert }, new PairwiseScale(ScaleType.Scale19), null, null, Header, Root, Key, Iv, file);

                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                XmlCrypter.GetDecryptedStringsFromXml(file, Header, Root, Key, Iv, out _, out _, out _,
                    out List<Expert> read, out _, out _, out _);

                Assert.Equal(0.2, read[0].Matrices.ControlMatrices[0].RelativeValues[0].Value);
                Assert.Equal(2.5, read[0].Matrices.NetworkNodeMatrices[0].Matrices[0].AbsolutValues[0].Value);
                Assert.Equal(0.5, read[0].WeightNotNormalized);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AFileThatIsNotAModelFileIsNotOpened()
        {
            // A plain XML file under the model's root element, without the model's header.
            var plain = Path.Combine(_dir, "plain.ahpdoc");
            File.WriteAllText(plain, "<" + Root + "><Note>text</Note></" + Root + ">");
            Assert.ThrowsAny<Exception>(() => Open(plain));

            // An encrypted file of the program that is no model (another header).
            var other = Path.Combine(_dir, "survey.ahpdoc");
            XmlCrypter.EncryptXmlStringAndSave("<survey />", "*FCE-SURVEY-AHP_MODEL*", Root, Key, Iv, other);
            Assert.ThrowsAny<Exception>(() => Open(other));

            // A model whose network data was changed in the file no longer matches its MD5.
            var changed = Path.Combine(_dir, "changed.ahpdoc");
            XmlCrypter.EncryptXmlStringsAndSave("v1", ProjectType.MultiLayer, "<model />", new List<AnpNetworkDiagram> { new AnpNetworkDiagram("crit1", "<Diagram />") },
                new List<Expert>(), new PairwiseScale(ScaleType.Absolute), null, null, Header, Root, Key, Iv, changed);
            var doc = new XmlDocument();
            doc.Load(changed);
            doc.DocumentElement.GetElementsByTagName("Network")[0].InnerText += "AAAA";
            doc.Save(changed);
            Assert.Throws<Md5VerifyFailedException>(() => Open(changed));
        }

        private static string Open(string file)
        {
            return XmlCrypter.GetDecryptedStringsFromXml(file, Header, Root, Key, Iv, out _, out _, out _, out _, out _, out _, out _);
        }
    }
}
