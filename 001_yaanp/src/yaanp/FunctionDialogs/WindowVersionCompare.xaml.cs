/*
 * Window whose content comes entirely from its XAML markup, built at construction.
 */
using System.Windows;

namespace yaanp.FunctionDialogs
{
    public partial class WindowVersionCompare
    {
        public WindowVersionCompare()
        {
            InitializeComponent();
        }
    }
}
