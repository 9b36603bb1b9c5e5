namespace yaanp.FunctionDialogs.ViewModels
{
    /// <summary>
    /// Used by WindowSensitiveAnalysis.xaml.cs (OnLoaded): the descriptions shown over the
    /// vertical and the horizontal chart before an analysis ran.
    /// </summary>
    public partial class WindowSensitiveAnalysisViewModel
    {
        string _verticalMaskDescription;
        public string VerticalMaskDescription
        {
            get => _verticalMaskDescription;
            set
            {
                _verticalMaskDescription = value;
                OnPropertyChanged(nameof(VerticalMaskDescription));
            }
        }

        string _horizalMaskDescription;
        public string HorizalMaskDescription
        {
            get => _horizalMaskDescription;
            set
            {
                _horizalMaskDescription = value;
                OnPropertyChanged(nameof(HorizalMaskDescription));
            }
        }

        /// <summary>
        /// The values the weight-change scale dialog shows (WindowSensitiveAnalysis.11, IntergrateScaleClicked):
        /// the integrated and the base sensitivity, the rank change points, whether the best alternative changed.
        /// </summary>
        public double ScaleValueMin => IntegrateSensitiveValue;

        public double ScaleValueMax => BaseSensitiveValue;

        public int IntergrateScaleValue => ChangePointNumber;

        public bool DisableVariationMax => IsBestAlternativeChanged;

        /// <summary>
        /// The note shown after the horizontal analysis (WindowSensitiveAnalysis.8).
        /// </summary>
        public string ContentOfAnalysisFunInfo
        {
            get => HorizalChangeComment;
            set => HorizalChangeComment = value;
        }
    }
}
