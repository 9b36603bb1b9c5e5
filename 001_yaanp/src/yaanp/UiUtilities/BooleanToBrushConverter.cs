/*
 * Turns a bound boolean into a text brush for WPF bindings: true gives dark orange, and false or
 * null gives black. The conversion only works one way; ConvertBack throws.
 */
using System;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class BooleanToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush;
            // The null check comes first so that a missing value counts as false. A value that is
            // not a bool fails the unboxing cast with InvalidCastException.
            if (value == null || !(bool)value)
            {
                brush = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Colors.Black);
            }
            else
            {
                brush = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Colors.DarkOrange);
            }
            return brush;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
