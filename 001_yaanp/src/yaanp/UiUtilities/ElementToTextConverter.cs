/*
 * WPF one-way converter that shows a ModelElement's MainText. A null value, or any value that is
 * not a ModelElement, gives an empty string.
 */
using AnpLib.DataStructure;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(ModelElement), typeof(string))]
    public class ElementToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }

            // The target type is checked before the value's type. A binding to a non-string
            // property therefore throws even for a ModelElement, while null returns earlier
            // without this check.
            if (targetType != typeof(string))
            {
                throw new InvalidOperationException(
                    (string)Application.Current.Resources["String.Function.ElementToText.Exception"]);
            }

            if (!(value is ModelElement element))
            {
                return "";
            }

            return element.MainText;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
