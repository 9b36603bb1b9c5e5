using AnpLib.DataStructure;

namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Members the results view (ResultChartCtrl.13/.14: a chosen matrix, its table in the report) reads
    /// and nothing declares: the matrix's calculated result, its adjusted flag, its control criterion and
    /// a judgement by the ids of the two elements.
    /// </summary>
    public partial class JudgementMatrix
    {
        /// <summary>
        /// The calculated result of this matrix (CalcResultMatrix), null before a calculation.
        /// </summary>
        public JudgementMatrixResult Result => CalcResultMatrix == null ? null : new JudgementMatrixResult(CalcResultMatrix);

        public bool IsAdjusted => IsAdjustMatrix;

        /// <summary>
        /// The control criterion of the network the matrix belongs to: networks are keyed by it (ModelParser).
        /// </summary>
        public string ControlElementId => NetworkId;

        public double GetValue(string elementId1, string elementId2) => GetRelative(elementId1, elementId2);
    }

    /// <summary>
    /// A judgement matrix's result as the results view reads it, handing on to its JudgementMatrix4Calc.
    /// </summary>
    public class JudgementMatrixResult
    {
        private readonly JudgementMatrix4Calc _calc;

        public JudgementMatrixResult(JudgementMatrix4Calc calc)
        {
            _calc = calc;
        }

        public double Consistense => _calc.CR;

        /// <summary>
        /// The library keeps no consistency summed up to the goal, so this is the matrix's own ratio.
        /// </summary>
        public double GlobalConsistense => _calc.CR;

        public double LambdaMax => _calc.LambdaMax;

        /// <summary>
        /// The matrix that was calculated (after any adjustment).
        /// </summary>
        public double[][] Matrix => _calc.InnerMatrix;

        /// <summary>
        /// The matrix as it was given, before any adjustment.
        /// </summary>
        public double[][] OriginalMatrix => _calc.OriMatrix;

        public double[][] mat0 => _calc.OriMatrix;

        public double[] Weights => _calc.Weights;

        public MatrixAdjustAlgorithm MatrixAdjustAlgorithm => _calc.AdjustAlgorithm;
    }
}
