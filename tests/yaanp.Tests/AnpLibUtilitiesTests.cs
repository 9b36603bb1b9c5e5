using System;
using System.IO;
using System.Text;
using AnpLib.DataStructure;
using AnpLib.Utilities;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// AnpLib's helpers the program shows and edits through: judgement values as fractions, the
    /// RI table file.
    /// </summary>
    public class AnpLibUtilitiesTests
    {
        [Theory]
        [InlineData(1.0 / 3, true, "1/3")]
        [InlineData(0.37, true, "0.3700")]
        [InlineData(-2.5, false, "-5/2")]
        [InlineData(0.0, false, "0")]
        public void JudgementValuesShowAsFractions(double value, bool scale19, string expected)
        {
            Assert.Equal(expected, new Fraction(value, "F4", scale19).ToString());
        }

        [Fact]
        public void RiTableIsReadFromAndSavedToItsFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "anplib-ri-" + Guid.NewGuid().ToString("N") + ".xml");
            var xml = new StringBuilder("<Rilist><RiData>");
            for (int n = 1; n <= 100; n++)
                xml.AppendFormat("<Ri{0}>{1}</Ri{0}>", n, n == 3 ? "0.58" : "1");
            xml.Append("</RiData></Rilist>");
            File.WriteAllText(path, xml.ToString());
            try
            {
                var ri = new Ri(path);
                ri.LoadRis();
                Assert.Equal(0.58, ri.GetRiByNFromMem(3));

                ri.SetRiByN(3, 0.52);

                var again = new Ri(path);
                again.LoadRis();
                Assert.Equal(0.52, again.GetRiByNFromMem(3));
                Assert.Throws<Exception>(() => ri.GetRiByN(101));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnRiTableWithAMissingEntryFailsToLoad()
        {
            var path = Path.Combine(Path.GetTempPath(), "anplib-ri-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<Rilist><RiData><Ri1>0</Ri1></RiData></Rilist>");
            try
            {
                var ri = new Ri(path);
                Assert.Throws<Exception>(() => ri.LoadRis());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
