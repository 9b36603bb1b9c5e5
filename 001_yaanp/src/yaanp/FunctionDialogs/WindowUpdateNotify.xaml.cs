/*
 * Shows an update notice as a dialog, with the summary in the label and the details in the text
 * box; OK closes it with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowUpdateNotify.xaml
    /// </summary>
    public partial class WindowUpdateNotify : Window
    {
        public WindowUpdateNotify(string info, string detailInfo, string url)
        {
            this.Init();
            InitializeComponent();
            // Must follow InitializeComponent, which creates these controls.
            LabelInfo.Content = info;
            TextBoxDetailInfo.Text = detailInfo;
        }
        
        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
