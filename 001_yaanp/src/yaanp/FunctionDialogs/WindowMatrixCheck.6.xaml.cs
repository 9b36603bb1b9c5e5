/*
 * Static helpers that take untyped arguments, cast them to WPF or Telerik control types, then
 * attach event handlers, fetch a visual child or named element, or set visibility. Each cast is
 * direct, so an argument of the wrong type throws InvalidCastException.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls;
using System.Diagnostics.Contracts;
using Telerik.Windows.Controls.Primitives;
using Caliburn.Micro;
using System.Windows.Resources;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Data;
using System.Windows.Interop;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck
    {
        /// <summary>
        /// The handler must be a RoutedEventHandler; another delegate type with the same signature
        /// still fails the cast.
        /// </summary>
        internal static void SubscribeLoaded(object element, object handler)
        {
            ((FrameworkElement)element).Loaded += (RoutedEventHandler)handler;
        }

        /// <summary>
        /// Accepts any ButtonBase, so plain, toggle and repeat buttons all work.
        /// </summary>
        internal static void SubscribeClick(object button, object handler)
        {
            ((System.Windows.Controls.Primitives.ButtonBase)button).Click += (RoutedEventHandler)handler;
        }

        /// <summary>
        /// Expects Telerik's RadSelectionChangedEventHandler, unlike the WPF
        /// SelectionChangedEventHandler below.
        /// </summary>
        internal static void SubscribeTabSelectionChanged(object tabControl, object handler)
        {
            ((RadTabControlBase)tabControl).SelectionChanged += (RadSelectionChangedEventHandler)handler;
        }

        internal static void SubscribeSelectorSelectionChanged(object selector, object handler)
        {
            ((Telerik.Windows.Controls.Primitives.ItemsControlSelector)selector).SelectionChanged += (SelectionChangedEventHandler)handler;
        }

        internal static void SubscribeChecked(object toggleButton, object handler)
        {
            ((System.Windows.Controls.Primitives.ToggleButton)toggleButton).Checked += (RoutedEventHandler)handler;
        }

        internal static object GetChildAt(object parent, int index)
        {
            // Index must lie from zero to the child count minus one, otherwise GetChild throws.
            return VisualTreeHelper.GetChild((DependencyObject)parent, index);
        }

        internal static object FindElement(object element, object name)
        {
            // Yields null when the name is not registered in the element's name scope.
            return ((FrameworkElement)element).FindName((string)name);
        }

        internal static void SetVisibility(object element, Visibility visibility)
        {
            ((UIElement)element).Visibility = visibility;
        }
    }
}
