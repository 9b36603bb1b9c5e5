/*
 * Converts a bound double to an int by truncating it, and converts an int back by widening it to
 * double.
 */
using System;
using System.Windows.Data;
using Common.CalculationGlobal;


namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(double), typeof(int))]
    public class DoubleToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Null and any value that is not a double both show as 0.
            if (value == null)
            {
                return 0;
            }
            if (value.GetType() == typeof(double))
            {
                // The cast drops the fraction toward zero, so 3.9 gives 3 and -3.9 gives -3.
                return (int)(double)value;
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }
            // Only a boxed int converts back; anything else, such as a string, throws with
            // Const.IntegerFormatError.
            if (value.GetType() != typeof(int))
            {
                throw new InvalidOperationException(Const.IntegerFormatError);
            }
            return (double)(int)value;
        }


    }
}
