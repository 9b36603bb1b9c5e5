/*
 * Holds name and id pairs for a node, a cluster and a network, plus a list of lower element ids.
 */
using System.Collections.Generic;

namespace yaanp.Controls.Models
{
    public class MatrixInfo
    {
        public string NodeName { get; set; }
        public string ClusterName { get; set; }
        public string NetworkName { get; set; }

        public string NodeId { get; set; }
        public string ClusterId { get; set; }
        public string NetworkId { get; set; }

        /// <summary>
        /// Null until a caller assigns a list.
        /// </summary>
        public List<string> LowerElementIds { get; set; }


        public MatrixInfo()
        {
        }
    }
}
