using System.Collections.Generic;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// The model data ModelParser reads from a model text: the control layer (goal, criteria,
    /// connections, layers and tree, control setting) and the networks under the criteria.
    /// </summary>
    public partial class AnpModel
    {
        public AnpModel()
        {
            CtrlLayerElements = new List<ModelElement>();
            CtrlLayerConnections = new List<ModelConnection>();
            Networks = new List<AnpNetwork>();
        }

        public string GoalId { get; set; }

        public string GoalText { get; set; }

        public List<ModelElement> CtrlLayerElements { get; private set; }

        public List<ModelConnection> CtrlLayerConnections { get; private set; }

        public List<AnpNetwork> Networks { get; private set; }

        /// <summary>
        /// The control layers from the goal down, each a list of criteria; null when the control
        /// layer check failed.
        /// </summary>
        public List<List<CtrlNodeInfo>> ControlLayers { get; set; }

        public AhpTree ControlLayerTree { get; set; }

        public ControlSetting ControlSettingData { get; set; }

        /// <summary>
        /// The element with this id: a control-layer element, or a cluster or node of a network;
        /// null when there is none.
        /// </summary>
        public ModelElement GetElementById(string id)
        {
            foreach (ModelElement element in CtrlLayerElements)
            {
                if (element.Id == id)
                    return element;
            }

            foreach (AnpNetwork network in Networks)
            {
                foreach (ModelElement cluster in network.Clusters)
                {
                    if (cluster.Id == id)
                        return cluster;
                }

                foreach (ModelElement node in network.Nodes)
                {
                    if (node.Id == id)
                        return node;
                }
            }

            return null;
        }

        /// <summary>
        /// The ids of the elements (control layer, network clusters and nodes) whose main text is this text.
        /// </summary>
        public IEnumerable<string> GetElementIdByElementMainText(string mainText)
        {
            var ids = new List<string>();
            foreach (ModelElement element in CtrlLayerElements)
            {
                if (element.MainText == mainText)
                    ids.Add(element.Id);
            }

            foreach (AnpNetwork network in Networks)
            {
                foreach (ModelElement cluster in network.Clusters)
                {
                    if (cluster.MainText == mainText)
                        ids.Add(cluster.Id);
                }

                foreach (ModelElement node in network.Nodes)
                {
                    if (node.MainText == mainText)
                        ids.Add(node.Id);
                }
            }

            return ids;
        }

        /// <summary>
        /// The cluster of a network whose elements hold the node with this id; null when there is none.
        /// </summary>
        public ModelElement GetClusterOfNode(string nodeId)
        {
            foreach (AnpNetwork network in Networks)
            {
                foreach (ModelElement cluster in network.Clusters)
                {
                    foreach (ModelElement node in cluster.ElementsOfCluster)
                    {
                        if (node.Id == nodeId)
                            return cluster;
                    }
                }
            }

            return null;
        }
    }
}
