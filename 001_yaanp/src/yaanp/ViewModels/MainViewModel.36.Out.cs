// Out of the build: ConfirmBeforeMultiConnection and AppTitle of MainViewModel.36, moved unchanged. They read the settings
// path, setting key, message keys and title key from Keys and the texts from a Resources holder, which nothing declares
// (Application.Current.Properties holds no settings path or title). LoadSettings (.61) sets ConfirmBeforeMultiConnection.
    using Caliburn.Micro;
    using AnpLib;
    using Const = yaanp.Const;
    using Common.Settings;
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Models;
    using Telerik.Windows;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public bool ConfirmBeforeMultiConnection
        {
            set
            {
                if (value == _confirmBeforeMultiConnection)
                    return;

                // The field is updated before the save, so the in-memory choice stands even when
                // writing the setting fails.
                _confirmBeforeMultiConnection = value;

                try
                {
                    // Throws if the settings path property is absent or the file cannot be opened;
                    // any exception is reported below rather than propagated.
                    var s = new Settings(Application.Current.Properties[Keys.SettingPaths].ToString());
                    // The value is stored as the text of bool.ToString, i.e. "True" or "False".
                    s.SetValueByKey(Keys.ConfirmBeforeMultiConnection, _confirmBeforeMultiConnection.ToString());
                }
                catch (Exception)
                {
                    // The warning is built from localized resource strings, so it appears in the
                    // current interface language.
                    var title = Resources.ResourceManager.GetString(Keys.Title).ToString();
                    var txt = Resources.ResourceManager.GetString(Keys.Txt).ToString();
                    var saveSetting = Resources.ResourceManager.GetString(Keys.SaveSetting).ToString();
                    var cannotOpenMsg = Resources.ResourceManager.GetString(Keys.CannotOpenMsg).ToString();

                    MessageBox.Show(
                        string.Concat(saveSetting, Const.DoubleLine, cannotOpenMsg), $"{title} {txt}", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                }
                // The notification is raised whether or not saving succeeded.
                NotifyOfPropertyChange(() => ConfirmBeforeMultiConnection);
            }
            get { return _confirmBeforeMultiConnection; }
        }

        /// <summary>
        /// Reads from Application.Current.Properties on each access; it throws if the title key was
        /// never stored.
        /// </summary>
        public string AppTitle => Application.Current.Properties[Keys.ApplicationTitle].ToString();
    }
}
