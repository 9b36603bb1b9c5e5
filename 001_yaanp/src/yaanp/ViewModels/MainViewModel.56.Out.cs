// Out of the build: RibbonSameHSeparationClick, RibbonSameVSeparationClick, MainWindowClosing, GroupLayoutLaunchDialog,
// RouteAll and DeletePointersOfConnection of MainViewModel.56, moved unchanged. They call SameSeparation, YaanpHelper.ShowDialog,
// MainModel.BroadcastCommand with CommandList, MainModel.UpdateGuideLineFind (another program's outline commands and helpers), which
// nothing declares; MainWindowClosing calls Save, which is out (MainViewModel.54). Cuts: same spacing, layout dialog, route all, delete
// bend points, the save prompt on closing (MainView.xaml's Closing join dropped).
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
    }
}
