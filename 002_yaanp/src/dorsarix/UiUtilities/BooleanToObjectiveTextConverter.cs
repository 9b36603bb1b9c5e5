/*
 * Returns resource text for a bound boolean: true gives the ObjectiveFirstObg string, while false
 * or null gives ObjectiveSecondPerson. Both keys are looked up and converted with ToString on
 * every call before the branch, so each must resolve. ConvertBack throws, so this converter is
 * one-way only.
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
    public class BooleanToObjectiveTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string color;
            string color1;
            var colorAlreadyRed = false;
            if (value != null)
            {
                // A non-null value that is not a bool makes this cast throw rather than fall back
                // to the false text.
                colorAlreadyRed = (bool)value;
            }
            color = Application.Current.Resources[StringsResources.ObjectiveFirstObg].ToString();
            color1 = Application.Current.Resources[StringsResources.ObjectiveSecondPerson].ToString();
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
