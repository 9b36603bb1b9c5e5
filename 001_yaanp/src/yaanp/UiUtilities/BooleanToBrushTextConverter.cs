/*
 * Picks a white or black text brush from a bound bool for one-way bindings, treating a null value
 * as false so an unset source still shows black.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace yaanp.UiUtilities
{
    public class BooleanToBrushTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush b;
            bool s;
            // The null check comes before the cast, so a null source takes the false path instead
            // of being unboxed.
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
                // A new brush is created on each call rather than reused between bindings.
                b = new SolidColorBrush(Colors.White);
            }

            else
            {
                b = new SolidColorBrush(Colors.Black);
            }

            return b;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


}
