using System.Collections.Generic;
using System.ComponentModel;
using AnpLib.DataStructure;

namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Members of JudgementMatrix that the program calls (MainViewModel.24 RestoreMatricesData: matrices of an old and a new model are matched by their nodes,
    /// the user's changed flag is carried over silently and the bindings are then refreshed once).
    /// </summary>
    public partial class JudgementMatrix : INotifyPropertyChanged
    {
        private bool _isChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The node the matrix belongs to: the element whose lower elements are compared.
        /// </summary>
        public string OneNodeName => UpperElementId;

        /// <summary>
        /// The other node of a network node matrix: the cluster whose elements are compared (one node has a matrix
        /// for each cluster it depends on).
        /// </summary>
        public string AnotherNodeName => OwnerClusterId;

        /// <summary>
        /// Whether the user has changed the matrix's judgements.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                NotifyOfPropertyChange(nameof(IsChanged));
            }
        }

        /// <summary>
        /// While false, no change is notified.
        /// </summary>
        public bool IsNotifying { get; set; } = true;

        /// <summary>
        /// Notifies that every property may have changed.
        /// </summary>
        public void Refresh()
        {
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// The scale the matrix is judged on (the program's status bar shows it); the 1-9 scale unless set.
        /// </summary>
        public ScaleType CurrentScaleType { get; set; } = ScaleType.Scale19;

        public void SetLowerElementsId(List<string> lowerElementsId)
        {
            LowerElementsId = lowerElementsId;
        }

        private void NotifyOfPropertyChange(string propertyName)
        {
            if (IsNotifying)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    /// <summary>
    /// Members of JudgementMatrix that the matrix-check report and the calculation read.
    /// </summary>
        public string Id => Uuid;

        /// <summary>
        /// The calculated matrix (weights, data before and after adjustment) that the report shows.
        /// </summary>
        public JudgementMatrix4Calc JudgementData => CalcResultMatrix;

        /// <summary>
        /// The checker's resulting matrix, rows and columns in the order of LowerElementsId.
        /// </summary>
        public double[][] JudgementResult => CalcResultMatrix?.InnerMatrix;

        /// <summary>
        /// The judgement of the row element over the column element: 1 on the diagonal, the stored value,
        /// or the reciprocal of the stored reverse pair; a missing judgement stays -1.
        /// </summary>
        public double this[string rowElementId, string columnElementId]
        {
            get
            {
                if (rowElementId == columnElementId) return 1d;
                foreach (var value in RelativeValues)
                {
                    if (value.Element1Id == rowElementId && value.Element2Id == columnElementId) return value.Value;
                    if (value.Element1Id == columnElementId && value.Element2Id == rowElementId)
                        return value.Value < 0 ? value.Value : 1d / value.Value;
                }
                return -1d;
            }
        }

        /// <summary>
        /// The element the matrix compares the lower elements for.
        /// </summary>
        public string ItemId => UpperElementId;

        /// <summary>
        /// The calculated matrix of the last calculation (weights and matrix data).
        /// </summary>
        public JudgementMatrix4Calc JudgeMatrix => CalcResultMatrix;

        /// <summary>
        /// Whether the calculation takes the consistent (adjusted) matrix of this one.
        /// </summary>
        public bool NeedConsistentMatrix => IsAdjustMatrix;

        /// <summary>
        /// The matrix adjusted to consistency by the given method.
        /// </summary>
        public JudgementMatrix4Calc GetConsistentMatrix(AdjustMethod adjustMethod)
        {
            return AdjustMatrix(adjustMethod);
        }

        public double GetJudgementValue(string rowElementId, string columnElementId)
        {
            return this[rowElementId, columnElementId];
        }

        /// <summary>
        /// Sets the judgement of the row element over the column element: on the stored pair, or its reciprocal
        /// on the stored reverse pair.
        /// </summary>
        public void SetJudgementValue(string rowElementId, string columnElementId, double value)
        {
            foreach (var relative in RelativeValues)
            {
                if (relative.Element1Id == rowElementId && relative.Element2Id == columnElementId)
                {
                    SetRelative(rowElementId, columnElementId, value);
                    return;
                }
                if (relative.Element1Id == columnElementId && relative.Element2Id == rowElementId)
                {
                    SetRelative(columnElementId, rowElementId, 1d / value);
                    return;
                }
            }
        }

        public double Recalculate(JudgementMatrix4Calc matrix4Calc, AdjustMethod adjustMethod, bool isAdjust)
        {
            return Calculate(matrix4Calc, adjustMethod, isAdjust);
        }
    }

    /// <summary>
    /// Members the results view (ResultChartCtrl.13/.14: a chosen matrix, its table in the report) reads:
    /// the matrix's calculated result, its adjusted flag, its control criterion and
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

        public double GetValue(string elementId1, string elementId2) => this[elementId1, elementId2];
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
        /// The matrix's consistency relative to the goal: its ratio weighted by its element's weight to the goal
        /// (the AHP calculation sets it: 1 for the goal's own matrix); over a level of matrices of one size these add
        /// up to the level's consistency ratio. A matrix with no weight to the goal keeps its own ratio.
        /// </summary>
        public double GlobalConsistense => _calc.WeightinessToGoal < 0 ? _calc.CR : _calc.CR * _calc.WeightinessToGoal;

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

    public partial class JudgementMatrix
    {
        /// <summary>
        /// The ids whose names title the matrix in the survey workbook (yaanp MainViewModel.19): the element the
        /// matrix judges for, the cluster (level) it stands in, and the label of copied element rows, which no matrix
        /// of the program's models carries.
        /// </summary>
        public string MatrixTitle => UpperElementId;

        public string DimensionTitle => OwnerClusterId;

        public string ElementsCopyRow { get; set; }

        /// <summary>
        /// The matrix's text, by which the matrix-check report finds a listed matrix's result again: its id.
        /// </summary>
        public override string ToString() => Uuid;
    }
}
