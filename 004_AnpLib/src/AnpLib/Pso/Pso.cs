using System;
using AnpLib.DataStructure;

namespace AnpLib.Pso
{
    /// <summary>
    /// 适应度函数：dimense个待优化变量的值vals，额外数据data，RI表ris；Pso追求最低适应度
    /// </summary>
    public delegate double PsoFitnessFunction(int dimense, object vals, object data, object ris);

    /// <summary>
    /// 粒子群算法的输入参数
    /// </summary>
    public class InParaPso
    {
        /// <summary>
        /// 待优化变量个数
        /// </summary>
        public int Dimense { get; set; }
        /// <summary>
        /// 种群规模
        /// </summary>
        public int PopNumber { get; set; }
        /// <summary>
        /// 最大代数
        /// </summary>
        public int MaxGen { get; set; }
        /// <summary>
        /// 连续多少代没有改进时停止
        /// </summary>
        public int MaxNoImprove { get; set; }
        public bool MaxNoImproveStop { get; set; }
        /// <summary>
        /// 学习因子
        /// </summary>
        public double C1 { get; set; }
        public double C2 { get; set; }
        /// <summary>
        /// 变量取值范围
        /// </summary>
        public double ValMax { get; set; }
        public double ValMin { get; set; }
        /// <summary>
        /// 最大速度
        /// </summary>
        public double SpdMax { get; set; }
        /// <summary>
        /// 最优适应度不大于BreakCondition时提前终止
        /// </summary>
        public bool UseBreakCondition { get; set; }
        public double BreakCondition { get; set; }
        public PsoFitnessFunction FitnessFun { get; set; }
        /// <summary>
        /// 交给适应度函数的额外数据
        /// </summary>
        public object FitnessData { get; set; }
    }

    /// <summary>
    /// 粒子群算法的结果
    /// </summary>
    public class OutParaPso
    {
        public double[] BestParticle { get; set; }
    }

    /// <summary>
    /// 矩阵中一个元素的位置
    /// </summary>
    public class PositionOfMatrix
    {
        public int Row { get; set; }
        public int Column { get; set; }
    }

    /// <summary>
    /// 矩阵调整、补全时交给适应度函数的数据
    /// </summary>
    public class PsoAhpAdjustFillData
    {
        /// <summary>
        /// 待调整（补全）的矩阵
        /// </summary>
        public double[][] MatrixData { get; set; }
        /// <summary>
        /// 矩阵维度
        /// </summary>
        public int DimenseMatrix { get; set; }
        /// <summary>
        /// 待优化变量个数，即Position的长度
        /// </summary>
        public int DimenseOptimize { get; set; }
        /// <summary>
        /// 每个待优化变量对应的矩阵元素位置
        /// </summary>
        public PositionOfMatrix[] Position { get; set; }
        public int InnerPrecision { get; set; }
        public double InnerPsoC1 { get; set; }
        public double InnerPsoC2 { get; set; }
    }

    /// <summary>
    /// 粒子群优化（全局最优模型，惯性权重由0.9线性降到0.4）。The random sequence has a fixed
    /// seed, so the same input always gives the same result.
    /// </summary>
    public class Pso
    {
        private const int Seed = 20181;
        private readonly InParaPso _input;
        private readonly Ri _ris;
        private OutParaPso _result;

        public Pso(InParaPso input, Ri ris)
        {
            _input = input;
            _ris = ris;
        }

        public object Result
        {
            get { return _result; }
        }

        public void Start()
        {
            int dim = _input.Dimense;
            int pop = Math.Max(1, _input.PopNumber);
            var random = new Random(Seed);

            var x = new double[pop][];
            var v = new double[pop][];
            var pBest = new double[pop][];
            var pBestFit = new double[pop];
            var gBest = new double[dim];
            double gBestFit = double.PositiveInfinity;

            for (int p = 0; p < pop; p++)
            {
                x[p] = new double[dim];
                v[p] = new double[dim];
                for (int d = 0; d < dim; d++)
                {
                    x[p][d] = _input.ValMin + random.NextDouble() * (_input.ValMax - _input.ValMin);
                    v[p][d] = (2 * random.NextDouble() - 1) * _input.SpdMax;
                }
                pBest[p] = (double[])x[p].Clone();
                pBestFit[p] = Fitness(x[p]);
                if (p == 0 || pBestFit[p] < gBestFit)
                {
                    gBestFit = pBestFit[p];
                    Array.Copy(x[p], gBest, dim);
                }
            }

            int generation = 0;
            int noImprove = 0;
            while (dim > 0 && generation < _input.MaxGen)
            {
                if (_input.UseBreakCondition && gBestFit <= _input.BreakCondition)
                    break;

                double w = 0.9 - 0.5 * generation / Math.Max(1, _input.MaxGen);
                bool improved = false;
                for (int p = 0; p < pop; p++)
                {
                    for (int d = 0; d < dim; d++)
                    {
                        v[p][d] = w * v[p][d]
                                  + _input.C1 * random.NextDouble() * (pBest[p][d] - x[p][d])
                                  + _input.C2 * random.NextDouble() * (gBest[d] - x[p][d]);
                        if (v[p][d] > _input.SpdMax) v[p][d] = _input.SpdMax;
                        if (v[p][d] < -_input.SpdMax) v[p][d] = -_input.SpdMax;
                        x[p][d] += v[p][d];
                        if (x[p][d] > _input.ValMax) x[p][d] = _input.ValMax;
                        if (x[p][d] < _input.ValMin) x[p][d] = _input.ValMin;
                    }

                    double fit = Fitness(x[p]);
                    if (fit < pBestFit[p])
                    {
                        pBestFit[p] = fit;
                        Array.Copy(x[p], pBest[p], dim);
                        if (fit < gBestFit)
                        {
                            gBestFit = fit;
                            Array.Copy(x[p], gBest, dim);
                            improved = true;
                        }
                    }
                }

                generation++;
                noImprove = improved ? 0 : noImprove + 1;
                if (_input.MaxNoImproveStop && noImprove >= _input.MaxNoImprove)
                    break;
            }

            _result = new OutParaPso
            {
                BestParticle = gBest
            };
        }

        private double Fitness(double[] particle)
        {
            double fit = _input.FitnessFun(_input.Dimense, particle, _input.FitnessData, _ris);
            // A particle that makes the matrix unusable (NaN) never counts as better.
            return double.IsNaN(fit) ? double.PositiveInfinity : fit;
        }
    }
}
