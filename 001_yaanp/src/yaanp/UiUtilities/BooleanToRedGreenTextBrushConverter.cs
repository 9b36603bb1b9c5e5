/*
 * Colors text green for a true binding value and red for false or null. A new SolidColorBrush is
 * built on each call, and conversion back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace yaanp.UiUtilities
{
    public class BooleanToRedGreenTextBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush b;
            bool s;
            // Null is tested before the cast, so an empty source shows red rather than being
            // unboxed.
            if (value != null)
            {
                s = (bool)value; ;
            }
            else 
            {
                s = false; 
            }
            if (s) 
            {
                b = new SolidColorBrush(Colors.Green);
            }

            else 
            {
                b = new SolidColorBrush(Colors.Red);
            }
            
            return b;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
