using System.Windows;

namespace yaanp.Utilities
{
    /// <summary>
    /// Looks up a text of the current UI culture by its key (002 MainViewModel.18: the import messages and the
    /// statistics captions). The program's localized texts are the application resources (the StrRes
    /// dictionaries), which the other FCE pieces read with Application.Current.Resources[key].
    /// </summary>
    public static class CultureOperator
    {
        public static object GetString(string key)
        {
            return Application.Current.Resources[key];
        }
    }
}
