using System.Collections.Generic;
using System.ComponentModel;

namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Members of JudgementMatrix that the program calls and the first commit declares nowhere, written from their
    /// callers (MainViewModel.24 RestoreMatricesData: matrices of an old and a new model are matched by their nodes,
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
    /// Members of JudgementMatrix that the matrix-check report and the calculation read and the first commit
    /// declares nowhere, written from their callers.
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
    }
}
