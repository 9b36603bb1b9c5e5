/*
 * Turns a WPF Color into a SolidColorBrush, for one-way bindings.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;


namespace FensaZa
{
    [ValueConversion(typeof(string), typeof(Brush))]
    public class Color2BrushConverter : IValueConverter
    {
        #region Public Methods
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Any value that is not a Color, null included, gives a black brush instead of failing
            // the binding.
            if (value is Color)
            {
                return new SolidColorBrush((Color)value);
            }
            return new SolidColorBrush(Colors.Black);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Brushes are never converted back, so a two-way binding throws here.
            throw new NotSupportedException();
        }
        #endregion Public Methods
    }
}
