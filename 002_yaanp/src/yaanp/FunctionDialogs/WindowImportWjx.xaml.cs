/*
 * Code-behind for a WPF wizard dialog that imports a Wjx data file into a fuzzy comprehensive
 * evaluation model. The constructor builds a WindowImportWjxViewModel that carries the theme color
 * and makes it the DataContext. The read-only properties let the caller read the chosen file,
 * template and testee settings back from that view model, and they return null or false if the
 * DataContext is anything else. Navigation is guarded by the _canChangePage flag: wizard_Next
 * clears it when the first page is incomplete, and Wizard_OnSelectionChanging cancels that one
 * page change and restores the flag. wizard_Completed closes the dialog with a true result only
 * once at least one criterion name matches a data column name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowImportWjx.xaml 的交互逻辑
    /// </summary>
    public partial class WindowImportWjx : Window
    {
        private List<string> _criteriaName;

        /// <summary>
        /// One-shot veto for the next page change: true lets navigation proceed. wizard_Next sets
        /// it to false, and Wizard_OnSelectionChanging resets it to true after cancelling.
        /// </summary>
        private bool _canChangePage;

        private Color _themeColor;

        /// <summary>
        /// Returns the same view model value as WjxDataFilaname, reading it from the DataContext on
        /// every access.
        /// </summary>
        public string XlsFileName
        {
            get
            {
                if (DataContext != null &&
                    DataContext is ViewModels.WindowImportWjxViewModel)
                    return ((ViewModels.WindowImportWjxViewModel)DataContext).WjxDataFilaname;
                else return null;
            }
        }

        public FuzzyComprehensiveEvaluation.Model.FCEModel FceModelTemplate
        {
            get
            {
                if (DataContext != null &&
                    DataContext is ViewModels.WindowImportWjxViewModel)
                    return ((ViewModels.WindowImportWjxViewModel)DataContext).FceModelTemplate;
                else return null;
            }
        }

        /// <summary>
        /// Falls back to false rather than null because the property is a bool.
        /// </summary>
        public bool IsSingleTestee
        {
            get
            {
                if (DataContext != null &&
                    DataContext is ViewModels.WindowImportWjxViewModel)
                    return ((ViewModels.WindowImportWjxViewModel)DataContext).IsSingleTestee;
                else return false;
            }
        }

        public string SingleTesteeName
        {
            get
            {
                if (DataContext != null &&
                    DataContext is ViewModels.WindowImportWjxViewModel)
                    return ((ViewModels.WindowImportWjxViewModel)DataContext).SingleTesteeName;
                else return null;
            }
        }

        public string WjxDataFilaname
        {
            get
            {
                if (DataContext != null &&
                    DataContext is ViewModels.WindowImportWjxViewModel)
                    return ((ViewModels.WindowImportWjxViewModel)DataContext).WjxDataFilaname;
                else return null;
            }
        }

        /// <summary>
        /// The theme color is set on the view model before it becomes the DataContext, so the value
        /// is already there when bindings attach to it.
        /// </summary>
        public WindowImportWjx(Color themeColor)
        {
            _criteriaName = new List<string>();
            _canChangePage = true;

            InitializeComponent();
            _themeColor = themeColor;

            var viewModel = new ViewModels.WindowImportWjxViewModel();
            viewModel.ThemeColor = _themeColor;
            DataContext = viewModel;
        }

        private void wizard_Cancel(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
        }

        private void wizard_Next(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
            if (DataContext == null ||
                !(DataContext is ViewModels.WindowImportWjxViewModel))
            {
                _canChangePage = false;
            }

            var viewModel = (ViewModels.WindowImportWjxViewModel)DataContext;
            // Only the first page is validated. It needs a template, at least one criterion name
            // and a survey type that is not blank, where a whitespace-only value counts as blank
            // after Trim.
            if (e.SelectedPageIndex == 0)
            {
                if ((viewModel.FceModelTemplate == null) ||
                    (viewModel.CriteriaNames == null) ||
                    (viewModel.CriteriaNames.Count <= 0) ||
                    (viewModel.SurveyType.Trim().Length == 0))
                {
                    var title = ((string)Application.Current.Resources["TITLE_Hit"]).ToString();
                    var message = ((string)Application.Current.Resources["Message_SelectSurveyType"]).ToString();
                    MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Blocks just the page change that this Next click leads to, provided the
                    // selection-changing event is raised after this handler.
                    _canChangePage = false;
                }
            }
        }

        private void wizard_Completed(object sender, Telerik.Windows.Controls.Wizard.WizardCompletedEventArgs e)
        {
            if (DataContext == null ||
                !(DataContext is ViewModels.WindowImportWjxViewModel))
            {
                var title = ((string)Application.Current.Resources["TITLE_Error"]).ToString();
                var message = ((string)Application.Current.Resources["ERROR_NoCriteria"]).ToString();
                MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            var viewModel = (ViewModels.WindowImportWjxViewModel)DataContext;

            // The checks run in order and stop at the first failure. Each failure shows its own
            // message and leaves the dialog open.
            if (!viewModel.CanComplete)
            {
                var title = ((string)Application.Current.Resources["TITLE_Hit"]).ToString();
                var message = ((string)Application.Current.Resources["Message_CanDoComplete"]).ToString();
                MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else if ((viewModel.CriteriaNames == null) || (viewModel.ColumnNames == null))
            {
                var title = ((string)Application.Current.Resources["TITLE_Error"]).ToString();
                var message = ((string)Application.Current.Resources["Message_ImportWjxColumns"]).ToString();
                MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                // Looks for any criterion whose Name equals some column Name; one match is enough.
                // For example, criteria {A, B} and columns {B, C} stop at B and succeed, while
                // criteria {A} and columns {C} fail.
                var found = false;
                foreach (var criteria in viewModel.CriteriaNames)
                {
                    foreach (var column in viewModel.ColumnNames)
                    {
                        if (criteria.Name.Equals(column.Name))
                        {
                            found = true;
                            break;
                        }
                    }

                    // The inner break only leaves the column loop, so this check is what ends the
                    // outer loop as well.
                    if (found)
                        break;
                }

                if (found)
                {
                    // A true DialogResult tells a caller that used ShowDialog that the import
                    // should proceed and that it can read the properties above.
                    DialogResult = true;
                    this.Close();
                }
                else
                {
                    string message;
                    string title;

                    title = ((string)Application.Current.Resources["TITLE_Error"]).ToString();
                    // The two resource strings are joined on separate lines to form one message.
                    message = ((string)Application.Current.Resources["Message_CriterionNmae"]).ToString()
                        + Environment.NewLine
                        + ((string)Application.Current.Resources["Message_IsNotExistInExcelDataTable"]).ToString();
                    MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void wizard_Previous(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
        }

        private void Wizard_OnSelectionChanging(object sender, Telerik.Windows.Controls.SelectedPageChangingEventArgs e)
        {
            // The flag is reset before cancelling, so only the one vetoed change is blocked and
            // the next attempt can proceed.
            if (!_canChangePage)
            {
                _canChangePage = true;
                e.Cancel = true;
            }
        }

        private void wizard_Help(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
            string title;
            string message;
            // Each of the first two pages opens its own PDF help file at its own page. Any other
            // page index shows nothing.
            if (e.SelectedPageIndex == 0)
            {
                message = (string)Application.Current.Resources["TITLE_ImportWjxStep1"];
                PdfHelpWndHelper.ShowHelpWnd(this,
                     message,
                     Const.DocumentsFolderPath + Urls.HelpFilenameOfFceImportWjxStep1,
                     Urls.HelpPageOfFceImportWjxStep1);
            }
            else if (e.SelectedPageIndex == 1)
            {
                title = (string)Application.Current.Resources["TITLE_ImportWjxStep1"];
                PdfHelpWndHelper.ShowHelpWnd(this,
                     title,
                     Const.DocumentsFolderPath + Urls.HelpFilenameOfFceImportWjxStep2,
                     Urls.HelpPageOfFceImportWjxStep2);
            }
        }
    }
}
