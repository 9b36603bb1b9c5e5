using System.Windows;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    // The two handlers WindowsFceSurveyWizard.xaml names (Next, the level-type button) and the code lacked,
    // written from wizard_Previous, the page order of the XAML and the FCE survey wizard control beside it.
    public partial class WindowsFceSurveyWizard
    {
        /// <summary>
        /// The forward counterpart of wizard_Previous: 0 welcome, 1 spreadsheet mode, 2 online mode,
        /// 3 criteria settings (advanced mode only), 4 summary, 5 spreadsheet completion, 6 online text.
        /// </summary>
        private void wizard_Next(object sender, NavigationButtonsEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel ctx)
            {
                switch (Wizard.SelectedPageIndex)
                {
                    case 0:
                        if (ctx.ExcelFceChecked)
                        {
                            e.SelectedPageIndex = 1;
                        }
                        else if (ctx.WjxFceChecked)
                        {
                            e.SelectedPageIndex = 2;
                        }
                        break;
                    case 1:
                        e.SelectedPageIndex = ctx.ExcelAdvModeChecked ? 3 : 4;
                        break;
                    case 2:
                        e.SelectedPageIndex = ctx.WjxAdvModeChecked ? 3 : 4;
                        break;
                    case 4:
                        if (ctx.ExcelFceChecked)
                        {
                            e.SelectedPageIndex = 5;
                        }
                        else if (ctx.WjxFceChecked)
                        {
                            e.SelectedPageIndex = 6;
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// The level types are edited in their own dialog; the list is then read back from the stored
        /// settings, so that a double-click assigns an edited type.
        /// </summary>
        private void ButtonModifyFceLevelTypes_OnClick(object sender, RoutedEventArgs e)
        {
            var dialog = new WindowModifyFceLevelType(true) { Owner = this };
            dialog.ShowDialog();
            var levelTypes = yaanp.Helper.FceLvlsTypeHelper.GetFceLevelSettings(true);
            levelTypes.Sort((x, y) => x.Index.CompareTo(y.Index));
            ListBoxFceLevelTypes.ItemsSource = levelTypes;
        }
    }
}
