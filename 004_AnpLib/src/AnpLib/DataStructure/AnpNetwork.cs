using System;
using System.Collections.Generic;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// holds the clusters, nodes and connections of a network
    /// </summary>
    public partial class AnpNetwork : IComparable<AnpNetwork>
    {
        #region comparison


        /// <summary>
        /// Ascending by SortIndex only, so networks with equal indexes compare equal, and List.Sort
        /// does not keep their order. A null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(AnpNetwork other)
        {
            if (SortIndex > other.SortIndex)
            {
                return 1;
            }
            else if (SortIndex == other.SortIndex)
            {
                return 0;
            }

            return -1;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// default constructor
        /// </summary>
        public AnpNetwork()
        {
            // Null marks a network with no control criterion.
            CtrlCriterionId = null;

            Clusters = new List<ModelElement>();
            Nodes = new List<ModelElement>();
            Connections = new List<ModelConnection>();

            // Both constructors start with empty lists and an Unknown type, so callers never
            // receive null collections. SortIndex stays 0 until set.
            StructureType = NetworkType.Unknown;
        }

        /// <summary>
        /// constructor with Ctrl Criterion Id as the parameter
        /// </summary>
        /// <param name="ctrlCriterionId"></param>
        public AnpNetwork(string ctrlCriterionId)
        {
            CtrlCriterionId = ctrlCriterionId;

            Clusters = new List<ModelElement>();
            Nodes = new List<ModelElement>();
            Connections = new List<ModelConnection>();

            StructureType = NetworkType.Unknown;
        }

        #endregion


        #region Public Property

        /// <summary>
        /// the id of the control criterion of the network
        /// </summary>
        public string CtrlCriterionId { get; set; }

        /// <summary>
        /// the sort index of the current network
        /// </summary>
        public int SortIndex { get; set; }

        /// <summary>
        /// list of clusters under the network
        /// </summary>
        public List<ModelElement> Clusters { get; private set; }

        /// <summary>
        /// list of elements under the network
        /// </summary>
        public List<ModelElement> Nodes { get; private set; }

        /// <summary>
        /// list of connections under the network
        /// </summary>
        public List<ModelConnection> Connections { get; private set; }

        /// <summary>
        /// the network type. the default value is unknown
        /// </summary>
        public NetworkType StructureType { get; set; }

        #endregion
    }
}
