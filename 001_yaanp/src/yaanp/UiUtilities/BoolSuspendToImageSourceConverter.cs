/*
 * Turns a bound bool into one of two icons packed in the application assembly, for display-only
 * WPF bindings; ConvertBack throws, so the binding cannot write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace yaanp.UiUtilities
{
    public class BoolSuspendToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource b;
            // True picks a different icon than BoolToImageSourceConverter does, while false yields
            // the same icon both converters share; a new BitmapImage is built on every call.
            if ((bool)value == true)
            {
                b = new BitmapImage(new Uri("/yaanp;component/Images/10.ico", UriKind.Relative));
            }

            else
            {
                b = new BitmapImage(new Uri("/yaanp;component/Images/00.ico", UriKind.Relative));
            }
            return b;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
