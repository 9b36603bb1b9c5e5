/*
 * Window whose content is defined only in XAML and built at construction.
 */
namespace yaanp.FunctionDialogs
{
    public partial class WindowWjxCreateDemo
    {
        public WindowWjxCreateDemo()
        {
            InitializeComponent();
        }
    }
}
