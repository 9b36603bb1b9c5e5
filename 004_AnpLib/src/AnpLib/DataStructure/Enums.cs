namespace AnpLib.DataStructure
{
    /// <summary>
    /// 模型及矩阵检查结果的错误级别
    /// </summary>
    public enum ErrorType
    {
        Error,
        Warning,
        /// <summary>
        /// 试用版（非付费版）限制
        /// </summary>
        NoFree,
        // levels the program's converters and calculation preprocess name
        One,
        Two,
        Three,
        LackInformation,
        // kinds the model check names
        CfgFile,
        Normal,
        /// <summary>
        /// 数量超越（控制层元素、网络、网络中元素的数量超过允许的最大值）
        /// </summary>
        InitialNumberOut,
        // an error of the parser itself (MainViewModel.23)
        NORMAL = Normal
    }

    /// <summary>
    /// 控制层的结构：控制准则用AHP计算后按公式综合，或直接按公式加权
    /// </summary>
    public enum ControlStructureType
    {
        AhpWithFormula,
        WeightdFormula
    }

    /// <summary>
    /// 网络结构类型：元素群内部是否依赖，元素群之间是层级还是循环
    /// </summary>
    public enum NetworkType
    {
        Unknown,
        InnerIndependenceHierarchical,
        InnerIndependenceCyclic,
        InnerDependenceHierarchical,
        InnerDependenceCyclic
    }

    /// <summary>
    /// 判断矩阵实际采用的调整算法
    /// </summary>
    public enum MatrixAdjustAlgorithm
    {
        /// <summary>
        /// 最优方向法（最大改变方向）
        /// </summary>
        OptimalDirection,
        /// <summary>
        /// 区间数方法（最小改变，粒子群）
        /// </summary>
        IntervalNumber,
        /// <summary>
        /// 最优方向法未能调整成功
        /// </summary>
        OptimalDirectionFailed,
        // algorithms the matrix-check dialogs name
        Original,
        AbnormalAdjust,
        MatrixAdjustOptimalDirectionMultipleNoMoreThan2AdjustNoConsistent,
        MatrixAdjustOptimalDirectionMediumThresholdMultipleNoMoreThan2AdjustNoConsistent,
        AbsoluteDeviation,
        // adjustments the result report's matrix captions name
        LINEARLY_ADJUST,
        MODIFY_GIVING,
        IDEAL,
        ALGEBRAICALLY_ADJUST
    }

    /// <summary>
    /// 矩阵检查（调整）结果的类型
    /// </summary>
    public enum MatrixCheckResultType
    {
        IsAcceptableNoConsistent,
        MaxOptimalDirectionChangeInconsistence,
        MaxOptimalDirectionChangeOne,
        MaxOptimalDirectionChangeMulti,
        MinChangeConsistence,
        MinChangeInconsistence,
        // names the matrix-check dialogs use for the results above
        AcceptableNoConsistent = IsAcceptableNoConsistent,
        OptimalDirectionChange_Inconsistency = MaxOptimalDirectionChangeInconsistence,
        OptimalDirectionChange_One = MaxOptimalDirectionChangeOne,
        OptimalDirectionChange_Many = MaxOptimalDirectionChangeMulti,
        MinChangeConsistent = MinChangeConsistence,
        MinChangeInconsistent = MinChangeInconsistence,
        // the names the report's detail by expert reads the results above under, in their order
        CiMoreThanThreshold = IsAcceptableNoConsistent,
        RecognitionMoreThanThreshold = MaxOptimalDirectionChangeInconsistence,
        ESSIsNotNormalDistributed = MaxOptimalDirectionChangeOne,
        NumberOfUnknownRelationIsTooLarge = MaxOptimalDirectionChangeMulti,
        KS_TestIsFail = MinChangeConsistence,
        SD_TestIsFail = MinChangeInconsistence,
        // the names the report's lists by result type are filled under, in the order of its tabs
        StructureInconsistency = MinChangeConsistence,
        StructureNeedAdjust = MinChangeInconsistence,
        BASShould1AndNotEqual = MaxOptimalDirectionChangeOne,
        RelativeImportanceAdjacentEstimateTooBig = MaxOptimalDirectionChangeMulti,
        StructureOptimalDirectionNeedAdjust = MaxOptimalDirectionChangeInconsistence,
        StructureConsistencyJudgementSystemCantUse = IsAcceptableNoConsistent
    }

    /// <summary>
    /// 矩阵检查结果的严重程度
    /// </summary>
    public enum MatrixCheckResultLevel
    {
        Low,
        Medium,
        High,
        // grades the program's converters name
        A,
        B,
        C,
        OK
    }

    /// <summary>
    /// 吸收集的类型：节点吸收的元素，或元素群吸收的元素群
    /// </summary>
    public enum AbsorbedSetType
    {
        Node,
        Cluster
    }
}
