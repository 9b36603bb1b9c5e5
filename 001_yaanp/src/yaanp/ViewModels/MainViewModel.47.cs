/*
 * Exposes bindable state for the main window: a busy flag, an outline toggle, five theme switches,
 * a grid collection and a license label text. Each bool setter ignores a write equal to the
 * current value and raises Caliburn.Micro's NotifyOfPropertyChange, so bound views refresh only on
 * real changes. When a theme setter is switched on, it applies that theme, records the choice
 * through a Settings object rooted at the application's startup folder, shows a message box if
 * recording throws, and then, if a main window is known, offers a restart. Switching a theme off
 * only raises the notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Caliburn.Micro;
using Common.Settings;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Bound to the bottom busy indicator; a plain flag with change notification and no side
        /// effects.
        /// </summary>
        public bool IsBusyIndicatorBottomBusy
        {
            get { return _isBusyIndicatorBottomBusy; }
            set
            {
                // Early return keeps repeated writes of the same value from raising redundant
                // PropertyChanged events.
                if (value == _isBusyIndicatorBottomBusy) return;

                _isBusyIndicatorBottomBusy = value;
                NotifyOfPropertyChange(() => IsBusyIndicatorBottomBusy);
            }
        }

        /// <summary>
        /// Plain flag with notification; nothing else in this file reacts to it.
        /// </summary>
        public bool IsOutlineEnabled
        {
            get { return _isOutlineEnabled; }
            set
            {
                if (value == _isOutlineEnabled) return;

                _isOutlineEnabled = value;
                NotifyOfPropertyChange(() => IsOutlineEnabled);
            }
        }

        /// <summary>
        /// Setting true runs the full theme flow; setting false only stores the flag and notifies.
        /// None of the other theme flags is cleared here, so any exclusivity between them has to
        /// come from the bindings.
        /// </summary>
        public bool IsOceanTheme
        {
            get { return _isOceanTheme; }
            set
            {
                if (value == _isOceanTheme) return;

                _isOceanTheme = value;
                NotifyOfPropertyChange(() => IsOceanTheme);
                // Only the switch-on path goes on, so clearing this flag when another theme is
                // picked neither re-applies a theme nor prompts for a restart.
                if (!_isOceanTheme)
                    return;

                // The theme is applied before it is recorded, so the visual change still happens
                // even if recording fails below.
                SetThemeOffice2016Ocean();

                try
                {
                    // A new Settings instance is built for each call from the folder of the
                    // running executable; the key is "Theme" and the value is this property's
                    // name, which is how the chosen theme is identified.
                    new Settings(System.Windows.Forms.Application.StartupPath).SetValueByKey("Theme", "IsOceanTheme");
                }
                catch (Exception)
                {
                    // Any exception from recording is caught here and reported, and the setter
                    // then continues to the restart prompt instead of stopping.
                    var sErrorMsgText = Application.Current.Resources["UnknownErrorOccured"].ToString();
                    var sErrorCaption = Application.Current.Resources["wxSpreadsheets"].ToString();
                    var sPleaseContact = Application.Current.Resources["PleaseContact"].ToString();
                    var sSupportMail = Application.Current.Resources["SupportMail"].ToString();

                    // The message text joins the caption, a fixed literal, the contact text, a
                    // fixed number and the support address with no separators; the
                    // UnknownErrorOccured resource becomes the window title.
                    MessageBox.Show(string.Concat(new[] { sErrorCaption, "Hata...", sPleaseContact, "+(90) 555 010 00 01", sSupportMail }), sErrorMsgText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // Without a known main window no restart is offered, so the theme stays applied
                // for the current session only.
                if (_mainViewWindow == null)
                    return;

                var sMessageBoxText = Application.Current.Resources["PleaseRestart"].ToString();
                var sCaption = Application.Current.Resources["Question"].ToString();

                // The prompt is owned by the main window, which keeps it modal to that window.
                var rs = MessageBox.Show(_mainViewWindow,
                    sMessageBoxText,
                    sCaption,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question);
                // Any answer other than Yes, including closing the dialog, leaves the app running
                // with the new theme.
                if (rs != MessageBoxResult.Yes)
                    return;

                // TryCloseAsync is started without being awaited, so Restart is called right after
                // the close is requested.
                TryCloseAsync();
                Restart();
            }
        }

        /// <summary>
        /// Same flow as IsOceanTheme, with SetThemeOffice2016Blue and the stored value
        /// "IsBlueTheme".
        /// </summary>
        public bool IsBlueTheme
        {
            get { return _isBlueTheme; }
            set
            {
                if (value == _isBlueTheme) return;

                _isBlueTheme = value;
                NotifyOfPropertyChange(() => IsBlueTheme);
                if (!_isBlueTheme)
                    return;

                // Applied before recording, as in the other theme setters.
                SetThemeOffice2016Blue();

                try
                {
                    new Settings(System.Windows.Forms.Application.StartupPath).SetValueByKey("Theme", "IsBlueTheme");
                }
                catch (Exception)
                {
                    var sErrorMsgText = Application.Current.Resources["UnknownErrorOccured"].ToString();
                    var sErrorCaption = Application.Current.Resources["wxSpreadsheets"].ToString();
                    var sPleaseContact = Application.Current.Resources["PleaseContact"].ToString();
                    var sSupportMail = Application.Current.Resources["SupportMail"].ToString();

                    MessageBox.Show(string.Concat(new[] { sErrorCaption, "Hata...", sPleaseContact, "+(90) 555 010 00 01", sSupportMail }),
                                    sErrorMsgText,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
                // With no main window the blue theme is applied but no restart is offered.
                if (_mainViewWindow == null)
                    return;

                var sMessageBoxText = Application.Current.Resources["PleaseRestart"].ToString();
                var sCaption = Application.Current.Resources["Question"].ToString();
                MessageBoxButton button = MessageBoxButton.YesNo;
                var icon = MessageBoxImage.Question;
                // Button and icon are held in locals here; the prompt is the same YesNo question
                // as in the other theme setters.
                var rs = MessageBox.Show(_mainViewWindow, sMessageBoxText, sCaption, button, icon);
                if (rs != MessageBoxResult.Yes)
                    return;

                TryCloseAsync();
                Restart();

            }
        }

        /// <summary>
        /// Same flow as IsOceanTheme, with SetThemeOffice2016Green and the stored value
        /// "IsGreenTheme".
        /// </summary>
        public bool IsGreenTheme
        {
            get { return _isGreenTheme; }
            set
            {
                if (value == _isGreenTheme) return;

                _isGreenTheme = value;
                NotifyOfPropertyChange(() => IsGreenTheme);
                if (!_isGreenTheme)
                    return;

                SetThemeOffice2016Green();

                try
                {
                    // The stored value is the property name, so renaming the property without
                    // updating this string would change what gets recorded.
                    new Settings(System.Windows.Forms.Application.StartupPath).SetValueByKey("Theme", "IsGreenTheme");
                }
                catch (Exception)
                {
                    var sErrorMsgText = Application.Current.Resources["UnknownErrorOccured"].ToString();
                    var sErrorCaption = Application.Current.Resources["wxSpreadsheets"].ToString();
                    var sPleaseContact = Application.Current.Resources["PleaseContact"].ToString();
                    var sSupportMail = Application.Current.Resources["SupportMail"].ToString();

                    MessageBox.Show(string.Concat(new[] { sErrorCaption, "Hata...", sPleaseContact, "+(90) 555 010 00 01", sSupportMail }), sErrorMsgText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (_mainViewWindow == null)
                    return;

                var sMessageBoxText = Application.Current.Resources["PleaseRestart"].ToString();
                var sCaption = Application.Current.Resources["Question"].ToString();
                var button = MessageBoxButton.YesNo;
                var icon = MessageBoxImage.Question;
                var rs = MessageBox.Show(_mainViewWindow,
                    sMessageBoxText,
                    sCaption,
                    button,
                    icon);
                if (rs != MessageBoxResult.Yes)
                    return;

                TryCloseAsync();
                Restart();
            }
        }

        /// <summary>
        /// Same flow as IsOceanTheme, with SetThemeOffice2016Purple and the stored value
        /// "IsPurpleTheme".
        /// </summary>
        public bool IsPurpleTheme
        {
            get { return _isPurpleTheme; }
            set
            {
                if (value == _isPurpleTheme) return;

                _isPurpleTheme = value;
                NotifyOfPropertyChange(() => IsPurpleTheme);
                if (!_isPurpleTheme)
                    return;

                SetThemeOffice2016Purple();

                try
                {
                    new Settings(System.Windows.Forms.Application.StartupPath).SetValueByKey("Theme", "IsPurpleTheme");
                }
                catch (Exception)
                {
                    var sErrorMsgText = Application.Current.Resources["UnknownErrorOccured"].ToString();
                    var sErrorCaption = Application.Current.Resources["wxSpreadsheets"].ToString();
                    var sPleaseContact = Application.Current.Resources["PleaseContact"].ToString();
                    var sSupportMail = Application.Current.Resources["SupportMail"].ToString();

                    MessageBox.Show(string.Concat(new[] { sErrorCaption, "Hata...", sPleaseContact, "+(90) 555 010 00 01", sSupportMail }), sErrorMsgText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (_mainViewWindow == null)
                    return;

                var sMessageBoxText = Application.Current.Resources["PleaseRestart"].ToString();
                var sCaption = Application.Current.Resources["Question"].ToString();

                var rs = MessageBox.Show(_mainViewWindow,
                    sMessageBoxText,
                    sCaption,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question);
                if (rs != MessageBoxResult.Yes)
                    return;

                TryCloseAsync();
                Restart();
            }
        }

        /// <summary>
        /// Same flow as IsOceanTheme, with SetThemeOffice2016Red and the stored value "IsRedTheme".
        /// </summary>
        public bool IsRedTheme
        {
            get { return _isRedTheme; }
            set
            {
                if (value == _isRedTheme) return;

                _isRedTheme = value;
                NotifyOfPropertyChange(() => IsRedTheme);
                if (!_isRedTheme)
                    return;

                SetThemeOffice2016Red();

                try
                {
                    new Settings(System.Windows.Forms.Application.StartupPath).SetValueByKey("Theme", "IsRedTheme");
                }
                catch (Exception)
                {
                    var sErrorMsgText = Application.Current.Resources["UnknownErrorOccured"].ToString();
                    var sErrorCaption = Application.Current.Resources["wxSpreadsheets"].ToString();
                    var sPleaseContact = Application.Current.Resources["PleaseContact"].ToString();
                    var sSupportMail = Application.Current.Resources["SupportMail"].ToString();
                    MessageBox.Show(string.Concat(new[] { sErrorCaption, "Hata...", sPleaseContact, "+(90) 555 010 00 01", sSupportMail }), sErrorMsgText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (_mainViewWindow == null)
                    return;

                var sMessageBoxText = Application.Current.Resources["PleaseRestart"].ToString();
                var sCaption = Application.Current.Resources["Question"].ToString();

                var rs = MessageBox.Show(_mainViewWindow, sMessageBoxText, sCaption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (rs != MessageBoxResult.Yes)
                    return;

                TryCloseAsync();
                Restart();
            }
        }

        /// <summary>
        /// Backing collection for a settings grid of RiItem4SettingGrid rows; edits inside the
        /// collection notify through ObservableCollection itself, while this setter covers
        /// replacing the whole collection.
        /// </summary>
        public ObservableCollection<RiItem4SettingGrid> RandomIndexes
        {
            get { return _randomIndexes; }
            set
            {
                // There is no equality guard, so assigning the same instance again still raises a
                // notification, which makes bound grids re-read it.
                _randomIndexes = value;
                NotifyOfPropertyChange(() => RandomIndexes);
            }
        }

        /// <summary>
        /// Computed on every read from IsFree: true gives the EducationMode resource text, false
        /// gives LicenseAdministration. This file raises no change notification for it, so a
        /// binding refreshes only if something else notifies LicenseAdminText when IsFree changes.
        /// </summary>
        public string LicenseAdminText => IsFree ? Application.Current.Resources["EducationMode"].ToString() : Application.Current.Resources["LicenseAdministration"].ToString();
    }
}
