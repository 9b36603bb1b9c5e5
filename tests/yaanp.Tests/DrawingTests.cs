using System.Collections.Generic;
using System.Linq;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The drawn model as the program hands it on: the parser lays out the matrices under the names the view model
    /// calls (ModelParser.Calculate, ModelData).
    /// </summary>
    public class DrawingTests
    {
        internal static string Model(string controlElements, string controlConnections, string networks)
        {
            return "<project><relation>ahpanp</relation><relations><relation0>" + controlElements + "</relation0><connection>"
                   + controlConnections + "</connection></relations><relation1>" + networks + "</relation1></project>";
        }

        internal static string Element(string tag, string id, int type, int sort, string children = "")
        {
            return "<" + tag + " id='" + id + "' typenumber='" + type + "' text='" + id.ToUpper() + "' shorttext='" + id
                   + "' comment='' sortindex='" + sort + "'>" + children + "</" + tag + ">";
        }

        internal static string Link(string source, string target)
        {
            return "<l id='" + source + "-" + target + "' typenumber='901' text='' source='" + source + "' target='" + target + "'/>";
        }

        /// <summary>
        /// Two clusters with two nodes each (the second one's nodes given), every node linked to every node of the other.
        /// </summary>
        internal static string Network(string criterion, params string[] alternatives)
        {
            var links = new List<string>();
            foreach (var c in new[] { "c1", "c2" })
                foreach (var a in alternatives)
                    links.Add(Link(c, a) + Link(a, c));
            return "<network criterion='" + criterion + "'><relationset>"
                   + Element("c", "k1", 0, 1, Element("n", "c1", 0, 1) + Element("n", "c2", 0, 2))
                   + Element("c", "k2", 0, 2, string.Concat(alternatives.Select((a, i) => Element("n", a, 0, 3 + i))))
                   + "</relationset><connection>" + string.Concat(links) + "</connection></network>";
        }

        internal static readonly string Goal = Element("e", "g", 201, 0);

        private static JudgementMatrices Matrices(string model)
        {
            var parser = new ModelParser(ProjectType.AHPNetwork, model);
            Assert.Empty(parser.CheckAll(true));
            return parser.Calculate(MinimumChangePrecise.Low);
        }

        private static JudgementMatrix Find(JudgementMatrices jms, string node, string cluster)
        {
            return jms.NetworkNodeMatrices.SelectMany(n => n.Matrices)
                .FirstOrDefault(m => m.OneNodeName == node && m.AnotherNodeName == cluster);
        }

        [Fact]
        public void EachControlCriterionGetsItsNetwork()
        {
            string control = Goal + Element("e", "r1", 202, 1) + Element("e", "r2", 202, 2);
            JudgementMatrices jms = Matrices(Model(control, Link("g", "r1") + Link("g", "r2"),
                Network("r1", "x", "y") + Network("r2", "x", "y")));

            Assert.Equal("g", jms.ControlMatrices.Single().OneNodeName);
            Assert.Equal(new[] { "r1", "r2" }, jms.ControlMatrices.Single().LowerElementsId);
            Assert.Equal(new[] { "r1", "r2" }, jms.NetworkNodeMatrices.Select(n => n.ClusterName));
        }

        [Fact]
        public void ALinkToAMissingElementIsLeftOut()
        {
            string network = Network("__goal__", "x", "y").Replace("</connection>", Link("c1", "ghost") + "</connection>");
            JudgementMatrices jms = Matrices(Model(Goal, "", network));

            Assert.Equal(new[] { "x", "y" }, Find(jms, "c1", "k2").LowerElementsId);
            Assert.DoesNotContain(jms.NetworkNodeMatrices.SelectMany(n => n.Matrices), m => m.LowerElementsId.Contains("ghost"));
        }
    }
}
