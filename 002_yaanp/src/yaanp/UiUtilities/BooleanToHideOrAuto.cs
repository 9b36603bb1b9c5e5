/*
 * Maps a bound boolean to a ScrollBarVisibility. True gives Auto, and false or null gives Hidden.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class BooleanToHideOrAuto : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ScrollBarVisibility visi;
            // A non-null value that is not a bool throws on the unboxing cast instead of falling
            // to Hidden.
            if (value != null && (bool)value)
            {
                visi = ScrollBarVisibility.Auto;
            }
            else
            {
                visi = ScrollBarVisibility.Hidden;
            }
            return visi;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
