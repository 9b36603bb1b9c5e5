using yaanp.Utilities;

namespace Common.LocalizationHelper
{
    /// <summary>
    /// The text lookup 002 MainViewModel.27 (the FCE data file's save, save as and the recent list) calls as
    /// LocalizationHelper.GetNotTranslatedText(key): the program's string resources (CultureOperator.GetString).
    /// </summary>
    public static class LocalizationHelper
    {
        public static object GetNotTranslatedText(string key)
        {
            return CultureOperator.GetString(key);
        }
    }
}
