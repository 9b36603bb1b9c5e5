namespace yaanp.ViewModels
{
    /// <summary>
    /// The keys MainViewModel.36 reads: the application properties that App stores (settings path, title), the setting
    /// LoadSettings reads back, and the texts of the warning when a setting cannot be saved (Properties.Resources).
    /// </summary>
    internal static class Keys
    {
        public const string SettingPaths = "SettingPaths";
        public const string ApplicationTitle = "ApplicationTitle";
        public const string ConfirmBeforeMultiConnection = "AnpConfirmBeforeMultiConnection";
        public const string Title = "Title";
        public const string Txt = "Txt";
        public const string SaveSetting = "SaveSetting";
        public const string CannotOpenMsg = "CannotOpenMsg";
    }
}
