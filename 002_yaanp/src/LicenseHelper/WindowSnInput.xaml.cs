/*
 * Dialog for activating the software with a serial number: it shows the machine identifier from
 * SerialsHelper, passes the trimmed serial, identifier and user name to
 * SerialsHelper.ActiveSerialNumber, and reports through IsRestart whether the user chose to
 * restart after activating.
 */
#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.GridView;

#endregion

namespace LicenseHelper
{
    /// <summary>
    ///     WindowSnInput.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSnInput : Window
    {
        /// <summary>
        ///     是否需要立即重启!
        /// </summary>
        public bool IsRestart { get; set; }

        public WindowSnInput()
        {
            InitializeComponent();
            // The identifier box is filled here, and the OK handler reads the box's text back
            // rather than calling GetHid again.
            TextBoxHid.Text = SerialsHelper.GetHid();
        }

        #region -- 按钮事件 --

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SerialsHelper.ActiveSerialNumber(false, TextBoxInputSerial.Text.Trim(), TextBoxHid.Text.Trim(),
                    TextBoxUsername.Text.Trim());
                // Reached only when activation threw nothing; answering No leaves the window open
                // with IsRestart unchanged.
                if (MessageBox.Show(this, @"激活完成，是否要立即重新启动本软件?", @"激活提示", MessageBoxButton.YesNo,
                        MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    this.IsRestart = true;
                    this.Close();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, @"激活失败:" + exception.Message, @"错误提示", MessageBoxButton.OK,
                    MessageBoxImage.Error);
                // Keeps IsRestart false so a caller reading it after a failed activation does not
                // restart.
                this.IsRestart = false;
            }
        }
        #endregion
    }
}
