// Out of the build: RecentListSelectionChanged of MainViewModel.55, moved unchanged. It calls OpenInner, which is out
// (MainViewModel.53.Out.cs: MainModel has no open). Cuts: opening a file from the recent-file list.
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions;
using AnpLib;
using yaanp.UiUtilities;
using yaanp.FunctionDialogs;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// 最近文件列表选选项改变，打开文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RecentListSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null) return;
            if (e.AddedItems.Count != 1) return;
            if (!(e.AddedItems[0] is RecentFileInfo)) return;

            RecentFileInfo recentFileSelected = e.AddedItems[0] as RecentFileInfo;

            // The path is built as FullName + "\" + Name, so FullName is expected to hold the
            // folder, not the full file path; the hover preview builds the same path from the two
            // text blocks.
            string dirName = String.Format("{0}\\{1}", recentFileSelected?.FullName,
                (e.AddedItems[0] as RecentFileInfo)?.Name);     //获取路径

            //恢复选择状态
            if (sender is RadListBox)
                ((RadListBox)sender).SelectedItem = null;

            OpenInner(dirName, false, false);

            // 关闭文件操作界面
            if (IsBackstageOpen)
                IsBackstageOpen = false;
        }


        /// <summary>
        /// 功能区导出控制信息为图像
        /// </summary>
        public void DiaToolControlExportImage()
        {
            // Export uses the same enabled check as copying to the clipboard.
            if (CanControlCopyImageToClipboard)
            {
                WindowDiagramExportSetting wds = new WindowDiagramExportSetting
                {
                    DiagramType2Export = DiagramType.Control
                };
                wds.Owner = _mainViewWindow;
                wds.Diagram = _model.DiagramControlLayer;
                // The dialog is told the edition so it can limit the free version's export
                // options.
                wds.SetIsProVersion(!IsFree);
                // Both export handlers pass the network status text, including the control diagram
                // export.
                wds.SetStatusText(_model.CurrentStatusText2Network);
                wds.ShowDialog();
            }
        }

        /// <summary>
        /// 功能区导出网络图为图像
        /// </summary>
        public void DiaToolNetworkExportImage()
        {
            if (CanNetworkCopyImageToClipboard)
            {
                WindowDiagramExportSetting wds = new WindowDiagramExportSetting
                {
                    DiagramType2Export = DiagramType.Network
                };
                wds.Owner = _mainViewWindow;
                wds.Diagram = _model.DiagramMain;
                wds.SetIsProVersion(!IsFree);
                wds.SetStatusText(_model.CurrentStatusText2Network);
                wds.ShowDialog();
            }
        }

    }
}
