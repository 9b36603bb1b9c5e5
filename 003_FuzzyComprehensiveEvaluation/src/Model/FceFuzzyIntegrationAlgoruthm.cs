namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// 模糊合成算子：FCEModel.CalcFCE 用它选择综合评价向量的合成方法
    /// </summary>
    public enum FceFuzzyIntegrationAlgoruthm
    {
        /// <summary>
        /// M(∧,∨) 主因素决定型：取小取大
        /// </summary>
        MaxMin = 0,
        MinMax = MaxMin,

        /// <summary>
        /// M(·,∨) 主因素突出型：乘积取大
        /// </summary>
        MaxWeightedMean = 1,
        ProductMax = MaxWeightedMean,

        /// <summary>
        /// M(∧,⊕) 取小有界和
        /// </summary>
        MinSum = 2,
        MinBoundedSum = MinSum,

        /// <summary>
        /// M(·,+) 加权平均型，与 AHP 逐层加权得分一致
        /// </summary>
        WeightedMean = 3,
        WeightedAverage = WeightedMean,
        PowerMwithWeightAndMembership = WeightedMean,
        FCE_EXAHP = WeightedMean
    }
}
