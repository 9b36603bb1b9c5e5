// Out of the build: UpdateInfoInvokeFun of MainViewModel.29.Unique, moved unchanged. It reads Con_SysConfig
// (SetupFileSuperName, LangType) and Con_LangsConfig.LangList, another program's configuration holders that nothing declares,
// and hands the download to Downclient_DownloadFileCompleted (out, .30.Unique.Out.cs). Cut: the update download.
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
