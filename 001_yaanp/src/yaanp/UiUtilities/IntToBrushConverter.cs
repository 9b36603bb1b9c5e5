/*
 * WPF one-way converter that maps an integer to a SolidColorBrush from a fixed palette of 16
 * colours. The remainder by 16 picks the colour, so indices repeat every 16 and neighbouring
 * indices get different colours.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace yaanp.UiUtilities
{
    public class IntToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            const int i = 16;
            // The cast needs a boxed int, so null or any other type throws. For example, 17 gives
            // 1, which is Chartreuse. The C# remainder keeps the sign, so -1 gives -1 and the
            // array lookup throws.
            int order = (int)value % i;
            // The order of this array fixes which colour each remainder gets; remainder 15 is
            // Gray.
            Color[] Colors = new Color[i]
            {
                        System.Windows.Media.Colors.SteelBlue,
                        System.Windows.Media.Colors.Chartreuse,
                        System.Windows.Media.Colors.LightPink,
                        System.Windows.Media.Colors.Violet,
                        System.Windows.Media.Colors.MediumPurple,
                        System.Windows.Media.Colors.CornflowerBlue,
                        System.Windows.Media.Colors.PaleTurquoise,
                        System.Windows.Media.Colors.MediumSpringGreen,
                        System.Windows.Media.Colors.Lime,
                        System.Windows.Media.Colors.Khaki,
                        System.Windows.Media.Colors.Moccasin,
                        System.Windows.Media.Colors.BurlyWood,
                        System.Windows.Media.Colors.Orange,
                        System.Windows.Media.Colors.LightSalmon,
                        System.Windows.Media.Colors.LightCoral,
                        System.Windows.Media.Colors.Gray,
            };
            // A new brush is created on every call.
            return new SolidColorBrush(Colors[order]);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
