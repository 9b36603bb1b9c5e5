/*
 * Dialog shown for an application exception: the caller assigns AppException, and the continue and
 * close buttons end the dialog with DialogResult true or false. The send button mails the
 * exception along with the address the user typed, then reports success or failure through
 * localized message boxes.
 */
using System;
using System.Windows;
using Common.Net;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowExceptionReport.xaml 的交互逻辑
    /// </summary>
    public partial class WindowExceptionReport : Window
    {
        private Exception _ex;

        public Exception AppException
        {
            get { return _ex; }
            set { _ex = value; }
        }

        public WindowExceptionReport()
        {
            InitializeComponent();
            // Starts unset; the send handler checks for null and shows a warning instead of
            // sending.
            AppException = null;
        }

        private void ButtonContinue_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void ButtonSendReport_OnClick(object sender, RoutedEventArgs e)
        {
            if(_ex == null)
            {
                string warningTitle = (string) Application.Current.Resources["MessageBoxTitleError"];
                string warningMessage = (string) Application.Current.Resources["MessageBoxContentNoException"];
                MessageBox.Show(this, warningMessage, warningTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The trimmed text is passed on as it is, so empty input is not rejected here.
            string yourEmail = TextBoxEmail.Text.Trim();
            try
            {
                Email.SendExceptionMail(yourEmail, _ex);
                string title = (string) Application.Current.Resources["MessageBoxTitleUpdate"];
                string message = (string) Application.Current.Resources["MessageBoxContentErrReportSuccess"];
                MessageBox.Show(this, message, title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception)
            {
                // Any failure while sending is caught and shown as a message box. The handler
                // never closes the dialog after a send, whether it worked or not.
                string title = (string) Application.Current.Resources["MessageBoxTitleError"];
                string message = (string) Application.Current.Resources["MessageBoxContentErrReportFailure"];
                MessageBox.Show(this, message, title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
