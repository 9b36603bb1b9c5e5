namespace AnpLib.Utilities
{
    /// <summary>
    /// 判断矩阵智能调整（粒子群、最小改变）的参数
    /// </summary>
    public class PsoArgs
    {
        /// <summary>
        /// 调整范围
        /// </summary>
        public double AdjustRange { get; set; }
        /// <summary>
        /// 调整步长
        /// </summary>
        public double AdjustStepLength { get; set; }
        /// <summary>
        /// 粒子群算法参数c1
        /// </summary>
        public double C1 { get; set; }
        /// <summary>
        /// 粒子群算法参数c2
        /// </summary>
        public double C2 { get; set; }
        /// <summary>
        /// 最大代数
        /// </summary>
        public int MaxGenerations { get; set; }
        /// <summary>
        /// 无改进时的最大代数
        /// </summary>
        public int MaxGensNoImprove { get; set; }
        /// <summary>
        /// 最大速度
        /// </summary>
        public double MaxSpeed { get; set; }
        /// <summary>
        /// 种群规模
        /// </summary>
        public int PopulationSize { get; set; }
        /// <summary>
        /// 计算精度
        /// </summary>
        public double PrecisionForCalculate { get; set; }
        /// <summary>
        /// 一致性的权重
        /// </summary>
        public double WeightForConsistence { get; set; }
        /// <summary>
        /// 最大调整次数
        /// </summary>
        public int MaxAdjustTimes { get; set; }
        /// <summary>
        /// 可接受的最大一致性比率
        /// </summary>
        public double MaxConsistenceScale { get; set; }
        /// <summary>
        /// 最小改变法的精度（小数位数）
        /// </summary>
        public int AdjustPrecise { get; set; }
    }
}
