/*
 * Displays a caller-supplied string in the main text box of a window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowDebug.xaml
    /// </summary>
    public partial class WindowDebug : Window
    {
        public WindowDebug(String text)
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates TextBoxMain.
            TextBoxMain.Text = text;
        }
    }
}
