/*
 * Asks the user to confirm an update: the two buttons set DialogResult to true or false, which
 * closes the modally shown window and returns that value from ShowDialog.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowUpdateConfirm.xaml
    /// </summary>
    public partial class WindowUpdateConfirm : Window
    {
        public WindowUpdateConfirm()
        {
            this.Init();
            InitializeComponent();
        }


        private void ButtonUpdate_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
