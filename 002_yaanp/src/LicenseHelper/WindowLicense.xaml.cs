/*
 * Runs the license wizard. The constructor pre-fills the machine hardware id and host name, and
 * the Next handler routes from the option page to serial activation, license-file import or
 * reactivation, each of which ends on the result page (index 4), or to the request form (page 2)
 * and then the send page (page 3). When input fails validation, the handler shows a message and
 * sets a flag that the page-changing handler uses to cancel the move. _lastPage records where Back
 * should return, and a success sets _exitApp, which the Completed handler turns into IsRestart
 * before closing. The count and expiry properties only store a value and mirror it onto labels.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using FuzzyComprehensiveEvaluation;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Wizard;
using yaanp;
using yaanp.FunctionDialogs;
using System.Net;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace LicenseHelper
{
    /// <summary>
    /// WindowLicense.xaml 的交互逻辑
    /// </summary>
    public partial class WindowLicense
    {
        /// <summary>
        /// Only wizard_Completed sets this. It becomes true after the wizard finishes following a
        /// successful activation, import or reactivation, and it stays false when the window is
        /// closed through Cancel, because that path never assigns it.
        /// </summary>
        private bool _isRestart = false;
        public bool IsRestart
        {
            get { return _isRestart; }
        }

        /// <summary>
        /// Each of these count properties stores the value and writes its decimal text into the
        /// matching label, so the label changes only when the value is assigned through the
        /// property.
        /// </summary>
        private int _ctrlNumber;
        public int CtrlNumber
        {
            get { return _ctrlNumber; }
            set
            {
                _ctrlNumber = value;
                TextBlockCtrlNumber.Content = _ctrlNumber.ToString();
            }
        }

        private int _networkNumber;
        public int NetworkNumber
        {
            get { return _networkNumber; }
            set
            {
                _networkNumber = value;
                TextBlockNetworkNumber.Content = _networkNumber.ToString();
            }
        }

        private int _elementNumberOfNetwork;
        public int ElementNumberOfNetwork
        {
            get { return _elementNumberOfNetwork; }
            set
            {
                _elementNumberOfNetwork = value;
                TextBlockElementNumberOfANetwork.Content = _elementNumberOfNetwork.ToString();
            }
        }

        private int _expertNumber;
        public int ExpertNumber
        {
            get { return _expertNumber; }
            set
            {
                _expertNumber = value;
                TextBlockExpertNumber.Content = _expertNumber.ToString();
            }
        }

        private DateTime _expiredDate;
        public DateTime ExpiredDate
        {
            get { return _expiredDate; }
            set
            {
                _expiredDate = value;
                // Dates earlier than the threshold in the code show the resource text looked up by
                // key instead of a date. A default DateTime (year 1) falls into that branch, while
                // any later date is shown in the current culture's short date format.
                if (_expiredDate < new DateTime(2000, 1, 1))
                    TextBlockEndDate.Content = Application.Current.Resources["永久有效"].ToString();
                else TextBlockEndDate.Content = _expiredDate.ToShortDateString();
            }
        }

        /// <summary>
        /// The Next handler sets this when validation fails or the user declines.
        /// Wizard_OnSelectionChanging then uses it to cancel one page change and clears it.
        /// </summary>
        private bool _ignoreNext = false;

        /// <summary>
        /// Page index the Previous handler jumps back to. It is written just before each forward
        /// jump from pages 1 and 2, so Back from the result page returns to the option page instead
        /// of stepping through pages 2 and 3.
        /// </summary>
        private int _lastPage;

        /// <summary>
        /// True only after a SerialsHelper call on page 1 returned without throwing. It is reset to
        /// false on any failure, on choosing the request path, and on leaving page 2.
        /// </summary>
        private bool _exitApp;

        public WindowLicense()
        {
            InitializeComponent();
            // Both fields feed later steps: the hardware id is passed to serial activation, and
            // both values go into the license request that is sent or saved.
            InputLicReqHid.Text = SerialsHelper.GetAnyHardDiskHid();
            InputLicReqComputerName.Text = Dns.GetHostName();
        }

        private void wizard_Help(object sender, NavigationButtonsEventArgs e)
        {
            string url;
            // Each page index picks its own help topic in the same help document; any other index
            // falls back to the welcome topic.
            switch (wizard.SelectedPageIndex)
            {
                case 0:
                    url = Application.Current.Resources["PdfHelpWndUrl"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(Owner, url, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminWelcome);
                    break;
                case 1:
                    url = Application.Current.Resources["PdfHelpWndUrl"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(Owner, url, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminOption);
                    break;
                case 2:
                    url = Application.Current.Resources["PdfHelpWndUrl"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(Owner, url, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminLicReq);
                    break;
                case 3:
                    url = Application.Current.Resources["PdfHelpWndUrl"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(Owner, url, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminLicReqSend);
                    break;
                case 4:
                    url = Application.Current.Resources["PdfHelpWndUrl"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(Owner, url, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminComplete);
                    break;
                default:
                    url = Application.Current.Resources["PdfHelpWndUrl"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(Owner, url, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminWelcome);
                    break;
            }
        }

        private void BuySoftware_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link's absolute URI with the shell's default handler. Marking the event
            // handled keeps the window from navigating itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void wizard_Cancel(object sender, NavigationButtonsEventArgs e)
        {
            this.Close();
        }

        private void wizard_Previous(object sender, NavigationButtonsEventArgs e)
        {
            // Replaces the wizard's own previous-page target with the recorded page.
            e.SelectedPageIndex = _lastPage;
        }

        private void wizard_Next(object sender, NavigationButtonsEventArgs e)
        {
            // On entry, e.SelectedPageIndex holds the page being left; assigning it sets the page
            // to move to, which is why _lastPage copies it before each reassignment.
            switch (e.SelectedPageIndex)
            {
                case 0:
                    e.SelectedPageIndex = 1;
                    RbSerial.Focus();
                    return;

                //选项页面确认
                case 1:
                    //序列号激活
                    if (RbSerial.IsChecked == true)
                    {
                        // Inputs are trimmed before checking, so whitespace-only text counts as
                        // empty and blocks the move.
                        if (InputSerial.Text.Trim().Length <= 0)
                        {
                            MessageBox.Show(this, "请输入序列号", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }
                        if (InputUsername.Text.Trim().Length <= 0)
                        {
                            MessageBox.Show(this, "请输入用户名", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }
                        // The target page is set before the activation call, so the result page
                        // shows either the success text or the exception message.
                        _lastPage = e.SelectedPageIndex;
                        e.SelectedPageIndex = 4;
                        try
                        {
                            // RbRent.IsChecked is passed as a nullable bool. Any exception from
                            // activation lands in the catch, and its message becomes the result
                            // text.
                            SerialsHelper.ActiveSerialNumber(RbRent.IsChecked, InputSerial.Text.Trim(),
                                InputLicReqHid.Text.Trim(), InputUsername.Text.Trim());
                            LabelMessage.Content = "授权注册成功，谢谢您对该产品的支持！";
                            LabelMessage.FontSize = 26.0;
                            LabelMessage.Foreground =
                                (SolidColorBrush) new BrushConverter().ConvertFrom("#FFFFC671");
                            // Success uses the larger font and the success colour. Setting
                            // _exitApp lets wizard_Completed request a restart.
                            _exitApp = true;
                        }
                        catch (Exception ex)
                        {
                            // Failure shows the exception message in a smaller font and clears
                            // _exitApp, so finishing from here does not restart.
                            LabelMessage.Content = ex.Message;
                            LabelMessage.FontSize = 18.0;
                            LabelMessage.Foreground =
                                (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF86E6E");
                            _exitApp = false;
                        }
                    }

                    //授权申请
                    if (RbLicRequest.IsChecked == true)
                    {
                        // Choosing the request path never leads to a restart. Answering No keeps
                        // the wizard on the option page through _ignoreNext.
                        _exitApp = false;
                        if (MessageBox.Show(this, "是否填写授权申请信息？", "授权申请", MessageBoxButton.YesNo,
                                MessageBoxImage.Question) != MessageBoxResult.Yes)
                        {
                            _ignoreNext = true;
                            return;
                        }
                        _lastPage = e.SelectedPageIndex;
                        e.SelectedPageIndex = 2;
                    }

                    //引入授权文件
                    if (RbLicImport.IsChecked == true)
                    {
                        // An empty path shows a prompt and blocks the move. Otherwise the import
                        // result is shown on page 4 in the same way as serial activation.
                        if (InputLicenseFile.Text.Trim().Length > 0)
                        {
                            _lastPage = e.SelectedPageIndex;
                            e.SelectedPageIndex = 4;
                            try
                            {
                                SerialsHelper.ImportLicenseFile(InputLicenseFile.Text.Trim());
                                LabelMessage.Content = "谢谢您对我们产品的支持！";
                                LabelMessage.FontSize = 26.0;
                                LabelMessage.Foreground =
                                    (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFFC671");
                                _exitApp = true;
                            }
                            catch (Exception ex)
                            {
                                LabelMessage.Content = ex.Message;
                                LabelMessage.FontSize = 18.0;
                                LabelMessage.Foreground =
                                    (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF86E6E");
                                _exitApp = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, "请选择授权文件", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }
                    }

                    //重新激活
                    if (RbReactive.IsChecked == true)
                    {
                        // An empty reactivation code blocks the move. Otherwise the reactivation
                        // result is shown on page 4 with the same success and failure styling.
                        if (InputReactive.Text.Trim().Length > 0)
                        {
                            _lastPage = e.SelectedPageIndex;
                            e.SelectedPageIndex = 4;
                            try
                            {
                                SerialsHelper.Reactive(InputReactive.Text.Trim());
                                LabelMessage.Content = "重新激活成功，谢谢您对该产品的支持！";
                                LabelMessage.FontSize = 26.0;
                                LabelMessage.Foreground =
                                    (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFFC671");
                                _exitApp = true;
                            }
                            catch (Exception ex)
                            {
                                LabelMessage.Content = ex.Message;
                                LabelMessage.FontSize = 18.0;
                                LabelMessage.Foreground =
                                    (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF86E6E");
                                _exitApp = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, "请输入重新激活码", "提示", MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }
                    }
                    // Reached after a branch has set its target. If no option is checked, no
                    // branch runs and the wizard's own target is left unchanged.
                    break;

                //授权申请
                case 2:
                    // Checks run in order and stop at the first failure: email and user name are
                    // required, the user name may have at most 16 characters, the organization at
                    // most 256 and the phone at most 32, all counted after trimming. For example,
                    // a 17-letter name with spaces around it still trims to 17 and is rejected.
                    if (InputLicReqEmail.Text.Trim().Length <= 0)
                    {
                        MessageBox.Show(this, "联系邮箱为必填项", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }
                    if (InputLicReqUserName.Text.Trim().Length <= 0)
                    {
                        MessageBox.Show(this, "请输入用户名", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }
                    if (InputLicReqUserName.Text.Trim().Length > 16)
                    {
                        MessageBox.Show(this, "用户名不能超过16个字符", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }
                    if (InputLicReqOrgName.Text.Trim().Length > 256)
                    {
                        MessageBox.Show(this, "单位名称不能超过256个字符", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }
                    if (InputLicReqTel.Text.Trim().Length > 32)
                    {
                        MessageBox.Show(this, "电话不能超过32个字符", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }
                    _lastPage = e.SelectedPageIndex;
                    e.SelectedPageIndex = 3;
                    _exitApp = false;
                    return;

                // The send page has no checks here, so the wizard's own target is kept.
                case 3:
                    break;

                default:
                    // Any page index outside 0 to 3 raises an exception.
                    throw new Exception("未知的向导页");
            }
        }


        private void wizard_Completed(object sender, WizardCompletedEventArgs e)
        {
            // Finishing on the send page never restarts; on any other page the restart follows
            // _exitApp.
            if (wizard.SelectedPageIndex == 3)
            {
                _isRestart = false;
            }
            else if (_exitApp)
            {
                _isRestart = true;
            }
            else
            {
                _isRestart = false;
            }
            this.Close();
        }

        private void RbOptions_Changed(object sender, RoutedEventArgs e)
        {
            // The handler can fire while the XAML is still loading, before later controls exist,
            // so each group is touched only once its control is present. The serial input, user
            // name and rent or forever choice are enabled only while the serial option is checked.
            if (InputSerial != null || InputUsername != null)
            {
                if (RbSerial.IsChecked == true)
                {
                    if (InputSerial != null)
                        InputSerial.IsEnabled = true;
                    InputUsername.IsEnabled = true;
                    RbRent.IsEnabled = true;
                    RbForever.IsEnabled = true;
                }
                else
                {
                    if (InputSerial != null)
                        InputSerial.IsEnabled = false;
                    InputUsername.IsEnabled = false;
                    RbRent.IsEnabled = false;
                    RbForever.IsEnabled = false;
                }
            }
            // The license file path and its browse button are enabled only while the import option
            // is checked.
            if (ButtonBrowser != null)
            {
                if (RbLicImport.IsChecked == true)
                {
                    InputLicenseFile.IsEnabled = true;
                    ButtonBrowser.IsEnabled = true;
                }
                else
                {
                    InputLicenseFile.IsEnabled = false;
                    ButtonBrowser.IsEnabled = false;
                }
            }
            // The reactivation code input is enabled only while the reactivation option is
            // checked.
            if (InputReactive != null)
            {
                if (RbReactive.IsChecked == true)
                    InputReactive.IsEnabled = true;
                else
                    InputReactive.IsEnabled = false;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Lets the user pick a file with the license extension. The chosen path is trimmed
            // into the input that page 1 later imports.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = LicenseConsts.LicenseExtFilename;
            openFileDialog.Title = "请选择授权文件";
            openFileDialog.Filter = "授权文件|*." + LicenseConsts.LicenseExtFilename;
            if (openFileDialog.ShowDialog() == true)
            {
                var value = openFileDialog.FileName;
                InputLicenseFile.Text = value.Trim();
            }
        }

        private void Wizard_OnSelectionChanging(object sender, SelectedPageChangingEventArgs e)
        {
            // Cancels exactly one page change per flag set, then clears the flag so the next Next
            // or Back proceeds normally.
            if (_ignoreNext)
            {
                e.Cancel = true;
                _ignoreNext = false;
            }
        }

        private void ButtonSendLicreq_Click(object sender, RoutedEventArgs e)
        {
            // The order number is required and limited to 256 characters after trimming; it is
            // checked here, not on page 2.
            if (InputLicReqOrderNo.Text.Trim().Length <= 0)
            {
                MessageBox.Show(this, "请输入授权申请书流水号", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            else
            {
                if (InputLicReqOrderNo.Text.Trim().Length > 256)
                {
                    MessageBox.Show(this, "授权申请书流水号不能超过256个字符", "提示", MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return;
                }
            }
            var email = InputLicReqEmail.Text.Trim();
            if (MessageBox.Show("将向 " + email + " 发送序列号申请书流水号，确认发送请求？", "请求许可证",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                try
                {
                    // The wait cursor is restored on both the success and failure paths. On
                    // failure the exception detail is dropped and only a generic message is shown.
                    this.Cursor = Cursors.Wait;
                    // Sends the hardware id, computer name, email, user name, organization, phone
                    // and order number, each one trimmed.
                    SerialsHelper.SendLicReq(InputLicReqHid.Text.Trim(),
                        InputLicReqComputerName.Text.Trim(), InputLicReqEmail.Text.Trim(),
                        InputLicReqUserName.Text.Trim(), InputLicReqOrgName.Text.Trim(), InputLicReqTel.Text.Trim(), InputLicReqOrderNo.Text.Trim());
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("序列号申请成功！" + "序列号申请单已发送到您的申请邮箱", "序列号申请", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                catch (Exception)
                {
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("序列号申请失败！", "序列号申请", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ButtonSaveLicreqInfo_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = LicenseConsts.LicenseExtFilename;
            saveFileDialog.Title = "保存授权申请书流水号";
            saveFileDialog.Filter = "文本文件|*." + LicenseConsts.LicReqExtFilename;
            if (saveFileDialog.ShowDialog() == true)
            {
                var licenseFile = saveFileDialog.FileName;
                // Builds key=value lines joined by CRLF with no trailing line break, starting with
                // the running assembly's version followed by the request fields in page order.
                var str = "Version=" + Assembly.GetExecutingAssembly().GetName().Version + "\r\n" +
                          "MachineId=" + InputLicReqHid.Text.Trim() + "\r\n" +
                          "ComputerName=" + InputLicReqComputerName.Text.Trim() + "\r\n" +
                          "Email=" + InputLicReqEmail.Text.Trim() + "\r\n" +
                          "UserName=" + InputLicReqUserName.Text.Trim() + "\r\n" +
                          "Organization=" + InputLicReqOrgName.Text.Trim() + "\r\n" +
                          "Tel=" + InputLicReqTel.Text.Trim();
                // The boolean result of SaveTxtFile chooses between the success and failure
                // messages.
                if (SerialsHelper.SaveTxtFile(licenseFile, str))
                {
                    MessageBox.Show("授权申请信息保存成功",
                        "序列号申请", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    MessageBox.Show("保存授权申请书流水号失败",
                        "序列号申请", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
    }
}
