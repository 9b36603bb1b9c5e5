using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Used by MainViewModel.49 DiagramAdditionalContentActivated: the selection of the diagram
    /// that has the keyboard focus.
    /// </summary>
    internal static class H
    {
        /// <summary>
        /// Whether exactly one item is selected in the focused diagram.
        /// </summary>
        public static bool IsOneItemSelected
        {
            get
            {
                var element = Keyboard.FocusedElement as DependencyObject;
                while (element != null && !(element is RadDiagram))
                    element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
                return element != null && ((RadDiagram)element).SelectedItems.Count == 1;
            }
        }
    }
}
