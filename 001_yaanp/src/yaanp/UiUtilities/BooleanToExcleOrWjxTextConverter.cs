/*
 * Picks one of two display strings from a bound bool, with null counted as false. Both strings are
 * read from the application-wide resource dictionary on every call, so the shown text follows
 * whatever resources are loaded when the binding updates.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class BooleanToExcleOrWjxTextConverter : IValueConverter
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
            // Both lookups run before the branch, so each key must be present in
            // Application.Current.Resources even when only one text is shown; the text comes from
            // ToString on the stored resource.
            var excletxt = System.Windows.Application.Current.Resources["BooleanToExcleOrWjxTextConverter_excletxt"].ToString();
            var wjxtxt = System.Windows.Application.Current.Resources["BooleanToExcleOrWjxTextConverter_wjxtxt"].ToString();
            if (b)
            {
                text = excletxt;
            }
            else
            {
                // Both false and null values end up here.
                text = wjxtxt;
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
