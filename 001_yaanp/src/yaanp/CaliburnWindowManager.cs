using System.Windows;

namespace yaanp
{
    /// <summary>
    /// The alert the matrix view shows (ResultChartCtrl.13): the message and title stand in the application
    /// resources under the keys it is given.
    /// </summary>
    public static class CaliburnWindowManager
    {
        public static MessageBoxResult Alert(string messageKey, string titleKey, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(Application.Current.Resources[messageKey]?.ToString(), Application.Current.Resources[titleKey]?.ToString(), button, icon);
        }
    }
}
