using Caliburn.Micro;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls.Docking;
using System.Diagnostics;
using System.Windows.Threading;
using yaanp.FunctionDialogs;

using Telerik.Windows.Controls.Diagrams;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        #region dockingpane五个界面标题
        #endregion dockingpane五个界面标题

        #region StatusBarText 状态栏文字
        #endregion StatusBarText 状态栏文字

        #region 中英pane标题应用

        #endregion

        #region StatusBar 状态栏
        #endregion StatusBar 状态栏

        #region 窗体
        /// <summary>
        /// 窗体初始显示时的定位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CenterWindowOnScreen(RadWindow window)
        {
#if RELEASE
        double screenWidth = SystemParameters.PrimaryScreenWidth;
        double screenHeight = SystemParameters.PrimaryScreenHeight;
        double windowWidth = window.ActualWidth;
        double windowHeight = window.ActualHeight;
        window.Left = (screenWidth / 2) - (windowWidth / 2);
        window.Top = (screenHeight / 2) - (windowHeight / 2);
#endif
        }
        #endregion

        #region 软件更新
        #endregion
    }
}
