using yaanp.Utilities;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The application-wide lookups that MainViewModel.54 (save, save as, AHP import) reads as AppViewModel.Instance:
    /// its texts (LanguageProvider[key], the program's string resources through CultureOperator.GetString) and the
    /// user's settings (the recent-file list's file, Const.RecentFileListFile).
    /// </summary>
    public class AppViewModel
    {
        private static AppViewModel _instance;

        public static AppViewModel Instance => _instance ?? (_instance = new AppViewModel());

        public TextProvider LanguageProvider { get; } = new TextProvider();

        public Settings UserSettings { get; } = new Settings();

        public class TextProvider
        {
            public object this[string key] => CultureOperator.GetString(key);
        }

        public class Settings
        {
            public string RecentFiles => Const.RecentFileListFile;
        }
    }
}
