using System.Windows;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Members of WindowMatrixCheck that its pieces call.
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        /// <summary>
        /// Queued by the constructor for when the window is idle after loading: collapses the element the main
        /// tab's template marks for collapsing (InitTabItem, which needs the applied template).
        /// </summary>
        private void tem1()
        {
            InitTabItem();
        }

        /// <summary>
        /// Queued after tem1: once Window_OnLoaded has filled the lists by result type, selects the current
        /// list's entry so the grid of the current tab shows its matrix.
        /// </summary>
        private void tem2()
        {
            ViewByTypeTabSelectionChanged(null, null);
        }

        /// <summary>
        /// Redraws the grid's rows and columns after the fraction or decimal display was chosen.
        /// </summary>
        private void RefreshDataRowAndColumn(RadVirtualGrid virtualGrid)
        {
            virtualGrid.Reset();
        }
    }
}
