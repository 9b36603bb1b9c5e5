/*
 * WPF converter that turns a boolean into one of two texts from the application resources, one for
 * true and one for false. It supports only one-way conversion.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class BooleanToSatisfyTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Both texts are looked up on every call, before the value is inspected.
            var str = Application.Current.Resources["String.Function.BooleanToSatisfyText.True"].ToString();
            string ret = Application.Current.Resources["String.Function.BooleanToSatisfyText.False"].ToString();

            bool flag;
            // A null value counts as false and yields the false text. Any value that is not a bool
            // throws on the cast below.
            if (value == null)
            {
                flag = false;
            }
            else
            {
                flag = (bool)value;
            }

            if (!flag)
            {
                return ret;
            }

            return str;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
