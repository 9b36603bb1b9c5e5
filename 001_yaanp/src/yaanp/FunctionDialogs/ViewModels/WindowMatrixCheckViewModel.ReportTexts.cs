using System.Windows;

namespace yaanp.FunctionDialogs.ViewModels
{
    /// <summary>
    /// Members of WindowMatrixCheckViewModel that the matrix-check report (WindowMatrixCheck) sets and reads.
    /// </summary>
    public partial class WindowMatrixCheckViewModel
    {
        // The texts the report shows for the selected matrix.
        private string _simpleAnalysisInfo;
        public string SimpleAnalysisInfo
        {
            get { return _simpleAnalysisInfo; }
            set
            {
                _simpleAnalysisInfo = value;
                OnPropertyChanged("SimpleAnalysisInfo");
            }
        }

        private string _adjustAlgorithmInfo;
        public string AdjustAlgorithmInfo
        {
            get { return _adjustAlgorithmInfo; }
            set
            {
                _adjustAlgorithmInfo = value;
                OnPropertyChanged("AdjustAlgorithmInfo");
            }
        }

        private string _analysisInfoDetail;
        public string AnalysisInfoDetail
        {
            get { return _analysisInfoDetail; }
            set
            {
                _analysisInfoDetail = value;
                OnPropertyChanged("AnalysisInfoDetail");
            }
        }

        private string _analysisInfoPerTask;
        public string AnalysisInfoPerTask
        {
            get { return _analysisInfoPerTask; }
            set
            {
                _analysisInfoPerTask = value;
                OnPropertyChanged("AnalysisInfoPerTask");
            }
        }

        private string _matrixCheckComments;
        public string MatrixCheckComments
        {
            get { return _matrixCheckComments; }
            set
            {
                _matrixCheckComments = value;
                OnPropertyChanged("MatrixCheckComments");
            }
        }

        private string _showMatrixComments;
        public string ShowMatrixComments
        {
            get { return _showMatrixComments; }
            set
            {
                _showMatrixComments = value;
                OnPropertyChanged("ShowMatrixComments");
            }
        }

        private string _originalMatrixConsistency;
        public string OriginalMatrixConsistency
        {
            get { return _originalMatrixConsistency; }
            set
            {
                _originalMatrixConsistency = value;
                OnPropertyChanged("OriginalMatrixConsistency");
            }
        }

        private string _adjustedMatrixConsistency;
        public string AdjustedMatrixConsistency
        {
            get { return _adjustedMatrixConsistency; }
            set
            {
                _adjustedMatrixConsistency = value;
                OnPropertyChanged("AdjustedMatrixConsistency");
            }
        }

        private string _selectedMatrixId;
        public string SelectedMatrixId
        {
            get { return _selectedMatrixId; }
            set
            {
                _selectedMatrixId = value;
                OnPropertyChanged("SelectedMatrixId");
            }
        }

        private string _selectedMatrixLambdaMax;
        public string SelectedMatrixLambdaMax
        {
            get { return _selectedMatrixLambdaMax; }
            set
            {
                _selectedMatrixLambdaMax = value;
                OnPropertyChanged("SelectedMatrixLambdaMax");
            }
        }

        private string _selectedMatrixConsistencyIndex;
        public string SelectedMatrixConsistencyIndex
        {
            get { return _selectedMatrixConsistencyIndex; }
            set
            {
                _selectedMatrixConsistencyIndex = value;
                OnPropertyChanged("SelectedMatrixConsistencyIndex");
            }
        }

        private string _selectedMatrixConsistencyRatio;
        public string SelectedMatrixConsistencyRatio
        {
            get { return _selectedMatrixConsistencyRatio; }
            set
            {
                _selectedMatrixConsistencyRatio = value;
                OnPropertyChanged("SelectedMatrixConsistencyRatio");
            }
        }

        // The tab headers of the lists by result type: "(count) type".
        public string TabHeaderMinChangeConsistent
        {
            get { return ViewByTypeTabHeaderStringMinChangeConsistence; }
            set { ViewByTypeTabHeaderStringMinChangeConsistence = value; }
        }

        public string TabHeaderMinChangeInconsistent
        {
            get { return ViewByTypeTabHeaderStringMinChangeInconsistence; }
            set { ViewByTypeTabHeaderStringMinChangeInconsistence = value; }
        }

        public string TabHeaderOptimalDirectionChangeOne
        {
            get { return ViewByTypeTabHeaderStringMaxOptimalDirectionChangeOne; }
            set { ViewByTypeTabHeaderStringMaxOptimalDirectionChangeOne = value; }
        }

        public string TabHeaderOptimalDirectionChangeMulti
        {
            get { return ViewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti; }
            set { ViewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti = value; }
        }

        public string TabHeaderOptimalDirectionChangeInconsistence
        {
            get { return ViewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence; }
            set { ViewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence = value; }
        }

        public string TabHeaderAcceptableNoConsistent
        {
            get { return ViewByTypeTabHeaderStringIsAcceptableNoConsistent; }
            set { ViewByTypeTabHeaderStringIsAcceptableNoConsistent = value; }
        }

        /// <summary>
        /// Only the abnormal matrices are listed (the toolbar's toggle).
        /// </summary>
        public bool OnlyDisplayIllMatrices => OnlyShowAbnormalMatrix;

        public bool IsViewByExpert => ViewByExpert;

        public bool IsViewByTypeEnabled => ViewByType;

        /// <summary>
        /// 0 while the lists by result type are shown, 1 while the lists by expert are shown: the grids draw the
        /// matrix picked in that view.
        /// </summary>
        public int SelectedMatrixViewTypeIndex => ViewByType ? 0 : 1;

        /// <summary>
        /// The grids show fractions while the fraction button is checked.
        /// </summary>
        public bool IsMainModelContainsUndoCommand => IsFractionValueInMatrix;

        /// <summary>
        /// Fills the tab headers of the lists by result type with their texts from the string resources.
        /// </summary>
        private void LoadStringTable()
        {
            if (Application.Current == null) return;
            ViewByTypeTabHeaderStringMinChangeConsistence = Application.Current.Resources["MatrixCheck_MinChangeConsistent"] as string;
            ViewByTypeTabHeaderStringMinChangeInconsistence = Application.Current.Resources["MatrixCheck_MinChangeInconsistent"] as string;
            ViewByTypeTabHeaderStringMaxOptimalDirectionChangeOne = Application.Current.Resources["MatrixCheck_OptimalDirectionChangeOne"] as string;
            ViewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti = Application.Current.Resources["MatrixCheck_OptimalDirectionChangeMulti"] as string;
            ViewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence = Application.Current.Resources["MatrixCheck_OptimalDirectionChangeInconsistence"] as string;
            ViewByTypeTabHeaderStringIsAcceptableNoConsistent = Application.Current.Resources["MatrixCheck_AcceptableNoConsistent"] as string;
        }
    }
}
