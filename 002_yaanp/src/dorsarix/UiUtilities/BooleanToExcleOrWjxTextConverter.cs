/*
 * Picks one of two strings from the application resource dictionary for a bound boolean. True
 * returns the ReportDomianExcle text, while false or null returns the ReportDomianWeb text. Both
 * lookups and their ToString calls run before the choice is made, so both keys must resolve on
 * every call.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls.Commands;
using Trace = System.Diagnostics.Trace;
using System.Windows.Data;
using System.Globalization;
using Const;

namespace dorsarix.UiUtilities
{
    /// <summary>
    /// A value convertor used to pick one of two resource texts according to a given boolean value.
    /// </summary>
    public class BooleanToExcleOrWjxTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string color;
            string color1;
            bool colorAlreadyRed = false;
            bool hasValue = value != null;
            if (hasValue)
            {
                // This cast throws InvalidCastException for a non-null value that is not a bool.
                colorAlreadyRed = (bool)value;
            }
            color = Application.Current.Resources[StringsResources.ReportDomianExcle].ToString();
            color1 = Application.Current.Resources[StringsResources.ReportDomianWeb].ToString();
            if (colorAlreadyRed)
            {
                return color;
            }
            return color1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
