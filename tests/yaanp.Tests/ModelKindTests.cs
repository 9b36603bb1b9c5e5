using System;
using System.Collections.Generic;
using System.IO;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Common.Anp;
using Common.Utilities;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The kind a new-model template gives a model, saved (MainModel.Save) and opened again (MainModel.OpenAnp)
    /// through Common's XmlCrypter, is the kind the calculation tests, with the model's network diagrams.
    /// </summary>
    public class ModelKindTests
    {
        [Theory]
        [InlineData(ProjectType.NoNetwork, ProjectType.Ahp)]
        [InlineData(ProjectType.NoControlCriteria, ProjectType.ANP)]
        [InlineData(ProjectType.AllTypeNetwork, ProjectType.MainAlt)]
        [InlineData(ProjectType.BocrNetwork, ProjectType.SubGoal)]
        public void ASavedModelOpensAsTheKindTheCalculationTests(ProjectType template, ProjectType calculated)
        {
            var file = Path.Combine(Path.GetTempPath(), "ModelKindTests-" + Guid.NewGuid().ToString("N") + ".ahpdoc");
            var networks = new List<AnpNetworkDiagram> { new AnpNetworkDiagram("__goal__", "<Diagram />") };
            byte[] iv = System.Text.Encoding.UTF8.GetBytes("YaanpLayout-iv01");
            try
            {
                XmlCrypter.EncryptXmlStringsAndSave("v1", template, "<model />", networks, new List<Expert>(),
                    new PairwiseScale(ScaleType.Absolute), null, null, "*HPDAT*", "YaanpLayout", "YaanpLayout-model-file-key-00001", iv, file);
                XmlCrypter.GetDecryptedStringsFromXml(file, "*HPDAT*", "YaanpLayout", "YaanpLayout-model-file-key-00001", iv,
                    out _, out ProjectType read, out List<AnpNetworkDiagram> readNetworks, out _, out _, out _, out _);

                Assert.Equal(calculated, read);
                Assert.Equal("<Diagram />", Assert.Single(readNetworks).DiagramData);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
