/*
 * Builds a fuzzy evaluation matrix from Evaluation objects and reduces it to a single score.
 * AddEva collects evaluations, and CalcEvaMatrix turns their boolean level marks into one row of
 * level frequencies per item. One of the four CalcComprehensiveEvaVector methods then combines
 * that matrix with one weight per row into a vector holding one value per level.
 * CalcComprehensiveEva collapses that vector against per-level scores into one number. The
 * evaluation list is the only shared state and only CalcEvaMatrix reads it; the other methods work
 * purely on their arguments and report a length mismatch as null or -1.
 */
using System.Collections.Generic;

namespace FuzzyComprehensiveEvaluation
{
    /// <summary>
    /// 评判矩阵类
    /// </summary>
    public class EvaMatrix
    {
        /// <summary>
        /// 一个评判矩阵，由多个需要综合的评估组成
        /// </summary>
        private List<Evaluation> evas;

        /// <summary>
        /// 创建一个评判矩阵
        /// </summary>
        public EvaMatrix()
        {
            evas = new List<Evaluation>();
        }

        /// <summary>
        /// 向评判矩阵中添加一份专家组评判结果
        /// </summary>
        /// <param name="eva">一份专家组评判结果</param>
        public void AddEva(Evaluation eva)
        {
            evas.Add(eva);
        }

        /// <summary>
        /// 计算评判矩阵
        /// </summary>
        /// <param name="scoreNumberOfEachItem">所有元素的计分者数量数组（不传入表示所有元素计分者数量都为同一个数量）</param>
        /// <returns>评判矩阵（若失败则返回 null）</returns>
        public double[][] CalcEvaMatrix(int[] scoreNumberOfEachItem = null)
        {
            //矩阵初始化
            int evaNumber = evas.Count;
            // With no evaluations there is no row or level count to take from evas[0], so null is
            // returned.
            if (evaNumber <= 0)
                return null;
            // The first evaluation fixes the shape; every other evaluation needs at least this
            // many rows, each with at least LevelNumber entries, or the counting loop indexes out
            // of range.
            int itemNumber = evas[0].Terms.Count;
            int termNumber = evas[0].LevelNumber;
            double[][] rst = new double[itemNumber][];
            for (int i = 0; i < itemNumber; i++)
                rst[i] = new double[termNumber];
            for (int i = 0; i < itemNumber; i++)
                for (int j = 0; j < termNumber; j++)
                    rst[i][j] = 0;

            //评极占比矩阵概率统计
            for (int i = 0; i < itemNumber; i++)
                for (int j = 0; j < termNumber; j++)
                    for (int k = 0; k < evaNumber; k++)
                        if (evas[k].Terms[i][j])
                        {
                            // Counts how many evaluations marked level j for item i.
                            rst[i][j]++;
                        }

            //计算评极占比矩阵占子集中元素占比
            for (int i = 0; i < itemNumber; i++)
            {
                for (int j = 0; j < termNumber; j++)
                {
                    // Divides each count by the item's own scorer count when one is given,
                    // otherwise by the number of evaluations. For example, 3 of 4 evaluations
                    // marking item 0 at level 2 gives 0.75.
                    if(scoreNumberOfEachItem != null)
                        rst[i][j] /= scoreNumberOfEachItem[i];
                    else
                        rst[i][j] /= evaNumber;
                }
            }
            return rst;
        }

        /// <summary>
        /// 计算综合评极向量
        /// </summary>
        /// <param name="evaMatrix">评判矩阵</param>
        /// <param name="weights">所有关联因子的权重数组</param>
        /// <returns>评判矩阵（若失败则返回 null）</returns>
        public double[] CalcComprehensiveEvaVectorMaxMin(double[][] evaMatrix, double[] weights)
        {
            //参数长度匹配检测
            if (evaMatrix.Length != weights.Length)
                return null;

            //矩阵初始化
            int evaNumberOfEachItem = evaMatrix.Length;
            // Rows are indexed by weight and columns by level, so the result has one entry per
            // column of row 0; an empty matrix throws here.
            int itemNumber = evaMatrix[0].Length;
            double[] rst = new double[itemNumber];
            double[] rr = new double[evaNumberOfEachItem];

            for (int j = 0; j < itemNumber; j++)
            {
                for (int i = 0; i < evaNumberOfEachItem; i++)
                {
                    // Takes min(weight, entry); on a tie either branch stores the same value.
                    if (weights[i] < evaMatrix[i][j])
                    {
                        rr[i] = weights[i];
                        continue;
                    }
                    else
                    {
                        rr[i] = evaMatrix[i][j];
                    }
                }

                // rst[j] = max over rows of min(weight, entry). For weights [0.6, 0.4] and column
                // [0.5, 0.7], the mins are 0.5 and 0.4, giving 0.5.
                var maxWeights = rr[0];
                for (int i = 1; i < evaNumberOfEachItem; i++)
                {
                    if (rr[i] > maxWeights)
                    {
                        maxWeights = rr[i];
                    }
                }

                rst[j] = maxWeights;
            }
            return rst;
        }

