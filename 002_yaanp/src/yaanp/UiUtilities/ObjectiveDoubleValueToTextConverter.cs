/*
 * Shows a bound double as text, or Const.NaString when the value is null, is not a double, or is
 * below Const.LowBoundFceObjectiveOriValue. Converting back maps null or Const.NaString to
 * Const.MinFceObjectiveOriValue and parses other strings.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(double),typeof(int))]
    public class ObjectiveDoubleValueToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double val;
            if (value==null)
            {
                return Const.NaString;
            }
            if (value.GetType() == typeof(double))
            {
                val = (double)value;
            }
            else
            {
                return Const.NaString;
            }
          
            if (val < Const.LowBoundFceObjectiveOriValue)
            {
                return Const.NaString;
            }
            // Uses the parameterless ToString, so the thread's current culture formats the number,
            // not the culture argument.
            return val.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double ret;
            string v;
            if (value != null)
            {
                if (value.GetType() != typeof(string))
                { throw new InvalidOperationException(((Application.Current).Resources)["轰炸机打击效能必须为[0,100]的数字"].ToString()); }
                v = (string)value;

            }
            else
            {
                return Const.MinFceObjectiveOriValue;
            }
            // string.Equals is ordinal and case-sensitive, so only the exact placeholder maps back
            // to the minimum.
            if (v.Equals(Const.NaString))
            {
                ret = Const.MinFceObjectiveOriValue;
            }
            else
            {
                // Unparsable text throws. Any number that does parse is returned with no range
                // check.
                if (!double.TryParse(v, out ret))
                { throw new InvalidOperationException(((Application.Current).Resources)["轰炸机打击效能必须为[0,100]的数字"].ToString()); }
            }
            return ret;
        }
    }
}
