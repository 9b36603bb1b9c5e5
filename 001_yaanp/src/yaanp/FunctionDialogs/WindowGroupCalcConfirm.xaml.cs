/*
 * Records in ConfirmResult whether the user picked group, single or cancel and then closes the
 * window, so a caller reads that property once the window has shut.
 */
using System.Windows;
using System.Windows.Controls;

using Common;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowGroupCalcConfirm.xaml 的交互逻辑。
    /// </summary>
    public partial class WindowGroupCalcConfirm : Window
    {
        public DiagramConfirmResult ConfirmResult { get; set; }

        public WindowGroupCalcConfirm()
        {
            // Set before any button can run, so closing the window another way, such as from the
            // title bar, leaves CANCEL as the answer.
            ConfirmResult = DiagramConfirmResult.CANCEL;

            InitializeComponent();
        }

        private void GroupButton_Click(object sender, RoutedEventArgs e)
        {
            ConfirmResult = DiagramConfirmResult.GROUP;

            this.Close();
        }

        private void SingleButton_OnClick(object sender, RoutedEventArgs e)
        {
            ConfirmResult = DiagramConfirmResult.SINGLE;

            this.Close();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            ConfirmResult = DiagramConfirmResult.CANCEL;

            this.Close();
        }
    }
}
