/*
 * Picks a brush for a bound double: above 0.1 gives red, and 0.1 or less gives green.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Common.CalculationGlobal;
using System.Windows;

namespace yaanp.UiUtilities
{
    public class ConsistenceDoubleToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color c;
            // The test is strict, so exactly 0.1 is green. A null or boxed non-double throws on
            // the cast.
            if ((double)value > 0.1) { c = Colors.Red; } else { c = Colors.Green; }
            
            return new SolidColorBrush(c);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
