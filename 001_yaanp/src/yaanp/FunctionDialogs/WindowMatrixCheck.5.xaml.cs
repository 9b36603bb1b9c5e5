/*
 * Collapses the element named ElementToCollapse inside TabMain's visual tree, and quietly does
 * nothing if either lookup fails.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        private void InitTabItem()
        {
            // The first visual child is the template root, which exists only after TabMain's
            // template has been applied.
            FrameworkElement root = VisualTreeHelper.GetChild(TabMain, 0) as FrameworkElement;
            if (root == null)
            {
                return;
            }
            // FindName on the template root searches the names declared inside the template.
            UIElement element = root.FindName("ElementToCollapse") as UIElement;
            if (element == null)
            {
                return;
            }
            // Collapsed also frees its layout space, unlike Hidden.
            element.Visibility = Visibility.Collapsed;
        }
    }
}
