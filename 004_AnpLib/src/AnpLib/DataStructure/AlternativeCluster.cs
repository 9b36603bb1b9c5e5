/*
 * Describes an alternative cluster by its ID and name, records the ID of the network it belongs
 * to, and keeps the IDs of its nodes as a list of strings.
 */
namespace AnpLib.DataStructure
{
    using System;
    using System.Collections.Generic;

    public partial class AlternativeCluster
    {


        #region Attribute
        private string clusterId;
        private string clusterName;
        private string networkId;
        /// <summary>
        /// Each entry is a node ID; the field holds whatever list the constructor or setter was
        /// given, including null.
        /// </summary>
        private List<string> nodeIds;
        #endregion

        #region Property
        public string ClusterId
        {
            get { return clusterId; }
            set { clusterId = value; }
        }

        public string ClusterName
        {
            get { return clusterName; }
            set { clusterName = value; }
        }


        public string NetworkId
        {
            get { return networkId; }
            set { networkId = value; }
        }

        public List<string> NodeIds
        {
            get { return nodeIds; }
            set { nodeIds = value; }
        }
        #endregion

        #region Constructor function
        /// <summary>
        /// The node ID list is stored as a reference, not copied, so changes the caller later makes
        /// to that list show through NodeIds.
        /// </summary>
        public AlternativeCluster(string clusterId, string clusterName, string networkId, List<string> nodeIds)
        {
            this.ClusterId = clusterId;
            this.ClusterName = clusterName;
            this.NetworkId = networkId;
            this.NodeIds = nodeIds;
        }
        #endregion

    }
}
