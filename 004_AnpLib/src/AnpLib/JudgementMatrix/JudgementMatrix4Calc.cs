/*
 * Holds one pairwise comparison matrix as a square jagged array. From it the class derives
 * normalised weights, an eigenvalue estimate, CI, RI and the consistency ratio CR, and it can edit
 * the matrix until CR drops below 0.1. The constructor builds a reciprocal matrix from a
 * JudgementMatrix and keeps an untouched backup. An entry of -1 marks a missing comparison, which
 * each weight method replaces by 0 and offsets on that row's diagonal. Three weight methods exist
 * for both the working and the backup matrix, and all six write the same result fields.
 * AdjustMatrix checks CR first, then runs PsoAhp.MatrixPsoAdjust or a stepwise loop that moves the
 * most influential upper-triangle entry toward its consistent estimate, restoring the backup when
 * the loop gives up.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.Utilities;
using AnpLib.Common;
using AnpLib.Pso;
using AnpLib.DataStructure;

#endregion

namespace AnpLib.JudgementMatrix
{
    //============================================================
    // <T>计算用的判断矩阵类。</T>
    //============================================================
    public partial class JudgementMatrix4Calc
    {
        #region 成员变量

        private string _upperElementID; //上层元素ID
        private string _ownerClusterID; //该矩阵所在的簇的ID,冗余
        /// <summary>
        /// Working matrix indexed [row][column] in LowerElementsId order. Upper entries come from
        /// the source and lower ones are their reciprocals, -1 marks a missing comparison, and the
        /// adjustment routines overwrite entries in place.
        /// </summary>
        private double[][] _matrix4calc; //用于计算的矩阵
        /// <summary>
        /// Snapshot taken at construction. The adjustment code only reads it, copying it back into
        /// the working matrix when an attempt fails, and the Ori weight methods compute from it.
        /// </summary>
        private double[][] _ori_matrix4calc; //用于计算的矩阵的备份
        /// <summary>
        /// Each element is -1 until a weight method runs; afterwards it holds weights summing to 1
        /// from whichever matrix, working or backup, was computed last.
        /// </summary>
        private double[] _weightinessScales; //重要性排序
        private string[] _lowerElementIDs; //下层一级元素ID列表
        /// <summary>
        /// Upper bound for the ID searches below; set from the source list count and copied by
        /// Clone.
        /// </summary>
        private int _lowerElementCount; //下层元素数量
        /// <summary>
        /// -1 means not yet computed; every weight method overwrites lambda, CI, RI and CR
        /// together.
        /// </summary>
        private double _lambdaMax; //最大特征值
        private double _ci; //一致性指标
        private double _ri; //随即一致性指标
        private double _cr; //一致性比率
        private double _weightinessToGoal; //与目标的相对权重
        /// <summary>
        /// Passed to PsoAhp.MatrixPsoAdjust during interval adjustment, and deep-copied by Clone.
        /// </summary>
        private Ri _riList; //Ri列表
        /// <summary>
        /// Recorded by AdjustMatrix to show which adjustment ran last; it holds the enum default
        /// until then.
        /// </summary>
        private MatrixAdjustAlgorithm _adjustAlgorithm; //矩阵的调优算法        

        #endregion

        //------------------------------------------------------------
        // <T>权值向量。</T>
        //------------------------------------------------------------
        public double[] WeightinessScales
        {
            // Returns the stored array itself, so a caller writing into it changes the weights,
            // and a later weight calculation overwrites what the caller holds.
            get { return _weightinessScales; }
            set { _weightinessScales = value; }
        }

        //------------------------------------------------------------
        // <T>下层元素ID列表。</T>
        //------------------------------------------------------------
        public string[] LowerElementsId
        {
            get { return _lowerElementIDs; }
            set { _lowerElementIDs = value; }
        }

        //------------------------------------------------------------
        // <T>一致性比率</T>
        //------------------------------------------------------------
        public double CR
        {
            get { return _cr; }
            set { _cr = value; }
        }

        //------------------------------------------------------------
        // <T>Ri列表。</T>
        //------------------------------------------------------------
        public Ri RiList
        {
            get { return _riList; }
            set { _riList = value; }
        }

        #region 构造函数

        //------------------------------------------------------------
        // <T>Constructor. 非法初始值。</T>
        //------------------------------------------------------------
        public JudgementMatrix4Calc()
        {
            // -1 marks every result as not yet computed. The matrices, weight array and ID array
            // stay null until assigned, as Clone does right after calling this constructor.
            _cr = _ci = _ri = _weightinessToGoal = _lambdaMax = -1.0;
        }

        //------------------------------------------------------------
        // <T>使用判断矩阵初始化</T>
        //------------------------------------------------------------
        public JudgementMatrix4Calc(JudgementMatrix jm, Ri riList)
        {
            // All results start at -1 (not computed), and each weight is set to -1 below for the
            // same reason.
            _lambdaMax = -1.0;
            _cr = _ci = _ri = -1.0;
            _weightinessToGoal = -1.0;
            _upperElementID = jm.UpperElementId;
            _ownerClusterID = jm.OwnerClusterId;
            _lowerElementCount = jm.LowerElementsId.Count;
            _riList = riList;
            _weightinessScales = new double[jm.LowerElementsId.Count];

            for (int i = 0; i < _weightinessScales.Length; i++)
            {
                _weightinessScales[i] = -1.0;
            }

            // IDs go into a new array, so later changes to the source list do not change this
            // matrix's order.
            _lowerElementIDs = new string[jm.LowerElementsId.Count];

            for (int i = 0; i < jm.LowerElementsId.Count; i++)
            {
                _lowerElementIDs[i] = jm.LowerElementsId[i];
            }

            _ori_matrix4calc = new double[jm.LowerElementsId.Count][];
            _matrix4calc = new double[jm.LowerElementsId.Count][];

            for (int i = 0; i < jm.LowerElementsId.Count; i++)
            {
                _matrix4calc[i] = new double[jm.LowerElementsId.Count];
                _ori_matrix4calc[i] = new double[jm.LowerElementsId.Count];
            }

            //主对角线为1, 上三角取判断值, 下三角取倒数.
            for (int i = 0; i < jm.LowerElementsId.Count; i++)
            {
                // Rows are filled top to bottom, so when i > j the entry [j][i] from an earlier
                // row is already set and its reciprocal is taken. An upper entry of -1 therefore
                // yields 1 / -1 = -1 below it, so a missing marker appears on both sides. Example:
                // GetRelative returning 3 for the first pair gives [0][1] = 3 and [1][0] = 1/3.
                for (int j = 0; j < jm.LowerElementsId.Count; j++)
                {
                    if (i == j)
                        _matrix4calc[i][j] = 1.0;
                    else if (i > j)
                        _matrix4calc[i][j] = 1.0 / _matrix4calc[j][i];
                    else
                        _matrix4calc[i][j] = jm.GetRelative(jm.LowerElementsId[i], jm.LowerElementsId[j]);
                }
            }

            // The backup is copied value by value into its own rows, so later edits to the working
            // matrix leave it intact.
            for (int i = 0; i < jm.LowerElementsId.Count; i++)
            {
                for (int j = 0; j < jm.LowerElementsId.Count; j++)
                {
                    _ori_matrix4calc[i][j] = _matrix4calc[i][j];
                }
            }
        }

        #endregion

        //------------------------------------------------------------
        // <T>得到用于计算的判断矩阵。</T>
        //------------------------------------------------------------
        public double[][] InnerMatrix
        {
            get { return _matrix4calc; }
            set { _matrix4calc = value; }
        }

        //------------------------------------------------------------
        // <T>得到未调优的判断矩阵。</T>
        //------------------------------------------------------------
        public double[][] OriMatrix
        {
            get { return _ori_matrix4calc; }
            set { _ori_matrix4calc = value; }
        }

        //------------------------------------------------------------
        // <T>最大特征值。</T>
        //------------------------------------------------------------
        public double LambdaMax
        {
            get { return _lambdaMax; }
            set { _lambdaMax = value; }
        }

        //------------------------------------------------------------
        // <T>与目标的相对权重。</T>
        //------------------------------------------------------------
        public double WeightinessToGoal
        {
            get { return _weightinessToGoal; }
            set { _weightinessToGoal = value; }
        }

        //------------------------------------------------------------
        // <T>一致性指标。</T>
        //------------------------------------------------------------
        public double CI
        {
            get { return _ci; }
            set { _ci = value; }
        }

        //------------------------------------------------------------
        // <T>随机一致性指标。</T>
        //------------------------------------------------------------
        public double RI
        {
            get { return _ri; }
            set { _ri = value; }
        }

        //------------------------------------------------------------
        // <T>得到判断矩阵对应的行列的值。</T>
        //
        // @param row 判断矩阵的行下标。
        //
        // @param col 判断矩阵的列下标。
        //
        // @return 判断矩阵行列所对应的值.
        //------------------------------------------------------------
        public double GetMatrixValueByIndex(int row, int col)
        {
            // -1 here equals the missing-comparison marker, so by value alone a caller cannot tell
            // an unset matrix from a missing entry.
            if (_matrix4calc == null)
            {
                return -1.0;
            }

            return _matrix4calc[row][col];
        }

        //------------------------------------------------------------
        // <T>得到判断矩阵对应的行列的未被调优过的值。</T>
        //
        // @param row 判断矩阵的行下标。
        //
        // @param col 判断矩阵的列下标。
        //
        // @return 判断矩阵行列所对应的值.
        //------------------------------------------------------------
        public double GetNoAdjustedMatrixValueByIndex(int row, int col)
        {
            if (_ori_matrix4calc == null)
            {
                return -1.0;
            }

            return _ori_matrix4calc[row][col];
        }

        //------------------------------------------------------------
        // <T>矩阵下层元素数量。</T>
        //------------------------------------------------------------
        public int LowerElementCount
        {
            get { return _lowerElementCount; }
            set { _lowerElementCount = value; }
        }

        //------------------------------------------------------------
        // <T>得到权值向量。</T>
        //------------------------------------------------------------
        public double CalWeightiness(
            EmMethod emType = EmMethod.Power,
            double emPrecise = 1e-8)
        {
            // Works on the working matrix. The return value is CR, not the weights; the weights
            // land in WeightinessScales, and lambda, CI and RI are stored too.
            return CalWeightinessEM(emType, emPrecise);
        }

        //------------------------------------------------------------
        // <T>得到权值向量，无修改过的矩阵对应。</T>
        //------------------------------------------------------------
        public double CalWeightinessOri(
            EmMethod emType = EmMethod.Power,
            double emPrecise = 1e-8)
        {
            // Same as CalWeightiness but on the backup. It overwrites the same result fields, so
            // the results of the working matrix are lost until it is computed again.
            return CalWeightinessEMOri(emType, emPrecise);
        }

        //------------------------------------------------------------
        // <T>使用EM方法计算权值向量。</T>
        //------------------------------------------------------------
        public double CalWeightinessEM(EmMethod emType = EmMethod.Power,
            double emPrecise = 1e-8)
        {
            // Any value outside the three cases falls back to power iteration. emPrecise is used
            // only by power iteration.
            switch (emType)
            {
                case EmMethod.Root:
                    return CalWeightinessEMRoot(false);
                case EmMethod.Sum:
                    return CalWeightinessEMSum();
                case EmMethod.Power:
                    return CalWeightinessEMPower(emPrecise);

                default:
                    return CalWeightinessEMPower(emPrecise);
            }
        }

        //------------------------------------------------------------
        // <T>使用和值法进行计算。</T>
        //------------------------------------------------------------
        private double CalWeightinessEMSum()
        {
            // Column-sum method. Missing entries are filled, each column is divided by its sum,
            // each row of the result is summed, and the sums are scaled to total 1. Lambda is the
            // mean of (A·w)_i / w_i over the filled matrix A. Example: [[1,2],[0.5,1]] has column
            // sums 1.5 and 3, normalised rows [2/3,2/3] and [1/3,1/3], and weights 2/3 and 1/3.
            // Both ratios then equal 2, so lambda = 2 and CI = 0.
            int n;
            int i, j;
            int missingInRow, missingCount;
            double sum, lambda, fakeB, ci, ri;
            double[] priority, ratios, columnSums;
            double[][] matrix, normalized;

            //如果矩阵是一阶方阵, 则直接返回.
            if (_matrix4calc.GetLength(0) == 1)
            {
                // A single element gets weight 1 and counts as fully consistent. Returning CR 0
                // also makes AdjustMatrix stop early, because 0 is below its 0.1 threshold.
                _lambdaMax = 1.0;
                _weightinessScales[0] = 1.0;
                _ci = 0.0;
                _ri = 0.0;
                _cr = 0.0;
                return 0.0;
            }

            priority = new double[_matrix4calc.GetLength(0)];
            ratios = new double[_matrix4calc.GetLength(0)];
            n = _matrix4calc.GetLength(0);

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            matrix = new double[n][];

            for (i = 0; i < n; i++)
            {
                matrix[i] = new double[n];
            }

            // An entry within 1e-8 of -1 counts as missing. The count per row goes onto that row's
            // diagonal, and the total feeds the CI correction below. Example: in a 3x3 matrix, row
            // 0 reading [1, -1, 4] becomes [2, 0, 4].
            missingCount = 0;

            for (i = 0; i < n; i++)
            {
                missingInRow = 0;

                for (j = 0; j < n; j++)
                {
                    if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                missingCount += missingInRow;

                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        matrix[i][j] = missingInRow + 1;
                    else if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        matrix[i][j] = 0.0;
                    else
                        matrix[i][j] = _matrix4calc[i][j];
                }
            }

            //按列归一化.
            columnSums = new double[n];
            normalized = new double[n][];

            for (i = 0; i < n; i++)
            {
                normalized[i] = new double[n];
            }

            // Every filled diagonal is at least 1, so with non-negative comparisons no column sum
            // is zero and the division below stays defined.
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    // columnSums is a fresh array starting at zero, so += accumulates directly.
                    columnSums[j] += matrix[i][j];
                }
            }

            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    normalized[i][j] = matrix[i][j] / columnSums[j];
                }
            }

            //行和得到权重向量.
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    priority[i] += normalized[i][j];
                }
            }

            // Each normalised column sums to 1, so the row sums total n, and dividing by them
            // makes the weights add up to 1.
            sum = 0.0;

            for (i = 0; i < n; i++)
            {
                sum += priority[i];
            }

            for (i = 0; i < n; i++)
            {
                priority[i] = priority[i] / sum;
                _weightinessScales[i] = priority[i];
            }

            //计算最大特征值.
            for (i = 0; i < n; i++)
            {
                sum = 0.0;

                for (j = 0; j < n; j++)
                {
                    sum += matrix[i][j] * priority[j];
                }

                // Dividing by priority[i] needs every weight to be non-zero. The mean of these
                // ratios is the eigenvalue estimate.
                ratios[i] = sum / priority[i];
            }

            lambda = 0.0;

            for (i = 0; i < n; i++)
            {
                lambda += ratios[i];
            }

            lambda /= n;
            _lambdaMax = lambda;

            //一致性检验.
            fakeB = (double)missingCount / n;
            // CI = (lambda - n) / (n - 1 - missingCount / n), so each missing entry shrinks the
            // denominator. Example: n = 4 with two missing entries gives fakeB = 0.5, so lambda
            // 4.3 yields CI = 0.3 / 2.5 = 0.12; with nothing missing it would be 0.3 / 3 = 0.1.
            ci = (lambda - n) / (n - 1 - fakeB);
            ri = GetRiByN(n);

            _ci = ci;
            _ri = ri;

            // RI comes from GetRiByN. An RI of 0 gives CR 0 and an RI of -1 gives CR -1, neither
            // with a division; otherwise CR = CI / RI is both stored and returned.
            if (Math.Abs(ri - 0.0) < 1e-8)
            {
                _cr = 0.0;
                return 0.0;
            }

            if (Math.Abs(ri + 1.0) < 1e-8)
            {
                _cr = -1;
                return -1;
            }

            _cr = _ci / _ri;
            return ci / ri;
        }

        //------------------------------------------------------------
        // <T>使用方根法进行计算.</T>
        //
        // @param isFakeCalc
        //------------------------------------------------------------
        private double CalWeightinessEMRoot(bool isFakeCalc = false)
        {
            // Geometric-mean method. Each filled row's product is raised to 1/n, the results are
            // scaled to sum to 1, and lambda, CI and CR follow the same steps as the column-sum
            // method. Example: [[1,2],[0.5,1]] gives roots √2 ≈ 1.414 and √0.5 ≈ 0.707, which
            // normalise to 2/3 and 1/3.
            int n;
            int i, j;
            int missingInRow, missingCount;
            double sum, lambda, fakeB, ci, ri;
            double[] priority, ratios;
            double[][] matrix;

            //如果矩阵是一阶方阵, 则直接返回.
            if (_matrix4calc.GetLength(0) == 1)
            {
                _lambdaMax = 1.0;
                _weightinessScales[0] = 1.0;
                _ci = 0.0;
                _ri = 0.0;
                _cr = 0.0;
                return 0.0;
            }

            priority = new double[_matrix4calc.GetLength(0)];
            ratios = new double[_matrix4calc.GetLength(0)];
            n = _matrix4calc.GetLength(0);

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            matrix = new double[n][];

            for (i = 0; i < n; i++)
            {
                matrix[i] = new double[n];
            }

            missingCount = 0;

            for (i = 0; i < n; i++)
            {
                missingInRow = 0;

                for (j = 0; j < n; j++)
                {
                    if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                missingCount += missingInRow;

                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        matrix[i][j] = missingInRow + 1;
                    else if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        matrix[i][j] = 0.0;
                    else
                        matrix[i][j] = _matrix4calc[i][j];
                }
            }

            //方根向量.
            sum = 0.0;

            for (i = 0; i < n; i++)
            {
                // The filled matrix is passed, so the zeros standing for missing entries are
                // skipped inside GetRootWiByIndex instead of zeroing the product.
                priority[i] = GetRootWiByIndex(matrix, i);
                sum += priority[i];
            }

            //归一化.
            for (i = 0; i < n; i++)
            {
                priority[i] = priority[i] / sum;
                _weightinessScales[i] = priority[i];
            }

            //计算最大特征值.
            for (i = 0; i < n; i++)
            {
                sum = 0.0;

                for (j = 0; j < n; j++)
                {
                    sum += matrix[i][j] * priority[j];
                }

                ratios[i] = sum / priority[i];
            }

            lambda = 0.0;

            for (i = 0; i < n; i++)
            {
                lambda += ratios[i];
            }

            lambda /= n;
            _lambdaMax = lambda;

            //一致性检验.
            fakeB = (double)missingCount / n;
            ci = (lambda - n) / (n - 1 - fakeB);
            ri = GetRiByN(n);

            _ci = ci;
            _ri = ri;

            if (Math.Abs(ri - 0.0) < 1e-8)
            {
                _cr = 0.0;
                return 0.0;
            }

            if (Math.Abs(ri + 1.0) < 1e-8)
            {
                _cr = -1;
                return -1;
            }

            _cr = _ci / _ri;
            return ci / ri;
        }

        //------------------------------------------------------------
        // <T>使用幂法计算权重向量.</T>
        //
        // @param precise
        //------------------------------------------------------------
        private double CalWeightinessEMPower(double precise)
        {
            // Power iteration. Starting from a vector of ones, the filled matrix multiplies the
            // vector, the largest component of the product becomes lambda, and the product is
            // divided by it. This repeats until lambda changes by less than precise between
            // passes. Example: for [[1,2],[0.5,1]] pass one gives [3,1.5] with lambda 3, and pass
            // two gives [2,1] with lambda 2. Pass three gives lambda 2 again and stops, and
            // [1,0.5] normalises to 2/3 and 1/3.
            int n;
            int i, j;
            int missingInRow, missingCount;
            double sum, lambda, lambdaOld, fakeB, ci, ri;
            double[] result, product, vector;
            double[][] matrix;

            //如果矩阵是一阶方阵, 则直接返回.
            if (_matrix4calc.GetLength(0) == 1)
            {
                _lambdaMax = 1.0;
                _weightinessScales[0] = 1.0;
                _ci = 0.0;
                _ri = 0.0;
                _cr = 0.0;
                return 0.0;
            }

            n = _matrix4calc.GetLength(0);
            result = new double[n];
            product = new double[n];
            vector = new double[n];

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            matrix = new double[n][];

            for (i = 0; i < n; i++)
            {
                matrix[i] = new double[n];
            }

            missingCount = 0;

            for (i = 0; i < n; i++)
            {
                missingInRow = 0;

                for (j = 0; j < n; j++)
                {
                    if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                missingCount += missingInRow;

                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        matrix[i][j] = missingInRow + 1;
                    else if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        matrix[i][j] = 0.0;
                    else
                        matrix[i][j] = _matrix4calc[i][j];
                }
            }

            for (i = 0; i < n; i++)
            {
                product[i] = 1.0;
                vector[i] = 1.0;
            }

            //迭代直到最大特征值收敛.
            lambda = 1.0;

            // The do-while runs at least one pass, and it ends only when lambda settles within
            // precise of its previous value.
            do
            {
                lambdaOld = lambda;

                for (i = 0; i < n; i++)
                {
                    sum = 0.0;

                    for (j = 0; j < n; j++)
                    {
                        sum += matrix[i][j] * vector[j];
                    }

                    product[i] = sum;
                }

                // Dividing by the largest component keeps the top entry at 1, so the vector
                // neither grows without bound nor shrinks toward zero across passes.
                lambda = product[0];

                for (i = 0; i < n; i++)
                {
                    if (lambda < product[i])
                        lambda = product[i];
                }

                for (i = 0; i < n; i++)
                {
                    vector[i] = product[i] / lambda;
                }
            } while (Math.Abs(lambda - lambdaOld) >= precise);

            //归一化.
            sum = 0.0;

            // Dividing by the sum rather than the maximum makes the stored weights add up to 1.
            for (i = 0; i < n; i++)
            {
                sum += vector[i];
            }

            for (i = 0; i < n; i++)
            {
                result[i] = vector[i] / sum;
                _weightinessScales[i] = result[i];
            }

            // The last scaling factor is used directly as the eigenvalue estimate for CI.
            _lambdaMax = lambda;

            //一致性检验.
            fakeB = (double)missingCount / n;
            ci = (lambda - n) / (n - 1 - fakeB);
            ri = GetRiByN(n);

            _ci = ci;
            _ri = ri;

            if (Math.Abs(ri - 0.0) < 1e-8)
            {
                _cr = 0.0;
                return 0.0;
            }

            if (Math.Abs(ri + 1.0) < 1e-8)
            {
                _cr = -1;
                return -1;
            }

            _cr = _ci / _ri;
            return ci / ri;
        }

        //------------------------------------------------------------
        // <T>使用未调优的判断矩阵计算权值向量.</T>
        //
        // @param emType
        //
        // @param emPrecise
        //------------------------------------------------------------
        public double CalWeightinessEMOri(EmMethod emType = EmMethod.Power,
            double emPrecise = 1e-8)
        {
            // Same dispatch as CalWeightinessEM but on the backup matrix. Here a value outside the
            // three cases falls back to the column-sum method rather than power iteration.
            switch (emType)
            {
                case EmMethod.Root:
                    return CalWeightinessEMRootOri(false);
                case EmMethod.Sum:
                    return CalWeightinessEMSumOri();
                case EmMethod.Power:
                    return CalWeightinessEMPowerOri(emPrecise);
                default:
                    return CalWeightinessEMSumOri();
            }
        }

        //------------------------------------------------------------
        // <T>和值法, 用于计算没有修改过判断矩阵.</T>
        //------------------------------------------------------------
        private double CalWeightinessEMSumOri()
        {
            // Same steps as CalWeightinessEMSum, applied to the backup matrix.
            int n;
            int i, j;
            int missingInRow, missingCount;
            double sum, lambda, fakeB, ci, ri;
            double[] priority, ratios, columnSums;
            double[][] matrix, normalized;

            priority = new double[_ori_matrix4calc.GetLength(0)];
            ratios = new double[_ori_matrix4calc.GetLength(0)];
            n = _ori_matrix4calc.GetLength(0);

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            matrix = new double[n][];

            for (i = 0; i < n; i++)
            {
                matrix[i] = new double[n];
            }

            missingCount = 0;

            for (i = 0; i < n; i++)
            {
                missingInRow = 0;

                for (j = 0; j < n; j++)
                {
                    if (Math.Abs(_ori_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                missingCount += missingInRow;

                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        matrix[i][j] = missingInRow + 1;
                    else if (Math.Abs(_ori_matrix4calc[i][j] + 1.0) < 1e-8)
                        matrix[i][j] = 0.0;
                    else
                        matrix[i][j] = _ori_matrix4calc[i][j];
                }
            }

            //按列归一化.
            columnSums = new double[n];
            normalized = new double[n][];

            for (i = 0; i < n; i++)
            {
                normalized[i] = new double[n];
            }

            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    columnSums[j] += matrix[i][j];
                }
            }

            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    normalized[i][j] = matrix[i][j] / columnSums[j];
                }
            }

            //行和得到权重向量.
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    priority[i] += normalized[i][j];
                }
            }

            sum = 0.0;

            for (i = 0; i < n; i++)
            {
                sum += priority[i];
            }

            for (i = 0; i < n; i++)
            {
                priority[i] = priority[i] / sum;
                _weightinessScales[i] = priority[i];
            }

            //计算最大特征值.
            for (i = 0; i < n; i++)
            {
                sum = 0.0;

                for (j = 0; j < n; j++)
                {
                    sum += matrix[i][j] * priority[j];
                }

                ratios[i] = sum / priority[i];
            }

            lambda = 0.0;

            for (i = 0; i < n; i++)
            {
                lambda += ratios[i];
            }

            lambda /= n;
            _lambdaMax = lambda;

            //一致性检验.
            fakeB = (double)missingCount / n;
            ci = (lambda - n) / (n - 1 - fakeB);
            ri = GetRiByN(n);

            _ci = ci;
            _ri = ri;

            if (Math.Abs(ri - 0.0) < 1e-8)
            {
                _cr = 0.0;
                return 0.0;
            }

            if (Math.Abs(ri + 1.0) < 1e-8)
            {
                _cr = -1;
                return -1;
            }

            _cr = _ci / _ri;
            return ci / ri;
        }

        //------------------------------------------------------------
        // <T>方根法, 用于计算没有修改过判断矩阵.</T>
        //
        // @param isFakeCalc
        //------------------------------------------------------------
        private double CalWeightinessEMRootOri(bool isFakeCalc = false)
        {
            // Same steps as CalWeightinessEMRoot, applied to the backup matrix.
            int n;
            int i, j;
            int missingInRow, missingCount;
            double sum, lambda, fakeB, ci, ri;
            double[] priority, ratios;
            double[][] matrix;

            priority = new double[_ori_matrix4calc.GetLength(0)];
            ratios = new double[_ori_matrix4calc.GetLength(0)];
            n = _ori_matrix4calc.GetLength(0);

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            matrix = new double[n][];

            for (i = 0; i < n; i++)
            {
                matrix[i] = new double[n];
            }

            missingCount = 0;

            for (i = 0; i < n; i++)
            {
                missingInRow = 0;

                for (j = 0; j < n; j++)
                {
                    if (Math.Abs(_ori_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                missingCount += missingInRow;

                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        matrix[i][j] = missingInRow + 1;
                    else if (Math.Abs(_ori_matrix4calc[i][j] + 1.0) < 1e-8)
                        matrix[i][j] = 0.0;
                    else
                        matrix[i][j] = _ori_matrix4calc[i][j];
                }
            }

            //方根向量.
            sum = 0.0;

            for (i = 0; i < n; i++)
            {
                priority[i] = GetRootWiByIndex(matrix, i);
                sum += priority[i];
            }

            //归一化.
            for (i = 0; i < n; i++)
            {
                priority[i] = priority[i] / sum;
                _weightinessScales[i] = priority[i];
            }

            //计算最大特征值.
            for (i = 0; i < n; i++)
            {
                sum = 0.0;

                for (j = 0; j < n; j++)
                {
                    sum += matrix[i][j] * priority[j];
                }

                ratios[i] = sum / priority[i];
            }

            lambda = 0.0;

            for (i = 0; i < n; i++)
            {
                lambda += ratios[i];
            }

            lambda /= n;
            _lambdaMax = lambda;

            //一致性检验.
            fakeB = (double)missingCount / n;
            ci = (lambda - n) / (n - 1 - fakeB);
            ri = GetRiByN(n);

            _ci = ci;
            _ri = ri;

            if (Math.Abs(ri - 0.0) < 1e-8)
            {
                _cr = 0.0;
                return 0.0;
            }

            if (Math.Abs(ri + 1.0) < 1e-8)
            {
                _cr = -1;
                return -1;
            }

            _cr = _ci / _ri;
            return ci / ri;
        }

        //------------------------------------------------------------
        // <T>幂法, 用于计算没有修改过判断矩阵.</T>
        //
        // @param precise
        //------------------------------------------------------------
        private double CalWeightinessEMPowerOri(double precise)
        {
            // Same steps as CalWeightinessEMPower, applied to the backup matrix.
            int n;
            int i, j;
            int missingInRow, missingCount;
            double sum, lambda, lambdaOld, fakeB, ci, ri;
            double[] result, product, vector;
            double[][] matrix;

            n = _ori_matrix4calc.GetLength(0);
            result = new double[n];
            product = new double[n];
            vector = new double[n];

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            matrix = new double[n][];

            for (i = 0; i < n; i++)
            {
                matrix[i] = new double[n];
            }

            missingCount = 0;

            for (i = 0; i < n; i++)
            {
                missingInRow = 0;

                for (j = 0; j < n; j++)
                {
                    if (Math.Abs(_ori_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                missingCount += missingInRow;

                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        matrix[i][j] = missingInRow + 1;
                    else if (Math.Abs(_ori_matrix4calc[i][j] + 1.0) < 1e-8)
                        matrix[i][j] = 0.0;
                    else
                        matrix[i][j] = _ori_matrix4calc[i][j];
                }
            }

            for (i = 0; i < n; i++)
            {
                product[i] = 1.0;
                vector[i] = 1.0;
            }

            //迭代直到最大特征值收敛.
            lambda = 1.0;

            do
            {
                lambdaOld = lambda;

                for (i = 0; i < n; i++)
                {
                    sum = 0.0;

                    for (j = 0; j < n; j++)
                    {
                        sum += matrix[i][j] * vector[j];
                    }

                    product[i] = sum;
                }

                lambda = product[0];

                for (i = 0; i < n; i++)
                {
                    if (lambda < product[i])
                        lambda = product[i];
                }

                for (i = 0; i < n; i++)
                {
                    vector[i] = product[i] / lambda;
                }
            } while (Math.Abs(lambda - lambdaOld) >= precise);

            //归一化.
            sum = 0.0;

            for (i = 0; i < n; i++)
            {
                sum += vector[i];
            }

            for (i = 0; i < n; i++)
            {
                result[i] = vector[i] / sum;
                _weightinessScales[i] = result[i];
            }

            _lambdaMax = lambda;

            //一致性检验.
            fakeB = (double)missingCount / n;
            ci = (lambda - n) / (n - 1 - fakeB);
            ri = GetRiByN(n);

            _ci = ci;
            _ri = ri;

            if (Math.Abs(ri - 0.0) < 1e-8)
            {
                _cr = 0.0;
                return 0.0;
            }

            if (Math.Abs(ri + 1.0) < 1e-8)
            {
                _cr = -1;
                return -1;
            }

            _cr = _ci / _ri;
            return ci / ri;
        }

        //------------------------------------------------------------
        // <T>上层元素ID。</T>
        //------------------------------------------------------------
        public string UpperElementID
        {
            get { return _upperElementID; }
            set { _upperElementID = value; }
        }

        //------------------------------------------------------------
        // <T>所在簇的ID。</T>
        //------------------------------------------------------------
        public string OwnerClusterID
        {
            get { return _ownerClusterID; }
            set { _ownerClusterID = value; }
        }

        //------------------------------------------------------------
        // <T>按下标得到权值。</T>
        //------------------------------------------------------------
        public double GetWeightinessScaleByIndex(int index)
        {
            // No bounds check, so an index outside 0..n-1 throws IndexOutOfRangeException.
            return _weightinessScales[index];
        }

        //------------------------------------------------------------
        // <T>权值向量。</T>
        //------------------------------------------------------------
        public double[] Weights
        {
            // Returns the same array as WeightinessScales.
            get { return _weightinessScales; }
        }

        //------------------------------------------------------------
        // <T>按元素ID得到权值, 找不到时返回-1。</T>
        //------------------------------------------------------------
        public double GetWeightinessScaleByElementID(string elementId)
        {
            // Linear scan over the first _lowerElementCount IDs using string value equality; with
            // repeated IDs the first match wins. When nothing matches, i ends equal to the count
            // and -1 is returned, which is also the value weights hold before any calculation.
            int i;

            for (i = 0; i < _lowerElementCount; i++)
            {
                if (_lowerElementIDs[i] == elementId)
                    break;
            }

            if (i >= _lowerElementCount)
            {
                return -1.0;
            }

            return _weightinessScales[i];
        }

        //------------------------------------------------------------
        // <T>按元素ID设置权值。</T>
        //------------------------------------------------------------
        public void SetWeightinessScaleByElementID(string elementId, double weight)
        {
            // Same search as the getter. An ID that is not found leaves all weights unchanged and
            // reports nothing.
            int i;

            for (i = 0; i < _lowerElementCount; i++)
            {
                if (_lowerElementIDs[i] == elementId)
                    break;
            }

            if (i < _lowerElementCount)
            {
                _weightinessScales[i] = weight;
            }
        }

        //------------------------------------------------------------
        // <T>按下标设置权值。</T>
        //------------------------------------------------------------
        public void SetWeightinessScaleByIndex(int index, double weight)
        {
            _weightinessScales[index] = weight;
        }

        //------------------------------------------------------------
        // <T>按下标得到下层元素ID。</T>
        //------------------------------------------------------------
        public string GetLowerElementIDByIndex(int index)
        {
            return _lowerElementIDs[index];
        }

        #region 取方根法的对应下标的方法

        //在方根法中用于获得对应下标的权值.
        private double GetRootWiByIndex(double[][] matrix, int index)
        {
            // Multiplies the row's entries but skips any below 1e-8, such as the zeros standing
            // for missing comparisons, so the product is not driven to zero. It then takes the
            // n-th root with n the full order, even when entries were skipped. Example: row [2, 0,
            // 4] of a 3x3 matrix gives 2·4 = 8, and 8^(1/3) = 2.
            double tmp = 1.0;

            for (int j = 0; j < matrix.GetLength(0); j++)
            {
                if ((matrix[index][j] - 0.0) < 1e-8)
                {
                    tmp = tmp * 1.0;

                    continue;
                }

                tmp = tmp * matrix[index][j];
            }

            return Extract(tmp, matrix.GetLength(0));
        }

        private double Extract(double a, int n)
        {
            return Math.Pow(a, 1.0 / n);
        }

        #endregion

        /// <summary>
        /// Set only inside AdjustMatrix; the enum default until that runs.
        /// </summary>
        public MatrixAdjustAlgorithm AdjustAlgorithm
        {
            get { return _adjustAlgorithm; }
        }

        #region 调优计算

        //------------------------------------------------------------
        // <T>调优矩阵, 可以指定为自动模式.</T>
        //
        // @param adjustAlgorithm
        //
        // @param boundValue
        //
        // @param paras
        //
        // @param matrixCalcMethod
        //
        // @param emPrecise
        //------------------------------------------------------------
        public bool AdjustMatrix(
            AdjustMethod adjustAlgorithm,
            double boundValue,
            PsoArgs paras,
            EmMethod matrixCalcMethod,
            double emPrecise)
        {
            // Returns false only when the stepwise method fails; the backup is then restored and
            // the weights recomputed. A matrix with any missing entry, or one whose CR is already
            // below 0.1, is left untouched and reported as success.
            bool result = true;
            bool hasMissing = false;
            double n;

            //含缺失元素的判断矩阵不做调优.
            for (int i = 0; i < _matrix4calc.GetLength(0); i++)
            {
                for (int j = 0; j < _matrix4calc.GetLength(0); j++)
                {
                    if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                    {
                        hasMissing = true;
                        break;
                    }
                }
            }

            if (hasMissing)
            {
                return result;
            }

            // n here is the CR of the chosen method, not an order. This call also refreshes the
            // stored weights; 0.1 is the acceptance threshold used here and in
            // AdjustOptimalDirection.
            n = this.CalWeightiness(matrixCalcMethod, emPrecise);

            if (n < 0.1)
            {
                return true;
            }

            switch (adjustAlgorithm)
            {
                case AdjustMethod.OptimalDirection:

                    _adjustAlgorithm = MatrixAdjustAlgorithm.OptimalDirection;

                    if (!this.AdjustOptimalDirection(matrixCalcMethod, emPrecise))
                    {
                        // Values are copied into the existing rows rather than swapping arrays, so
                        // references returned by InnerMatrix stay valid. The recalculation then
                        // makes weights and CR describe the restored matrix.
                        for (int i = 0; i < _ori_matrix4calc.Length; i++)
                        {
                            for (int j = 0; j < _ori_matrix4calc.Length; j++)
                            {
                                _matrix4calc[i][j] = _ori_matrix4calc[i][j];
                            }
                        }

                        CalWeightiness(matrixCalcMethod, emPrecise);
                        result = false;
                    }

                    break;
                case AdjustMethod.MinimumChange:

                    // This branch keeps the weights and CR from the check above; they are not
                    // recomputed after the interval routine changes the matrix.
                    _adjustAlgorithm = MatrixAdjustAlgorithm.IntervalNumber;
                    // The result of this branch comes only from AdjustIntervalNumber. The branches
                    // that use the stepwise method set result to false when it fails.
                    result = AdjustIntervalNumber(paras);

                    break;
                case AdjustMethod.Auto:

                    // With a positive bound, CR picks the method: above the bound goes to the
                    // stepwise method, at or below it to the interval routine. Example with bound
                    // 0.2: CR 0.35 uses the stepwise method, and CR 0.15 the interval routine.
                    if (boundValue > 0.0)
                    {
                        if (n > boundValue)
                        {
                            _adjustAlgorithm = MatrixAdjustAlgorithm.OptimalDirection;

                            if (!AdjustOptimalDirection(matrixCalcMethod, emPrecise))
                            {
                                for (int i = 0; i < _ori_matrix4calc.Length; i++)
                                {
                                    for (int j = 0; j < _ori_matrix4calc.Length; j++)
                                    {
                                        _matrix4calc[i][j] = _ori_matrix4calc[i][j];
                                    }
                                }

                                CalWeightiness(matrixCalcMethod, emPrecise);
                                result = false;
                            }
                        }
                        else
                        {
                            _adjustAlgorithm = MatrixAdjustAlgorithm.IntervalNumber;

                            result = AdjustIntervalNumber(paras);
                        }
                    }
                    else
                    {
                        // Without a bound, the interval routine runs first and CR is recomputed to
                        // judge it. The stepwise method is tried, starting from the restored
                        // backup, only when that CR exceeds 0.1 by more than 1e-8.
                        _adjustAlgorithm = MatrixAdjustAlgorithm.IntervalNumber;

                        result = AdjustIntervalNumber(paras);
                        n = CalWeightiness(matrixCalcMethod, emPrecise);

                        //区间数方法未能通过一致性检验, 恢复矩阵后改用最优方向法.
                        if (n - 0.1 > 1e-8)
                        {
                            for (int i = 0; i < _ori_matrix4calc.Length; i++)
                            {
                                for (int j = 0; j < _ori_matrix4calc.Length; j++)
                                {
                                    _matrix4calc[i][j] = _ori_matrix4calc[i][j];
                                }
                            }

                            _adjustAlgorithm = MatrixAdjustAlgorithm.OptimalDirection;

                            if (!AdjustOptimalDirection(matrixCalcMethod, emPrecise))
                            {
                                for (int i = 0; i < _ori_matrix4calc.Length; i++)
                                {
                                    for (int j = 0; j < _ori_matrix4calc.Length; j++)
                                    {
                                        _matrix4calc[i][j] = _ori_matrix4calc[i][j];
                                    }
                                }

                                CalWeightiness(matrixCalcMethod, emPrecise);
                                result = false;
                            }
                        }
                    }

                    break;
            }

            // An AdjustMethod value matching none of the three cases reaches here with result
            // still true and the matrix unchanged.
            return result;
        }

        //------------------------------------------------------------
        // <T>使用区间数方程进行调优.</T>
        //
        // @param paras
        //------------------------------------------------------------
        private bool AdjustIntervalNumber(PsoArgs paras)
        {
            // Fills missing entries the same way as the weight methods and hands a copy to
            // PsoAhp.MatrixPsoAdjust, with fixed bounds, the C1, C2 and MaxConsistenceScale
            // settings from paras and the RI list. Whatever that routine leaves in mTmp is copied
            // into the working matrix. It returns true in every case, so success is judged by a
            // caller recomputing CR. AdjustMatrix calls it only for matrices without missing
            // entries, where filling only writes 1 onto each diagonal.
            double valMax = 1.0;
            double valMin = -1.0;
            int size = -1;
            // paras.AdjustPrecise travels to MatrixPsoAdjust as popSize.
            int popSize = paras.AdjustPrecise;
            double[] reArray = null;
            double[][] filled;
            double[][] mTmp;
            int missingInRow;

            size = _matrix4calc.GetLength(0);

            //补全判断矩阵: 缺失元素记为0, 对角线元素为该行缺失个数加1.
            filled = new double[size][];

            for (int i = 0; i < size; i++)
            {
                filled[i] = new double[size];
            }

            for (int i = 0; i < size; i++)
            {
                missingInRow = 0;

                for (int j = 0; j < size; j++)
                {
                    if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        missingInRow++;
                }

                for (int j = 0; j < size; j++)
                {
                    if (i == j)
                        filled[i][j] = missingInRow + 1;
                    else if (Math.Abs(_matrix4calc[i][j] + 1.0) < 1e-8)
                        filled[i][j] = 0.0;
                    else
                        filled[i][j] = _matrix4calc[i][j];
                }
            }

            reArray = new double[size];
            mTmp = new double[size][];

            for (int i = 0; i < size; i++)
            {
                mTmp[i] = new double[size];
            }

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    mTmp[i][j] = filled[i][j];
                }
            }

            // mTmp is a separate copy, so the working matrix is overwritten only after the call
            // returns.
            PsoAhp.MatrixPsoAdjust(size, mTmp, valMax, valMin, reArray, popSize, PsoScaleType.Reciprocal,
                paras.C1, paras.C2, paras.MaxConsistenceScale, _riList);

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    _matrix4calc[i][j] = mTmp[i][j];
                }
            }

            return true;
        }

        //------------------------------------------------------------
        // <T>使用最优方向法计算.</T>
        //
        // @param matrixCalcMethod
        //
        // @param emPrecise
        //------------------------------------------------------------
        private bool AdjustOptimalDirection(EmMethod matrixCalcMethod, double emPrecise)
        {
            // Each pass picks the upper entry whose consistent replacement lowers CR the most and
            // moves it toward that replacement on the scale given by EvenAnd129Converter. It goes
            // straight to the target if the converted values differ by less than 2, otherwise it
            // steps by exactly 2 toward it. The mirrored entry is kept as the reciprocal. Returns
            // true once CR falls below 0.1, or false after the pass limit, after which the caller
            // restores the backup.
            int row_of_max, col_of_max;
            double adjustValue = 0;
            double target, current, value;
            int count = 0;

            if (_matrix4calc == null)
            {
                return false;
            }

            // count is raised before each pass and the test allows 100, so passes run for count =
            // 1 through 101.
            while (count <= 100)
            {
                count++;

                //得到贡献最大的元素的坐标及其调整值.
                this.GetMaxInfluenceItem(out row_of_max, out col_of_max, out adjustValue,
                    matrixCalcMethod, emPrecise);

                target = EvenAnd129Converter.GetEvenFrom129(adjustValue);
                current = EvenAnd129Converter.GetEvenFrom129(_matrix4calc[row_of_max][col_of_max]);

                // Example with converted values: target 6.5 and current 6 differ by 0.5, so
                // adjustValue is written as is. Target 9 and current 4 differ by 5, so current
                // becomes 6 and is converted back.
                if (Math.Abs(target - current) < 2.0)
                {
                    _matrix4calc[row_of_max][col_of_max] = adjustValue;
                    _matrix4calc[col_of_max][row_of_max] = 1.0 / adjustValue;
                }
                else
                {
                    //每次只向目标方向移动一个标度.
                    if (target > current)
                        current += 2.0;
                    else
                        current -= 2.0;

                    value = EvenAnd129Converter.Get129FromEven(current);
                    _matrix4calc[row_of_max][col_of_max] = value;
                    _matrix4calc[col_of_max][row_of_max] = 1.0 / value;
                }

                // CalWeightiness also refreshes the stored weights, so on success they match the
                // adjusted matrix.
                if (this.CalWeightiness(matrixCalcMethod, emPrecise) < 0.1)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        //------------------------------------------------------------
        // <T>获得对矩阵做调整后, 矩阵中元素对矩阵一致性的贡献度.</T>
        //
        // @param matrixCalcMethod
        //
        // @param emPrecise
        //------------------------------------------------------------
        public double GetMaxInfluenceItemPostion(out int row1, out int col1, out int row2,
            out int col2, out int row3, out int col3, EmMethod matrixCalcMethod = EmMethod.Power,
            double emPrecise = 1e-8)
        {
            // Ranks the upper-triangle entries by how much replacing each with its consistent
            // estimate lowers CR, reports the top three positions and returns the current CR.
            // Orders 1 and 2 skip the ranking and return 0: order 1 reports -1 positions and order
            // 2 reports (0,0) for all three.
            int n = 0;
            double[][] t = null;
            n = _matrix4calc.GetLength(0);

            if (n == 1)
            {
                col1 = row1 = -1;
                col2 = row2 = -1;
                col3 = row3 = -1;

                return 0.0;
            }

            if (n == 2)
            {
                row1 = 0;
                col1 = 0;
                row2 = 0;
                col2 = 0;
                row3 = 0;
                col3 = 0;

                return 0.0;
            }

            t = new double[n][];

            //含缺失元素时无法计算.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    // Any negative entry, such as the -1 missing marker, returns -1 with every
                    // position -1 before any CR is computed.
                    if (_matrix4calc[i][j] < 0)
                    {
                        row1 = -1;
                        col1 = -1;
                        row2 = -1;
                        col2 = -1;
                        row3 = -1;
                        col3 = -1;

                        return -1.0;
                    }
                }
            }

            double s;
            // s is the CR of the unmodified matrix; GetInfluenceDegreeMatrix measures every trial
            // against it.
            s = CalWeightiness(matrixCalcMethod, emPrecise);

            for (int i = 0; i < n; i++)
            {
                t[i] = new double[n];
            }

            GetInfluenceDegreeMatrix(t, s, matrixCalcMethod, emPrecise);

            List<PosAndValue> result;

            //存储结果的总个数
            int n1 = n * (n - 1) / 2;
            // n(n-1)/2 is the number of upper-triangle entries; for n = 4 that is 6.
            result = new List<PosAndValue>(n1);

            //只取上三角元素.
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    var tmp = new PosAndValue(t[i][j], i, j);
                    result.Add(tmp);
                }
            }

            // Sorting uses PosAndValue's own comparison, and the last three items are read as the
            // top three.
            result.Sort();

            row1 = result[n1 - 1].Row;
            col1 = result[n1 - 1].Column;

            if (result.Count < 2)
            {
                row2 = -1;
                col2 = -1;
            }
            else
            {
                row2 = result[n1 - 2].Row;
                col2 = result[n1 - 2].Column;
            }

            if (result.Count >= 3)
            {
                row3 = result[n1 - 3].Row;
                col3 = result[n1 - 3].Column;
            }
            else
            {
                row3 = -1;
                col3 = -1;
            }

            return s;
        }

        public int DimenseOfMatrix
        {
            // Row count of the working matrix; it throws if the matrix was never set.
            get { return _matrix4calc.GetLength(0); }
        }

        //------------------------------------------------------------
        // <T>得到矩阵中对矩阵不一致贡献最大的元素.</T>
        //
        // @param s
        //------------------------------------------------------------
        private void GetMaxInfluenceItem(out int s, out int t,
            out double adjustValue, EmMethod matrixCalcMethod, double emPrecise)
        {
            // Builds the influence matrix for the current CR and scans it for the largest strictly
            // positive value. Only cells with i < j are filled, so any winner is an upper-triangle
            // position. row and col start at 0, so when no trial lowers CR the position (0,0) is
            // returned. CalAdjustValue(0, 0, n) then gives sqrt((n-1)/(n-1)) = 1, so the caller
            // rewrites that diagonal with 1.
            int n;
            double[][] tmp2 = null;
            int i, j;
            int row = 0, col = 0;
            double max = 0.0;
            double consistence;

            n = _matrix4calc.GetLength(0);
            tmp2 = new double[n][];
            consistence = CalWeightiness(matrixCalcMethod, emPrecise);

            for (i = 0; i < n; i++)
            {
                tmp2[i] = new double[n];
            }

            GetInfluenceDegreeMatrix(tmp2, consistence, matrixCalcMethod, emPrecise);

            //遍历矩阵, 找到最大的贡献系数.
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    if (tmp2[i][j] > max)
                    {
                        //保存最大贡献系数及其下标.
                        max = tmp2[i][j];
                        row = i;
                        col = j;
                    }
                }
            }

            s = row;
            t = col;

            adjustValue = CalAdjustValue(row, col, n);
        }

        //------------------------------------------------------------
        // <T>获得矩阵中各元素对该矩阵一致性的贡献系数.</T>
        //
        // @param tmpMatrix 存放贡献系数的矩阵.
        //
        // @param consistenceOfOriMatrix 原矩阵的一致性比率.
        //------------------------------------------------------------
        private void GetInfluenceDegreeMatrix(
            double[][] tmpMatrix,
            double consistenceOfOriMatrix, EmMethod matrixCalcMethod, double emPrecise)
        {
            // For each upper entry, temporarily sets it and its mirror to the consistent estimate
            // and recomputes CR. It records how far CR dropped, using 0 when CR rose, then
            // restores both entries. Only cells with i < j are written, so the rest of tmpMatrix
            // keeps what the caller put there. Example: original CR 0.15 and trial CR 0.04 record
            // 0.11, while a trial CR of 0.2 records 0.
            int n;
            n = tmpMatrix.GetLength(0);
            double upper, lower;
            double s;

            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    if (i >= j)
                        continue;

                    upper = _matrix4calc[i][j];
                    lower = _matrix4calc[j][i];

                    //试调整该元素后计算一致性比率.
                    _matrix4calc[i][j] = CalAdjustValue(i, j, n);
                    // The estimate comes from the matrix before this entry is changed, since
                    // CalAdjustValue never reads [i][j] or [j][i].
                    _matrix4calc[j][i] = 1 / _matrix4calc[i][j];
                    s = CalWeightiness(matrixCalcMethod, emPrecise);

                    if (consistenceOfOriMatrix < s)
                        tmpMatrix[i][j] = 0.0;
                    else
                        tmpMatrix[i][j] = consistenceOfOriMatrix - s;

                    // Writing back the saved pair, rather than a recomputed reciprocal, returns
                    // the matrix exactly to its state before the trial.
                    _matrix4calc[i][j] = upper;
                    _matrix4calc[j][i] = lower;
                }
            }

            // Every trial overwrote the stored weights, lambda, CI and CR; this final run makes
            // them describe the restored matrix again.
            CalWeightiness(matrixCalcMethod, emPrecise);
        }

        //------------------------------------------------------------
        // <T>Calculate adjust value.</T>
        //
        // @param s 元素的行下标
        //
        // @param t 元素的列下标
        //
        // @param n 矩阵的阶数
        //------------------------------------------------------------
        private double CalAdjustValue(int s, int t, int n)
        {
            // Estimates a_st from each third element k through paths that read only upper-triangle
            // entries when s < t: a_sk / a_tk for k > t, a_kt / a_ks for k < s, and a_sk · a_kt
            // for s < k < t. The numerator sums these estimates, the denominator sums their
            // reciprocals, and the square root of the ratio balances the two. Example: n = 3, s =
            // 0, t = 1, a_02 = 4 and a_12 = 2 give numerator 2, denominator 0.5 and result 2,
            // which equals a_02 / a_12.
            double numerator = 0.0;
            double denominator = 0.0;
            double ret = 0.0;
            int k;

            for (k = t + 1; k < n; k++)
            {
                numerator += _matrix4calc[s][k] / _matrix4calc[t][k];
            }

            for (k = 0; k < s; k++)
            {
                numerator += _matrix4calc[k][t] / _matrix4calc[k][s];
            }

            for (k = s + 1; k < t; k++)
            {
                numerator += _matrix4calc[s][k] * _matrix4calc[k][t];
            }

            for (k = t + 1; k < n; k++)
            {
                denominator += _matrix4calc[t][k] / _matrix4calc[s][k];
            }

            for (k = 0; k < s; k++)
            {
                denominator += _matrix4calc[k][s] / _matrix4calc[k][t];
            }

            for (k = s + 1; k < t; k++)
            {
                denominator += 1.0 / (_matrix4calc[s][k] * _matrix4calc[k][t]);
            }

            // With all entries positive the ratio is positive and the root is real. A result of 12
            // is then clamped to 9, and one of 0.05 to 1/9.
            ret = Math.Sqrt(numerator / denominator);

            //限定在1/9到9之间.
            if (ret > 9.0)
            {
                ret = 9.0;
            }
            else if (ret < 0.1111111111111111)
            {
                ret = 0.1111111111111111;
            }

            return ret;
        }

        #region Clone Method

        //------------------------------------------------------------
        // <T>克隆一个对象.</T>
        //------------------------------------------------------------
        public JudgementMatrix4Calc Clone()
        {
            // Deep copy: both matrices and the weight and ID arrays are rebuilt row by row, the
            // numeric results are copied, and the RI list is cloned through Ri.Clone when present.
            // ID strings are shared by reference. _adjustAlgorithm is not copied, so the clone's
            // AdjustAlgorithm holds the enum default.
            var obj = new JudgementMatrix4Calc();
            int i, j;

            obj._upperElementID = _upperElementID;
            obj._ownerClusterID = _ownerClusterID;
            // Length of a jagged array is its row count, and each row gets the same length because
            // the matrix is square.
            obj._matrix4calc = new double[_matrix4calc.Length][];

            for (i = 0; i < _matrix4calc.Length; i++)
            {
                obj._matrix4calc[i] = new double[_matrix4calc.Length];

                for (j = 0; j < _matrix4calc.Length; j++)
                {
                    obj._matrix4calc[i][j] = _matrix4calc[i][j];
                }
            }

            obj._ori_matrix4calc = new double[_ori_matrix4calc.Length][];

            for (i = 0; i < _ori_matrix4calc.Length; i++)
            {
                obj._ori_matrix4calc[i] = new double[_ori_matrix4calc.Length];

                for (j = 0; j < _ori_matrix4calc.Length; j++)
                {
                    obj._ori_matrix4calc[i][j] = _ori_matrix4calc[i][j];
                }
            }

            obj._weightinessToGoal = _weightinessToGoal;
            obj._weightinessScales = new double[_weightinessScales.Length];

            for (i = 0; i < _weightinessScales.Length; i++)
            {
                obj._weightinessScales[i] = _weightinessScales[i];
            }

            //克隆下层元素的ID
            obj._lowerElementIDs = new string[_lowerElementIDs.Length];

            for (i = 0; i < _lowerElementIDs.Length; i++)
            {
                obj._lowerElementIDs[i] = _lowerElementIDs[i];
            }

            obj._lowerElementCount = _lowerElementCount;
            obj._lambdaMax = _lambdaMax;
            obj._ci = _ci;
            obj._ri = _ri;
            obj._cr = _cr;

            // A null RI list stays null, so the clone of an object built by the default
            // constructor has none either.
            obj._riList = null;

            if (_riList != null)
            {
                obj._riList = _riList.Clone();
            }

            return obj;
        }

        #endregion
    }
}
