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
        Sum,
        // names the program's settings and view-model pieces use
        PowerMethod = Power,
        EIGENVALUE = Power,
        EigenValue = Power,
        RootMethod = Root,
        SumMethod = Sum,
        Nrmcol = Sum,
        Dsum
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
        None,
        // names the program's settings and view-model pieces use
        AutoAdjust = Auto,
        AlgorithmBasedOnMaxChangeDirection = OptimalDirection,
        AlgorithmBasedOnMinimumChange = MinimumChange,
        NoneAdjust = None,
        AHPLowest = Auto,
        BetterMinChange = MinimumChange,
        MaxChangeDirection = OptimalDirection,
        // the matrix check's "adjust, then calculate": the adjustment chosen by the consistency ratio
        AdjustThenCalc = Auto,
        // the sensitivity analysis's choice: no adjustment, the value it has always had
        DivMaxValue = None
    }

    /// <summary>
    /// 最小改变法的调整精度
    /// </summary>
    public enum MinimumChangePrecise
    {
        Low,
        Medium,
        High,
        // names the program's settings use
        Rough = Low,
        Middle = Medium,
        Fine = High,
        // the double (floating-point) precision the program starts with
        Float = High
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
        NetworkNode,
        // matrices the view-model pieces name
        OutsourceUpperElementMatrix,
        OutsourceLowerElementMatrix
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
        // states the program's calculation preprocess names (MultiThreadCalc/Preprocess): not filled, being filled
        // (not yet computable), inconsistent
        Default = Empty,
        Filling = PartFilledNotAccepted,
        Inconsistent = FullFilledNoConsistent,
        // names the view-model pieces use for the states and tree-node kinds above
        Consistent = FullFilledAndConsistent,
        // the last state of a matrix (the tree-node kinds follow it: MainViewModel.3 SearchFirstMatrix relies on the order)
        Unmodifiable = FullFilledAndConsistent,
        ControlGroupNode = CtrlTreeRoot,
        CONTROL_LAYER_ROOT = CtrlTreeRoot,
        NETWORK = NetworkRoot,
        ClusterGroupNode = ClusterTreeRoot,
        NodeGroupNode = NodeTreeRoot,
        elementNode = TreeNode,
        // states and tree-node kinds the view-model pieces name that have no value above
        ZeroElementExists,
        GroupNode,
        CONTROL_LAYER,
        CLUSTER_COMMON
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
        Ratio1to10,
        Ratio10to1to10,
        Ratio1to10to1to10,
        // names the view-model pieces use for the scales above (the model's 1-9 number scale too)
        Number1to9 = Scale19,
        ScaleType19 = Scale19,
        ScaleType15 = Scale15,
        ScaleType13 = Scale13,
        ScaleType12 = Scale12,
        T19 = Scale19,
        T15 = Scale15,
        T13 = Scale13,
        T12 = Scale12,
        OneTo9 = Scale19,
        OneTo5 = Scale15,
        OneTo3 = Scale13,
        Scale1To9 = Scale19,
        Scale1To5 = Scale15,
        Scale1To3 = Scale13,
        Scale1To2 = Scale12,
        Saaty1To9 = Scale19,
        T1To5 = Scale15,
        T1To3 = Scale13,
        T1To2 = Scale12,
        // the 1-9, 1-5, 1-3 and 1-2 layouts of the Excel sheets and the slider ranges (MainViewModel.23, .80)
        XLS_JISUAN2 = Scale15,
        XLS_JISUAN = Scale13,
        XLS_JISUAN3 = Scale12,
        _scale19_9 = Scale19,
        _scale9_5 = Scale15,
        _scale9_3 = Scale13,
        _scale5_2 = Scale12,
        Linear9 = Scale19,
        OneNine = Number1to9,
        // the table widths of MainViewModel.18 and the answer counts of MainViewModel.28 (9/5/3/2)
        Scale9 = Scale19,
        Scale5 = Scale15,
        Scale3 = Scale13,
        Scale1 = Scale12,
        Quaternary = Scale12,
        // the start wizard's choices as MainView.6 reads them (Saaty's 1-9 and 1-5)
        Satt9 = Scale19,
        Satt5 = Scale15,
        SaatyFundamental = Scale19,
        // the scale names of the backstage's model check (MainViewModel.16)
        ImportanceAHPto9 = Scale19,
        Ratio = Ratio1to10,
        // scales the view-model pieces name that have no value above
        Multiplier2n,
        Multiplier3n,
        UnKnown,
        D1_9,
        ImportanceAllto9,
        Count,
        // the 0.1-0.9 and 0.2-1.8 scales the survey text names (MainViewModel.17)
        Scale01To09,
        Scale02To18
    }
}
