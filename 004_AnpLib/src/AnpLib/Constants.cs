namespace AnpLib
{
    /// <summary>
    /// 判断矩阵的XML标签、属性名、状态及类型文本，以及异常信息
    /// </summary>
    public static class Constants
    {
        // Written for a null id, and read back as null.
        public const string AnpCoreId = "#AnpCore";

        public const string TagMatrix = "Matrix";
        public const string TagMatirxLower = "LowerElements";
        public const string TagMatirxLowerId = "LowerElementId";
        public const string TagMatrixRelative = "Relatives";
        public const string TagMatrixAbsolut = "Absolutes";

        public const string AttribUuid = "Uuid";
        public const string AttribNetId = "NetworkId";
        public const string AttribElementId = "UpperElementId";
        public const string AttribOwnerClusterId = "OwnerClusterId";
        public const string AttribStatus = "Status";
        public const string AttribMatrixType = "MatrixType";
        public const string AttribNetShareMode = "NetShareMode";

        public const string MatrixNa = "NA";
        public const string MatrixEmpty = "Empty";
        public const string MatrixPartFilledNotAccepted = "PartFilledNotAccepted";
        public const string MatrixPartFilledAcceptedNoConsistent = "PartFilledAcceptedNoConsistent";
        public const string MatrixPartFilledAcceptedConsistent = "PartFilledAcceptedConsistent";
        public const string MatrixFullFilledNoConsistent = "FullFilledNoConsistent";
        public const string MatrixFullFilledNoConsistentSetToAutoAdjust = "FullFilledNoConsistentSetToAutoAdjust";
        public const string MatrixFullFilledAndConsistent = "FullFilledAndConsistent";
        public const string MatrixCtrlTreeRoot = "CtrlTreeRoot";
        public const string MatrixNetworkRoot = "NetworkRoot";
        public const string MatrixClusterTreeRoot = "ClusterTreeRoot";
        public const string MatrixNodeTreeRoot = "NodeTreeRoot";
        public const string MatrixTreeNode = "TreeNode";

        public const string MatrixType4CtrlLayer = "Control";
        public const string MatrixType4ClusterLayer = "NetworkCluster";
        public const string MatrixType4NodeLayer = "NetworkNode";

        public const string ExceptioMatrixNotFound = "The element is not in this matrix.";
        public const string ExceptionNegtive = "A negative value cannot be set.";
        public const string ErrorAbsoluts = "The number of absolute values differs from the number of weights.";
    }
}
