/*
 * Turns a bound bool into yes or no text, looked up from the application resource dictionary by
 * fixed keys, with null read as false; the converter is for display only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class BooleanToYesNoTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text;
            bool b;
            if (value != null)
            {
                b = (bool)value; ;
            }
            else
            {
                b = false;
            }
            // The lookups run on every conversion, so swapped resources take effect on the next
            // update; both keys must exist, because each one is looked up whatever the value.
            var yetxt =System.Windows.Application.Current.Resources["BooleanToYesNoTextConverter_yes"].ToString();
            var ntxt = System.Windows.Application.Current.Resources["BooleanToYesNoTextConverter_no"].ToString();
            if (b)
            {
                text = yetxt;
            }
            else
            {
                text = ntxt;
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
