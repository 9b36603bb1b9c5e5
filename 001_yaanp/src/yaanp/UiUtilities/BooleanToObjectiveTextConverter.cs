/*
 * Shows one of two resource-defined texts for a bound bool, with null handled as false;
 * ConvertBack throws NotSupportedException, which keeps the binding one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class BooleanToObjectiveTextConverter : IValueConverter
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
            // Both strings are fetched from Application.Current.Resources on each conversion, so
            // changing those entries at runtime changes the text on the next update. Both keys are
            // needed, even when only one text is shown.
            var yestipstxt =System.Windows.Application.Current.Resources["BooleanToObjectiveTextConverter_yes"].ToString();
            var notipstxt = System.Windows.Application.Current.Resources["BooleanToObjectiveTextConverter_no"].ToString();
            
            if (b)
            { text = yestipstxt; }
            else
            { text = notipstxt; }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
