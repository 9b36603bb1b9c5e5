// Out of the build: the help buttons (HelpButtonIntegerFormulaClick, HelpButtonAlternativesClick, HelpButtonRelationSettingClick,
// RibbonCommentOfLimitMatrixCalcMethodsClick, WjxWizardHelp) and the example openers (Examples*) of MainViewModel.4, moved unchanged.
// They build paths with CmmFunctions.GetOperatingSystemNumber/GetApplicationRootPath, Urls.HelpFolderUri and InnerFolderUri, which
// nothing declares (the help and example folders can't be worked out), and call PdfHelpWndHelper.ShowHelpWnd with a MainModel.
using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Each help button builds the help file path from the application root and the help
        /// folder, then opens the named PDF at its page. The operating-system number is passed as
        /// text.
        /// </summary>
        public void HelpButtonIntegerFormulaClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfIntegerFormula, Urls.HelpPageOfIntegerFormula);
        }

        public void HelpButtonAlternativesClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfAlternatives, Urls.HelpPageOfAlternatives);
        }

        public void HelpButtonRelationSettingClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfRelationSettings, Urls.HelpPageOfRelationSetting);
        }

        public void RibbonCommentOfLimitMatrixCalcMethodsClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfLimitMatrixCalcMethods, Urls.HelpPageOfLimitMatrixCalcMethods);
        }

        /// <summary>
        /// Maps the wizard page that is open to its help PDF and page. Indexes 0 to 5 and 7 have
        /// help; any other index, including 6, opens nothing.
        /// </summary>
        public void WjxWizardHelp(NavigationButtonsEventArgs e)
        {
            if (e.SelectedPageIndex == 0)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenFirstStep, Urls.HelpPageOfFceNormalGenFirstStep);
                return;
            }
            if (e.SelectedPageIndex == 1)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenSecondStep, Urls.HelpPageOfFceNormalGenSecondStep);
                return;
            }
            if (e.SelectedPageIndex == 2)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenThirdStep, Urls.HelpPageOfFceNormalGenThirdStep);
                return;
            }
            if (e.SelectedPageIndex == 3)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                // Pages 2 and 3 both open the third-step help.
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenThirdStep, Urls.HelpPageOfFceNormalGenThirdStep);
                return;
            }
            if (e.SelectedPageIndex == 4)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalAdvSetting, Urls.HelpPageOfFceNormalAdvSetting);
                return;
            }
            if (e.SelectedPageIndex == 5)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalSummary, Urls.HelpPageOfFceNormalSummary);
                return;
            }
            if (e.SelectedPageIndex == 7)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalWjxSettingData, Urls.HelpPageOfFceNormalWjxSettingData);
            }
        }

        /// <summary>
        /// Opens a bundled example project from the inner folder. The two false arguments are
        /// passed the same way for every example.
        /// </summary>
        public void ExamplesGuoHeShouYiAhp()
        {
            OpenInner(InnerFolderUri + @"\兵士国家守卫战(AHP).apwj", false, false);
        }

        public void ExamplesGuoHeShouYiAnp()
        {
            OpenInner(InnerFolderUri + @"\兵士国家守卫战(ANP).apwj", false, false);
        }

        public void ExamplesYiDongTaoCan()
        {
            OpenInner(InnerFolderUri + @"\移动套餐选择.apwj", false, false);
        }

        public void ExamplesWaiBaoKaiFa()
        {
            OpenInner(InnerFolderUri + @"\软件外包开发.apwj", false, false);
        }
    }
}
