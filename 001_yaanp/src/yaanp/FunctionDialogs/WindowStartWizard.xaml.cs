/*
 * Runs a start dialog in which the user either opens an existing file or picks one of four new
 * analysis types, then chooses a judgement-matrix scale on the wizard's second page. The window
 * creates its own view model, hands it the theme colour and makes it the DataContext; the scale
 * and "don't show" state live there. The caller reads FunctionSelection and ScaleType after the
 * dialog returns true, which happens on Open or when the wizard completes.
 */
namespace yaanp.FunctionDialogs
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Common.Settings;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Wizard;
    using AnpLib.JudgementMatrix;

    /// <summary>
    ///   WindowStartWizard.xaml 的交互逻辑
    /// </summary>
    public partial class WindowStartWizard
    {
        /// <summary>
        /// Theme colour given to the constructor; it is only copied into the view model.
        /// </summary>
        private Color _themeColor;

        /// <summary>
        /// 功能选择
        /// </summary>
        public StartWizardSelection FunctionSelection { get; set; }

        /// <summary>
        /// 矩阵标度类型
        /// </summary>
        public ScaleType ScaleType
        {
            // The checked flags are tested in the order 1-9, 1-5, 1-3, 1-2, and the first true one
            // wins: if both Scale15Checked and Scale13Checked are true, Scale15 is returned.
            get
            {
                if (DataContext is ViewModels.WindowStartWizardViewModel vm)
                {
                    if (vm.Scale19Checked)
                    {
                        return ScaleType.Scale19;
                    }

                    if (vm.Scale15Checked)
                    {
                        return ScaleType.Scale15;
                    }

                    if (vm.Scale13Checked)
                    {
                        return ScaleType.Scale13;
                    }

                    if (vm.Scale12Checked)
                    {
                        return ScaleType.Scale12;

                    }
                }

                // Reached when the DataContext is not the wizard view model or no scale flag is
                // set, so callers always get a scale.
                return ScaleType.Scale19;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="themeColor"></param>
        public WindowStartWizard(Color themeColor)
        {
            // ThemeColor is set on the view model before it becomes the DataContext.
            var vm = new ViewModels.WindowStartWizardViewModel();

            _themeColor = themeColor;
            vm.ThemeColor = _themeColor;

            InitializeComponent();

            DataContext = vm;

        }

        /// <summary>
        /// 帮助按钮触发
        /// </summary>
        private void wizard_Help(object sender, NavigationButtonsEventArgs e)
        {
            var url = Application.Current.Resources["StartWizardWelcomePageHelp"].ToString();
            PdfHelpWndHelper.ShowHelpWnd(
                Owner,
                url,
                Const.DocumentsFolderPath + Urls.HelpFilenameDefault,
                Urls.StartWizardWelcomePageHelp);
        }

        /// <summary>
        /// （取消）按钮触发
        /// </summary>
        private void wizard_Cancel(object sender, NavigationButtonsEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false, so the caller
            // ignores FunctionSelection.
            Close();
        }

        /// <summary>
        /// （下一步）按钮触发
        /// </summary>
        private void wizard_Next(object sender, NavigationButtonsEventArgs e)
        {
        }

        /// <summary>
        ///  当向导流程完成后触发。
        /// </summary>
        private void wizard_Completed(object sender, WizardCompletedEventArgs e)
        {
            // Completion is the only way out after a New button; FunctionSelection was already set
            // when that button moved to page 1.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// 当SelectedPageIndex或SelectedPage属性的值改变之前触发。
        /// </summary>
        private void Wizard_OnSelectionChanging(object sender, SelectedPageChangingEventArgs e)
        {
        }

        /// <summary>
        /// （后退）按钮触发
        /// </summary>
        private void wizard_Previous(object sender, NavigationButtonsEventArgs e)
        {
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        private void WindowStartWizard_OnLoaded(object sender, RoutedEventArgs e)
        {
            bool dontShowWhenStart;

            try
            {
                // Any exception while reading or converting the stored setting is treated as if
                // the setting were true.
                dontShowWhenStart = Convert.ToBoolean(new Settings(Const.ConfigFilePathname)
                    .GetValueByKey(Urls.DontShowHelperForAppliedMathAndNetworkProcess));
            }
            catch (Exception)
            {
                dontShowWhenStart = true;
            }

            if (DataContext is ViewModels.WindowStartWizardViewModel vm)
            {
                // The view model flag is the inverse of the stored value: a stored "False" sets
                // DontShowWhenStart to true.
                vm.DontShowWhenStart = !dontShowWhenStart;
            }
        }

        /// <summary>
        /// 打开按钮事件
        /// </summary>
        private void OpenButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Open skips the scale page, so ScaleType then reflects whatever the view model
            // already holds, or Scale19.
            FunctionSelection = StartWizardSelection.Open;

            DialogResult = true;
            Close();
        }

        /// <summary>
        /// 新建AHP矩阵分析按钮事件
        /// </summary>
        private void NewAhpButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            FunctionSelection = StartWizardSelection.NewAhp;
            // New buttons only record the choice and advance to page index 1, the scale selection;
            // they do not close the window.
            Wizard.SelectedPageIndex = 1;
        }

        /// <summary>
        /// 新建简易ANP模型按钮事件
        /// </summary>
        private void NewSimpleAnp_OnClick(object sender, RoutedEventArgs e)
        {
            FunctionSelection = StartWizardSelection.NewSimpleAnp;
            Wizard.SelectedPageIndex = 1;
        }

        /// <summary>
        /// 新建BOCR分析按钮事件
        /// </summary>
        private void NewBocrButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            FunctionSelection = StartWizardSelection.NewBocr;
            Wizard.SelectedPageIndex = 1;
        }

        /// <summary>
        /// 新建完全参照IPU-Erice-ANP分析按钮事件
        /// </summary>
        private void NewFullAnpButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            FunctionSelection = StartWizardSelection.NewFullAnp;
            Wizard.SelectedPageIndex = 1;
        }
    }
}
