/*
 * Integer and string codes that tag nodes and connections in AHP and ANP network models. Node
 * types are grouped by hundreds: 1xx for the AHP tree, 2xx for ANP, and 301 for the sort-index
 * shape. Connection types sit in the 900s apart from Unknown, which is 0. Every member is const,
 * so code that compares against these numbers keeps its compiled copy until it is rebuilt.
 */
namespace AnpLib
{
    public class NodeTag
    {
        public const string Top = "top";
        public const string Middle = "mid";
        public const string Bottom = "bottom";

        public const string Label = "label";   // for drawing
    }

	/// <summary>
	/// 连接的类型
	/// </summary>
	public class AnpConnectionType
	{
		public const int Unknown = 0;

        public const int Nodirection = 900;
        public const int Unidirection = 901;
        public const int Bidirection = 902;

		public const int Cluster2ClusterHidden = 910;
		public const int CtrlMultiTempConnection = 920;
	}

    /// <summary>
    /// AHP/ANP网模型的节点类型
    /// </summary>
    public class NodeType
	{
        public const int Unknown = 0;   // 未知类型

        public const int AhpTop = 100;     // AHP树状图，目标
        public const int AhpMiddle =  101; // AHP树状图，中间层次

        public const int AhpBottom =  102; // AHP树状图，底层方案
        public const int AhpComment = 103; // AHP，注释

		public const int AnpCtrlGoal =      201;  // ANP，主目标
		public const int AnpCtrlCriterion = 202;  // ANP，准则
		public const int AnpNode =          203;  // ANP，网络中的节点
		public const int AnpCluster =       204;  // ANP，网络中的集群

        public const int AnpComment =      205;  // ANP，注释

		public const int CtrlGoalClusterOfAnpNetwork = 206;       // 为了评价影响力（比较准则间比较作用度），ANP网络的主目标下的“集群”
        public const int CtrlGoalNodeOfAnpNetwork =    208;       // 为了评价影响力（比较准则间比较作用度），ANP网络的主目标下的“节点”

        public const int SortIndexShape = 301;
	}

}
