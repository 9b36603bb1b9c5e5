/*
 * Supplies one-way WPF value converters that turn analysis results into visual cues: a double
 * ratio becomes a red or green brush, and several AnpLib enums or an int become one of the check
 * icons. Each Convert unboxes the bound value to one expected type, picks a case and returns a
 * newly created brush or BitmapImage, keeping no state between calls. Every ConvertBack throws
 * NotSupportedException, so these converters only suit OneWay or OneTime bindings. Enum or int
 * values with no case of their own fall to a default icon instead of failing.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace yaanp.UiUtilities
{
    public class ConsistenceDoubleToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color brushColor;
            // The unboxing cast needs a boxed double; null, an int or a float throws here. The
            // test is strict, so 0.1 itself gives green and 0.1001 gives red.
            if ((double)value > 0.1)
            {//若一致性比率大于0.1，建议重新编辑成对判断矩阵
                brushColor = Colors.Red;
            }
            else
            {
                brushColor = Colors.Green;
            }
            // A new brush is built on every call, so each bound element gets its own instance.
            SolidColorBrush brush = new SolidColorBrush(brushColor);
            return brush;
        }

        /// <summary>
        /// Throwing here means a TwoWay binding fails as soon as the target tries to write back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps the check level to an icon: A gives green, B yellow, C red, and any other value yellow
    /// as well.
    /// </summary>
    public class MatrixCheckResultLevelToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing fails when the bound value is null, so the binding source must always
            // supply a level.
            AnpLib.DataStructure.MatrixCheckResultLevel level = (AnpLib.DataStructure.MatrixCheckResultLevel)value;
            ImageSource temp;
            switch(level)
            {
                case AnpLib.DataStructure.MatrixCheckResultLevel.A:
                    // The leading "/yaanp;Component" names the yaanp assembly, so the icon files
                    // must be built as resources in that assembly for the images to load.
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.DataStructure.MatrixCheckResultLevel.B:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/yellowCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.DataStructure.MatrixCheckResultLevel.C:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                default:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/yellowCheck_24.png", System.UriKind.Relative));
                    break;
            }
            return temp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps an int to an icon: only 2 gives yellow, and 1, 0, negatives and every other value give
    /// green.
    /// </summary>
    public class MaxInfluencedIntToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// convert 方法
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int; a boxed long, short or double makes this cast throw.
            int i = (int)value;
            ImageSource temp;
            switch (i)
            {
                case 1:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
                case 2:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/yellowCheck_24.png", System.UriKind.Relative));
                    break;
                default:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
            }
            return temp;
        }

        /// <summary>
        /// convert back
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    //一致性WHOLE检查转换
    public class MatrixStatusToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Icons by status: One, Three and Three_First give green; Two, Three_Second and One_First
        /// give sky blue; One_Three, First, Second, First_Second, None and any other value give
        /// red.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // As with the other enum converters, a null bound value makes this unboxing throw.
            AnpLib.JudgementMatrix.MatrixStatus status = (AnpLib.JudgementMatrix.MatrixStatus)value;
            ImageSource temp;
            switch(status)
            {
                case AnpLib.JudgementMatrix.MatrixStatus.One:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.Two:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/SkyblueCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.Three:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.One_Three:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.First:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.Second:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.First_Second:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.Three_Second:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/SkyblueCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.One_First:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/SkyblueCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.Three_First:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.JudgementMatrix.MatrixStatus.None:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                default:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
            }
            return temp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    //一致性ERROR检查转换
    public class ErrorTypeToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Icons by error type: One gives yellow, Two red, Three green, and any other value red.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            AnpLib.DataStructure.ErrorType level = (AnpLib.DataStructure.ErrorType)value;
            ImageSource temp;
            switch(level)
            {
                case AnpLib.DataStructure.ErrorType.One:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/yellowCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.DataStructure.ErrorType.Two:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
                case AnpLib.DataStructure.ErrorType.Three:
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/GreenCheck_24.png", System.UriKind.Relative));
                    break;
                default:
                    // A value with no case of its own shows the same red icon as Two.
                    temp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/yaanp;Component/Icons/RedCheck_24.png", System.UriKind.Relative));
                    break;
            }
            return temp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
