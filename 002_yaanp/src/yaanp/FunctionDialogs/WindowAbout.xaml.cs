/*
 * An about dialog that fills its labels from application resources, the executing assembly's
 * version and constructor arguments, and offers a license transfer. The licensed constructor
 * decides which labels and the transfer button are visible, and keeps the serial in _serial for
 * the transfer handler. The transfer handler asks for two Yes answers, then calls
 * InvalidateLicense to delete the license file at LicenseConsts.LicenseFilePathname, and reports
 * success, with or without the serial, or denial. Hyperlinks open through the shell instead of
 * navigating inside the window.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using LicenseHelper;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    ///     Interaction logic for WindowAbout.xaml
    /// </summary>
    public partial class WindowAbout
    {
        /// <summary>
        /// Set only by the licensed constructor; with the parameterless constructor it stays null,
        /// so a transfer then reports without a device serial.
        /// </summary>
        private string _serial = null;

        public WindowAbout()
        {
            InitializeComponent();

            LabelVersion.Content = (string) ((Application.Current.Resources)["SoftVersion"]) +
                                   @"V" + Assembly.GetExecutingAssembly().GetName().Version;
            // The year comes from the clock each time the window opens, not from the build.
            LabelCopyRight.Content = (string) ((Application.Current.Resources)["Copyright"]) +
                                     DateTime.Now.Year;
        }

        /// <summary>
        /// Each argument drives one label's content or visibility; serial is only stored, for use
        /// by the transfer handler.
        /// </summary>
        public WindowAbout(bool isStdVersion, string serial, string userName, string versionText, DateTime expireDate,
            string windowsVersion)
        {
            InitializeComponent();

            LabelVersion.Content = versionText;
            LabelVersionNumber.Content = @"V" + (string) ((Application.Current.Resources)["SoftVersion"]) +
                                         @"V" + Assembly.GetExecutingAssembly().GetName().Version;

            LabelCopyRight.Content = (string) ((Application.Current.Resources)["Copyright"]) +
                                     DateTime.Now.Year;

            // Only null hides the label; an empty string still leaves it visible with no text.
            if (windowsVersion != null)
            {
                LabelWinVersionNumber.Visibility = Visibility.Visible;
                LabelWinVersionNumber.Content = windowsVersion;
            }
            else
            {
                LabelWinVersionNumber.Visibility = Visibility.Hidden;
            }

            if (isStdVersion)
            {
                // For the standard version the user label is hidden and its content left as is.
                LabelUserName.Visibility = Visibility.Hidden;
            }
            else
            {
                string userNameFlag = (string) ((Application.Current.Resources)["User"]);
                LabelUserName.Content = userNameFlag + userName;
            }

            // An expiry is shown only when it is later than the fixed cutoff, so default(DateTime)
            // or any earlier value hides the date label.
            if (expireDate > new DateTime(2000, 1, 1))
            {
                string dateFlag = (string) ((Application.Current.Resources)["Expire"]);
                LabelDate.Visibility = Visibility.Visible;
                LabelDate.Content = dateFlag + expireDate.ToShortDateString();
            }
            else
            {
                LabelDate.Visibility = Visibility.Hidden;
            }

            // The button appears only for a non-standard version whose date label is hidden, that
            // is, with no expiry shown; this reads the visibility set just above, so the two
            // blocks must stay in this order.
            if (isStdVersion || LabelDate.Visibility != Visibility.Hidden)
            {
                ButtonTransLicense.Visibility = Visibility.Hidden;
            }
            else
            {
                ButtonTransLicense.Visibility = Visibility.Visible;
            }

            _serial = serial;
        }


        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // The URI is handed to the shell's default handler; any exception becomes an error
                // box instead of escaping the handler.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            }
            catch (Exception)
            {
                MessageBox.Show((string) ((Application.Current.Resources)["OpenSoftwareError"]),
                    (string) ((Application.Current.Resources)["Error"]),
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Marked handled on both paths so the hyperlink never tries to navigate by itself.
            e.Handled = true;
        }

        private void ButtonTransLicense_Click(object sender, RoutedEventArgs e)
        {
            string appName = (string) ((Application.Current.Resources)["SoftVsersion"]);
            string messageTitle = (string) ((Application.Current.Resources)["Error"]);
            string space = (string) ((Application.Current.Resources)["Space"]);
            string warning = appName + space +
                             (string) ((Application.Current.Resources)["Warning"]);

            // Any answer other than Yes, in either box, returns before the license file is
            // touched.
            if (MessageBox.Show(warning, messageTitle, MessageBoxButton.YesNo,
                MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            string confirmText = (string) ((Application.Current.Resources)["TransferConfirm"]);
            string uninstallPrompt = (string) ((Application.Current.Resources)["UninstallPrompt"]);
            string confirmTitle = (string) ((Application.Current.Resources)["Confirm"]);

            if (MessageBox.Show(confirmText + space + uninstallPrompt, confirmTitle, MessageBoxButton.YesNo,
                MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;


            // Messages built below appear only after the file was actually removed.
            if (InvalidateLicense())
            {
                string message0 = (string) ((Application.Current.Resources)["Transfer1"]);
                string message2 = (string) ((Application.Current.Resources)["DeviceSerialNumber"]);
                string message3 = (string) ((Application.Current.Resources)["Transfer3"]);

                string message4 = (string) ((Application.Current.Resources)["Transfer4"]);

                string title = (string) ((Application.Current.Resources)["Transfer"]);

                // A null serial gets the shorter message that uses Transfer4 instead of the serial
                // text.
                if (_serial == null)
                {
                    MessageBox.Show(message0 + space + message4, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                string finalMessage = (message0 + space + message2 + _serial + message3);


                MessageBox.Show(finalMessage, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                // Shown both when no license file existed and when its deletion failed.
                string message01 = (string) ((Application.Current.Resources)["Deny"]);
                string title1 = (string) ((Application.Current.Resources)["Transfer"]);
                MessageBox.Show(message01, title1, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Returns true only if the file existed and File.Delete did not throw; any exception is
        /// swallowed and yields false.
        /// </summary>
        private bool InvalidateLicense()
        {
            bool invalidate = false;
            var fullPathName = LicenseConsts.LicenseFilePathname;

            if (File.Exists(fullPathName))
            {
                try
                {
                    File.Delete(fullPathName);
                    invalidate = true;
                }
                catch (Exception)
                {
                }
            }

            return invalidate;
        }
    }
}
