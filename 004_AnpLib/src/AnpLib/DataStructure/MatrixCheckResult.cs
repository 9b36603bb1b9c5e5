/*
 * Records the outcome of checking and adjusting one expert's judgement matrix, and classifies it
 * once, at construction. The constructor stores the supplied scores, sets the two threshold
 * fields, then picks a result type and a severity level. The choice depends on the
 * acceptable-inconsistency flag, the adjustment algorithm, the consistency ratio after adjustment
 * and the number of adjusted elements. Type and level have no setters, so they reflect only the
 * values passed to the constructor. Changing properties or thresholds afterwards does not
 * reclassify the result.
 */
using AnpLib.Common;
using AnpLib.JudgementMatrix;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// 矩阵校验结果及修正后的矩阵.
    /// </summary>
    public partial class MatrixCheckResult
    {
        #region 属性设置.

        /// <summary>
        /// Assigned only by the constructor's classification, since the property exposes no setter.
        /// </summary>
        private MatrixCheckResultType _checkResultType;

        /// <summary>
        /// 矩阵校验结果类型.
        /// </summary>
        public MatrixCheckResultType CheckResultType { get => _checkResultType; }

        /// <summary>
        /// Low, Medium or High severity chosen together with the result type, and likewise set only
        /// in the constructor.
        /// </summary>
        private MatrixCheckResultLevel _checkResultLevel;

        /// <summary>
        /// 矩阵校验结果级别.
        /// </summary>
        public MatrixCheckResultLevel CheckResultLevel { get => _checkResultLevel; }

        private string _expertId;

        /// <summary>
        /// 专家ID.
        /// </summary>
        public string ExpertId { get => _expertId; set => _expertId = value; }

        private string _expertName;

        private string _networkId;

        /// <summary>
        /// 组合决策集.
        /// </summary>
        public string NetworkId { get => _networkId; set => _networkId = value; }

        private AnpLib.JudgementMatrix.JudgementMatrix _matrixData;

        /// <summary>
        /// 优化后的矩阵.
        /// </summary>
        public AnpLib.JudgementMatrix.JudgementMatrix MatrixData { get => _matrixData; set => _matrixData = value; }

        private string _matrixUpperText;

        /// <summary>
        /// 上级名称.
        /// </summary>
        public string MatrixUpperText { get => _matrixUpperText; set => _matrixUpperText = value; }

        private string _matrixOwnerText;

        /// <summary>
        /// 归属名称.
        /// </summary>
        public string MatrixOwnerText { get => _matrixOwnerText; set => _matrixOwnerText = value; }

        /// <summary>
        /// Used to derive the number of pairwise comparisons, Dimense*(Dimense-1)/2, when rating an
        /// adjustment that changed several elements.
        /// </summary>
        private int _dimense;

        /// <summary>
        /// 矩阵维数（即矩阵元素个数）.
        /// </summary>
        public int Dimense { get => _dimense; set => _dimense = value; }

        /// <summary>
        /// Selects the branch of the classification switch in the constructor.
        /// </summary>
        private MatrixAdjustAlgorithm _adjustAlgorithm;

        /// <summary>
        /// 调整算法.
        /// </summary>
        public MatrixAdjustAlgorithm AdjustAlgorithm { get => _adjustAlgorithm; set => _adjustAlgorithm = value; }

        /// <summary>
        /// Stored for reporting only; the classification reads the after-adjust ratio and ignores
        /// the before-adjust and eigenvalue figures.
        /// </summary>
        private double _consistenceBeforeAdjust;

        /// <summary>
        /// 调整前一致性比.
        /// </summary>
        public double ConsistenceBeforeAdjust { get => _consistenceBeforeAdjust; set => _consistenceBeforeAdjust = value; }

        /// <summary>
        /// Compared with 0.1 for the OptimalDirection and IntervalNumber results, and a value of
        /// exactly 0.1 counts as consistent in both branches.
        /// </summary>
        private double _consistenceAfterAdjust;

        /// <summary>
        /// 调整后一致性比.
        /// </summary>
        public double ConsistenceAfterAdjust { get => _consistenceAfterAdjust; set => _consistenceAfterAdjust = value; }

        private double _lambdaMaxBeforeAdjust;

        /// <summary>
        /// 调整前最大特征值.
        /// </summary>
        public double LambdaMaxBeforeAdjust { get => _lambdaMaxBeforeAdjust; set => _lambdaMaxBeforeAdjust = value; }

        private double _lambdaMaxAfterAdjust;

        /// <summary>
        /// 调整后最大特征值.
        /// </summary>
        public double LambdaMaxAfterAdjust { get => _lambdaMaxAfterAdjust; set => _lambdaMaxAfterAdjust = value; }

        /// <summary>
        /// Number of elements changed: 1 selects the single-change type, and other counts are rated
        /// against the two thresholds.
        /// </summary>
        private int _adjustOptimateNumber;

        /// <summary>
        /// 调整次数.
        /// </summary>
        public int AdjustOptimateNumber { get => _adjustOptimateNumber; set => _adjustOptimateNumber = value; }

        /// <summary>
        /// 最大改变程度的阈值(修改元素比例).
        /// </summary>
        public double ThresholdOfMatrixAdjustOptimalDirectionHighLevel;

        /// <summary>
        /// 最大改变程度的阈值(修改元素个数).
        /// </summary>
        public int ThresholdNumberOfMatrixAdjustOptimalDirectionMediumLevel;

        /// <summary>
        /// When true, the constructor returns the acceptable-inconsistency type at High before it
        /// looks at the algorithm or the scores.
        /// </summary>
        private bool _isAcceptableNoConsistent;

        /// <summary>
        /// 是否可接受非一致性.
        /// </summary>
        public bool IsAcceptableNoConsistent { get => _isAcceptableNoConsistent; set => _isAcceptableNoConsistent = value; }
        #endregion

        #region 构造函数和析构函数.

        /// <summary>
        /// 矩阵校验结果及修正后的矩阵.
        /// </summary>
        /// <param name="expertId">专家ID.</param>
        /// <param name="networkId">组合决策集ID.</param>
        /// <param name="matrixData">优化后的矩阵.</param>
        /// <param name="matrixUpperText">上级名称.</param>
        /// <param name="matrixOwnerText">归属名称.</param>
        /// <param name="dimense">矩阵维数（即矩阵元素个数）.</param>
        /// <param name="adjustAlgorithm">调整方法.</param>
        /// <param name="consistenceBeforeAdjust">调整前一致性比.</param>
        /// <param name="consistenceAfterAdjust">调整后一致性比.</param>
        /// <param name="lambdaMaxBeforeAdjust">调整前最大特征值.</param>
        /// <param name="lambdaMaxAfterAdjust">调整后最大特征值.</param>
        /// <param name="adjustOptimateNumber">调整次数.</param>
        /// <param name="isAcceptableNoConsistent">是否可接受非一致性.</param>
        public MatrixCheckResult(string expertId, string networkId, AnpLib.JudgementMatrix.JudgementMatrix matrixData,
            string matrixUpperText, string matrixOwnerText, int dimense,
            MatrixAdjustAlgorithm adjustAlgorithm,
            double consistenceBeforeAdjust, double consistenceAfterAdjust,
            double lambdaMaxBeforeAdjust, double lambdaMaxAfterAdjust, int adjustOptimateNumber,
            bool isAcceptableNoConsistent)
        {
            // Properties are assigned first because the classification below reads them rather
            // than the parameters, apart from the switch on adjustAlgorithm.
            ExpertId = expertId;
            NetworkId = networkId;
            MatrixData = matrixData;
            MatrixUpperText = matrixUpperText;
            MatrixOwnerText = matrixOwnerText;
            Dimense = dimense;
            AdjustAlgorithm = adjustAlgorithm;
            ConsistenceBeforeAdjust = consistenceBeforeAdjust;
            ConsistenceAfterAdjust = consistenceAfterAdjust;
            LambdaMaxBeforeAdjust = lambdaMaxBeforeAdjust;
            LambdaMaxAfterAdjust = lambdaMaxAfterAdjust;
            AdjustOptimateNumber = adjustOptimateNumber;

            IsAcceptableNoConsistent = isAcceptableNoConsistent;

            // Set before the switch because the OptimalDirection branch reads both thresholds;
            // assigning new values after construction leaves the stored level unchanged.
            ThresholdOfMatrixAdjustOptimalDirectionHighLevel = 0.333334;
            ThresholdNumberOfMatrixAdjustOptimalDirectionMediumLevel = 2;

            ///不符合一致性：可接受非一致性.
            if (IsAcceptableNoConsistent)
            {
                _checkResultType = MatrixCheckResultType.IsAcceptableNoConsistent;
                _checkResultLevel = MatrixCheckResultLevel.High;
                return;
            }

            switch (adjustAlgorithm)
            {
                case MatrixAdjustAlgorithm.OptimalDirection:
                    // Checked before the adjusted-count test, so an inconsistent result is High
                    // even when only one element changed.
                    if (ConsistenceAfterAdjust > 0.1)
                    {
                        ///不符合一致性：本次矩阵调整后不满足一致性要求，修正方式为最大改变程度法。
                        _checkResultType = MatrixCheckResultType.MaxOptimalDirectionChangeInconsistence;
                        _checkResultLevel = MatrixCheckResultLevel.High;
                        return;
                    }

                    if (AdjustOptimateNumber == 1)
                    {
                        ///符合一致性：本次矩阵调整后满足一致性要求，修正方式为最大改变程度法，修正过程为修改一个元素。
                        _checkResultType = MatrixCheckResultType.MaxOptimalDirectionChangeOne;
                        _checkResultLevel = MatrixCheckResultLevel.Low;
                        return;
                    }

                    ///符合一致性：本次矩阵调整后满足一致性要求，修正方式为最大改变程度法，修正过程为修改多个元素。
                    _checkResultType = MatrixCheckResultType.MaxOptimalDirectionChangeMulti;
                    // Count of distinct off-diagonal pairs in a Dimense-sized matrix: 4 gives 6
                    // and 5 gives 10. With Dimense 1 it is 0, and the double division below then
                    // yields infinity, so any count above 1 rates High.
                    int aa = Dimense * (Dimense - 1) / 2;
                    // The ratio test runs first. With Dimense 4, three changes give 3/6 = 0.5,
                    // above 0.333334, so High. Two changes give 0.3333…, just under the threshold,
                    // so the result falls through to the count test.
                    if ((double)AdjustOptimateNumber / (double)aa > ThresholdOfMatrixAdjustOptimalDirectionHighLevel)
                    {
                        ///修改元素比例超过指定阈值.
                        _checkResultLevel = MatrixCheckResultLevel.High;
                    }
                    else if (AdjustOptimateNumber <= ThresholdNumberOfMatrixAdjustOptimalDirectionMediumLevel)
                    {
                        ///修改元素个数未超过指定阈值.
                        _checkResultLevel = MatrixCheckResultLevel.Low;
                    }
                    else
                    {
                        ///修改元素个数超过指定阈值.
                        _checkResultLevel = MatrixCheckResultLevel.Medium;
                    }

                    // The level is set by now. For example, with Dimense 5 and 3 changes, 3/10 =
                    // 0.3 passes the ratio test but exceeds 2 changes, so Medium; 2 changes would
                    // give Low.
                    break;
                case MatrixAdjustAlgorithm.IntervalNumber:
                    // Unlike OptimalDirection, this branch ignores AdjustOptimateNumber and
                    // chooses Low or High from the consistency ratio alone.
                    if (ConsistenceAfterAdjust <= 0.1)
                    {
                        ///符合一致性：本次矩阵调整后满足一致性要求
                        _checkResultType = MatrixCheckResultType.MinChangeConsistence;
                        _checkResultLevel = MatrixCheckResultLevel.Low;
                    }
                    else
                    {
                        ///不符合一致性：本次矩阵调整后不满足一致性要求
                        _checkResultType = MatrixCheckResultType.MinChangeInconsistence;
                        _checkResultLevel = MatrixCheckResultLevel.High;
                    }

                    break;
                // Treated as inconsistent at High regardless of ConsistenceAfterAdjust or the
                // adjustment count.
                case MatrixAdjustAlgorithm.OptimalDirectionFailed:
                    ///不符合一致性：本次矩阵调整后不满足一致性要求，修正方式为最大改变程度法。
                    _checkResultType = MatrixCheckResultType.MaxOptimalDirectionChangeInconsistence;
                    _checkResultLevel = MatrixCheckResultLevel.High;
                    return;
                // Any other algorithm value falls back to the same inconsistent, High
                // classification.
                default:
                    _checkResultType = MatrixCheckResultType.MaxOptimalDirectionChangeInconsistence;
                    _checkResultLevel = MatrixCheckResultLevel.High;
                    break;
            }
        }
        #endregion 构造函数和析构函数
    }
}
