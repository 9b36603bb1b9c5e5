using System.Windows;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The texts of the backstage's model check (MainViewModel.16) by key: the program's string resources.
    /// </summary>
    internal static class CommonResources
    {
        public static object GetResource(string key)
        {
            return Application.Current.TryFindResource(key) ?? key;
        }
    }
}
