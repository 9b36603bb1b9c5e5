/*
 * Runs a multi-connection mode on the control-layer diagram, fills and saves a random-index
 * settings grid, and handles the help, license and about menu actions. StartCtrlMultiConn locks
 * the UI while CtrlDiagramMouseMove makes each temporary connection in _ctrlMultiTempConnections
 * follow the pointer. EndCtrlMultiConn turns those temporaries into real connections to a picked
 * shape and then calls ClearCtrlMultiConn, which removes them and unlocks the UI. The settings
 * grid is built from _ri when its tab is opened, and edited values are written back to _ri by
 * their 1-based index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using LicenseHelper;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using AnpLib.DataStructure;
using Caliburn.Micro;
using Telerik.Windows.Data;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region ========== 执行期间临时控制菜单项使能 ==========

        public void CtrlDiagramMouseMove(MouseEventArgs e)
        {
            // Mouse moves are ignored unless the multi-connection mode is on.
            if (IsCtrlMultiConnecting)
            {
                var pos = e.GetPosition(_model.DiagramControlLayer);
                var scale = _model.DiagramControlLayer.Zoom;

                var rect = _model.DiagramControlLayer.Viewport;

                var offsetY = rect.Top;
                var offsetX = rect.Left;

                // Turns the pointer position into diagram coordinates by dividing by zoom and
                // adding the viewport's top-left corner, e.g. pos.X 200, zoom 2 and viewport Left
                // 50 give x = 150.
                double y = pos.Y / scale + offsetY;
                double x = pos.X / scale + offsetX;

                foreach (var conn in _ctrlMultiTempConnections)
                {
                    // Each bias is divided by the zoom so the start point keeps the same on-screen
                    // offset from the pointer at any zoom level; at zoom 2 the diagram offset is
                    // half the bias.
                    conn.StartPoint = new System.Windows.Point(x + Const.MultiConnPointerXBias / scale, y + Const.MultiConnPointerYBias / scale);
                }
            }
        }

        /// <summary>
        /// Every flag cleared here is set back one for one in ClearCtrlMultiConn, so a new lock
        /// added here needs a matching unlock there.
        /// </summary>
        private void StartCtrlMultiConn()
        {
            // 开启控件库连线模式
            IsCtrlMultiConnecting = true;
            IsBusyIndicatorTopBusy = true;

            IsOutlineEnabled = false;

            // The main diagram is disabled so clicks during the mode can't reach it.
            _model.DiagramMain.IsEnabled = false;

            IsElementInfluenceModeEnabled = false;
            IsNetworkSortIndexButtonEnabled = false;

            IsNetworkReviewButtonEnabled = false;

            // 禁用网络工具栏
            NetworkShapeToolEnabled = false;
            NetworkOtherToolEnabled = false;

            // 禁用控件库图的编辑操作
            _model.DiagramControlLayer.IsDraggingEnabled = false;
            _model.DiagramControlLayer.IsResizingEnabled = false;
            _model.DiagramControlLayer.IsRotationEnabled = false;
            _model.DiagramControlLayer.IsEditable = false;
            _model.DiagramControlLayer.IsConnectorsManipulationEnabled = false;
            _model.DiagramControlLayer.AllowDelete = false;
            _model.DiagramControlLayer.AllowCopy = false;
            _model.DiagramControlLayer.AllowCut = false;
            _model.DiagramControlLayer.AllowPaste = false;

            // 禁用控件库工具栏
            CtrlShapeToolEnabled = false;
            CtrlOtherToolEnabled = false;
        }

        #endregion
        
        #region ========== 主界面显示更新 ==========
        
        /// <summary>
        /// Sets every flag back to true rather than to its earlier value, so anything turned off
        /// before the mode started is turned on by this call.
        /// </summary>
        public void ClearCtrlMultiConn()
        {
            // 清除临时连线
            if (_ctrlMultiTempConnections != null)
            {
                foreach (var conn in _ctrlMultiTempConnections)
                {
                    _model.DiagramControlLayer.RemoveConnection(conn, false);
                }

                // The list is emptied after its connections are taken off the diagram, so later
                // mouse moves and EndCtrlMultiConn find no leftovers.
                _ctrlMultiTempConnections.Clear();
            }

            // 关闭控件库连线模式
            IsBusyIndicatorTopBusy = false;
            IsCtrlMultiConnecting = false;

            IsOutlineEnabled = true;

            _model.DiagramMain.IsEnabled = true;

            IsElementInfluenceModeEnabled = true;
            IsNetworkSortIndexButtonEnabled = true;

            IsNetworkReviewButtonEnabled = true;

            // 开启网络工具栏
            NetworkShapeToolEnabled = true;
            NetworkOtherToolEnabled = true;

            // 开启控件库图的编辑操作
            _model.DiagramControlLayer.IsDraggingEnabled = true;
            _model.DiagramControlLayer.IsResizingEnabled = true;
            _model.DiagramControlLayer.IsRotationEnabled = true;
            _model.DiagramControlLayer.IsEditable = true;
            _model.DiagramControlLayer.IsConnectorsManipulationEnabled = true;
            _model.DiagramControlLayer.AllowDelete = true;
            _model.DiagramControlLayer.AllowCopy = true;
            _model.DiagramControlLayer.AllowCut = true;
            _model.DiagramControlLayer.AllowPaste = true;

            // 开启控件库工具栏
            CtrlShapeToolEnabled = true;
            CtrlOtherToolEnabled = true;
        }
        #endregion

        #region ========== 随机指数设置表格交互 ==========
        
        public void SettingsTabSelectionChanged(Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            var items = new List<RiItem4SettingGrid>();

            // Runs on every tab change but only rebuilds when exactly one tab was added and its
            // Tag text is "RiSettings".
            if (e.AddedItems != null && e.AddedItems.Count == 1 && e.AddedItems[0] is RadTabItem && ((RadTabItem)e.AddedItems[0]).Tag.ToString().Equals(@"RiSettings"))
            {
                
                // With no _ri loaded, RandomIndexes keeps whatever it held before.
                if (_ri == null) return;
                for (var i = 0; i < _ri.ArrayRi.Length; i++)
                {
                    // Row names are 1-based, so an ArrayRi of length 3 gives rows "1", "2" and
                    // "3", each read through GetRiByNFromMem with that number.
                    var index = i + 1;
                    var value = _ri.GetRiByNFromMem(index);
                    var item = new RiItem4SettingGrid(index.ToString(), value);
                    items.Add(item);
                }
                // A new collection replaces the old one on each visit, so the grid always shows
                // what is currently in _ri.
                RandomIndexes = new ObservableCollection<RiItem4SettingGrid>(items);
            }
        }

        public void GridViewRiSettings_CellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            // Only numeric edits are saved; other edit results are ignored.
            if (e.NewData is double)
            {
                var value = (double) e.NewData;
                if (e.Cell.DataControl is RadGridView)
                {
                    var gridView = (RadGridView) e.Cell.DataControl;

                    if (gridView.SelectedItems == null) return;
                    // The index is taken from the single selected row, not from the edited cell's
                    // own row.
                    if (gridView.SelectedItems.Count == 1 && gridView.SelectedItems[0] is RiItem4SettingGrid)
                    {
                        var index = gridView.SelectedItems[0] as RiItem4SettingGrid;
                        var key = index.Name;
                        int result;

                        // A row name that isn't an integer ends the method silently and _ri is
                        // left unchanged; a row named "2" updates index 2.
                        try
                        {
                            result = int.Parse(key);
                        }
                        catch (Exception)
                        {
                            return;
                        }

                        _ri.SetRiByN(result, value);

                    }
                }
            }
        }
        #endregion

        #region ========== 帮助菜单事件处理 ==========
        public void VideoDemo()
        {
            try
            {
                // UseShellExecute makes the shell open the link in the default handler.
                var si = new ProcessStartInfo { UseShellExecute = true, FileName = Urls.VideoDemoUrl };
                Process.Start(si);
            }
            catch (Exception)
            {
                // Any failure to start the link is reported as a connection warning.
                MessageBox.Show(@"Can't connet to Internet.",@"Warning!",MessageBoxButton.OK,MessageBoxImage.Error);
            }
        }
        #endregion

        #region ========== 授权管理与关于菜单事件处理 ==========
        public void LicenseAdmin()
        {
            // The license window is placed over the main window with the same position and size,
            // and shows the current expiry date.
            var window = new LicenseHelper.WindowLicense()
            {
                Owner = _model.AppWindowMain,
                Left = _model.AppWindowMain.Left,
                Top = _model.AppWindowMain.Top,
                Width = _model.AppWindowMain.Width,
                Height = _model.AppWindowMain.Height,
                ExpiredDate = _expireDate,
            };

            window.ShowDialog();
            // IsRestart is read only after the modal window has closed.
            if (window.IsRestart)
            {
                // The close request is not awaited, so Restart is called right away.
                TryCloseAsync();
                Restart();
            }
        }

        public void AboutVersionInfoImageMouseLeftButtonUp()
        {
            // Shown modally and owned by the main window.
            var wndVersionCompare = new WindowVersionCompare() {Owner = _model.AppWindowMain };
            wndVersionCompare.ShowDialog();
        }
        #endregion

        #region ========== 软件授权转让手引文件帮助 ==========
        #endregion

        /// <summary>
        /// Does nothing unless the multi-connection mode is on; each temporary connection's source
        /// shape becomes the target of a new connection from the picked shape.
        /// </summary>
        private void EndCtrlMultiConn(RadDiagramShape source)
        {
            if (IsCtrlMultiConnecting)
            {
                var tempConn = default(RadDiagramConnection);
                foreach (var conn in _ctrlMultiTempConnections)
                {
                    // Named targetId because the temporary's source shape becomes the new
                    // connection's target.
                    var targetId = (string) conn.Source.GetValue(AnpDiagram.IdProperty);
                    // No connection is made from the picked shape back to itself.
                    if (targetId == (string) source.GetValue(AnpDiagram.IdProperty)) continue;
                    tempConn = new RadDiagramConnection();
                    tempConn.ZIndex = 901;
                    tempConn.Source = source;
                    tempConn.Target = conn.Source;
                    tempConn.SourceCapType = CapType.None;
                    // The arrow sits at the target end and points at each originally chosen shape.
                    tempConn.TargetCapType = CapType.Arrow1Filled;
                    // Adds the connection to the control layer along with its own id and the
                    // source and target shape ids.
                    AddNewConnectionByType((YaanpDiagram)_model.DiagramControlLayer, tempConn, (string)tempConn.GetValue(AnpDiagram.IdProperty), (string)source.GetValue(AnpDiagram.IdProperty), targetId);
                }

                // Runs even if every connection was skipped, so the mode always ends here.
                ClearCtrlMultiConn();
            }
        }
        public void UserManual()
        {
            // The guide path is resolved for the current language.
            var filename = YaanpFileHelper.CurrentLanguagePath(Helper.PATH_TO_USER_GUIDE).ToString();
            PdfHelpWndHelper.ShowHelpWnd(_model.AppWindowMain, Urls.HelpFilenameDefault, filename);
        }

        public void LicenseTransferHelp()
        {
            var filename = YaanpFileHelper.CurrentLanguagePath(Helper.PATH_TO_USER_GUIDE).ToString();
            // Opens the same guide file as UserManual, but with the license-transfer help name and
            // page.
            PdfHelpWndHelper.ShowHelpWnd(_model.AppWindowMain, Urls.HelpFilenameOfTransferLicense, filename,
                Urls.HelpPageOfTransferLicense);
        }
    }
}
