using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Common.Managers;
using Common.Settings;
using dorsarix.Common;
using dorsarix.DataStructures;
using dorsarix.Helpers;
using dorsarix.Models;

namespace dorsarix.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public bool IsGreenTheme
        {
            get { return _isGreenTheme; }
            set
            {
                // Returning early on an unchanged value stops a binding from re-applying the
                // theme, re-saving and prompting again.
                if (value == _isGreenTheme)
                {
                    return;
                }
                _isGreenTheme = value;
                NotifyOfPropertyChange(() => IsGreenTheme);
                // Clearing the flag only stores it and raises the notification, with no save or
                // restart prompt.
                if (!_isGreenTheme)
                {
                    return;
                }
                SetThemeOffice2016Green();
                //保存主题设置.
                try
                {
                    // Any exception from building the Settings object or from Set is caught below,
                    // so the theme already applied above stays in effect even when saving fails.
                    new Settings($"{FileNames.FolderNameUserSetting}{FileNames.FolderNameSettingXml}").Set(
                        SettingGroupNames.ThemeSelect, SettingNames.IsGreenTheme);
                }
                catch (Exception)
                {
                    var error = LanguageHelper.GetLocalizedString("SettingsSaveError").ToString();
                    var errorSavingSettings =
                        LanguageHelper.GetLocalizedString("ErrorSavingSettings").ToString();
                    var errorDirectoryTip =
                        LanguageHelper.GetLocalizedString("ErrorDirectoryPermissionTip").ToString();

                    var achi = LanguageHelper.GetLocalizedString("ErrorDirectory").ToString();
                    // The message joins three localized strings with line breaks, and the last
                    // break is followed by a space before the directory text.
                    MessageBox.Show(
                        errorSavingSettings + "\n" + errorDirectoryTip + "\n " + achi,
                        error,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Without a known main window the restart question is skipped, leaving the new
                // theme applied and saved but with no restart offered.
                if (_mainViewWindow != null)
                {
                    var title = LanguageHelper.GetLocalizedString("ThemeModify").ToString();

                    var mess = LanguageHelper.GetLocalizedString("ThemeModifyRestart").ToString();

                    // The box is owned by the main window, so it stays modal to it, and only a Yes
                    // answer closes the screen and restarts.
                    if (MessageBox.Show(_mainViewWindow, mess, title, MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The screen is asked to close before Restart is called.
                        TryClose();
                        Restart();
                    }
                }
            }
        }

        public bool IsPurpleTheme
        {
            get { return _isPurpleTheme; }
            set
            {
                // Same flow as IsGreenTheme, with the purple theme and the IsPurpleTheme setting
                // name.
                if (value==_isPurpleTheme)
                {
                    return;
                }
                _isPurpleTheme = value;
                NotifyOfPropertyChange(() => IsPurpleTheme);
                if (!_isPurpleTheme)
                {
                    return;
                }
                SetThemeOffice2016Purple();
                //保存主题设置.
                try
                {
                    // The save targets the same group and path as the other themes, so only the
                    // setting name passed as the second argument differs.
                    new Settings($"{FileNames.FolderNameUserSetting}{FileNames.FolderNameSettingXml}").Set(
                        SettingGroupNames.ThemeSelect, SettingNames.IsPurpleTheme);
                }
                catch (Exception)
                {
                    var error = LanguageHelper.GetLocalizedString("SettingsSaveError").ToString();
                    var errorSavingSettings =
                        LanguageHelper.GetLocalizedString("ErrorSavingSettings").ToString();
                    var errorDirectoryTip =
                        LanguageHelper.GetLocalizedString("ErrorDirectoryPermissionTip").ToString();

                    var achi = LanguageHelper.GetLocalizedString("ErrorDirectory").ToString();
                    MessageBox.Show(
                        errorSavingSettings + "\n" + errorDirectoryTip + "\n " + achi,
                        error,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (_mainViewWindow != null)
                {
                    var title = LanguageHelper.GetLocalizedString("ThemeModify").ToString();

                    var mess = LanguageHelper.GetLocalizedString("ThemeModifyRestart").ToString();
                    if (MessageBox.Show(_mainViewWindow, mess, title, MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        TryClose();
                        Restart();
                    }
                }
            }
        }

        public bool IsRedTheme
        {
            get { return _isRedTheme; }
            set
            {
                // Same flow as IsGreenTheme, with the red theme and the IsRedTheme setting name.
                if (value == _isRedTheme)
                {
                    return;
                }
                _isRedTheme = value;
                NotifyOfPropertyChange(() => IsRedTheme);
                if (!_isRedTheme)
                {
                    return;
                }
                SetThemeOffice2016Red();
                //保存主题设置.
                try
                {
                    new Settings($"{FileNames.FolderNameUserSetting}{FileNames.FolderNameSettingXml}").Set(
                        SettingGroupNames.ThemeSelect, SettingNames.IsRedTheme);
                }
                catch (Exception)
                {
                    var error = LanguageHelper.GetLocalizedString("SettingsSaveError").ToString();
                    var errorSavingSettings =
                        LanguageHelper.GetLocalizedString("ErrorSavingSettings").ToString();
                    var errorDirectoryTip =
                        LanguageHelper.GetLocalizedString("ErrorDirectoryPermissionTip").ToString();

                    var achi = LanguageHelper.GetLocalizedString("ErrorDirectory").ToString();
                    MessageBox.Show(
                        errorSavingSettings + "\n" + errorDirectoryTip + "\n " + achi,
                        error,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (_mainViewWindow != null)
                {
                    var title = LanguageHelper.GetLocalizedString("ThemeModify").ToString();

                    var mess = LanguageHelper.GetLocalizedString("ThemeModifyRestart").ToString();

                    if (MessageBox.Show(_mainViewWindow, mess, title, MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        TryClose();
                        Restart();
                    }
                }
            }
        }
        

        public string SoftwareUsernameString
        {
            get
            {
                // A null user name is shown as an empty string, so the binding never receives
                // null.
                if (_userName != null)
                {
                    return _userName;
                }
                return "";
            }
        }

        public string SoftwareSnString
        {
            get
            {
                // A null serial is likewise shown as an empty string.
                if (_serial != null)
                {
                    return _serial;
                }
                return "";
            }
        }

        public string SoftwareExpireDateString
        {
            get
            {
                // Any year up to 1999 counts as malformed, which includes an unset DateTime with
                // year 1, so the localized "Badlyformedserial" text is shown instead of a date. A
                // later year is formatted with the current culture's short date pattern.
                if (_expireDate.Year > 1999)
                {
                    return _expireDate.ToShortDateString();
                }
                else
                {
                    return LanguageHelper.GetLocalizedString("Badlyformedserial").ToString();
                }
            }
        }

        public string SoftwareVersionString
        {
            get
            {
                // The free check comes first, so a free copy shows "Free" even when _versionString
                // holds a value.
                if (IsFree)
                {
                    return LanguageHelper.GetLocalizedString("Free").ToString();
                }
                else
                {
                    if (_versionString != null)
                    {
                        return _versionString;
                    }
                    else
                    {
                        return LanguageHelper.GetLocalizedString("Badlyformedserial").ToString();
                    }
                }
            }
        }

        public string SoftwareVersionNumberString
        {
            get
            {
                // The result is the localized word, a space, a backslash and then the product
                // version, for example "Version \" followed by the version text.
                var v = LanguageHelper.GetLocalizedString("Version").ToString() + " " + @"\" + $"{RevisionInformation.ProductVersion.ToString()}";

                return v;
            }
        }

        public string SoftwareCopyrightString
        {
            get
            {
                // The year is read from the clock on each get, so the text is the localized word,
                // a backslash, two spaces, "@" and the current year.
                var value= LanguageHelper.GetLocalizedString("Copyright").ToString() + @"\" + "  "+"@"+DateTime.Now.Year;

                return value;
            }
        }

        public string SoftwareMaxSurveyNumberString
        {
            // Computed afresh on every read by the model, and no change notification is raised for
            // it in this code.
            get { return _model.MaxSurveyNumberAndRecoveryPeriod().ToString(); }
        }

        public bool IsShowTransferLicense
        {
            get
            {
                // True only when the copy is not free, IsLicensedByDorsarix is false and the
                // expiry year is 1999 or earlier, the same test that marks the serial as malformed
                // above.
                if (IsFree)
                {
                    return false;
                }
                else if (IsLicensedByDorsarix)
                {
                    return false;
                }
                else if (_expireDate.Year > 1999)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }





        public bool IsOneLevelType
        {
            get { return _isOneLevelType; }
            set
            {
                // There is no equality check, so every assignment raises the notification even
                // when the value does not change.
                _isOneLevelType = value;
                NotifyOfPropertyChange(() => IsOneLevelType);
            }
        }





        public CollectionViewSource FilteredExpertResult
        {
            get { return _filteredExpertResult; }
            // The setter raises no change notification, so a binding keeps the old view source
            // after it is replaced unless it reads the property again.
            set { _filteredExpertResult = value; }
        }




    }
}
