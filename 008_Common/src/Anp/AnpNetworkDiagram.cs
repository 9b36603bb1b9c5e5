/*
 * Holds a criterion id and a diagram data string, and can also carry an AnpNetwork once a caller
 * assigns one.
 */
using AnpLib.DataStructure;
using System.Diagnostics.CodeAnalysis;

namespace Common.Anp {
    /// <summary>
    /// representing a network diagram.
    /// </summary>
    public partial class AnpNetworkDiagram {
        public string CriterionId { get; set; }
        public string DiagramData { get; set; }
        public AnpNetwork Network { get; set; }
        /// <summary>
        /// This constructor does not set Network, so it stays null until a caller assigns it.
        /// </summary>
        public AnpNetworkDiagram(string id, string data) {
            CriterionId = id;
            DiagramData = data;
        }
    }

}
