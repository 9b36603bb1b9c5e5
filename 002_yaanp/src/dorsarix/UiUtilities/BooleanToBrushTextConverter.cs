/*
 * Converts a bound boolean into a text brush for WPF bindings: true yields a new white
 * SolidColorBrush, while false or null yields black. The conversion is one-way, and ConvertBack
 * throws NotSupportedException.
 */
using System;
using System.Windows.Media;
using Telerik.Windows.Controls.Commands;
using Trace = System.Diagnostics.Trace;
using System.Windows.Data;
using System.Globalization;
using Const;

namespace dorsarix.UiUtilities
{
    /// <summary>
    /// A value convertor used to toggle an object color according to a given boolean value.
    /// </summary>
    public class BooleanToBrushTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush color;
            if (value != null)
            {
                // A non-null value that is not a bool makes this cast throw InvalidCastException;
                // only null reaches the black fallback branch.
                var colorAlreadyRed = (bool)value;
                if (colorAlreadyRed)
                {
                    color = new SolidColorBrush(Colors.White);
                }
                else
                {
                    color = new SolidColorBrush(Colors.Black);
                }
            }
            else
            {
                color = new SolidColorBrush(Colors.Black);
            }
            return color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
