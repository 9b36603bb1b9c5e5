/*
 * Turns a Color value into a SolidColorBrush for WPF bindings, and supports only that one
 * direction.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace FensaZa
{
    [ValueConversion(typeof(String), typeof(Brush))]
    public class Color2BrushConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is System.Windows.Media.Color)
            {
                return new System.Windows.Media.SolidColorBrush((Color)value);
            }
            // Any value that is not a Color, including null or a string, gets a black brush
            // instead of failing the binding.
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back through this converter throws here, so use it only in
            // one-way bindings.
            throw new NotSupportedException();
        }
    }
}
