using AnpLib;
using System.ComponentModel;
using Caliburn.Micro;
using yaanp.Models;
using System.Windows;
using yaanp.Common;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls;
using yaanp.Util;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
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
