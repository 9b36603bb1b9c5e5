/*
 * Builds the shortcuts window by calling Init and then loading its markup; no behaviour is added
 * in code.
 */
using System.Windows;
using AnpLib;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowShortcuts.xaml
    /// </summary>
    public partial class WindowShortcuts : Window
    {
        public WindowShortcuts()
        {
            this.Init();
            InitializeComponent();
        }
    }
}
