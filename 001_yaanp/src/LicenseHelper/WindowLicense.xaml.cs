/*
 * Runs a Telerik wizard window through which the user licenses the program in one of four ways
 * chosen by radio buttons: activating a serial number with a user name, importing a license file,
 * reactivating with a code, or preparing a license request. wizard_Next checks the inputs on pages
 * 1 and 2, calls SerialsHelper for the chosen action, and sends the wizard to the result page 4 or
 * to the request pages 2 and 3. A failed check sets _ignoreNext, which Wizard_OnSelectionChanging
 * reads to cancel the pending page change and then clears. _lastPage holds the page left by the
 * last forward jump, so Previous returns there. _exitApp records whether an action succeeded, and
 * wizard_Completed turns it into IsRestart.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Wizard;
using yaanp;
using yaanp.FunctionDialogs;

namespace LicenseHelper
{
    /// <summary>
    /// WindowLicense.xaml 的交互逻辑
    /// </summary>
    public partial class WindowLicense
    {
        /// <summary>
        /// Written only in wizard_Completed, so it keeps its default false if the window is closed
        /// through Cancel.
        /// </summary>
        private bool _isRestart;

        /// <summary>
        /// 判定是否需要重启
        /// </summary>
        /// <returns></returns>
        public bool IsRestart
        {
            // Read-only; it is true only when the wizard was completed from a page other than 3
            // after a successful activation, import or reactivation.
            get { return _isRestart; }
        }

        private int _ctrlNumber;

        /// <summary>
        /// 系统点数
        /// </summary>
        public int CtrlNumber
        {
            get { return _ctrlNumber; }
            // The setter does no range check; each assignment, zero or negative included, is shown
            // as is in its label.
            set
            {
                _ctrlNumber = value;
                   TextBlockCtrlNumber.Content = _ctrlNumber.ToString();
            }
        }

        private int _networkNumber;

        /// <summary>
        /// 系统局域网数
        /// </summary>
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

        /// <summary>
        /// 每个局域网元素数
        /// </summary>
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

        /// <summary>
        /// 启用专家模式的人数
        /// </summary>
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

        /// <summary>
        /// 截止日期
        /// </summary>
        public DateTime ExpiredDate
        {
            get { return _expiredDate; }
            set
            {
                _expiredDate = value;
                // Any date before 1 Jan 2000 counts as no expiry, including default(DateTime)
                // (year 1), which shows the Text_License_Ever resource text; the return keeps the
                // date text from overwriting it.
                if (_expiredDate < new DateTime(2000, 1, 1))
                {
                    TextBlockEndDate.Content = ((ResourceDictionary)Application.Current.Resources)["Text_License_Ever"].ToString();
                    return;
                }

                   // ToShortDateString formats with the current culture, so the label text depends
                   // on the user's regional settings.
                   TextBlockEndDate.Content = _expiredDate.ToShortDateString();
            }
        }

        /// <summary>
        /// One-shot flag set by wizard_Next when a check fails or a prompt is declined; the next
        /// SelectionChanging cancels the page change and clears it, so only one navigation is
        /// blocked.
        /// </summary>
        private bool _ignoreNext;

        /// <summary>
        /// Page index before the last forward jump made in wizard_Next; forward jumps skip pages (1
        /// to 4, 1 to 2, 2 to 3), so Previous uses this instead of the adjacent index. Only one
        /// level is kept.
        /// </summary>
        private int _lastPage;

        /// <summary>
        /// True only after SerialsHelper finishes an activation, import or reactivation without
        /// throwing; set false on failure, on the license request path and when leaving page 2.
        /// </summary>
        private bool _exitApp;

        public WindowLicense()
        {
            // Must run first, because the named controls filled below are created by it.
            InitializeComponent();

               // The request number also feeds ActiveSerialNumber later, and both fields are sent
               // or saved by the license request buttons.
               InputLicReqHid.Text = License.Status.LicenseRequestNumber();
               InputLicReqComputerName.Text = Dns.GetHostName();
        }


        /// <summary>
        /// Opens the PDF help page matching the current wizard page, with this window's Owner cast
        /// to Window as the parent.
        /// </summary>
        private void wizard_Help(object sender, NavigationButtonsEventArgs e)
        {
            string helpfile;
            // Every case loads the same help file name from resources and the same default path,
            // changing only the page argument; index 0 and any index outside 0 to 4 both open the
            // welcome page.
            switch (   wizard.SelectedPageIndex)
            {
                case 0:
                    helpfile = ((ResourceDictionary)Application.Current.Resources)["Text_HelpFileName"].ToString();
                PdfHelpWndHelper.ShowHelpWnd(  (Window)          this.Owner, helpfile, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminWelcome);
                    break;
                case 1:
                    helpfile = ((ResourceDictionary)Application.Current.Resources)["Text_HelpFileName"].ToString();
                PdfHelpWndHelper.ShowHelpWnd(  (Window)          this.Owner, helpfile, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminOption);
                    break;
                case 2:
                    helpfile = ((ResourceDictionary)Application.Current.Resources)["Text_HelpFileName"].ToString();
                PdfHelpWndHelper.ShowHelpWnd(  (Window)          this.Owner, helpfile, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminLicReq);
                    break;
                case 3:
                    helpfile = ((ResourceDictionary)Application.Current.Resources)["Text_HelpFileName"].ToString();
                   PdfHelpWndHelper.ShowHelpWnd(  (Window)          this.Owner, helpfile, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminLicReqSend);
                    break;
                case 4:
                    helpfile = ((ResourceDictionary)Application.Current.Resources)["Text_HelpFileName"].ToString();
                   PdfHelpWndHelper.ShowHelpWnd(  (Window)          this.Owner, helpfile, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminComplete);
                    break;
                default:
                    helpfile = ((ResourceDictionary)Application.Current.Resources)["Text_HelpFileName"].ToString();
                   PdfHelpWndHelper.ShowHelpWnd(  (Window)          this.Owner, helpfile, Const.DocumentsFolderPath + Urls.HelpFilenameDefault, Urls.HelpPageOfLicenseAdminWelcome);
                    break;
            }
        }

        #region 购买产品

        /// <summary>
        /// Passes the link's absolute URI to the operating system shell through Process.Start;
        /// Handled is set only if the launch does not throw.
        /// </summary>
        private void BuySoftware_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception)
            {
                // Any launch failure is caught and replaced by a localized error box; the
                // exception details are dropped.
                MessageBox.Show(((ResourceDictionary)Application.Current.Resources)["Text_OpenLicenseBuyFail"]
                    .ToString(), ((ResourceDictionary)Application.Current.Resources)["Text_Tip"].ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion 购买产品

        #region 向导工具

        /// <summary>
        /// 向导退出处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizard_Cancel(object sender, NavigationButtonsEventArgs e)
        {
            // The switch has only a default branch, so Cancel closes the window from every page,
            // and IsRestart stays false.
            switch (wizard.SelectedPageIndex)
            {
                default:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// 向导后退处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizard_Previous(object sender, NavigationButtonsEventArgs e)
        {
            // Redirects Back to the page stored by the last forward jump rather than the previous
            // index; from the result page it returns to the options page 1.
            e.SelectedPageIndex = _lastPage;
        }

        /// <summary>
        /// 向导下一步处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizard_Next(object sender, NavigationButtonsEventArgs e)
        {
            // e.SelectedPageIndex comes in as the page being left, and each case overwrites it
            // with its destination.
            switch (e.SelectedPageIndex)
            {
                case 0:
                    // Moves focus to the serial option so the options page opens with a radio
                    // button selected for keyboard use.
                    e.SelectedPageIndex = 1;
                    RbSerial.Focus();
                    break;
                case 1:
                    // The four option checks are separate ifs, not else-ifs; with one radio button
                    // checked only its branch runs.
                    if (RbSerial.IsChecked == true)
                    {
                        // Trim makes a whitespace-only serial count as empty.
                        if (InputSerial.Text.Trim().Length <= 0)
                        {
                            MessageBox.Show(this,
                                ((ResourceDictionary)Application.Current.Resources)[
                                    "Text_License_SerialNone_Tip"].ToString(),
                                ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                    .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            // The target index is left unchanged here; setting _ignoreNext is what
                            // makes the following SelectionChanging cancel the move.
                            _ignoreNext = true;
                            return;
                        }

                        if (InputUsername.Text.Trim().Length <= 0)
                        {
                            MessageBox.Show(this,
                                ((ResourceDictionary)Application.Current.Resources)[
                                    "Text_License_Error_Username_Empty"].ToString(),
                                ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                    .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }

                        // Stored before the jump to page 4 so Back from the result page returns to
                        // page 1.
                        _lastPage = e.SelectedPageIndex;
                        e.SelectedPageIndex = 4;
                        try
                        {
                            // Passes the rent radio button's nullable checked state, the trimmed
                            // serial, the request number read from the request page and the user
                            // name; any exception counts as failure.
                            SerialsHelper.ActiveSerialNumber(RbRent.IsChecked, InputSerial.Text.Trim(),
                                InputLicReqHid.Text.Trim(), InputUsername.Text.Trim());
                            // Success is shown in green at 26 points and makes _exitApp true,
                            // which wizard_Completed later turns into IsRestart.
                            LabelMessage.Content = ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Active_Sucess"].ToString();
                            LabelMessage.FontSize = 26;
                            LabelMessage.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("Green");
                            _exitApp = true;
                        }
                        catch (Exception ex)
                        {
                            // The exception message is shown as is in red at 18 points; the wizard
                            // still moves to page 4 because _ignoreNext is not set.
                            LabelMessage.Content = ex.Message;
                            LabelMessage.FontSize = 18;
                            LabelMessage.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("Red");
                            _exitApp = false;
                        }
                    }

                    // The request path asks for confirmation first; any answer other than Yes
                    // blocks the move, and Yes opens the request form on page 2.
                    if (RbLicRequest.IsChecked == true)
                    {
                        // Cleared before the prompt so a request path never leads to a restart,
                        // even if an earlier action succeeded.
                        _exitApp = false;
                        if (
                                   MessageBox.Show(this,
                            ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Exit_Tip"].ToString(),
                            ((ResourceDictionary)Application.Current.Resources)["Text_Tip"].ToString(),
                            MessageBoxButton.YesNo, MessageBoxImage.Question) !=
                            MessageBoxResult.Yes)
                        {
                            _ignoreNext = true;
                            return;
                        }

                        _lastPage = e.SelectedPageIndex;
                        e.SelectedPageIndex = 2;
                    }

                    if (RbLicImport.IsChecked == true)
                    {
                        // The path usually comes from the Browse button, but typed text is
                        // accepted; only emptiness after trimming is checked here.
                        if (InputLicenseFile.Text.Trim().Length <= 0)
                        {
                            MessageBox.Show(this,
                                ((ResourceDictionary)Application.Current.Resources)[
                                    "Text_License_None_Tip"].ToString(),
                                ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                    .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }

                        _lastPage = e.SelectedPageIndex;
                        e.SelectedPageIndex = 4;
                        try
                        {
                            // Any failure while importing the file is caught below and shown on
                            // page 4 instead of propagating.
                            SerialsHelper.ImportLicenseFile(InputLicenseFile.Text.Trim());
                            LabelMessage.Content = ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Import_Sucess"].ToString();
                            LabelMessage.FontSize = 26;
                            LabelMessage.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("Green");
                            _exitApp = true;
                        }
                        catch (Exception ex)
                        {
                            LabelMessage.Content = ex.Message;
                            LabelMessage.FontSize = 18;
                            LabelMessage.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("Red");
                            _exitApp = false;
                        }
                    }

                    if (RbReactive.IsChecked == true)
                    {
                        // Same pattern as the serial branch: check the input, remember page 1, go
                        // to page 4, and report the result there.
                        if (InputReactive.Text.Trim().Length <= 0)
                        {
                            MessageBox.Show(this,
                                ((ResourceDictionary)Application.Current.Resources)[
                                    "Text_License_NotContainReactive_Tip"].ToString(),
                                ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                    .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            _ignoreNext = true;
                            return;
                        }

                        _lastPage = e.SelectedPageIndex;
                        e.SelectedPageIndex = 4;
                        try
                        {
                            SerialsHelper.Reactive(InputReactive.Text.Trim());
                            LabelMessage.Content = ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Reactive_Sucess"].ToString();
                            LabelMessage.FontSize = 26;
                            LabelMessage.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("Green");
                            _exitApp = true;
                        }
                        catch (Exception ex)
                        {
                            LabelMessage.Content = ex.Message;
                            LabelMessage.FontSize = 18;
                            LabelMessage.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("Red");
                            _exitApp = false;
                        }
                    }

                    break;
                case 2:
                    // Checks run in a fixed order and stop at the first failure: email required,
                    // user name required, user name at most 16 characters, organization at most
                    // 256, telephone at most 32. Organization and telephone may be empty.
                    if (InputLicReqEmail.Text.Trim().Length <= 0)
                    {
                        MessageBox.Show(this,
                            ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Error_Email_Empty"].ToString(),
                            ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }

                    if (InputLicReqUserName.Text.Trim().Length <= 0)
                    {
                        MessageBox.Show(this,
                            ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Error_Username_Empty"].ToString(),
                            ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }

                    // Length is counted in UTF-16 characters after trimming; a 17-character name
                    // fails, while a 16-character name padded with spaces passes.
                    if (InputLicReqUserName.Text.Trim().Length > 16)
                    {
                        MessageBox.Show(this,
                            ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Error_Username_Long"].ToString(),
                            ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }

                    if (InputLicReqOrgName.Text.Trim().Length > 256)
                    {
                        MessageBox.Show(this,
                            ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Error_Org_Long"].ToString(),
                            ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }

                    if (InputLicReqTel.Text.Trim().Length > 32)
                    {
                        MessageBox.Show(this,
                            ((ResourceDictionary)Application.Current.Resources)[
                                "Text_License_Error_Tel_Long"].ToString(),
                            ((ResourceDictionary)Application.Current.Resources)["Text_Tip"]
                                .ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                        _ignoreNext = true;
                        return;
                    }

                    // Only after every check passes does the wizard go to the send page 3, and
                    // Back from there returns to 2.
                    _lastPage = e.SelectedPageIndex;
                    e.SelectedPageIndex = 3;
                    _exitApp = false;
                    break;
                // Leaves the proposed index as the wizard supplied it; sending or saving on this
                // page is done through its own buttons.
                case 3:
                    break;
                default:
                    // Next from any other page, including the result page 4, raises an exception.
                    throw new Exception("index error");
            }
        }

        /// <summary>
        /// 向导完成处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizard_Completed(object sender, Telerik.Windows.Controls.Wizard.WizardCompletedEventArgs e)
        {
            // Page 3 never asks for a restart because no license was installed there; any other
            // page copies _exitApp. Example: a successful import ends on page 4 with _exitApp
            // true, so IsRestart becomes true.
            switch (wizard.SelectedPageIndex)
            {
                case 3:
                    _isRestart = false;
                    break;
                default:
                    _isRestart = _exitApp;
                    break;
            }

            this.Close();
        }

        /// <summary>
        /// Consumes the one-shot flag set by wizard_Next: it cancels exactly this change and clears
        /// the flag so later navigation works again.
        /// </summary>
        private void Wizard_OnSelectionChanging(object sender, SelectedPageChangingEventArgs e)
        {
            if (_ignoreNext)
            {
                e.Cancel = true;
                _ignoreNext = false;
            }
        }

        /// <summary>
        /// Enables only the inputs of the checked option and disables the rest; the null checks
        /// cover calls made before all named controls exist, as can happen while the XAML is
        /// loading.
        /// </summary>
        private void RbOptions_Changed(object sender, RoutedEventArgs e)
        {
            if (InputSerial != null || InputUsername != null)
            {
                // A null or false IsChecked falls into default, which disables the serial box, the
                // user name and both license-term buttons.
                bool? b = RbSerial.IsChecked;
                switch (b)
                {
                    case true:
                        if (InputSerial != null)
                        {
                            InputSerial.IsEnabled = true;
                        }

                        InputUsername.IsEnabled = true;
                        RbRent.IsEnabled = true;
                        RbForever.IsEnabled = true;
                        break;
                    default:
                        if (InputSerial != null)
                        {
                            InputSerial.IsEnabled = false;
                        }

                        InputUsername.IsEnabled = false;
                        RbRent.IsEnabled = false;
                        RbForever.IsEnabled = false;
                        break;
                }
            }

            if (ButtonBrowser != null)
            {
                // The import group (file box and Browse button) is tied to RbLicImport and keyed
                // on ButtonBrowser having been created.
                bool? b1 = RbLicImport.IsChecked;
                switch (b1)
                {
                    case true:
                        InputLicenseFile.IsEnabled = true;
                        ButtonBrowser.IsEnabled = true;
                        break;
                    default:
                        InputLicenseFile.IsEnabled = false;
                        ButtonBrowser.IsEnabled = false;
                        break;
                }
            }

            if (InputReactive != null)
            {
                // The reactivation code box is enabled only while RbReactive is checked.
                bool? b2 = RbReactive.IsChecked;
                switch (b2)
                {
                    case true:
                        InputReactive.IsEnabled = true;
                        break;
                    default:
                        InputReactive.IsEnabled = false;
                        break;
                }
            }
        }

        #endregion 向导工具

        #region 已有许可证

        /// <summary>
        /// Lets the user pick a license file and writes the trimmed path into InputLicenseFile;
        /// cancelling the dialog leaves the current text unchanged.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var openFileDlg = new Microsoft.Win32.OpenFileDialog();

            openFileDlg.Title = ((ResourceDictionary)Application.Current.Resources)["Text_License_Find_Tip"].ToString();
            // Set filter for file extension and default file extension 


            openFileDlg.DefaultExt = LicenseConsts.LicenseExtFilename;
            // The filter takes the form "description(*ext)|*ext": the part before the pipe is the
            // visible label, and the part after it is the pattern the dialog matches.
            openFileDlg.Filter = (((ResourceDictionary)Application.Current.Resources)["Text_License_Filter"].ToString()+@"(*"+LicenseConsts.LicenseExtFilename+")|*" + LicenseConsts.LicenseExtFilename);


            // Display OpenFileDialog by calling ShowDialog method 
            bool? result = openFileDlg.ShowDialog();


            // Get the selected file name and display in a TextBox 
            if (   result == true)
            {
                // Open document 
                string filename = openFileDlg.FileName;
                InputLicenseFile.Text = filename.Trim();
            }
        }

        #endregion 已有许可证

        #region 许可证请求

        /// <summary>
        /// Sends the license request: the order number must be 1 to 256 characters after trimming,
        /// then the user confirms the target email, then SerialsHelper.SendLicReq gets every
        /// trimmed field.
        /// </summary>
        private void ButtonSendLicreq_Click(object sender, RoutedEventArgs e)
        {
            switch (InputLicReqOrderNo.Text.Trim().Length)
            {
                case 0:
                    MessageBox.Show(this,
                        ((ResourceDictionary)Application.Current.Resources)["Text_License_Error_OrderNo_Empty"].ToString(),
                        ((ResourceDictionary)Application.Current.Resources)["Text_Tip"].ToString(), MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return;
                default:
                    // A switch on a bool with only a true case: more than 256 characters stops
                    // here, and any other length falls through to the send step.
                    switch (InputLicReqOrderNo.Text.Trim().Length>256)
                    {
                        case true:
                            MessageBox.Show(this,
                                ((ResourceDictionary)Application.Current.Resources)["Text_License_Error_OrderNo_Long"].ToString(),
                                ((ResourceDictionary)Application.Current.Resources)["Text_Tip"].ToString(),
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                    }
                    break;
            }

            string email = InputLicReqEmail.Text.Trim();
            // The prompt joins the SendTo text, the email and the AnswerAndAllow text; any answer
            // other than Yes cancels without sending.
            switch (
                  MessageBox.Show(
                    ((ResourceDictionary)Application.Current.Resources)["Text_License_SendTo"].ToString()+
                    email+
                    ((ResourceDictionary)Application.Current.Resources)["Text_License_AnswerAndAllow"].ToString(),
                    ((ResourceDictionary)Application.Current.Resources)["Text_Tip"].ToString(),
                    MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    break;
                default:
                    return;
            }

            try
            {
                // The wait cursor is reset in both the success and the failure paths, since there
                // is no finally block.
                Cursor = Cursors.Wait;
                SerialsHelper.SendLicReq(InputLicReqHid.Text.Trim(), InputLicReqComputerName.Text.Trim(), InputLicReqEmail.Text.Trim(),
                    InputLicReqUserName.Text.Trim(), InputLicReqOrgName.Text.Trim(), InputLicReqTel.Text.Trim(),
                    InputLicReqOrderNo.Text.Trim());
                Cursor = Cursors.Arrow;
                MessageBox.Show(((ResourceDictionary)Application.Current.Resources)["Text_License_SendLicReq_Sucess"].ToString(),
                    ((ResourceDictionary)Application.Current.Resources)["Text_Succeeded"].ToString(), MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            catch (Exception)
            {
                // Any exception from sending leads to one generic failure message; the exception
                // details are not shown.
                Cursor = Cursors.Arrow;
                MessageBox.Show(((ResourceDictionary)Application.Current.Resources)["Text_License_SendLicReq_Fail"].ToString(),
                    ((ResourceDictionary)Application.Current.Resources)["Text_Failed"].ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        /// <summary>
        /// 保存许可证请求到文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSaveLicreqInfo_Click(object sender, RoutedEventArgs e)
        {
            // Builds alternating label and value strings: each label after the first starts with
            // the Text_Line_Feed_Two resource and ends in a full-width colon, and string.Concat
            // joins them into one text.
            var info = new[]
            {
                ((ResourceDictionary)Application.Current.Resources)["Text_License_Version"]+"：",
                Assembly.GetExecutingAssembly().GetName().Version+"",
                "" + ((ResourceDictionary)Application.Current.Resources)["Text_Line_Feed_Two"]+
                ((ResourceDictionary)Application.Current.Resources)["Text_License_HID"]+"：",
                 InputLicReqHid.Text.Trim(),
                "" + ((ResourceDictionary)Application.Current.Resources)["Text_Line_Feed_Two"]+
                ((ResourceDictionary)Application.Current.Resources)["Text_License_ComputerName"]+"：",
                 InputLicReqComputerName.Text.Trim(),
                "" + ((ResourceDictionary)Application.Current.Resources)["Text_Line_Feed_Two"]+
                ((ResourceDictionary)Application.Current.Resources)["Text_License_UserEmail"]+"：",
                 InputLicReqEmail.Text.Trim(),
                "" + ((ResourceDictionary)Application.Current.Resources)["Text_Line_Feed_Two"]+
                ((ResourceDictionary)Application.Current.Resources)["Text_License_Username"]+"：",
                 InputLicReqUserName.Text.Trim(),
                "" + ((ResourceDictionary)Application.Current.Resources)["Text_Line_Feed_Two"]+
                ((ResourceDictionary)Application.Current.Resources)["Text_License_Org"]+"：",
                 InputLicReqOrgName.Text.Trim(),
                "" + ((ResourceDictionary)Application.Current.Resources)["Text_Line_Feed_Two"]+
                ((ResourceDictionary)Application.Current.Resources)["Text_License_Tel"]+"：",
                 InputLicReqTel.Text.Trim()
            };

            var saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.Title = ((ResourceDictionary)Application.Current.Resources)["Text_License_Save_Tip"].ToString();
            saveFileDlg.DefaultExt =LicenseConsts.LicenseExtFilename;
            saveFileDlg.Filter =((ResourceDictionary)Application.Current.Resources)["Text_License_Filter"].ToString()+  @"(*"+LicenseConsts.LicReqExtFilename+")|*" + LicenseConsts.LicReqExtFilename;

            // Cancelling the dialog does nothing; otherwise the result of SaveTxtFile decides
            // which message is shown.
            bool? result = saveFileDlg.ShowDialog();
            if (result == true)
            {
                var patnFile = saveFileDlg.FileName;
                // SaveTxtFile reports success as a bool instead of throwing here, so only its
                // return value picks the success or failure message.
                if(   SerialsHelper.SaveTxtFile(patnFile, string.Concat(info)))
                {
                    MessageBox.Show(
                        ((ResourceDictionary)Application.Current.Resources)["Text_License_SaveLicReq_Sucess"].ToString(),
                        ((ResourceDictionary)Application.Current.Resources)["Text_Succeeded"].ToString(),
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                MessageBox.Show(
                    ((ResourceDictionary)Application.Current.Resources)["Text_License_SaveLicReq_Fail"].ToString(),
                    ((ResourceDictionary)Application.Current.Resources)["Text_Failed"].ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #endregion 许可证请求
    }
}
