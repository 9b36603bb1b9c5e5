/*
 * Handles the main window's close prompt, the about, help and video actions, license entry and
 * transfer, and switching the interface language. The license actions and the language change can
 * end by calling TryClose and then Restart, which closes this view and starts the application
 * again. ChangeLanguage works out a language name from _selectedLanguage and passes it to
 * SetLanguage. SetLanguage sets the thread cultures and swaps the application's merged resource
 * dictionary. ChangeLanguage then stores the choice in settings, refreshes the strings built in
 * code and offers a restart.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using Caliburn.Micro;
using Common.Settings;
using fc_and_pg;
using LicenseHelper;
using Microsoft.Win32;
using yaanp.FunctionDialogs;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Runs while the main window is closing, and only asks when Dirty is set. Yes saves and
        /// lets the close go on, No closes without saving, and Cancel sets e.Cancel so the window
        /// stays open.
        /// </summary>
        public void MainWindowClosing(CancelEventArgs e)
        {
            if (Dirty)
            {
                var msg = MyResources.YouHaveUnSavedChanged.ToString();
                var t = MyResources.Title.ToString();

                System.Windows.MessageBoxResult ret = System.Windows.MessageBox.Show(_mainViewWindow, msg, t,
                  System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Question);
                if (ret == System.Windows.MessageBoxResult.Yes)
                {
                    // e.Cancel is left unset on this path, so the window closes once Save returns.
                    Save();
                }
                else if (ret == System.Windows.MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        public void RecentListItemMouseEnter(object sender)
        {
        }

        public void RecentListItemMouseLeave(object sender)
        {
        }



        /// <summary>
        /// Caliburn.Micro guard for About; because it returns true, the About action is always
        /// enabled.
        /// </summary>
        public bool CanAbout()
        {
            return true;
        }
        public void About()
        {
            // Opening the backstage and then choosing index 6 shows whichever backstage item sits
            // at that position, so this number has to follow the backstage's item order.
            _ribbonViewMain.IsBackstageOpen = true;
            _ribbonViewMain.Backstage.SelectedIndex = 6;
        }


        public void AboutVersionInfoImageMouseLeftButtonUp()
        {
            // Shown modally and owned by the model's main window, so it blocks input to the main
            // window until it closes.
            var window = new WindowVersionCompare();
            window.Owner = _model.MainWindow;
            window.ShowDialog();
        }


        public bool CanLicense() => true;
        public void LicenseClicked()
        {
            WindowSnInput window = new WindowSnInput();
            window.Owner = _mainViewWindow;
            window.ShowDialog();
            // Only a confirmed serial closes this view and restarts the application; any other
            // result leaves the running app untouched.
            if (window.SnInputOk())
            {
                TryClose();
                Restart();
            }
        }


        /// <summary>
        /// Asks for confirmation twice and then for a target file before calling InvalidateLicense.
        /// Declining either prompt or cancelling the file dialog therefore leaves the license as it
        /// was.
        /// </summary>
        public void ButtonTransferLicense()
        {
            string ret = (string)MyResources.LicenseNameIs;
            string strFormat = (string)MyResources.ClickOkToClose;
            if (System.Windows.MessageBox.Show(ret + "\n" + strFormat
                , (string)MyResources.Title,
                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            string term = (string)MyResources.TransferLicenseWarning;
            string strConfirm = (string)MyResources.SureToCloseLicense;
            string strDetail = (string)MyResources.TransferLicenseDetail;
            if (System.Windows.MessageBox.Show(term + "\n" + strDetail + (string)MyResources.TransferLicenseSeparator + strConfirm
                , (string)MyResources.TransferLicenseCaption,
                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog() { Filter = (string)MyResources.PlainTextFilter + (string)MyResources.PlainTextFilterPattern };
            sfd.FileName = (string)MyResources.TransferLicenseInTxtFile;
            if (sfd.ShowDialog() != true)
            {
                return;
            }

            string filePath = sfd.FileName;
            if (filePath == null)
            {
                return;
            }

            // A null result means the license could not be invalidated, so an error is shown and
            // no file is written.
            string strInvalidateLicense = InvalidateLicense();
            if (strInvalidateLicense is null)
            {
                System.Windows.MessageBox.Show((string)MyResources.TryCloseMIRONORByClickClose
                    , (string)MyResources.Error,
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }

            try
            {
                // Writes four lines: the begin marker followed by the assembly version, the serial
                // or an empty line, the machine name, and the string returned by
                // InvalidateLicense.
                using (Stream fs = sfd.OpenFile())
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.WriteLine((string)MyResources.TransferLicenseContentBegin
                                 + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
                    sw.WriteLine(_serial ?? "");
                    sw.WriteLine(Environment.MachineName ?? (string)MyResources.TransferLicenseContentEnable);
                    sw.WriteLine(strInvalidateLicense);
                }
            }
            catch (Exception)
            {
                // The error text includes the invalidation string, because the license is already
                // invalidated at this point and the string is not saved anywhere else. The
                // completion message below still follows.
                System.Windows.MessageBox.Show((string)MyResources.ExportLicenseFail + "\n" + strInvalidateLicense,
                    (string)MyResources.Error,
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            System.Windows.MessageBox.Show((string)MyResources.TransferLicenseDone
                , (string)MyResources.Message,
                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }







        public void ButtonMoreProfessionalInformation()
        {
            Process.Start((string)MyResources.UrlBusinessConsulting);
        }

        public void UserManual()
        {
            string strPdfFile = (string)MyResources.FceHelpFileDefaultName;
            // Opens the PDF help window at the configured start page. The file path is the startup
            // folder joined with the default help filename.
            int pageNum = Urls.HelpPageFceStartPage;

            PdfHelpWndHelper.ShowHelpWnd(_model.MainWindow, strPdfFile,
                System.Windows.Forms.Application.StartupPath + Urls.HelpFilenameDefault, pageNum);
        }

        public void VideoDemo()
        {
            try
            {
                // Shell-starts the demo address; if the launch throws, an error box is shown
                // instead of letting the exception escape.
                Process.Start(new ProcessStartInfo(Urls.VideoDemoUrl));
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show((string)MyResources.FailToStartExplorer, (string)MyResources.Title,
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        public void LicenseAdmin()
        {
            WindowLicense window = new WindowLicense();
            window.Owner = _model.MainWindow;
            // Hands the model's dirty flag and the stored expiry date to the dialog. If the dialog
            // leaves its Dirty set to true, this view closes and the application restarts.
            window.Dirty = _model.Dirty;
            window.ExpireDate = _expireDate;
            window.ShowDialog();
            if (window.Dirty == true)
            {
                TryClose();
                Restart();
            }
        }

        public void LicenseTransferHelp()
        {
            string strHelpFilename = (string)MyResources.FceHelpFileDefaultName;
            PdfHelpWndHelper.ShowHelpWnd(_model.MainWindow, strHelpFilename,
                System.Windows.Forms.Application.StartupPath + Urls.HelpFilenameOfTransferLicense,
                Urls.HelpPageOfTransferLicense);
        }

        /// <summary>
        /// fileName is a display name. The Chinese name is mapped to its file name and its cultures
        /// are set. English and the other language keep their name as the file name and only set
        /// cultures. Any other value sets no culture and is used as the file name directly.
        /// </summary>
        private void SetLanguage(string fileName)
        {
            string lang = fileName;
            if (lang == (string)MyResources.CnSimplifiedChinese)
            {
                lang = (string)MyResources.CnSimplifiedChineseFile;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            }
            else if (lang == (string)MyResources.USEnglish)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
            else if (lang == (string)MyResources.OtherLanguage)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo((string)MyResources.OtherLanguageCulture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo((string)MyResources.OtherLanguageCulture);
            }

            ResourceDictionary langRd = null;
            try
            {
                // Builds a relative pack path from the folder, the file name and the extension.
                // For example, with the file name "x" the path is the folder, then "x", then the
                // extension.
                langRd = Application.LoadComponent(new Uri((string)MyResources.LanguageFolder + lang + (string)MyResources.LanguageFileExtension, UriKind.Relative)) as ResourceDictionary;
            }
            catch (Exception ex)
            {
                // Shows the error owned by the main window when it exists, and unowned otherwise.
                // langRd stays null, so the current dictionaries are kept.
                if (_mainViewWindow != null)
                {
                    System.Windows.MessageBox.Show(_mainViewWindow,
                        "Load language failed." + ex.Message
                        + "\nStack:" + ex.StackTrace
              , (string)MyResources.Title,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                } else
                {
                    System.Windows.MessageBox.Show(
                        "Load language failed." + ex.Message
                        + "\nStack:" + ex.StackTrace
              , (string)MyResources.Title,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            if (langRd != null)
            {
                if (Application.Current.Resources.MergedDictionaries.Count > 0)
                {
                    // Every merged dictionary is removed, not only an earlier language one, so the
                    // application's merged resources afterwards contain only the new language
                    // dictionary.
                    Application.Current.Resources.MergedDictionaries.Clear();
                }
                Application.Current.Resources.MergedDictionaries.Add(langRd);
            }
        }

        private void ChangeLanguage()
        {
            string lang = "";
            // When both language radio flags are set at once, the change is skipped entirely.
            if (_isRadioButtonLanguageChineseChecked && _isRadioButtonLanguageEnglishChecked)
            {
                return;
            }

            switch (_selectedLanguage)
            {
                case 0:
                    lang = (string)MyResources.CnSimplifiedChinese;
                    break;
                case 1:
                    lang = (string)MyResources.USEnglish;
                    break;
                case 2:
                    lang = (string)MyResources.OtherLanguage;
                    break;
                default:
                    // An unexpected index passes the Chinese file name straight through.
                    // SetLanguage then loads the Chinese dictionary without changing the cultures.
                    lang = (string)MyResources.CnSimplifiedChineseFile;
                    break;
            }

            SetLanguage(lang);

            try
            {
                var st = new Settings(Settings.GetAppDataFolderPath());
                // Turns the file name back into the display name, so the setting saved for Chinese
                // is the same whether the index was 0 or out of range.
                if (lang == (string)MyResources.CnSimplifiedChineseFile)
                    lang = (string)MyResources.CnSimplifiedChinese;
                st.Set((string)MyResources.DefaultLanguageSettings, lang);
            }
            catch (Exception)
            {
                if (_mainViewWindow != null)
                {
                    System.Windows.MessageBox.Show(_mainViewWindow, (string)MyResources.FailToSaveDefaultLanguage, (string)MyResources.Title,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                else
                {
                    System.Windows.MessageBox.Show((string)MyResources.FailToSaveDefaultLanguage, (string)MyResources.Title,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                // Returning here skips the string refresh and the restart prompt, although
                // SetLanguage has already swapped the dictionary.
                return;
            }

            // Pane headers and other strings are built in code rather than bound, so they are
            // reapplied here after the dictionary swap.
            ApplyDockingPaneHeaderLangString();
            ApplyNoneUiLangString();

            // The restart offer needs an owner window. Without one the language stays changed and
            // no restart happens.
            if (_mainViewWindow != null)
            {
                string key = MyResources.ChangeLanguageWillCloseTool.ToString();
                string t = MyResources.Title.ToString();
                if (System.Windows.MessageBox.Show(_mainViewWindow, key, t,
                    System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    TryClose();
                    Restart();
                }
            }
        }
    }
}
