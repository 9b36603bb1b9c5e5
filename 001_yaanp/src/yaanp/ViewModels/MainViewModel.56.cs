using AnpLib;
using System.ComponentModel;
using Caliburn.Micro;
using yaanp.Models;
using System.Windows;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Util;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Methods

        #region 도구 - 캔버스 초기위치로 이동

        public void RibbonMoveToOrigin()
        {
            // 0. 다이어그램 객체가 없다면 리턴
            if (_model.DiagramMain == null)
                return;

            double minLeft = 999999;
            double minTop = 999999;

            // 1. 첫번째 객체의 left, top 값을 기준으로 삼는다
            if (_model.DiagramMain.Items.Count > 0 && _model.DiagramMain.Items[0] is RadDiagramItem)
            {
                // Seeding the minimum from the first item keeps the search correct even when every
                // shape lies beyond the large starting value. With no items, neither loop runs and
                // nothing moves.
                minLeft = YaanpHelper.getLeft((RadDiagramItem)_model.DiagramMain.Items[0]);
                minTop = YaanpHelper.getTop((RadDiagramItem)_model.DiagramMain.Items[0]);
            }

            // 2. 모든 개체의 가장 작은 left, top 값을 구하고
            foreach (var item in _model.DiagramMain.Items)
            {
                // Only RadDiagramItem entries have positions read or shifted. Other entries in
                // Items are ignored in both the minimum search and the move.
                if (item is RadDiagramItem)
                {
                    var diagram_item = (RadDiagramItem)item;

                    if (YaanpHelper.getLeft(diagram_item) < minLeft)
                        minLeft = YaanpHelper.getLeft(diagram_item);
                    if (YaanpHelper.getTop(diagram_item) < minTop)
                        minTop = YaanpHelper.getTop(diagram_item);
                }
            }

            // 3. 절대적인 원점과의 거리만큼 offset값을 계산한다
            double dx_offset = Const.OriginPointLeftForItemMove - minLeft;
            // Each offset is the gap between the fixed origin and the current extreme, so the
            // topmost-leftmost extent lands on the origin and relative positions stay unchanged.
            // For example, with an origin left of 20 and a smallest left of 350, dx_offset is
            // -330, and a shape at 500 moves to 170.
            double dy_offset = Const.OriginPointTopForItemMove - minTop;

            // 4. offset 값을 모든 개체에 적용한다.
            foreach (var item in _model.DiagramMain.Items)
            {
                if (item is RadDiagramItem)
                {
                    var diagram_item = (RadDiagramItem)item;

                    // Left and top are shifted by the same offset for every item, so spacing
                    // between shapes is preserved.
                    YaanpHelper.setLeft(diagram_item, YaanpHelper.getLeft(diagram_item) + dx_offset);
                    YaanpHelper.setTop(diagram_item, YaanpHelper.getTop(diagram_item) + dy_offset);
                }
            }

            // The move changes both the saved document and the model, so both flags are raised.
            Dirty = true;
            ModelDirty = true;
        }
        
        #endregion

        #region Layout



        #endregion

        #region 도구 - 모두 경유점 설정(휘기)

        #endregion

        #region 도구 - 연결선에서 경유점 삭제

        #endregion

        #endregion

        /// <summary>
        /// Ribbon 수평 간격 동일하게 한다는 이벤트가 발생하면
        /// </summary>
        public void RibbonSameHSeparationClick()
        {
            // 다이어그램 도형 동일하게 만든다
            SameSeparation(true);

            //	상태바의 기존 텍스트가 다른 텍스트 안 쓰고 있으면
            if (_isChangeStatusText)
            {
                // outline에 커맨드 전달
                _model.BroadcastCommand(CommandList.CALLEE_RIBBONSAMEHSEPARATIONCLICK);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Ribbon 수직 간격 동일하게 한다는 이벤트가 발생하면
        /// </summary>
        public void RibbonSameVSeparationClick()
        {
            // 다이어그램 도형 동일하게 만든다
            SameSeparation(false);

            //	상태바의 기존 텍스트가 다른 텍스트 안 쓰고 있으면
            if (_isChangeStatusText)
            {
                // outline에 커맨드 전달
                _model.BroadcastCommand(CommandList.CALLEE_RIBBONSAMEVSEPARATIONCLICK);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        
        public void MainWindowClosing(CancelEventArgs e)
        {
            // The prompt is shown only when there are unsaved changes. A clean document closes
            // without asking.
            if (Dirty)
            {
                var msg = Application.Current.Resources[Const.AskWhetherToSaveCanceledWorkWhenExit].ToString();
                var caption = Application.Current.Resources[Const.SaveWorkIsCanceled].ToString();

                // The window is passed as the owner so the message box stays modal over the main
                // window.
                var result = System.Windows.MessageBox.Show(_mainViewWindow, msg,
                                                    caption,
                                                    System.Windows.MessageBoxButton.YesNoCancel,
                                                    System.Windows.MessageBoxImage.Question);

                // Cancel sets e.Cancel, which stops the window from closing and leaves the work in
                // memory. No saves the work and closes without saving.
                if (result == System.Windows.MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == System.Windows.MessageBoxResult.Yes)
                {
                    // The close continues after Save returns, so Save must finish before the
                    // window goes away.
                    Save();
                }
            }
        }

        /// <summary>
        ///  도형 Layout 설정 웨상 xaml 창 띄운다
        /// </summary>
        public void GroupLayoutLaunchDialog()
        {
            // The dialog is opened by its window name.
            YaanpHelper.ShowDialog("WaitaWindow");
        }

        /// <summary>
        /// 모든 연결선에 경유점(휘기)을 설정한다
        /// </summary>
        public void RouteAll()
        {
            // Every connection is cast to RadDiagramConnection, so a different IConnection type in
            // Connections throws here.
            foreach (var connection in _model.DiagramMain.Connections)
            {
                ((RadDiagramConnection)connection).ShouldRoute = true;
            }

            //	상태바의 기존 텍스트가 다른 텍스트 안 쓰고 있으면
            if (_isChangeStatusText)
            {
                // outline에 커맨드 전달
                _model.BroadcastCommand(CommandList.CALLEE_ROUTEALL);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// connection 에서 경유점 삭제 
        /// </summary>
        public void DeletePointersOfConnection()
        {
            // 선택된 연결선의 경유점을 삭제한다
            foreach (var item in _model.DiagramMain.SelectedItems)
            {
                // Only connections are affected. Selected shapes are skipped.
                if (item is IConnection)
                {
                    ((IConnection)item).ConnectionPoints.Clear();

                    ((RadDiagramConnection)item).ShouldRoute = true;
                }
            }

            // 스마트 안내선 버그가 남아있어, "스마트 안내선 조회" 다시....
            _model.UpdateGuideLineFind();

            // Clearing bend points edits the document, so both dirty flags are set. RouteAll does
            // not set them.
            Dirty = true;
            ModelDirty = true;

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_DELETEPOINTERSOFCONNECTION);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        #region Methods

        #region 도구 - 캔버스 초기위치로 이동

        #endregion

        #region Layout

        /// <summary>
        /// Layout - 간단히
        /// </summary>
        public void LayoutSugiyama()
        {
            // Each layout first asks ContinueLayout, and nothing is arranged or broadcast when it
            // returns false.
            if (!ContinueLayout())
                return;

            var setting = new SugiyamaSettings()
            {
                HorizontalDistance = 50,
                VerticalDistance = 50
            };

            // With Orientation set to Horizontal, the Sugiyama layers run horizontally, using 50
            // units between nodes in each direction.
            setting.Orientation = Telerik.Windows.Diagrams.Core.Orientation.Horizontal;

            // Layout repositions every shape in the diagram, not just the selected ones.
            _model.Diagram.Layout(LayoutType.Sugiyama, setting);

            // Outline views are notified and the status bar is updated only while
            // _isChangeStatusText is set. Otherwise, the layout still applies silently.
            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTSUGIYAMA);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - 하향식 트리
        /// </summary>
        public void LayoutTreeDown()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.Down);

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTTREEDOWN);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - 상향식 트리
        /// </summary>
        public void LayoutTreeUp()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.Up);

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTTREEUP);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - 좌측 트리
        /// </summary>
        public void LayoutTreeLeft()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.Right);

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTTREELEFT);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - 우측 트리
        /// </summary>
        public void LayoutTreeRight()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.Left);

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTTREERIGHT);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - 원형
        /// </summary>
        public void LayoutRadial()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.Radial);

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTRADIAL);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - Tipover
        /// </summary>
        public void LayoutTipover()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.Tipover);
            
            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTTIPOVER);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - HMindmap
        /// </summary>
        public void LayoutHMindmap()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.HMindmap);

            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTHMINDMAP);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        /// <summary>
        /// Layout - VMindmap
        /// </summary>
        public void LayoutVMindmap()
        {
            if (!ContinueLayout())
                return;

            LayoutTree(TreeLayoutDirection.VMindmap);
            
            if (_isChangeStatusText)
            {
                _model.BroadcastCommand(CommandList.CALLEE_LAYOUTVMINDMAP);

                // 왼쪽 상태바 텍스트 변경
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        #endregion

        #region 도구 - 모두 경유점 설정(휘기)

        #endregion

        #region 도구 - 연결선에서 경유점 삭제

        #endregion

        #endregion
    }
}
