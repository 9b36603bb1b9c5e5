namespace dorsarix.FunctionDialogs {
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    using System.Windows.Navigation;

    using LicenseHelper;



    public partial class WindowAbout : Window {

        /// <summary>
        /// Set only by the detailed constructor; stays null when the parameterless constructor is
        /// used, so the success message then omits the serial.
        /// </summary>
        private string _serial;


        public WindowAbout() {
            InitializeComponent();

            string text4 = Application.Current.Resources["VersionText"].ToString();

            string text3 = Application.Current.Resources["Copyright"].ToString();

            LabelVersion.Content = text4 + " " + Assembly.GetExecutingAssembly().GetName().Version;
            LabelCopyRight.Content = text3 + DateTime.Now.Year.ToString();
        }

        /// <summary>
        /// Callers pass null for windowsVersion to hide that label.
        /// </summary>
        public WindowAbout(bool isStdVersion, string serial, string userName, string versionText, System.DateTime expireDate, string windowsVersion) {

            InitializeComponent();

            this._serial = serial;
            // The caller's versionText goes in LabelVersion, and the assembly version moves to
            // LabelVersionNumber.
            LabelVersion.Content = versionText;

            string text4 = Application.Current.Resources["VersionText"].ToString();

            string text3 = Application.Current.Resources["Copyright"].ToString();

            LabelVersionNumber.Content = " " + text4 + " " + Assembly.GetExecutingAssembly().GetName().Version;
            LabelCopyRight.Content   = text3 + DateTime.Now.Year.ToString();

            if (windowsVersion == null) {
                LabelWinVersionNumber.Visibility = Visibility.Hidden;
            } else {
                LabelWinVersionNumber.Visibility = Visibility.Visible;
                LabelWinVersionNumber.Content = windowsVersion;

            }

            if (!isStdVersion) {
                string text5 = Application.Current.Resources["UserNameText"].ToString();
                LabelUserName.Content = text5 + userName;
            } else {
                LabelUserName.Visibility = Visibility.Hidden;
            }

            // Only expiry dates after the fixed cutoff are shown, so a default DateTime value
            // hides the label.
            if (expireDate > new System.DateTime(2000, 1, 1)) {
                LabelDate.Visibility = Visibility.Visible;
                string text7 = Application.Current.Resources["ExpireDateText"].ToString();
                LabelDate.Content= text7 + expireDate.ToShortDateString();
            } else {
                LabelDate.Visibility = Visibility.Hidden;
            }

            // Depends on the expiry branch above having set LabelDate visibility. Cases:
            // isStdVersion true hides the button; false with an expiry date shown also hides it;
            // false with no expiry date shows it.
            if (!isStdVersion && LabelDate.Visibility == Visibility.Hidden) {
                ButtonTransLicense.Visibility = Visibility.Visible;
            } else {
                ButtonTransLicense.Visibility = Visibility.Hidden;
            }

        }




        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            try {
                // Passing the absolute URI to Process.Start opens the link with the shell's
                // default handler.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            } catch (Exception) {
                MessageBox.Show(
                    "SoftwareInternetPathNotAvailableText",
                    "SoftwareInternetPathNotAvailableHeader",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand
                    );
            }
            // Marks the event handled whether or not the launch succeeded, so the navigation goes
            // no further.
            e.Handled = true;
        }

        private void ButtonTransLicense_Click(object sender, RoutedEventArgs e) {

            string text1 = Application.Current.Resources["TransLicenseConfirmText"].ToString();
            string text2 = Application.Current.Resources["TransLicenseConfirmNote"].ToString();
            string text3 = Application.Current.Resources["WarningInformationHeader"].ToString();

            // First of two Yes/No prompts; any answer other than Yes, including closing the box,
            // cancels before anything is deleted.
            if (MessageBox.Show(
                    text1 + "\n" + text2,
                    text3,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question
                    ) != MessageBoxResult.Yes) {
                return;
            }

            text1 = Application.Current.Resources["TransLicenseReconfirmText"].ToString();
            text2 = Application.Current.Resources["TransLicenseReconfirmNote"].ToString();
            text3 = Application.Current.Resources["ConfirmHeader"].ToString();

            if (MessageBox.Show(
                    text1 + "\n" + text2,
                    text3,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question
                    ) != MessageBoxResult.Yes) {
                return;
            }


            // Only a successful delete leads to the information message; a missing file or a
            // failed delete shows the error message instead.
            if (InvalidateLicense()) {
                string text4 = Application.Current.Resources["InvalidateLicenseSourceName"].ToString();
                string text5 = Application.Current.Resources["CurrentUserSerialNumberText"].ToString();
                string text6 = Application.Current.Resources["UserSerialNumberNoteHeader"].ToString();
                string text7 = Application.Current.Resources["InvalidateLicenseNoteText"].ToString();
                string text8 = Application.Current.Resources["InformationHeader"].ToString();

                // With a serial the message is source name, newline, serial label, serial, then
                // note header; without one a generic note is used.
                if (_serial != null) {

                    MessageBox.Show(
                        text4 + "\n" + text5 + _serial + text6,
                        text8,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information
                        );

                } else {
                    MessageBox.Show(
                        text4 + "\n" + text7,
                        text8,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information
                        );

                }

            } else {
                MessageBox.Show(
                    Application.Current.Resources["InvalidateLicenseText"].ToString(),
                    Application.Current.Resources["ErrorHeader"].ToString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand
                    );
            }

        }



        /// <summary>
        /// Returns true only when the licence file existed and File.Delete did not throw; any
        /// exception is caught and leaves the result false.
        /// </summary>
        private bool InvalidateLicense() {
            bool returnValue = false;

            if (File.Exists(LicenseConsts.LicenseFilePathname)) {
                try {
                    File.Delete(LicenseConsts.LicenseFilePathname);
                    returnValue = true;
                } catch (System.Exception) {

                }
            }

            return returnValue;
        }
    }
}
