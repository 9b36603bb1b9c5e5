/*
 * Two WPF converters that turn a double into display text. The first shows it as a percentage. The
 * second shows it as an AnpLib Fraction, with resource texts for very negative values. Both return
 * the integer 0 for null input and resource text for any value that is not a double. Converting
 * back works only from an int, which is widened to double; any other type throws with a resource
 * message.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(double), typeof(int))]
    public class CoVarToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // A null value yields the boxed integer 0, not text.
                return 0;
            }

            // Only an exact double passes this check, so a boxed int or float gets the resource
            // text instead of a percentage.
            if (value.GetType() != typeof(double))
            {
                return Application.Current.Resources["String.Function.CoVarToTextConverter.Smalled"].ToString();
            }

            // For example, 0.125 becomes 12.5 and is shown as "12.5%". Parameterless ToString
            // formats with the current thread culture, not the culture argument.
            var tmp = (double)value * 100;

            return tmp.ToString() + @"%";
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            // For example, a boxed 5 returns 5.0, while the string "5" throws.
            if (value.GetType() != typeof(int))
            {
                throw new InvalidOperationException(
                    (string)Application.Current.Resources["String.Function.CoVarToText.Exception"]);
            }

            var tmp = (int)value;
            return (double)tmp;
        }
    }

    [ValueConversion(typeof(double), typeof(int))]
    public class PwValueDoubleToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            if (value.GetType() != typeof(double))
            {
                return Application.Current.Resources["String.Function.PwValueDoubleToText.OutOfRange"].ToString();
            }

            var tmp = (double)value;

            // Values below -666666 never reach the fraction: -700000 shows the less-than text and
            // -900000 the out-of-range text.
            if (tmp < -666666)
            {
                if (tmp < -899999)
                {
                    return Application.Current.Resources["String.Function.PwValueDoubleToText.OutOfRange"].ToString();
                }
                return Application.Current.Resources["String.Function.PwValueDoubleToText.Lessthan"].ToString();
            }

            // All other values, including every non-negative one, are formatted by AnpLib's
            // Fraction using FuncImportance.NumberListUseAtFraction.
            return new AnpLib.Utilities.Fraction(tmp, FuncImportance.NumberListUseAtFraction, true).ToString();
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            if (value.GetType() != typeof(int))
            {
                throw new InvalidOperationException(
                    (string)Application.Current.Resources["String.Function.CoVarToText.Exception"]);
            }

            var tmp = (int)value;
            return (double)tmp;
        }
    }
}
