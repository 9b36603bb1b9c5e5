namespace yaanp.UiUtilities
{
    /// <summary>
    /// The default caption of each node type of AnpLib.NodeType (NodeTypeToStringConverter,
    /// NodeTypeStringToObjectConverter).
    /// </summary>
    public static class NodeDefaultText
    {
        public const string AhpTop = "目标";
        public const string AhpMiddle = "准则";
        public const string AhpBottom = "方案";
        public const string AhpComment = "注释";
        public const string AnpCtrlGoal = "主目标";
        public const string AnpCtrlCriterion = "准则";
        public const string AnpNode = "节点";
        public const string AnpCluster = "集群";
        public const string AnpComment = "注释";
        public const string CtrlGoalClusterOfAnpNetwork = "主目标集群";
        public const string CtrlGoalNodeOfAnpNetwork = "主目标节点";
    }

    /// <summary>
    /// The default caption of each connection type of AnpLib.AnpConnectionType (NodeTypeStringToObjectConverter).
    /// </summary>
    public static class ConnectionDefaultText
    {
        public const string Nodirection = "无向连接";
        public const string Unidirection = "单向连接";
        public const string Bidirection = "双向连接";
        public const string Cluster2ClusterHidden = "集群间隐藏连接";
    }
}
