namespace AnpLib.Pso
{
    /// <summary>
    /// 粒子群调整时矩阵的比例尺形式（参见ScaleTypeOfMatrix）
    /// </summary>
    public enum PsoScaleType
    {
        /// <summary>
        /// 倒数矩阵
        /// </summary>
        Reciprocal,
        /// <summary>
        /// 判定值为等于，而不是1
        /// </summary>
        EqualsNotOne
    }
}
