/*
 * Dialog code-behind that gives its view model the caller's theme color, binds it as data context,
 * and answers the help, tutorial and OK buttons with notices, by opening a help address, or by
 * closing.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using dorsarix.Controls.ViewModels;

namespace dorsarix.Controls
{
    public partial class WindowFceSurveyMsgBox
    {
        /// <summary>
        /// Starts as black, but the constructor always replaces it with the passed color.
        /// </summary>
        private Color _themeColor = Colors.Black;

        public WindowFceSurveyMsgBox(Color themeColor)
        {
            WindowFceSurveyMsgBoxViewModel wsViewModel;

            InitializeComponent();
            _themeColor = themeColor;
            wsViewModel = new WindowFceSurveyMsgBoxViewModel();
            wsViewModel.ThemeColor = _themeColor;

            DataContext = wsViewModel;
        }

        private void ButtonWeightedCalcHelp_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("该功能正在开发中。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void ButtonWeightedCalcVideoTutorial_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("该功能正在开发中。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void ButtonEvaGearHelp_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the address through the shell; any exception, not just a network failure,
                // shows the same connection-error message.
                Process.Start(new ProcessStartInfo(Urls.EvaGearHelpUrl));
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接失败，请检查网络设置。", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ButtonEvaGearVideoTutorial_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("稍后开放。");
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Closes the window without setting a DialogResult.
            Close();
        }
    }
}
