/*
 * Handles ribbon, backstage and diagram events for the main window's view model: copying or
 * exporting the main network diagram and the control-layer diagram as images, refreshing the
 * outline, previewing recent files, printing, and making selected shapes the same size or angle.
 * Most handlers finish the same way: when _isChangeStatusText is set, they store a status key
 * through _model.SetCurrentStatusText and then call ApplyChangeToLeftTextOfStatusBar. Image work
 * goes through diagram.ExportToImage into a MemoryStream, which is wrapped in a BitmapImage for
 * the clipboard or the preview. The export dialogs get their target diagram and edition flag from
 * _model and IsFree.
 */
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
        #region ÊÂ¼þ
        /// <summary>
        /// 网络图只读（预览）时的选择改变，标记事件为已处理
        /// </summary>
        /// <param name="e"></param>
        public void DiagramPreviewSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only a read-only main diagram swallows the selection change; when it is editable or
            // absent, the event passes on unchanged.
            if (_model.DiagramMain == null) return;
            if (!_model.DiagramMain.IsReadOnly) return;

            e.Handled = true;
        }

        /// <summary>
        /// 功能区控制信息复制到剪切板
        /// </summary>
        public void DiaToolControlCopyImage()
        {
            // CanControlCopyImageToClipboard guards the call, so the same condition that enables
            // the command is checked again here.
            if (CanControlCopyImageToClipboard)
                CopyImageToClipboard((YaanpDiagram)_model.DiagramControlLayer);
        }

        /// <summary>
        /// 功能区网络图复制到剪切板
        /// </summary>
        public void DiaToolNetworkCopyImage()
        {
            if (CanNetworkCopyImageToClipboard)
                CopyImageToClipboard((YaanpDiagram)_model.DiagramMain);
        }

        /// <summary>
        /// 复制图形至剪切板
        /// </summary>
        /// <param name="diagram"></param>
        private void CopyImageToClipboard(YaanpDiagram diagram)
        {
            // An empty diagram (Items.Count of zero) shows an information box and stops, so no
            // blank image reaches the clipboard.
            if (diagram == null) return;
            if (diagram.Items.Count <= 0)
            {
                var warningTittle = Application.Current.Resources["MsgInformation"].ToString();
                var warningText = Application.Current.Resources["MsgNoDiagramItem"].ToString();
                MessageBox.Show(_mainViewWindow, warningText, warningTittle, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            try
            {
                MemoryStream todo = new MemoryStream();
                // The image is rendered at _model.CopyImageDpi with a 10-pixel margin and the
                // diagram's own background.
                diagram.ExportToImage(todo, null, null, new Size(), diagram.Background, new Thickness(10), _model.CopyImageDpi);

                // ExportToImage leaves the stream at its end, so it is rewound before BitmapImage
                // reads it.
                todo.Position = 0;
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = todo;
                bi.EndInit();
                Clipboard.SetImage(bi);

                // The status text and the desktop alert, which lasts 5000 ms, appear only after
                // Clipboard.SetImage has returned without throwing.
                if (_isChangeStatusText)
                {
                    _model.SetCurrentStatusText("InfoCopied");
                    ApplyChangeToLeftTextOfStatusBar();

                    var fileName = Application.Current.Resources["MsgInformation"].ToString();
                    var copyInformation = Application.Current.Resources["InfoCopied"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(fileName, copyInformation, 5000, null, MessageLevel.Information, true, true, (Window)_model.AppWindowMain, _popAlterInfoPosition);
                }
            }
            catch (Exception)
            {
                var warningContext = Application.Current.Resources["MsgNoImage"].ToString();
                var warningCaption = Application.Current.Resources["MsgInformation"].ToString();
                MessageBox.Show(_mainViewWindow, warningContext, warningCaption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// 拓扑结构树节点选中状态改变事件
        /// </summary>
        public void RefreshOutline()
        {
            // The outline is rebuilt only when a diagram has focus, but the status text is still
            // updated when none does.
            if (_currentFocusDiagram != null)
                UpdateDiagramOutlineByCluster(_currentFocusDiagram, true);
            if (_isChangeStatusText)
            {
                _model.SetCurrentStatusText("InfoSelectChanged");
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        /// <summary>
        /// 导出网络图为图像
        /// </summary>
        public void Export2Image()
        {
            ImageFileType exportImageType;
            bool isExportWithWhiteColor = false;

            // In the free edition, a DPI above Const.NoProDpiofExportImage opens
            // WindowProfessional instead of exporting. Confirming it starts a fixed address
            // through Process.Start. In both cases the DPI is reset to 96 and nothing is written.
            if (IsFree && _export2ImageDpiValue > Const.NoProDpiofExportImage)
            {
                WindowProfessional wp = new WindowProfessional(1);
                wp.Owner = _mainViewWindow;
                bool? result = wp.ShowDialog();
                if (true == result)
                    Process.Start("https://yaanp.example/professional");
                // This is set through the property rather than the field, so the reset goes
                // through the property's setter.
                Export2ImageDpiValue = 96.0;
                return;
            }

            // Index 1 maps to Jpeg, 2 to Tiff and 3 to Bitmap, and any other value, 0 included,
            // falls back to Png.
            switch (_export2ImageTypeindex)
            {
                case 1:
                    exportImageType = ImageFileType.Jpeg;
                    break;
                case 2:
                    exportImageType = ImageFileType.Tiff;
                    break;
                case 3:
                    exportImageType = ImageFileType.Bitmap;
                    break;
                default:
                    exportImageType = ImageFileType.Png;
                    break;
            }

            // Background index 0 selects a white background, and every other index keeps the flag
            // false.
            if (_export2ImageBackgroundSelectedIndex == 0)
                isExportWithWhiteColor = true;

            // The chosen type, background flag and DPI are handed to ExportToImage, and the
            // backstage closes afterwards.
            ExportToImage(exportImageType, isExportWithWhiteColor, _export2ImageDpiValue);

            if (IsBackstageOpen)
                IsBackstageOpen = false;

            if (_isChangeStatusText)
            {
                _model.SetCurrentStatusText("InfoExported");
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        #region Recent List
        /// <summary>
        /// 鼠标悬停最近文件选项，加载预览图像
        /// </summary>
        /// <param name="sender">响应的事件</param>
        public void RecentListItemMouseEnter(object sender)
        {
            // The hovered template must be a Grid with exactly two children, the second a
            // StackPanel holding two TextBlocks. Any other shape returns without changing
            // RecentFilePreview.
            if (!(sender is Grid)) return;
            Grid grid = (Grid)sender;
            if (grid.Children.Count != 2) return;
            if (grid.Children[1] == null) return;
            if (!(grid.Children[1] is StackPanel)) return;
            StackPanel stack = (StackPanel)grid.Children[1];
            if (stack.Children == null) return;
            if (stack.Children.Count != 2) return;
            if (!(stack.Children[0] is TextBlock)) return;
            if (!(stack.Children[1] is TextBlock)) return;
            String nameString = ((TextBlock)stack.Children[0]).Text;
            // The second TextBlock holds the folder and the first the name, so folder "D:\maps"
            // and name "net1" give "D:\maps\net1".
            String fileNameString = ((TextBlock)stack.Children[1]).Text + "\\" + nameString;
            MemoryStream todo = null;
            BitmapImage bi = null;
            try
            {
                todo = _model.GetFiledataPreviewImage(fileNameString);
                bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = todo;
                // OnLoad decodes the whole image during EndInit, which lets the finally block
                // close the stream without breaking the bitmap.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.EndInit();
                // After Freeze the bitmap can no longer be changed before it is bound as the
                // preview.
                bi.Freeze();
                RecentFilePreview = bi;
            }
            catch (Exception)
            {
                // Any failure to read or decode the file, including a null stream, clears the
                // preview instead of keeping the previous file's image.
                RecentFilePreview = null;
            }
            finally
            {
                // The null-conditional call covers the case where GetFiledataPreviewImage threw
                // before assigning the stream.
                todo?.Close();
            }
        }

        /// <summary>
        /// 鼠标离开最近文件选项，移除预览图像
        /// </summary>
        /// <param name="sender">响应的事件</param>
        public void RecentListItemMouseLeave(object sender)
        {
            // 释放预览控件
            RecentFilePreview = null;
        }
        #endregion

        #region Print view 
        /// <summary>
        /// 打开打印预览
        /// </summary>
        public void PrintPreview()
        {
            // The preview window hosts a RadDiagramPrintPreview bound to the main diagram and
            // cannot be resized below 600 by 800.
            RadWindow printDiag = new RadWindow();
            string diagName = Application.Current.Resources["InfoPrintPreview"].ToString();
            printDiag.Header = diagName;
            RadDiagramPrintPreview diagPrintPreview = new RadDiagramPrintPreview
            {
                Diagram = _model.DiagramMain
            };
            printDiag.Content = diagPrintPreview;
            printDiag.ResizeMode = ResizeMode.NoResize;
            printDiag.MinWidth = 600;
            printDiag.MinHeight = 800;
            CenterWindowOnScreen(printDiag);
            printDiag.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            printDiag.Owner = _mainViewWindow;
            // ShowDialog blocks until the preview window closes.
            printDiag.ShowDialog();
        }

        public void DiagramPrinted()
        {
            // After printing, the backstage view is closed.
            IsBackstageOpen = false;
        }
        #endregion
        #endregion

        /// <summary>
        /// Same Size的子菜单选中事件
        /// </summary>
        public void RibbonSameSizeClick()
        {
            // The four Same* handlers differ only in the three boolean flags passed to SameSize,
            // and all of them report the same "InfoSized" status.
            SameSize(true, true, false);
            if (_isChangeStatusText)
            {
                _model.SetCurrentStatusText("InfoSized");
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        /// <summary>
        /// Same Width的子菜单选中事件
        /// </summary>
        public void RibbonSameWidthClick()
        {
            SameSize(true, false, false);
            if (_isChangeStatusText)
            {
                _model.SetCurrentStatusText("InfoSized");
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        /// <summary>
        /// Same Height的子菜单选中事件
        /// </summary>
        public void RibbonSameHeightClick()
        {
            SameSize(false, true, false);
            if (_isChangeStatusText)
            {
                _model.SetCurrentStatusText("InfoSized");
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        /// <summary>
        /// Same Angle的子菜单选中事件
        /// </summary>
        public void RibbonSameAngleClick()
        {
            SameSize(false, false, true);
            if (_isChangeStatusText)
            {
                _model.SetCurrentStatusText("InfoSized");
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        /// <summary>
        /// 功能区导出控制信息为图像
        /// </summary>
        public void DiaToolControlExportImage()
        {
            // Both export handlers reuse the clipboard guards, so export is offered under the same
            // condition as copying.
            if (CanControlCopyImageToClipboard)
            {
                WindowDiagramExportSetting wds = new WindowDiagramExportSetting
                {
                    DiagramType2Export = DiagramType.Control
                };
                wds.Owner = _mainViewWindow;
                wds.Diagram = _model.DiagramControlLayer;
                // The dialog is told whether this is the professional edition, which is the
                // inverse of IsFree.
                wds.SetIsProVersion(!IsFree);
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
                // Apart from the network type and _model.DiagramMain as the target, this dialog is
                // set up exactly like the control-layer export above.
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
