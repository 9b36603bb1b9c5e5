/*
 * A dialog that can highlight one feature line in bold blue, picked by a constructor index, and
 * that closes with a true result when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace yaanp.FunctionDialogs
{
    public partial class WindowProfessional
    {
        public WindowProfessional(
            int highLightIndex = 0)
        {
            InitializeComponent();
            // Indices 1 and 2 bold TextBlockFeature1 and colour it blue. Any other value,
            // including the default 0, leaves the styling unchanged.
            switch (highLightIndex)
            {
                case 1:
                    TextBlockFeature1.FontWeight = FontWeights.Bold;
                    TextBlockFeature1.Foreground = new SolidColorBrush(Colors.Blue);
                    break;

                case 2:
                    TextBlockFeature1.FontWeight = FontWeights.Bold;
                    TextBlockFeature1.Foreground = new SolidColorBrush(Colors.Blue);
                    break;
            }
        }

        private void Button_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
            // return true.
            DialogResult = true;
        }
    }
}
