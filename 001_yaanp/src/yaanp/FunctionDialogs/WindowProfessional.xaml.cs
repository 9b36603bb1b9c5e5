/*
 * Dialog that lists professional features and closes with a true result when its button is
 * clicked. A highLightIndex of 1 or 2 makes TextBlockFeature1 bold and blue; any other value,
 * including the default 0, leaves it unstyled.
 */
using System.Windows;
using System.Windows.Media;

namespace yaanp.FunctionDialogs
{
    public partial class WindowProfessional
    {
        /// <summary>
        /// The feature a caller highlights (the constructor's highLightIndex).
        /// </summary>
        public static class ProTips
        {
            /// <summary>
            /// Passing this value to the constructor takes the branch that highlights the feature
            /// text.
            /// </summary>
            public const int ExportImageDpi = 1;
        }

        public WindowProfessional(int highLightIndex=0)
        {
            InitializeComponent();

            if (highLightIndex == 1)
            {
                TextBlockFeature1.Foreground = new SolidColorBrush(Colors.Blue);
                TextBlockFeature1.FontWeight = FontWeights.Bold;
            }
            else if (highLightIndex == 2)
            {
                TextBlockFeature1.Foreground = new SolidColorBrush(Colors.Blue);
                TextBlockFeature1.FontWeight = FontWeights.Bold;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // For a window opened with ShowDialog, setting DialogResult closes it and makes that
            // call return true.
            DialogResult = true;
        }
    }
}
