namespace AnpLib.Algorithm
{
    /// <summary>
    /// 极限超矩阵的计算方法（见LimitMatrixCalculator）
    /// </summary>
    public enum LimitMatrixCalcMethod
    {
        /// <summary>
        /// 幂法求极限（CalcLimitMatrixStandard）
        /// </summary>
        Calculus,
        /// <summary>
        /// 新分层递归算法，重构前先求极限（CalcLimitMatrixNewHierarchy, doLimitBeforeReform = true）
        /// </summary>
        HierarchyWithLimit,
        /// <summary>
        /// 新分层递归算法，不先求极限（CalcLimitMatrixNewHierarchy, doLimitBeforeReform = false）
        /// </summary>
        HierarchyWithoutLimit,
        /// <summary>
        /// 含Sink节点的公式，直接标准化（CalcLimitMatrixSinks, normalizeLimitB = false）
        /// </summary>
        SinksFormulaStraightNormalize,
        /// <summary>
        /// 含Sink节点的公式，标准化极限矩阵的列（CalcLimitMatrixSinks, normalizeLimitB = true）
        /// </summary>
        SinksFormulaNormalizeLimitB,
        // names the supermatrix view uses
        Normal = Calculus,
        Standard = Calculus,
        // methods the supermatrix view names that have no value above
        LMD,
        LMDEVF,
        LMDPower,
        LSM,
        // names the sensitivity-analysis dialog uses for the methods above
        MatrixPowerMethod = Calculus,
        NewMethodIndecomponible = HierarchyWithLimit,
        NewHierarchyStart = HierarchyWithLimit,
        NewMethodDecomponible = HierarchyWithoutLimit,
        NewHierarchyEnd = HierarchyWithoutLimit,
        SinksMethod = SinksFormulaStraightNormalize,
        SinksStart = SinksFormulaStraightNormalize,
        SinksMethodEnhanced = SinksFormulaNormalizeLimitB,
        SinksEnd = SinksFormulaNormalizeLimitB,
        // names the calculation's limit-matrix switch uses for the methods above, in the sensitivity
        // analysis's order (the hierarchy with and without limit, the sinks formula straight and normalized)
        StandardMethod = Calculus,
        StandardMethodWithoutWeighted = HierarchyWithLimit,
        AnpAbsIsConverge16 = HierarchyWithoutLimit,
        ItemWeightMethod = SinksFormulaStraightNormalize,
        ItemWeightMethodWithoutWeighted = SinksFormulaNormalizeLimitB
    }
}
