/*
 * Chooses a status icon for a bound ErrorType. Exceed and Empty each have their own image,
 * IncorrectFormat gets the attention image, and every other value falls back to the exceed image.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Common.DataStruct;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace yaanp.UiUtilities
{
    public class ErrorTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource imageSource = null;
            // The value is cast directly, so a boxed value of another type throws rather than
            // reaching the fallback branch.
            ErrorType b = (ErrorType)value;
            // Each branch builds a new BitmapImage from a relative URI on every call, so nothing
            // is shared or cached between conversions.
            if (b == ErrorType.Exceed)
            { imageSource = new BitmapImage(new Uri(@"..\\Screen/icon/exceed.png", UriKind.Relative)); }
            else if (b == ErrorType.Empty)
            { imageSource = new BitmapImage(new Uri(@"..\\Screen/icon/empty.png", UriKind.Relative)); }
            else if (b==ErrorType.IncorrectFormat)
            {
                imageSource = new BitmapImage(new Uri(@"..\\Screen/icon/attention.png", UriKind.Relative));
            }
            else
            { imageSource = new BitmapImage(new Uri(@"..\\Screen/icon/exceed.png", UriKind.Relative)); }
            
            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
