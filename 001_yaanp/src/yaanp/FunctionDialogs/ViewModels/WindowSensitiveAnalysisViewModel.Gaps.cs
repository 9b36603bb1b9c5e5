namespace yaanp.FunctionDialogs.ViewModels
{
    /// <summary>
    /// Gap written from its caller (WindowSensitiveAnalysis.xaml.cs, OnLoaded): the descriptions shown over the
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
    }
}
