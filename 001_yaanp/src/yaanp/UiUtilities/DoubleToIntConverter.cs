/*
 * Converts double source values to int for bindings by truncating toward zero, and converts int
 * target values back to double; null or any other source type yields 0.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(double),typeof(int))]
    public class DoubleToIntConverter:IValueConverter
    {
        public object Convert(object value,Type targetType,object parameter,CultureInfo culture)
        {
            if(null==value)
            {
                return 0;
            }
            // The exact runtime type must be Double, so a boxed float, decimal or int also returns
            // 0 instead of being converted.
            if(typeof(Double)==value.GetType())
            {
                // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
                return (int)(double)value;
            }
            else
            {
                return 0;
            }
        }

        public object ConvertBack(object value,Type targetType,object parameter,CultureInfo culture)
        {
            if(null==value)
            {
                return 0;
            }
            // Only a boxed int converts back; a long or a string throws, while null returns 0.
            if(typeof(int)!=value.GetType())
            {
                throw new InvalidOperationException("输入的数据类型不是int型");
            }
            return (double)(int)value;
        }
    }
}
