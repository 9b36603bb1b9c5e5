/*
 * Turns a bound boolean into one of two display texts from the application's resource dictionary.
 * True gives the first key's text, and false or null gives the second.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Common.CalculationGlobal;

namespace yaanp.UiUtilities
{
    public class BooleanToSatisfyTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = null;
            bool b = value != null && (bool)value;
            // Both texts are fetched on every call, even the one that is not returned, so both
            // keys must resolve.
            string validText = ((Application.Current).Resources)["满足约束"].ToString();
            string invalidText = ((Application.Current).Resources)["不满足约束"].ToString();
            if (b) {s = validText; }
            else {s = invalidText; }
            return s;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
