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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateInfoInvokeFun(string info, string detailInfo, string url, string md5)
        {
            bool? dialogResult;
            if (md5 != null)
            {
                _setupFileMd5Expected = md5;
            }
            WindowUpdateNotify windowUpdateNotify = new FunctionDialogs.WindowUpdateNotify(info, detailInfo, url);
            windowUpdateNotify.Owner = _mainViewWindow;
            dialogResult = windowUpdateNotify.ShowDialog();
            //用户选择下载最新版本
            if (dialogResult == true)
            {
                _setupFilename = Const.AlrolioAppDocumentFolder + Const.AppName + @"_" + VersionHelper.GetAppVersion() + Con_SysConfig.SetupFileSuperName;
                try
                {
                    System.Net.WebClient downclient = new System.Net.WebClient();
                    downclient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(Downclient_DownloadProgressChanged);
                    downclient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Downclient_DownloadFileCompleted);
                    downclient.DownloadFileAsync(new Uri(url), _setupFilename);
                    _wndDownloadProgress = new WindowProgress();
                    _wndDownloadProgress.Owner = _mainViewWindow;
                    _wndDownloadProgress.ShowDialog();
                }
                catch (System.Net.WebException wex)
                {
                    string noticeTitle = Con_LangsConfig.LangList[Con_SysConfig.LangType]["GENERAL_NOTICE"].ToString();
                    string noticeUpdateFailMsg = Con_LangsConfig.LangList[Con_SysConfig.LangType]["SOFTWARE_UPDATE_FAIL"].ToString();
                    RadMessageBox.Show(_mainViewWindow, noticeUpdateFailMsg + "\r\n" + wex.Message,
                        noticeTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    string noticeTitle = Con_LangsConfig.LangList[Con_SysConfig.LangType]["GENERAL_NOTICE"].ToString();
                    string noticeDownloadInstalerFailMsg = Con_LangsConfig.LangList[Con_SysConfig.LangType]["SOFTWARE_UPDATE_INSTALER_FAIL"].ToString();
                    RadMessageBox.Show(_mainViewWindow, noticeDownloadInstalerFailMsg + "\r\n" + ex.Message,
                        noticeTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

    }
}
