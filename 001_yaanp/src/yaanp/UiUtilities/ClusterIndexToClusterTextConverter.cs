/*
 * Reduces a label string to a fixed prefix: a string containing "簇-" returns just "簇-", otherwise
 * one containing "macro-group-" returns "macro-group-". Any other value, including a non-string,
 * is returned unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace yaanp.UiUtilities
{
    public class ClusterIndexToClusterTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string t = value as string;
            if (t != null)
            {
                // The order of the checks matters: a string holding both markers returns "簇-". For
                // example, "macro-group-3" gives "macro-group-", and "簇-2" gives "簇-".
                if (t.Contains("簇-"))
                {
                    return "簇-";
                }
                else
                {
                    if (t.Contains("macro-group-"))
                    {
                        return "macro-group-";
                    }
                    else
                    {
                        return value;  
                    }
                }
            }
            else
            {
                // A non-string value, such as a boxed int, fails the as-cast and comes back as the
                // same object.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
