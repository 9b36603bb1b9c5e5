/*
 * Window code-behind whose only work is building its XAML-defined content in the constructor; it
 * keeps no state and handles no events.
 */
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;
using dorsarix.FunctionDialogs.ViewModels;

namespace dorsarix.FunctionDialogs
{
    /// <summary>
    ///     WindowVersionCompare.xaml 的交互逻辑
    /// </summary>
    public partial class WindowVersionCompare : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowVersionCompare()
        {
            InitializeComponent();
        }
    }
}
