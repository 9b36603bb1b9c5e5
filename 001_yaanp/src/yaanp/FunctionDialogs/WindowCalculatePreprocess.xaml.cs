/*
 * Modal dialog that shows preprocessing results and collects two choices before a calculation: a
 * fill method and whether to adjust matrices. The constructor builds a fresh view model from the
 * given PreprocessData and sets it as DataContext. That view model holds the user's choices.
 * Continue copies the fill method into SelectedFillMethod, while IsAdjustMatrices reads the adjust
 * flag from the view model whenever it is asked. Both help buttons open the same pre-calculation
 * help document at different pages.
 */
using System.Collections.ObjectModel;
using System.Windows;
using yaanp.Models.CalcRelated;
using yaanp.ViewModels;


namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowCalculatePreprocess.xaml 的交互逻辑
    /// </summary>
    public partial class WindowCalculatePreprocess
    {
        public int SelectedFillMethod { get; set; }


        /// <summary>
        /// Falls back to true when DataContext is null or is not the expected view model.
        /// </summary>
        public bool IsAdjustMatrices
        {
            get
            {
                if (DataContext != null)
                {
                    if (DataContext is WindowCalculatePreprocessViewModel)
                    {
                        return ((WindowCalculatePreprocessViewModel)DataContext).IsAdjustChecked;
                    }
                    return true;
                }

                return true;
            }
        }


        public WindowCalculatePreprocess(PreprocessData pd)
        {
            InitializeComponent();

            WindowCalculatePreprocessViewModel viewModel = new WindowCalculatePreprocessViewModel();
            DataContext = viewModel;

            // The collection constructors copy the item lists, so adding or removing rows here
            // leaves pd's lists unchanged. pd must not be null.
            viewModel.ConsistentPartData =
                new ObservableCollection<ProcessDataConsistentPart>(pd.ConsistentData);

            viewModel.FillPartData =
                new ObservableCollection<ProcessDataFillPart>(pd.FillData);

        }


        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            // This is set only on Continue, so after Cancel it keeps its prior value (0 unless
            // assigned).
            SelectedFillMethod = ((WindowCalculatePreprocessViewModel)DataContext).SelectedFillMethod;
            DialogResult = true;
        }


        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        private void ButtonFillHelp_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog caption comes from application resources, and both help buttons look up
            // the same key.
            var path = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(16210)].ToString();
            PdfHelpWndHelper.ShowHelpWnd(this, path, Const.DocumentsFolderPath + Urls.HelpFilenamePreCalc,
                Urls.HelpPageOfPreCalcFill);
        }

        private void ButtonAdjustHelp_OnClick(object sender, RoutedEventArgs e)
        {
            var path = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(16210)].ToString();
            PdfHelpWndHelper.ShowHelpWnd(this, path, Const.DocumentsFolderPath + Urls.HelpFilenamePreCalc,
                Urls.HelpPageOfPreCalcAdjust);
        }
    }
}
