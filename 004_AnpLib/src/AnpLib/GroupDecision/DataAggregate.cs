using System;
using System.Collections.Generic;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace AnpLib.GroupDecision
{
    /// <summary>
    /// 群决策的专家数据集结方法
    /// </summary>
    public enum AggregateAlgorithm
    {
        /// <summary>
        /// 判断矩阵的加权几何平均（集结个体判断）
        /// </summary>
        WeightedGeometricMean,
        /// <summary>
        /// 判断矩阵的加权算术平均（集结个体判断）
        /// </summary>
        WeightedArithmeticMean,
        /// <summary>
        /// 各专家权重向量的加权几何平均（集结个体排序）
        /// </summary>
        WeightedAverageOfGeometricMean,
        /// <summary>
        /// 各专家权重向量的加权算术平均（集结个体排序）
        /// </summary>
        WeightedAverageOfArithmeticMean,
        // names the result charts use for the four methods above
        GeometricMeanOfIndividualMatrix = WeightedGeometricMean,
        ArithmeticMeanOfIndividualMatrix = WeightedArithmeticMean,
        GeometricMeanOfIndividual = WeightedAverageOfGeometricMean,
        ArithmeticMeanOfIndividual = WeightedAverageOfArithmeticMean,
        GeometricMean = WeightedGeometricMean,
        // methods the result charts name that have no value above (aggregated as the weighted arithmetic mean of the matrices)
        GeometricMeanAlgebraic,
        Average,
        Multiplication,
        整数化聚合,
        无权重专家判断
    }

    /// <summary>
    /// 将多个专家的判断矩阵集结为一组群决策矩阵
    /// </summary>
    public class DataAggregate
    {
        private readonly bool _isAvgExpertWeight;
        private readonly AggregateAlgorithm _algorithm;
        private readonly EmMethod _emMethod;
        private readonly List<ExpertData4Aggregate> _experts;

        /// <param name="isAvgExpertWeight">true: every expert counts the same; false: by Weight</param>
        /// <param name="algorithm">集结方法</param>
        /// <param name="emMethod">计算权重向量的方法</param>
        /// <param name="experts">参与集结的专家及其矩阵</param>
        public DataAggregate(bool isAvgExpertWeight, AggregateAlgorithm algorithm, EmMethod emMethod,
            List<ExpertData4Aggregate> experts)
        {
            _isAvgExpertWeight = isAvgExpertWeight;
            _algorithm = algorithm;
            _emMethod = emMethod;
            _experts = experts;
        }

        /// <summary>
        /// One result matrix for each matrix (same upper element and owner cluster) of the
        /// experts, in the order they first appear. A judgement an expert left empty (-1) is left
        /// out of that entry's mean, and the other experts' weights are rescaled; an entry nobody
        /// gave stays -1. With the ...OfGeometricMean / ...OfArithmeticMean methods the matrix holds
        /// the judgements' mean (for the CR), and its weights are the mean of the experts' weights.
        /// </summary>
        public List<JudgementMatrix4Calc> AggregateGroupData()
        {
            var result = new List<JudgementMatrix4Calc>();
            if (_experts == null || _experts.Count == 0)
                return result;

            double[] expertWeights = GetExpertWeights();

            var keys = new List<string>();
            var groups = new Dictionary<string, JudgementMatrix4Calc[]>();
            for (int e = 0; e < _experts.Count; e++)
            {
                if (_experts[e].Matrices == null)
                    continue;
                foreach (JudgementMatrix4Calc matrix in _experts[e].Matrices)
                {
                    string key = matrix.UpperElementID + "|" + matrix.OwnerClusterID;
                    JudgementMatrix4Calc[] group;
                    if (!groups.TryGetValue(key, out group))
                    {
                        group = new JudgementMatrix4Calc[_experts.Count];
                        groups.Add(key, group);
                        keys.Add(key);
                    }
                    group[e] = matrix;
                }
            }

            foreach (string key in keys)
            {
                result.Add(AggregateMatrix(groups[key], expertWeights));
            }

            return result;
        }

        private double[] GetExpertWeights()
        {
            var weights = new double[_experts.Count];
            double sum = 0.0;
            for (int e = 0; e < _experts.Count; e++)
            {
                weights[e] = _isAvgExpertWeight ? 1.0 : Math.Max(0.0, _experts[e].Weight);
                sum += weights[e];
            }

            for (int e = 0; e < weights.Length; e++)
            {
                // All weights zero: every expert counts the same.
                weights[e] = sum > 0.0 ? weights[e] / sum : 1.0 / weights.Length;
            }

            return weights;
        }

        private JudgementMatrix4Calc AggregateMatrix(JudgementMatrix4Calc[] group, double[] expertWeights)
        {
            JudgementMatrix4Calc first = null;
            foreach (JudgementMatrix4Calc matrix in group)
            {
                if (matrix != null)
                {
                    first = matrix;
                    break;
                }
            }

            bool geometric = _algorithm == AggregateAlgorithm.WeightedGeometricMean
                             || _algorithm == AggregateAlgorithm.WeightedAverageOfGeometricMean;
            int n = first.InnerMatrix.Length;
            var aggregated = new double[n][];
            for (int i = 0; i < n; i++)
            {
                aggregated[i] = new double[n];
                aggregated[i][i] = 1.0;
            }

            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    double weightSum = 0.0;
                    double value = 0.0;
                    for (int e = 0; e < group.Length; e++)
                    {
                        if (group[e] == null)
                            continue;
                        double judgement = group[e].InnerMatrix[i][j];
                        if (Math.Abs(judgement - Const.NaValueOfMatrix) < Const.DoubleDelta || judgement <= 0.0)
                            continue;
                        weightSum += expertWeights[e];
                        value += geometric ? expertWeights[e] * Math.Log(judgement) : expertWeights[e] * judgement;
                    }

                    if (weightSum <= 0.0)
                    {
                        aggregated[i][j] = Const.NaValueOfMatrix;
                        aggregated[j][i] = Const.NaValueOfMatrix;
                    }
                    else
                    {
                        aggregated[i][j] = geometric ? Math.Exp(value / weightSum) : value / weightSum;
                        aggregated[j][i] = 1.0 / aggregated[i][j];
                    }
                }
            }

            JudgementMatrix4Calc result = first.Clone();
            result.InnerMatrix = aggregated;
            result.OriMatrix = MatrixCopy(aggregated);
            result.CalWeightiness(_emMethod);

            if (_algorithm == AggregateAlgorithm.WeightedAverageOfGeometricMean
                || _algorithm == AggregateAlgorithm.WeightedAverageOfArithmeticMean)
            {
                double[] priorities = AggregatePriorities(group, expertWeights, geometric, n);
                for (int i = 0; i < n; i++)
                {
                    result.SetWeightinessScaleByIndex(i, priorities[i]);
                }
            }

            return result;
        }

        private double[] AggregatePriorities(JudgementMatrix4Calc[] group, double[] expertWeights, bool geometric, int n)
        {
            var priorities = new double[n];
            double weightSum = 0.0;
            for (int e = 0; e < group.Length; e++)
            {
                if (group[e] == null)
                    continue;
                JudgementMatrix4Calc own = group[e].Clone();
                own.CalWeightiness(_emMethod);
                weightSum += expertWeights[e];
                for (int i = 0; i < n; i++)
                {
                    double p = own.GetWeightinessScaleByIndex(i);
                    priorities[i] += geometric ? expertWeights[e] * Math.Log(p) : expertWeights[e] * p;
                }
            }

            double sum = 0.0;
            for (int i = 0; i < n; i++)
            {
                priorities[i] = geometric ? Math.Exp(priorities[i] / weightSum) : priorities[i] / weightSum;
                sum += priorities[i];
            }

            for (int i = 0; i < n; i++)
            {
                priorities[i] /= sum;
            }

            return priorities;
        }

        private static double[][] MatrixCopy(double[][] matrix)
        {
            var copy = new double[matrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
            {
                copy[i] = (double[])matrix[i].Clone();
            }

            return copy;
        }
    }
}
