/*
 * Maps a bound bool to one of two icons inside the application assembly for one-way WPF bindings;
 * ConvertBack throws NotSupportedException, so bindings using it must not be TwoWay.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace yaanp.UiUtilities
{
    public class BoolToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource b;
            // The relative URI is resolved against the assembly named in its path; true gives the
            // icon distinct from the suspend variant, while false shares its icon.
            if ((bool)value == true)
            {
                b = new BitmapImage(new Uri("/yaanp;component/Images/01.ico", UriKind.Relative));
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
