namespace AnpLib.DataStructure
{
    /// <summary>
    /// Members of MatrixCheckResult that the matrix-check report (WindowMatrixCheck) reads: each hands on to the value the result already holds.
    /// </summary>
    public partial class MatrixCheckResult
    {
        /// <summary>
        /// The consistency limit that the constructor compares the ratios with.
        /// </summary>
        private const double ConsistencyLimit = 0.1;

        public AnpLib.JudgementMatrix.JudgementMatrix Matrix => MatrixData;

        public object MatrixObject => MatrixData;

        public string MatrixId => MatrixData?.Id;

        /// <summary>
        /// The report cuts the id at its first underscore to list the matrix under its parent.
        /// </summary>
        public string Id => MatrixId;

        /// <summary>
        /// The report lists the results by expert under this name.
        /// </summary>
        public string MatrixType => ExpertId;

        public string NodeId => MatrixData?.UpperElementId;

        /// <summary>
        /// The report's lists by type keep the matrix's text and find the result again by the matrix's own text.
        /// </summary>
        public AnpLib.JudgementMatrix.JudgementMatrix MatrixShortName => MatrixData;

        public string ShortDescription => string.IsNullOrEmpty(MatrixOwnerText) ? MatrixUpperText : MatrixUpperText + " / " + MatrixOwnerText;

        public string Description => ShortDescription + " (CR " + ConsistenceBeforeAdjust.ToString("F4") + ")";

        /// <summary>
        /// The number of changed judgements, appended to the short description when there are any.
        /// </summary>
        public string ChangeJudgementElements => AdjustOptimateNumber > 0 ? " [" + AdjustOptimateNumber + "]" : "";

        public MatrixCheckResultLevel Level => CheckResultLevel;

        public MatrixCheckResultType ResultType => CheckResultType;

        public MatrixCheckResultType MatrixCheckResultType => CheckResultType;

        public MatrixAdjustAlgorithm MatrixAdjustAlgorithmType => AdjustAlgorithm;

        public MatrixAdjustAlgorithm MAAlgorithControlled => AdjustAlgorithm;

        public int MatrixOrder => Dimense;

        /// <summary>
        /// The detail by expert rates this count with the thresholds of the optimal-direction changes.
        /// </summary>
        public int NumberOfUnknownRelation => AdjustOptimateNumber;

        public int NumberOfAdjustsOptimalDirection => AdjustOptimateNumber;

        public double ConsistencyRatioBeforeAdjust => ConsistenceBeforeAdjust;

        public double ConsistencyRatioAfterAdjust => ConsistenceAfterAdjust;

        /// <summary>
        /// The matrix check (MainViewModel.CheckMatrix) hands the consistency indices in where the constructor
        /// names the largest eigenvalues.
        /// </summary>
        public double ConsistencyIndexBeforeAdjust => LambdaMaxBeforeAdjust;

        public double ConsistencyIndexAfterAdjust => LambdaMaxAfterAdjust;

        public double CurrentCiValue => ConsistenceBeforeAdjust;

        public double ThresholdOfCi => ConsistencyLimit;

        public double CurrentCiValuePerTask => ConsistenceAfterAdjust;

        public double ThresholdOfCiPerTask => ConsistencyLimit;
    }
}
