/*
 * A one-way converter that picks a status icon for a judgement matrix by building a new
 * BitmapImage from a URI string in PM_Resources. Consistency, FullOne and any value without its
 * own case share one image, while None, NotConsistency and PreOne each get their own. A fresh
 * image is created on every call, and ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using AnpLib.JudgementMatrix;
namespace yaanp.UiUtilities
{
    /// <summary>
    /// The converter used to reveal the sensitivity matrix status
    /// </summary>
    public class SensitiveMatrixStatusToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value, or a boxed value that is neither MatrixStatus nor its underlying type,
            // makes this cast throw instead of falling to the default image.
            MatrixStatus status = (MatrixStatus) value;

            ImageSource result;

            switch (status)
            {
                case MatrixStatus.Consistency:
                    // new Uri throws on a string that is not an absolute URI, so each PM_Resources
                    // entry used here must hold one.
                    result = new System.Windows.Media.Imaging.BitmapImage(new Uri(PM_Resources.enablesetsensitiveanalys));
                    break;
                case MatrixStatus.None:
                    result = new System.Windows.Media.Imaging.BitmapImage(new Uri(PM_Resources.sensitenone));
                    break;
                case MatrixStatus.NotConsistency:
                    result = new System.Windows.Media.Imaging.BitmapImage(new Uri(PM_Resources.notconsistency));
                    break;
                case MatrixStatus.PreOne:
                    result = new System.Windows.Media.Imaging.BitmapImage(new Uri(PM_Resources.prebaibowenformatmodel));
                    break;
                case MatrixStatus.FullOne:
                    result = new System.Windows.Media.Imaging.BitmapImage(new Uri(PM_Resources.enablesetsensitiveanalys));
                    break;
                default:
                    result = new System.Windows.Media.Imaging.BitmapImage(new Uri(PM_Resources.enablesetsensitiveanalys));
                    break;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
