using System;
using System.Windows;
using Telerik.Windows.DragDrop;

namespace yaanp.Views
{
    /// <summary>
    /// Kept out of the build: the drop handlers sort dropped toolbox items by
    /// GetControlElementType, which stands only in dorsarix/Views/MainView.xaml.cs and calls the
    /// hidden-string decoder. Moved here from MainView.xaml.cs (the two AddDropHandler lines of the
    /// constructor) and MainView.2.xaml.cs (the handlers).
    /// </summary>
    public partial class MainView
    {
        private void AddDiagramDropHandlers()
        {
            //网络层画布拖拽工具的事件绑定
            DragDropManager.AddDropHandler(DiagramMain, OnDiagramNetworkDrop);
            //左侧画布
            DragDropManager.AddDropHandler(DiagramControlLayer, OnDiagramControlDrop);
        }

        /// <summary>
        /// Claims the drop only when GetControlElementType returns 1. For any other item, Handled
        /// stays false so the drop can reach other handlers. A failed cast or lookup also leaves
        /// the drop unhandled instead of throwing.
        /// </summary>
        private void OnDiagramNetworkDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            try
            {
                var controlInfo = ((DataObject)e.Data).GetData("ControlInfo");
                if (controlInfo == null)
                {
                     return;
                }
                
                if (((DiagramDropInfo)controlInfo).Info == null)
                {
                    return;
                }
                
                var diagramDropInfo = ((DiagramDropInfo)controlInfo);
                var dragItemName = (string)diagramDropInfo.Info;
                var ctrlType = GetControlElementType(dragItemName);
                if (ctrlType != 1)
                {
                    e.Handled = false;
                    return;
                }
                
                e.Handled = true;
            }
            catch (Exception exception)
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// Works like the network drop handler, but claims only items whose element type is 2.
        /// Everything else, including exceptions, leaves Handled false.
        /// </summary>
        private void OnDiagramControlDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            try
            {
                var controlInfo = ((DataObject)e.Data).GetData("ControlInfo");
                
                var diagramDropInfo = ((DiagramDropInfo) controlInfo);
                if (controlInfo == null)
                {
                    return;
                }
                var dragItemName = (string)diagramDropInfo.Info;
                if (diagramDropInfo.Info == null)
                {
                    return;
                }
                
                var ctrlType = GetControlElementType(dragItemName);
                if (ctrlType != 2)
                {
                    e.Handled = false;
                    return;
                }

                e.Handled = true;
            }
            catch (Exception exception)
            {
                e.Handled = false;
            }
        }
    }
}
