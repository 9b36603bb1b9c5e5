/*
 * Turns a bound boolean into a ScrollBarVisibility for WPF bindings: true gives Auto, and false or
 * null gives Hidden, with only one-way use supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace yaanp.UiUtilities
{
    public class BooleanToHideOrAuto : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ScrollBarVisibility scrollBarVisibility;
            bool temp;
            // Null counts as false, so an unset binding hides the scroll bar; a value that is not
            // a boxed bool makes the cast throw.
            if (value == null)
            {
                temp = false;
            }
            else { temp = (bool)value; }
            if (temp)
            {
                scrollBarVisibility = ScrollBarVisibility.Auto;
            }
            else
            {
                scrollBarVisibility = ScrollBarVisibility.Hidden;
            }
            return scrollBarVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
