/*
 * Uses particle swarm optimisation to either nudge the entries of an AHP pairwise comparison
 * matrix until it is consistent enough, or fill in entries marked as unknown. In MatrixPsoAdjust
 * each particle coordinate is an offset added to one chosen entry. In MatrixPsoFill each
 * coordinate is the value of one unknown entry. Each entry point builds an InParaPso configuration
 * and a PsoAhpAdjustFillData that carries the caller's matrix and the chosen coordinates to the
 * fitness callback. After the swarm runs, the best particle is written into the caller's matrix in
 * place, with each mirror entry set to the reciprocal. AhpCalcEm then computes the weights and the
 * returned CR.
 */
using System;
using System.Runtime.CompilerServices;
using Jace;
using AnpLib;
using AnpLib.DataStructure;

namespace AnpLib.Pso
{
    /// <summary>
    /// 用于层次分析矩阵计算和检验的粒子群算法
    /// </summary>
    public class PsoAhp
    {

        #region 公共方法

        /// <summary>
        /// 矩阵调整算法接口
        /// </summary>
        /// <param name="dimense">矩阵维度</param>
        /// <param name="matrix_in">待计算的矩阵</param>
        /// <param name="val_max">最大值</param>
        /// <param name="val_min">最小值</param>
        /// <param name="weights">权重</param>
        /// <param name="precision">最终结果精度</param>
        /// <param name="scale_type">比例尺形式</param>
        /// <param name="pso_c1">PSO算法参数c1</param>
        /// <param name="pso_c2">PSO算法参数c2</param>
        /// <param name="break_condition">提前终止条件</param>
        /// <param name="ris">RI值计算方法</param>
        /// <returns>调整后矩阵的CR值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double MatrixPsoAdjust(int dimense, double[][] matrix_in, double val_max, double val_min, double[] weights, int precision, PsoScaleType scale_type,
                                             double pso_c1, double pso_c2, double break_condition, Ri ris)
        {
            // SpdMax is a tenth of the value range; for example, val_max 2 and val_min -2 give a
            // speed limit of 0.4. In the adjust path, ValMax and ValMin bound the offsets added to
            // entries, not the entries themselves.
            InParaPso ipt = new InParaPso();
            ipt.C1 = pso_c1;
            ipt.C2 = pso_c2;
            ipt.MaxNoImproveStop = true;
            ipt.ValMax = val_max;
            ipt.ValMin = val_min;
            ipt.SpdMax = (val_max - val_min) / 10;
            ipt.FitnessFun = FitnessAhpAdjustMinChange;
            // Unlike the fill path, UseBreakCondition is false here, so break_condition is carried
            // in the configuration but switched off.
            ipt.UseBreakCondition = false;
            ipt.BreakCondition = break_condition;
            // MatrixData holds a reference to the caller's matrix rather than a copy. The fitness
            // functions copy it on every evaluation, so it stays unchanged until the final
            // write-back.
            PsoAhpAdjustFillData data = new PsoAhpAdjustFillData();
            data.MatrixData = matrix_in;
            data.InnerPrecision = precision;
            data.InnerPsoC1 = pso_c1;
            data.InnerPsoC2 = pso_c2;
            //这个数组用来存储需要调整的矩阵元素坐标。
            int w = 0;
            // This counts every entry above 1 in the whole matrix. In a reciprocal matrix each
            // off-diagonal pair with unequal entries has exactly one such entry. For example, a
            // 3x3 matrix with a01=3, a02=1 and a12=1/5 has two entries above 1 (a01 and a21=5), so
            // w=2.
            if (PsoScaleType.Reciprocal == scale_type) //需要求倒数的比例尺的情况
            {
                for (int i = 0; i < dimense; i++) for (int j = 0; j < dimense; j++) if (matrix_in[i][j] > 1) w++;
            }
            else if (scale_type == 0 || PsoScaleType.EqualsNotOne == scale_type) //直接求出数值的情况
            {
                // Every upper-triangle pair is optimised, for example 6 pairs when dimense is 4.
                // For any other scale_type, w stays 0 and no coordinates are created.
                w = dimense * (dimense - 1) / 2;
            }
            data.Position = new PositionOfMatrix[w];
            for (int k = 0; k < w; k++) data.Position[k] = new PositionOfMatrix();
            ipt.Dimense = w;
            // Both sizes grow with the coordinate count and the clamped precision, and both are
            // capped at 1000. Setting MaxNoImprove equal to MaxGen means the no-improvement stop
            // can never come before the generation limit.
            ipt.PopNumber = AdjustGetPopNumber(ipt.Dimense, precision);
            ipt.MaxGen = AdjustGetMaxGen(ipt.Dimense, precision);
            ipt.MaxNoImprove = ipt.MaxGen;
            data.DimenseMatrix = dimense;
            data.DimenseOptimize = ipt.Dimense;
            w = 0;
            // Each recorded position points at the member of its pair that is above 1. In the
            // example above, a01=3 gives (0,1) and a12=1/5 gives (2,1). Pairs equal to 1 are
            // skipped and keep their value, so the filling order matches the count made earlier.
            if (PsoScaleType.Reciprocal == scale_type)
            {
                for (int i = 0; i < dimense - 1; i++)
                {
                    for (int j = i + 1; j < dimense; j++)
                    {
                        if (matrix_in[i][j] > 1)
                        {
                            data.Position[w].Row = i;
                            data.Position[w].Column = j;
                            w++;
                        }
                        else if (matrix_in[i][j] < 1)
                        {
                            data.Position[w].Row = j;
                            data.Position[w].Column = i;
                            w++;
                        }
                    }
                }
            }
            else if (scale_type == 0 || PsoScaleType.EqualsNotOne == scale_type)
            {
                // Row-major order over the upper triangle fixes which particle index belongs to
                // which entry. The fitness functions rely on this same order.
                for (int i = 0; i < dimense - 1; i++)
                {
                    for (int j = i + 1; j < dimense; j++)
                    {
                        data.Position[w].Row = i;
                        data.Position[w].Column = j;
                        w++;
                    }
                }
            }
            // FitnessData is handed to the fitness callback on each evaluation, so the callback
            // sees the positions and the untouched matrix.
            ipt.FitnessData = data;
            Pso pso_temp = new Pso(ipt, ris);
            pso_temp.Start();
            OutParaPso opt = (OutParaPso)pso_temp.Result;
            // Particle index i maps to Position[i]. The offset is added to the stored entry, then
            // the mirror is recomputed as its reciprocal so the matrix stays reciprocal.
            for (int i = 0; i < data.Position.Length; i++)
            {
                matrix_in[data.Position[i].Row][data.Position[i].Column] += opt.BestParticle[i];
                matrix_in[data.Position[i].Column][data.Position[i].Row] = 1 / matrix_in[data.Position[i].Row][data.Position[i].Column];
            }
            // Passing weights makes AhpCalcEm overwrite that array with the priority vector of the
            // adjusted matrix. The returned value is its CR, and clearing MatrixData drops the
            // reference to the caller's matrix.
            double cr = AhpCalcEm(data.DimenseMatrix, matrix_in, weights, ris);
            data.MatrixData = null;
            return cr;
        }
        /// <summary>
        /// 矩阵填充算法接口
        /// </summary>
        /// <param name="dimense">矩阵维度</param>
        /// <param name="matrix_in">待计算的矩阵</param>
        /// <param name="val_max">最大值</param>
        /// <param name="val_min">最小值</param>
        /// <param name="weights">权重</param>
        /// <param name="precision">最终结果精度</param>
        /// <param name="pso_c1">PSO算法参数c1</param>
        /// <param name="pso_c2">PSO算法参数c2</param>
        /// <param name="break_condition">提前终止条件</param>
        /// <param name="ris">RI值计算方法</param>
        /// <returns>填充后矩阵的CR值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double MatrixPsoFill(int dimense, double[][] matrix_in, double val_max, double val_min, double[] weights, int precision, double pso_c1, double pso_c2, double break_condition, Ri ris)
        {
            InParaPso ipt = new InParaPso();
            ipt.C1 = pso_c1;
            ipt.C2 = pso_c2;
            ipt.MaxNoImproveStop = true;
            ipt.ValMax = val_max;
            ipt.ValMin = val_min;
            ipt.SpdMax = (val_max - val_min) / 10;
            // Fitness here is the CR of the completed matrix, and the break condition is enabled.
            // The swarm can therefore stop early once break_condition is met.
            ipt.FitnessFun = FitnessAhpFill;
            ipt.UseBreakCondition = true;
            ipt.BreakCondition = break_condition;
            PsoAhpAdjustFillData data = new PsoAhpAdjustFillData();
            data.MatrixData = matrix_in;
            data.InnerPrecision = precision;
            data.InnerPsoC1 = pso_c1;
            data.InnerPsoC2 = pso_c2;
            //这个数组用来存储那些还需要从PSO计算的矩阵元素坐标。
            int w = 0;
            // Upper-triangle entries of 9999 or more mark unknowns; the lower triangle is not
            // inspected. For example, a 4x4 matrix with a02 and a13 set to 9999 gives two
            // coordinates.
            for (int i = 0; i < dimense; i++) for (int j = i + 1; j < dimense; j++) if (matrix_in[i][j] >= 9999) w++;
            data.Position = new PositionOfMatrix[w];
            ipt.Dimense = w;
            data.DimenseMatrix = dimense;
            data.DimenseOptimize = ipt.Dimense;
            // Unlike the adjust path, the fill sizes are not capped.
            ipt.PopNumber = FillGetPopNumber(ipt.Dimense, precision);
            ipt.MaxGen = FillGetMaxGen(ipt.Dimense, precision);
            ipt.MaxNoImprove = ipt.MaxGen;
            w = 0;
            // Unknowns are recorded in row-major order, so particle coordinate k always fills the
            // k-th marked entry.
            for (int i = 0; i < dimense; i++) for (int j = i + 1; j < dimense; j++) if (matrix_in[i][j] >= 9999) data.Position[w++] = new PositionOfMatrix() { Row = i, Column = j };
            ipt.FitnessData = data;
            Pso pso_temp = new Pso(ipt, ris);
            pso_temp.Start();
            OutParaPso opt = (OutParaPso)pso_temp.Result;
            for (int k = 0; k < data.Position.Length; k++)
            {
                // Fill writes absolute values rather than offsets, overwriting the 9999 marker and
                // setting its mirror to the reciprocal.
                matrix_in[data.Position[k].Row][data.Position[k].Column] = opt.BestParticle[k];
                matrix_in[data.Position[k].Column][data.Position[k].Row] = 1 / matrix_in[data.Position[k].Row][data.Position[k].Column];
            }
            double cr = AhpCalcEm(data.DimenseMatrix, matrix_in, weights, ris);
            data.MatrixData = null;
            return cr;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 根据当前值得到适应度---微调时使用的算法。注意只接受请求类型为PsoAhpAdjustFillData的data参数，否则会出现异常
        /// </summary>
        /// <param name="dimense">待优化变量维度</param>
        /// <param name="vals">待优化变量的值序列。注意这个实际上是不完整的矩阵中的值，而不是完整的矩阵</param>
        /// <param name="data">额外数据</param>
        /// <param name="ris">Ri值计算法则</param>
        /// <returns>适应度函数值，注意Pso算法追求最低适应度</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static double FitnessAhpAdjustMinChange(int dimense, object vals, object data, object ris)
        {
            // Fitness for adjustment combines three terms: the mean absolute offset, the spread of
            // the absolute offsets, and a penalty when the adjusted matrix is not consistent
            // enough. The swarm therefore prefers small, evenly spread changes.
            double sumchange = 0;
            double average_change = 0;
            double linear = 0;
            double average_wc = 0;
            double change = 0;
            double ci = 0;
            double ciPenalty = 0;
            for (int i = 0; i < dimense; i++)
            {
                // Only the size of a change counts, so +0.5 and -0.5 cost the same.
                change = ((double[])vals)[i] >= 0 ? ((double[])vals)[i] : -1 * ((double[])vals)[i];
                sumchange += change;
            }
            average_change = sumchange / dimense; //变化量绝对值的平均值
            for (int i = 0; i < dimense; i++)
            {
                change = ((double[])vals)[i] >= 0 ? ((double[])vals)[i] : -1 * ((double[])vals)[i];
                linear += (change - average_change) * (change - average_change);
            }
            // This is the population standard deviation of the absolute offsets. For offsets {0.5,
            // -1.5}, the mean is 1.0 and the deviation is sqrt((0.25+0.25)/2) = 0.5, giving 1.5
            // before any penalty.
            average_wc = Math.Sqrt(linear / dimense); //变化量绝对值的标准差
            // The value returned is the CR computed by AhpCalcEm, so the special results 0 and -1
            // fall below 0.1 and add no penalty.
            ci = FitnessAhpAdjustMinCi(dimense, vals, data, ris);
            if (ci >= 0.1)
            {
                // A CR of 0.15, for example, adds 1.5, which is usually larger than the cost of
                // small offsets.
                ciPenalty = 10 * ci; //CR的值表明当前计算的矩阵还不满足一致性--加粒子群惩罚力
            }
            return average_change + average_wc + ciPenalty;
        }
        /// <summary>
        /// 根据当前值得到适应度
        /// </summary>
        /// <param name="dimense">待优化变量维度</param>
        /// <param name="vals">待优化变量的值序列</param>
        /// <param name="data">额外数据</param>
        /// <param name="ris">Ri值计算法则</param>
        /// <returns>适应度函数值，注意Pso算法追求最低适应度</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static double FitnessAhpAdjustMinCi(int dimense, object vals, object data, object ris)
        {
            // Throws InvalidCastException if data is not a PsoAhpAdjustFillData. A fresh deep copy
            // is made on every call, so one particle's offsets never leak into the next
            // evaluation.
            PsoAhpAdjustFillData fd = (PsoAhpAdjustFillData)data;
            double[][] ckmatrix = new double[fd.MatrixData.Length][];
            for (int q = 0; q < fd.MatrixData.Length; q++)
            {
                ckmatrix[q] = new double[fd.MatrixData.Length];
                for (int r = 0; r < fd.MatrixData.Length; r++)
                {
                    ckmatrix[q][r] = fd.MatrixData[q][r];
                }
            }
            for (int i = 0; i < fd.DimenseOptimize; i++)
            {
                // Offsets are applied exactly as in the final write-back in MatrixPsoAdjust, so
                // the fitness rates the same matrix that will be produced.
                ckmatrix[fd.Position[i].Row][fd.Position[i].Column] = ckmatrix[fd.Position[i].Row][fd.Position[i].Column] + ((double[])vals)[i];
                ckmatrix[fd.Position[i].Column][fd.Position[i].Row] = 1 / ckmatrix[fd.Position[i].Row][fd.Position[i].Column];
            }
            // Null weights stop this trial evaluation from writing any priority vector.
            return AhpCalcEm(fd.DimenseMatrix, ckmatrix, null, ris);
        }
        /// <summary>
        /// 根据当前值得到适应度---填充时使用的算法。注意只接受请求类型为PsoAhpAdjustFillData的data参数，否则会出现异常
        /// </summary>
        /// <param name="dimense">待优化变量维度</param>
        /// <param name="vals">待优化变量的值序列。注意这个实际上是不完整的矩阵中的值，而不是完整的矩阵</param>
        /// <param name="data">额外数据</param>
        /// <param name="ris">Ri值计算法则</param>
        /// <returns>适应度函数值，注意Pso算法追求最低适应度</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static double FitnessAhpFill(int dimense, object vals, object data, object ris)
        {
            // Throws InvalidCastException if data is not a PsoAhpAdjustFillData.
            PsoAhpAdjustFillData fd = (PsoAhpAdjustFillData)data;
            //计算矩阵的CR值，然后作为适应度值返回。
            double[][] ckmatrix = new double[fd.DimenseMatrix][];
            for (int i = 0; i < fd.DimenseMatrix; i++)
            {
                ckmatrix[i] = new double[fd.DimenseMatrix];
            }
            // The copy still contains the 9999 markers, but the next loop overwrites every marked
            // upper entry and its mirror. The positions cover all of them.
            for (int i = 0; i < fd.DimenseMatrix; i++)
            {
                for (int j = 0; j < fd.DimenseMatrix; j++)
                {
                    ckmatrix[i][j] = ((double[][])fd.MatrixData)[i][j];
                }
            }
            for (int i = 0; i < fd.DimenseOptimize; i++)
            {
                ckmatrix[fd.Position[i].Row][fd.Position[i].Column] = ((double[])vals)[i];
                ckmatrix[fd.Position[i].Column][fd.Position[i].Row] = 1 / ((double[])vals)[i];
            }
            return AhpCalcEm(fd.DimenseMatrix, ckmatrix, null, ris);
        }
        /// <summary>
        /// 确定种群规模(微调算法)
        /// </summary>
        /// <param name="dimense">待优化参数个数</param>
        /// <param name="precision">结果的精度等级(10的幂次，小数点后n位，例如这个值给3，就是小数点后3位)。精度范围是1~5</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int AdjustGetPopNumber(int dimense, int precision)
        {
            // Precision is clamped to 1..5 before use, so 0 behaves as 1 and 8 behaves as 5.
            int precision_internal;
            int num;
            if (precision < 1)
            {
                precision_internal = 1;
            }
            else if (precision > 5)
            {
                precision_internal = 5;
            }
            else
            {
                precision_internal = precision;
            }
            // For example, 3 coordinates at precision 3 give 180 particles, while 10 coordinates
            // at precision 5 would give 1000 and stay at the cap.
            num = 20 * dimense * precision_internal;
            if (num > 1000)
                num = 1000;
            return num;
        }
        /// <summary>
        /// 确定最大生成数(微调算法)
        /// </summary>
        /// <param name="dimense">待优化参数的个数</param>
        /// <param name="precision">规定的精度(即10的n次幂，完整的值就是小数点后n位，范围从1到5)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int AdjustGetMaxGen(int dimense, int precision)
        {
            int precision_internal;
            int iteration = 0;
            if (precision < 1)
            {
                precision_internal = 1;
            }
            else if (precision > 5)
            {
                precision_internal = 5;
            }
            else
            {
                precision_internal = precision;
            }
            // For example, 3 coordinates at precision 3 give 225 generations; anything above 1000
            // is capped.
            iteration = 25 * dimense * precision_internal;
            if (iteration > 1000)
                iteration = 1000;
            return iteration;
        }
        /// <summary>
        /// 确定种群规模(补全算法)
        /// </summary>
        /// <param name="dimense">待优化参数个数</param>
        /// <param name="precision">结果的精度等级(10的幂次，小数点后n位，例如这个值给3，就是小数点后3位)。精度范围是1~5</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int FillGetPopNumber(int dimense, int precision)
        {
            int precision_internal;
            if (precision < 1)
            {
                precision_internal = 1;
            }
            else if (precision > 5)
            {
                precision_internal = 5;
            }
            else
            {
                precision_internal = precision;
            }
            // For example, 2 unknowns at precision 2 give 80 particles, with no upper limit.
            return 20 * dimense * precision_internal;
        }
        /// <summary>
        /// 确定最大生成数(补全算法)
        /// </summary>
        /// <param name="dimense">待优化参数的个数(补全算法:注意使用的是未知参数个数)</param>
        /// <param name="precision">规定的精度(即10的n次幂，完整的值就是小数点后n位，范围从1到5)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int FillGetMaxGen(int dimense, int precision)
        {
            int precision_internal;
            if (precision < 1)
            {
                precision_internal = 1;
            }
            else if (precision > 5)
            {
                precision_internal = 5;
            }
            else
            {
                precision_internal = precision;
            }
            // For example, 2 unknowns at precision 2 give 200 generations, with no upper limit.
            return 50 * dimense * precision_internal;
        }
        /// <summary>
        /// 一致矩阵的层次分析法CR值计算公式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static double AhpCalcEm(int dimense, object matrix, object weights, object ris)
        {
            // Computes the consistency ratio by column normalisation. Column sums normalise each
            // column, and the row sums of the normalised matrix give the priority vector. The
            // average of (A·s)_i / s_i estimates the largest eigenvalue.
            double[] normalizedMatrixRowSum = new double[dimense];
            double[] phil = new double[dimense];
            double sumphil = 0;
            double sumupright = 0;
            double ri = 0;
            double ci = 0;
            double[] normalizedMatrixColumn = new double[dimense];
            double[][] normalizedMatrix = new double[dimense][];
            for (int i = 0; i < dimense; i++)
            {
                normalizedMatrix[i] = new double[dimense];
            }
            for (int j = 0; j < dimense; j++)
            {
                normalizedMatrixColumn[j] = 0;
            }
            // The matrix is read through object[] casts, so it must be a jagged double[][] with at
            // least dimense rows and columns.
            for (int i = 0; i < dimense; i++)
            {
                for (int j = 0; j < dimense; j++)
                {
                    normalizedMatrixColumn[j] += ((double[])((object[])matrix)[i])[j];
                }
            }

            for (int i = 0; i < dimense; i++)
            {
                for (int j = 0; j < dimense; j++)
                {
                    // After this step every column sums to 1, so the normalised row sums together
                    // equal dimense up to rounding.
                    normalizedMatrix[i][j] = ((double[])((object[])matrix)[i])[j] / normalizedMatrixColumn[j];
                }
            }

            for (int i = 0; i < dimense; i++)
            {
                normalizedMatrixRowSum[i] = 0;
            }
            for (int i = 0; i < dimense; i++)
            {
                for (int j = 0; j < dimense; j++)
                {
                    normalizedMatrixRowSum[i] += normalizedMatrix[i][j];
                }
            }
            for (int i = 0; i < dimense; i++)
            {
                sumphil += normalizedMatrixRowSum[i];
            }
            // When weights is given, the normalised priority vector is written into the caller's
            // array in place.
            if (weights != null)
            {
                for (int i = 0; i < dimense; i++)
                {
                    ((double[])weights)[i] = normalizedMatrixRowSum[i] / sumphil;
                }
            }

            // The ratio (A·s)_i / s_i is unchanged by scaling s, so the unnormalised row sums work
            // as well as the weights. For [[1,2],[0.5,1]], s is (4/3, 2/3). Row 0 gives (4/3 +
            // 4/3)/(4/3) = 2 and row 1 gives (2/3 + 2/3)/(2/3) = 2, so the eigenvalue estimate is
            // 2.
            for (int i = 0; i < dimense; i++)
            {
                double rowProduct = 0;
                for (int j = 0; j < dimense; j++)
                {
                    rowProduct += ((double[])((object[])matrix)[i])[j] * normalizedMatrixRowSum[j];
                }
                phil[i] = rowProduct / normalizedMatrixRowSum[i];
            }
            for (int i = 0; i < dimense; i++)
            {
                sumupright += phil[i];
            }
            sumupright /= dimense;
            // CI = (λ - n)/(n - 1), which is 0 for the consistent 2x2 example above.
            ci = (sumupright - dimense) / (dimense - 1);
            ri = ((Ri)ris).GetRiByNFromMem(dimense);
            // An RI of 0 makes the method report 0, and an RI of -1 is passed straight back as -1.
            // Neither value is divided.
            if (ri == 0)
            {
                return 0;
            }
            if (ri == -1)
            {
                return -1;
            }
            // CR = CI / RI, the value compared against 0.1 by the adjust fitness.
            return ci / ri;
        }

        #endregion
    }
}
