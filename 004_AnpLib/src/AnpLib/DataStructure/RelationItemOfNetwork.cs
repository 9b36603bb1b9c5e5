/*
 * Describes one element's place in a network through three levels of identity: the network, the
 * cluster inside it and the element inside the cluster, each given as an ID and a display name.
 * The class only holds data. The constructor copies its six strings into settable properties
 * without checking them, so null or empty values are kept as given and can be replaced later.
 */
namespace AnpLib.DataStructure
{
    /// <summary>
    /// 递阶层次结构的节点.
    /// </summary>
    public partial class RelationItemOfNetwork
    {
        #region 属性设置.

        private string _networkId;

        /// <summary>
        /// 组合决策集ID.
        /// </summary>
        public string NetworkId { get => _networkId; set => _networkId = value; }

        private string _networkText;

        /// <summary>
        /// 组合决策集名称.
        /// </summary>
        public string NetworkText { get => _networkText; set => _networkText = value; }

        /// <summary>
        /// Names a cluster within the network given by NetworkId; the class itself does not enforce
        /// that pairing.
        /// </summary>
        private string _clusterId;

        /// <summary>
        /// 集群ID.
        /// </summary>
        public string ClusterId { get => _clusterId; set => _clusterId = value; }

        private string _clusterText;

        /// <summary>
        /// 集群名称.
        /// </summary>
        public string ClusterText { get => _clusterText; set => _clusterText = value; }

        private string _itemId;

        /// <summary>
        /// 元素ID.
        /// </summary>
        public string ItemId { get => _itemId; set => _itemId = value; }

        private string _itemText;

        /// <summary>
        /// 元素名称.
        /// </summary>
        public string ItemText { get => _itemText; set => _itemText = value; }
        #endregion

        #region 构造函数和析构函数.

        /// <summary>
        /// 递阶层次结构的节点.
        /// </summary>
        /// <param name="networkId">组合决策集ID.</param>
        /// <param name="networkText">组合决策集名称.</param>
        /// <param name="clusterId">集群ID.</param>
        /// <param name="clusterText">集群名称.</param>
        /// <param name="itemId">元素ID.</param>
        /// <param name="itemText">元素名称.</param>
        public RelationItemOfNetwork(string networkId, string networkText, string clusterId, string clusterText, string itemId,
                                     string itemText)
        {
            // Arguments are stored in parameter order. IDs and names are independent values, so
            // nothing here keeps an ID consistent with its text.
            NetworkId = networkId;
            NetworkText = networkText;
            ClusterId = clusterId;
            ClusterText = clusterText;
            ItemId = itemId;
            ItemText = itemText;
        }
        #endregion 构造函数和析构函数
    }
}
