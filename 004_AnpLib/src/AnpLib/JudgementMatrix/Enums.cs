namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// 计算判断矩阵权重向量（特征向量）的方法
    /// </summary>
    public enum EmMethod
    {
        /// <summary>
        /// 幂法
        /// </summary>
        Power,
        /// <summary>
        /// 方根法
        /// </summary>
        Root,
        /// <summary>
        /// 和积法
        /// </summary>
        Sum
    }

    /// <summary>
    /// 矩阵不满足一致性时的调整方式
    /// </summary>
    public enum AdjustMethod
    {
        /// <summary>
        /// 按一致性比率自动选择
        /// </summary>
        Auto,
        /// <summary>
        /// 最优方向法
        /// </summary>
        OptimalDirection,
        /// <summary>
        /// 最小改变法（区间数，粒子群）
        /// </summary>
        MinimumChange,
        /// <summary>
        /// 不调整（计算时不调整矩阵）
        /// </summary>
        None
    }

    /// <summary>
    /// 最小改变法的调整精度
    /// </summary>
    public enum MinimumChangePrecise
    {
        Low,
        Medium,
        High
    }

    /// <summary>
    /// 超矩阵计算的数值精度（程序的计算设置）
    /// </summary>
    public enum SupermatrixCalcPrecise
    {
        /// <summary>
        /// 浮点数（双精度）
        /// </summary>
        Float
    }

    /// <summary>
    /// 判断矩阵类型
    /// </summary>
    public enum MatrixType
    {
        /// <summary>
        /// 控制层判断矩阵
        /// </summary>
        Control,
        /// <summary>
        /// 网络层元素群判断矩阵
        /// </summary>
        NetworkCluster,
        /// <summary>
        /// 网络层节点判断矩阵
        /// </summary>
        NetworkNode
    }

    /// <summary>
    /// 判断矩阵的填写及一致性状态，以及矩阵树中节点的种类
    /// </summary>
    public enum MatrixStatus
    {
        NA,
        Empty,
        PartFilledNotAccepted,
        PartFilledAcceptedNoConsistent,
        PartFilledAcceptedConsistent,
        FullFilledNoConsistent,
        FullFilledNoConsistentSetToAutoAdjust,
        FullFilledAndConsistent,
        CtrlTreeRoot,
        NetworkRoot,
        ClusterTreeRoot,
        NodeTreeRoot,
        TreeNode,
        // states the program's matrix tree and its status converters name (Models/MatrixItemOfTree, UiUtilities)
        Unknown,
        One,
        Two,
        Three,
        One_Three,
        First,
        Second,
        First_Second,
        Three_Second,
        One_First,
        Three_First,
        None,
        Consistency,
        NotConsistency,
        PreOne,
        FullOne,
        // states the program's calculation preprocess names (MultiThreadCalc/Preprocess)
        Default,
        Filling,
        Inconsistent
    }

    /// <summary>
    /// 判断矩阵的标度类型
    /// </summary>
    public enum ScaleType
    {
        Scale19,
        Scale15,
        Scale13,
        Scale12,
        Absolute,
        Ratings,
        Exponential,
        Balanced,
        // scales the program's model offers (Models/MainModel.2)
        Number1to9,
        Ratio1to10,
        Ratio10to1to10,
        Ratio1to10to1to10
    }
}
