using System.Windows;
using System.Windows.Controls;

namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.59 EndCtrlMultiConn: the property that holds a diagram item's id. A
    /// shape's id is its content, as the model reads it (MainModel.4 GetNetworkDataByCriterionId).
    /// </summary>
    public static class AnpDiagram
    {
        public static readonly DependencyProperty IdProperty = ContentControl.ContentProperty;
    }
}
