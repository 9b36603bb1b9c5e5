using System.Windows;
using AnpLib;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowGroupAnalysis.xaml
    /// </summary>
    public partial class WindowGroupAnalysis : Window
    {
        private MainModel _model;

        /// <summary>
        /// A window that will display the collected data from the members in a group.
        /// User will be able to change the view.
        /// </summary>
        public WindowGroupAnalysis(MainModel model)
        {
            InitializeComponent();
            _model = model;
        }

        /// <summary>
        /// Occurs when the Show All button is clicked.
        /// It will then display all the matrices.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonShowAll_OnClick(object sender, RoutedEventArgs e)
        {
            // The DataContext is set by the code that opens the window; if it is not a
            // WindowGroupAnalysisViewModel, the click does nothing.
            if (DataContext is WindowGroupAnalysisViewModel c)
            {
                // Sets the busy cursor before the rebind, because binding the whole model can take
                // a moment.
                UIServices.SetBusyState();
                c.Bind(_model, GroupAnalysisFilterType.All);
            }
        }

        /// <summary>
        /// Occurs when the Show Only Opposite Judgment button is clicked.
        /// It will then display only the matrices that have one more judgment comparision on opposite sides.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOnlyShowOppositeJudgment_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowGroupAnalysisViewModel c)
            {
                UIServices.SetBusyState();
                // Inversed selects matrices where members judged a comparison on opposite sides.
                c.Bind(_model, GroupAnalysisFilterType.Inversed);
            }
        }

        /// <summary>
        /// Occurs when the Only Show Matrices With One Or More Not Applicable button is clicked.
        /// It will then display only the matrices that have one or more N/A evaluations.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOnlyShowNa_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowGroupAnalysisViewModel c)
            {
                UIServices.SetBusyState();
                // Empty selects matrices with one or more Not Applicable ratings.
                c.Bind(_model, GroupAnalysisFilterType.Empty);
            }                
        }

        /// <summary>
        /// Left empty; the DataContext is only read at load time and on button clicks.
        /// </summary>
        private void WindowGroupAnalysis_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The first binding waits for Loaded so the DataContext assigned after construction is
            // in place; before then the grid stays empty.
            if (DataContext is WindowGroupAnalysisViewModel c)
            {
                UIServices.SetBusyState();
                c.Bind(_model, GroupAnalysisFilterType.All);
            }
        }

        private void ButtonHelp_OnClick(object sender, RoutedEventArgs e)
        {
            // Throws if the "string.HelpPageTitle" resource is missing from the application
            // resources.
            var g = Application.Current.Resources["string.HelpPageTitle"].ToString();
            // Passes both the local PDF path under the documents folder and the group data
            // analysis page to the helper.
            PdfHelpWndHelper.ShowHelpWnd(_model.AppWindowMain, g, Const.DocumentsFolderPath + Urls.HelpFilenameOfLimitMatrixCalcMethods,
                Urls.HelpPageOfGroupDataAnalysis);
        }
    }
}