        /// <summary>
        /// 计算综合评极向量
        /// </summary>
        /// <param name="evaMatrix">评判矩阵</param>
        /// <param name="weights">所有关联因子的权重数组</param>
        /// <returns>评判矩阵（若失败则返回 null）</returns>
        public double[] CalcComprehensiveEvaVectorMaxWeightedMean(double[][] evaMatrix, double[] weights)
        {
            //参数长度匹配检测
            if (evaMatrix.Length != weights.Length)
                return null;

            //矩阵初始化
            int evaNumberOfEachItem = evaMatrix.Length;
            int itemNumber = evaMatrix[0].Length;
            double[] rst = new double[itemNumber];

            //计算综合评极向量
            for (int j = 0; j < itemNumber; j++)
            {
                double[] rr = new double[evaNumberOfEachItem];
                for (int i = 0; i < evaNumberOfEachItem; i++)
                {
                    // Uses the product instead of the min, so the same example gives 0.3 and 0.28,
                    // and the max is 0.3.
                    rr[i] = weights[i] * evaMatrix[i][j];
                }

                var maxWeights = rr[0];
                for (int i = 1; i < evaNumberOfEachItem; i++)
                {
                    if (rr[i] > maxWeights)
                    {
                        maxWeights = rr[i];
                    }
                }

                rst[j] = maxWeights;
            }
            return rst;
        }

        /// <summary>
        /// 计算综合评极向量
        /// </summary>
        /// <param name="evaMatrix">评判矩阵</param>
        /// <param name="weights">所有关联因子的权重数组</param>
        /// <returns>评判矩阵（若失败则返回 null）</returns>
        public double[] CalcComprehensiveEvaVectorMinSum(double[][] evaMatrix, double[] weights)
        {
            //参数长度匹配检测
            if (evaMatrix.Length != weights.Length)
                return null;

            //矩阵初始化
            int evaNumberOfEachItem = evaMatrix.Length;
            int itemNumber = evaMatrix[0].Length;
            double[] rst = new double[itemNumber];

            //计算综合评极向量
            for (int j = 0; j < itemNumber; j++)
            {
                // b sums min(weight, entry) over all rows. For the example this is 0.5 + 0.4 =
                // 0.9.
                double b = 0;
                for (int i = 0; i < evaNumberOfEachItem; i++)
                {
                    if (weights[i] < evaMatrix[i][j])
                        b += weights[i];
                    else
                        b += evaMatrix[i][j];
                }
                // Caps the column value at 1 so the sum stays inside the membership range.
                if (b > 1) b = 1;
                rst[j] = b;
            }
            return rst;
        }

        /// <summary>
        /// 计算综合评极向量
        /// </summary>
        /// <param name="evaMatrix">评判矩阵</param>
        /// <param name="weights">所有关联因子的权重数组</param>
        /// <returns>评判矩阵（若失败则返回 null）</returns>
        public double[] CalcComprehensiveEvaVectorWeightedMean(double[][] evaMatrix, double[] weights)
        {
            //参数长度匹配检测
            if (evaMatrix.Length != weights.Length)
                return null;

            //矩阵初始化
            int itemNumber = evaMatrix[0].Length;
            double[] rst = new double[itemNumber];
            var r = 0.0;

            //计算综合评极向量
            for (int j = 0; j < itemNumber; j++)
            {
                r = 0;
                // The loop is bounded by weights.Length, which the length check has made equal to
                // the row count.
                for (int i = 0; i < weights.Length; i++)
                {
                    r += weights[i] * evaMatrix[i][j];
                }
                // The weighted sum (0.3 + 0.28 = 0.58 in the example) is capped at 1 like the
                // min-sum variant.
                if (r > 1) r = 1;

                rst[j] = r;
            }
            return rst;
        }

        /// <summary>
        /// 执行单值判决，计算综合评极向量
        /// </summary>
        /// <param name="levelScale">等级分数</param>
        /// <param name="evaVector">综合评极向量</param>
        /// <returns>单值化值</returns>
        public double CalcComprehensiveEva(double[] levelScale, double[] evaVector)
        {
            //参数长度匹配检测
            if (levelScale.Length != evaVector.Length)
                return -1;


            double b = 0;
            double rst = 0;

            // rst accumulates score times membership for each level.
            for (int j = 0; j < levelScale.Length; j++)
            {
                rst = rst + levelScale[j] * evaVector[j];
            }

            for (int i = 0; i < evaVector.Length; i++)
            {
                b += evaVector[i];
            }

            // Divides by the total membership, giving a weighted mean of the level scores. For
            // scores [90, 70] and vector [0.5, 0.3], the result is (45 + 21) / 0.8 = 82.5. A
            // vector summing to zero yields NaN or Infinity under double division.
            return rst / b;
        }
    }
}
