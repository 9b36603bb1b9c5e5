/*
 * Displays progress in a window: the Progress property stores each assigned integer and copies it
 * straight onto the bar, and the button hides the window rather than closing it.
 */
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowProgress.xaml
    /// </summary>
    public partial class WindowProgress : Window
    {
        private int _progress;

        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                ProgressBarMain.Value = _progress;
            }
        }


        public WindowProgress()
        {
            this.Init();
            InitializeComponent();            
        }

        

        

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Hiding keeps the instance alive, so the caller can show it again and keep setting
            // Progress.
            Hide();
        }

        private void WindowProgress_OnClosing(object sender, CancelEventArgs e)
        {
        }
    }
}
