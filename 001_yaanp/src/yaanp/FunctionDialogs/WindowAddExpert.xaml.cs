/*
 * Dialog that asks for a non-blank name and hands it back through ExpertName, which the caller
 * reads after the dialog returns true.
 */
using System.Windows;
using Telerik.Windows.Controls;


namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowAddExpert.xaml
    /// </summary>
    public partial class WindowAddExpert
    {
        public string ExpertName { get; set; }

        public WindowAddExpert()
        {
            InitializeComponent();

            TextboxName.Focus();
        }


        private void RadButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only text counts as empty: it shows a message and leaves the dialog open,
            // while valid input is stored trimmed.
            if (TextboxName.Text.Trim().Length > 0)
            {
                ExpertName = TextboxName.Text.Trim();
                DialogResult = true;
                Close();
            }
            else
            {
                // Message text and caption come from application resources keyed by the hidden strings of these numbers.
                var s = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(77860)].ToString();
                var c = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5452)].ToString();
                MessageBox.Show(s, c, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }


        private void RadButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the name means a cancelled dialog yields null, not a value from an earlier
            // confirm.
            ExpertName = null;
            DialogResult = false;
            Close();
        }
    }
}
