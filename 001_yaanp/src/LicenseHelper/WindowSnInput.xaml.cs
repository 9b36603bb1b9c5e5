/*
 * Lets the user activate a serial number: the constructor shows the request number, and OK passes
 * the trimmed serial, request number and user name to SerialsHelper.ActiveSerialNumber. On success
 * the user may choose to restart, which sets IsRestart and closes the window.
 */
using System;
using System.Windows;
using LicenseHelper;

namespace LicenseHelper
{
    /// <summary>
    /// WindowSnInput.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSnInput : Window
    {
        public WindowSnInput()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because TextBoxHid only exists once the XAML has
            // loaded; the user can still edit the text before pressing OK.
            TextBoxHid.Text = License.Status.LicenseRequestNumber();
        }
        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SerialsHelper.ActiveSerialNumber(false, TextBoxInputSerial.Text.Trim(),TextBoxHid.Text.Trim(), TextBoxUsername.Text.Trim());
                // Answering No leaves the window open and IsRestart unchanged.
                if (MessageBox.Show(this, "输入正确，是否立即重启系统？", "确认", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;
                IsRestart = true;
                Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "输入的用户信息不匹配，请检查后在输入！\n\n" + exception.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                // Any exception from the activation call lands here, so the window stays open for
                // another try.
                IsRestart = false;
            }
        }

        public bool IsRestart { get; set; }
    }
}
