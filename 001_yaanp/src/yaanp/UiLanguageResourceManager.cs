using System.Resources;
using System.Windows;

namespace yaanp
{
    /// <summary>
    /// The UI-string lookup MainViewModel.61/.63 call as UiLanguageResourceManager.ResourceManager.GetString(key),
    /// The strings are the program's own
    /// (the StrRes dictionaries merged into Application.Current.Resources); a key without a string gives the
    /// key itself back, which the callers take as "untranslated".
    /// </summary>
    public static class UiLanguageResourceManager
    {
        public static ResourceManager ResourceManager { get; } = new ApplicationStringResourceManager();

        private sealed class ApplicationStringResourceManager : ResourceManager
        {
            public override string GetString(string name)
            {
                return Application.Current?.TryFindResource(name) as string ?? name;
            }
        }
    }
}
