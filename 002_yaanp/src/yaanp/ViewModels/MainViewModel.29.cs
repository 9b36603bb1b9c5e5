/*
 * Fills the main shell's localized texts: docking-pane titles, three status-bar strings and a
 * language index. Each text is looked up in Con_LangsConfig.LangList for the current
 * Con_SysConfig.LangType, with a key taken either from Con_SysConfig or from the MainModel held in
 * _model. LoadLangSettings maps the configured language to SelectedLanguage and hands it to
 * SetLanguage, while the Apply methods read the table for whatever LangType is current. The left
 * status text is temporary: a one-shot DispatcherTimer puts the model's original key back.
 * UpdateInfoInvokeFun asks about a new version and, if the user agrees, downloads the installer
 * while a modal progress window is open.
 */
using Caliburn.Micro;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls.Docking;
using Alrolio.Settings;
using yaanp.AppPlatform;
using yaanp.Controllers;
using yaanp.EventArguments;
using System.Diagnostics;
using System.Windows.Threading;
using yaanp.FunctionDialogs;
using yaanp.ViewModels.SubRegion;

using Telerik.Windows.Controls.Diagrams;
using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Caliburn.Micro screen that exposes the pane titles and status-bar texts as plain string
    /// properties for the main view.
    /// </summary>
    public class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Supplies the language keys for the left, center and right status-bar texts, and the
        /// setter that restores the left key.
        /// </summary>
        MainModel _model;
        /// <summary>
        /// Owner window for every dialog and error box raised here, so they open modal over the
        /// main window.
        /// </summary>
        Window _mainViewWindow;
        #region dockingpane五个界面标题
        /// <summary>
        /// 左侧窗格标题
        /// </summary>
        public string PaneLeftTitle
        {
            get;
            set;
        }
        /// <summary>
        /// 右侧窗格标题
        /// </summary>
        public string PaneRightTitle
        {
            get;
            set;
        }
        /// <summary>
        /// 元素库窗格标题
        /// </summary>
        public string PaneElementsHeader
        {
            get;
            set;
        }
        /// <summary>
        /// 测控层设置窗格标题
        /// </summary>
        public string PaneControlLayerSettingHeader
        {
            get;
            set;
        }
        /// <summary>
        /// 模型信息窗格标题
        /// </summary>
        public string PaneModelMessageHeader
        {
            get;
            set;
        }
        /// <summary>
        /// 判断矩阵信息窗格标题
        /// </summary>
        public string PaneMatrixMessageHeader
        {
            get;
            set;
        }
        /// <summary>
        /// 实时权值窗口标题
        /// </summary>
        public string PaneMatrixIntimeWeightHeader
        {
            get;
            set;
        }
        /// <summary>
        /// 计算面板窗口标题
        /// </summary>
        public string PaneMatrixGroupPanelHeader
        {
            get;
            set;
        }
        /// <summary>
        /// 矩阵列表窗口标题
        /// </summary>
        public string PaneMatrixMatrixListHeader
        {
            get;
            set;
        }
        #endregion dockingpane五个界面标题
        /// <summary>
        /// Shared message-pane title that both PaneModelMessageHeader and PaneMatrixMessageHeader
        /// are set from.
        /// </summary>
        string _paneMessageHeaderBase;

        #region StatusBarText 状态栏文字
        /// <summary>
        /// 左侧信息文本
        /// </summary>
        public string LeftMessageTextOfStatusBar
        {
            get;
            set;
        }
        /// <summary>
        /// 中间信息文本
        /// </summary>
        public string CenterMessageTextOfStatusBar
        {
            get;
            set;
        }
        /// <summary>
        /// 右侧信息文本
        /// </summary>
        public string VersionMessageTextOfStatusBar
        {
            get;
            set;
        }
        #endregion StatusBarText 状态栏文字

        /// <summary>
        /// Holds the numeric LangID (CN, TW or Eng) cast to int; LoadLangSettings sets it and falls
        /// back to CN.
        /// </summary>
        public int SelectedLanguage
        {
            get;
            set;
        }
        #region 中英pane标题应用
        /// <summary>
        /// Returns false and changes nothing when the stored language value is not a string or is
        /// null. Otherwise it sets SelectedLanguage, calls SetLanguage and returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadLangSettings()
        {
            string strText;
            bool result= false;
            try
            {
                // The `as` cast yields null for a non-string value, which takes the same
                // early-return path as a missing value.
                strText = Con_SysConfig.LangTypeItem.GetValue() as string;
                if (strText == null)
                {
                    return result;
                }
            }
            catch (Exception)
            {

                // If reading the setting throws, the method carries on as if Chinese (LangCN) had
                // been configured.
                strText = Const.LangCN;
            }

            if (strText == Const.LangCN)
            {
                SelectedLanguage = (int)Const.LangID.CN;
            }
            else if (strText == Const.LangTW)
            {
                SelectedLanguage = (int)Const.LangID.TW;
            }
            else  if(strText==Const.LangEN)
            {
                SelectedLanguage = (int)Const.LangID.Eng;
            }
            else
            {
                // An unrecognised language string still gets the CN index here.
                SelectedLanguage = (int)Const.LangID.CN;
            }
            // Gets strText exactly as read, so an unrecognised string is passed on unchanged
            // rather than replaced by LangCN.
            SetLanguage(strText);
            result = true;
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadSettings()
        {
        }

        /// <summary>
        /// Looks up each pane title in the current language table, key by key. If one lookup
        /// throws, the titles after it keep their old values and the exception is shown in an error
        /// box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyDockingPaneHeaderLangString()
        {
            try
            {
                // A table entry equal to Con_SysConfig.EmptyString becomes an empty title; any
                // other entry is used as it stands. The same pattern repeats for each title below.
                PaneLeftTitle = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneLeftItem].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneLeftItem].ToString();
                PaneElementsHeader = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneElementsItem].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneElementsItem].ToString();
                PaneRightTitle = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneRightItem].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneRightItem].ToString();
                PaneControlLayerSettingHeader = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneControlLayerSettingItem].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneControlLayerSettingItem].ToString();
                _paneMessageHeaderBase = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneMessageItem].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneMessageItem].ToString();
                // The model-message and matrix-message panes share one looked-up title.
                PaneModelMessageHeader = _paneMessageHeaderBase;
                PaneMatrixMessageHeader = _paneMessageHeaderBase;
                PaneMatrixIntimeWeightHeader = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneMatrixIntimeWeight].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PaneMatrixIntimeWeight].ToString();
                PaneMatrixGroupPanelHeader = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PANE_MATRIX_GROUPPANEL].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PANE_MATRIX_GROUPPANEL].ToString();
                PaneMatrixMatrixListHeader = Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PANE_MATRIX_MATRIXLIST].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][Con_SysConfig.SL_PANE_MATRIX_MATRIXLIST].ToString();
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(_mainViewWindow, "更改语言发生未处理异常，请根据如下详细信息进行处理：\r\n" + ex.Message + "\r\n" + ex.StackTrace, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Refreshes the three status-bar texts from the keys the model currently holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyNoneUiLangString()
        {
            try
            {
                LeftMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.LeftTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.LeftTextLangKeyOfStatusBar].ToString();
                CenterMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.CenterTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.CenterTextLangKeyOfStatusBar].ToString();
                // The right-hand entry is a format template that receives the app version as
                // argument {0}. For example, a template "Version {0}" and version "1.2.3" give
                // "Version 1.2.3".
                VersionMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.RightTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : string.Format(Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.RightTextLangKeyOfStatusBar].ToString(), VersionHelper.GetAppVersion());
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(_mainViewWindow, "更改语言发生未处理异常，请根据如下详细信息进行处理：\r\n" + ex.Message + "\r\n" + ex.StackTrace, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion


        #region StatusBar 状态栏
        /// <summary>
        /// Only the most recent countdown is kept here; each new left-text change replaces it.
        /// </summary>
        DispatcherTimer _dispatcherTimer;
        /// <summary>
        /// Shows the left text for the model's current key and then restarts the countdown that
        /// will revert it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyChangeToLeftTextOfStatusBar()
        {
            try
            {
                LeftMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.LeftTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.LeftTextLangKeyOfStatusBar].ToString();
                if (_dispatcherTimer != null)
                {
                    // Stopping the previous timer keeps its tick from reverting the new text
                    // early. With an interval of 5 s, calls at 0 s and 2 s lead to a single revert
                    // at 7 s.
                    _dispatcherTimer.Stop();
                }
                // A fresh timer is built on every call, and its handler is attached only to this
                // new instance.
                _dispatcherTimer = new DispatcherTimer();
                _dispatcherTimer.Tick += new EventHandler(StatusBarTimer_Tick);
                // A TimeSpan of (0, 0, n) is n whole seconds.
                _dispatcherTimer.Interval = new TimeSpan(00, 00, Const.StatusTextDispearSecond);
                _dispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(_mainViewWindow, "更改语言发生未处理异常，请根据如下详细信息进行处理：\r\n" + ex.Message + "\r\n" + ex.StackTrace, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs on the dispatcher thread. It resets the model to
        /// MainModel.OriLeftTextLangKeyOfStatusBar and re-reads the left text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StatusBarTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                _model.SetLeftTextLangKeyOfStatusBar(MainModel.OriLeftTextLangKeyOfStatusBar);
                LeftMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.LeftTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.LeftTextLangKeyOfStatusBar].ToString();
                if (_dispatcherTimer != null)
                {
                    // Stopping the timer makes it fire once, not once per interval.
                    _dispatcherTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(_mainViewWindow, "更改语言发生未处理异常，请根据如下详细信息进行处理：\r\n" + ex.Message + "\r\n" + ex.StackTrace, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Re-reads the center status text for the model's current key, with the same empty-entry
        /// rule as the pane titles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyChangeToCenterTextOfStatusBar()
        {
            try
            {
                CenterMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.CenterTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.CenterTextLangKeyOfStatusBar].ToString();
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(_mainViewWindow, "更改语言发生未处理异常，请根据如下详细信息进行处理：\r\n" + ex.Message + "\r\n" + ex.StackTrace, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Assigns the right-hand text as it stands, without the version formatting that
        /// ApplyNoneUiLangString applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyChangeToVersionTextOfStatusBar()
        {
            try
            {
                VersionMessageTextOfStatusBar = Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.RightTextLangKeyOfStatusBar].ToString() == Con_SysConfig.EmptyString ? "" : Con_LangsConfig.LangList[Con_SysConfig.LangType][_model.RightTextLangKeyOfStatusBar].ToString();
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(_mainViewWindow, "更改语言发生未处理异常，请根据如下详细信息进行处理：\r\n" + ex.Message + "\r\n" + ex.StackTrace, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion StatusBar 状态栏

        #region 窗体
        #endregion

        #region 软件更新
        /// <summary>
        /// Path of the downloaded installer and the MD5 given with the update notice, kept in
        /// fields so they outlive this call.
        /// </summary>
        private string _setupFilename, _setupFileMd5Expected;
        /// <summary>
        /// Modal progress dialog shown while the installer downloads.
        /// </summary>
        private WindowProgress _wndDownloadProgress;
        /// <summary>
        /// A null md5 leaves the previously stored expected hash in place. Only an explicit true
        /// from the notify dialog starts a download; false or null do nothing.
        /// </summary>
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
                // Builds the target path from the document folder, the app name, "_", the running
                // app version and the setup file suffix.
                _setupFilename = Const.AlrolioAppDocumentFolder + Const.AppName + @"_" + VersionHelper.GetAppVersion() + Con_SysConfig.SetupFileSuperName;
                try
                {
                    System.Net.WebClient downclient = new System.Net.WebClient();
                    // Both handlers are attached before the download starts, so no progress or
                    // completion event is missed.
                    downclient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(Downclient_DownloadProgressChanged);
                    downclient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Downclient_DownloadFileCompleted);
                    // Returns at once. Failures during the transfer reach the completion handler,
                    // not the catch blocks below.
                    downclient.DownloadFileAsync(new Uri(url), _setupFilename);
                    _wndDownloadProgress = new WindowProgress();
                    _wndDownloadProgress.Owner = _mainViewWindow;
                    // Blocks this method until the progress window closes, which keeps the main
                    // window unusable during the download.
                    _wndDownloadProgress.ShowDialog();
                }
                catch (System.Net.WebException wex)
                {
                    // Only a WebException thrown while starting the download arrives here. It is
                    // reported with the localized update-failed message.
                    string noticeTitle = Con_LangsConfig.LangList[Con_SysConfig.LangType]["GENERAL_NOTICE"].ToString();
                    string noticeUpdateFailMsg = Con_LangsConfig.LangList[Con_SysConfig.LangType]["SOFTWARE_UPDATE_FAIL"].ToString();
                    RadMessageBox.Show(_mainViewWindow, noticeUpdateFailMsg + "\r\n" + wex.Message,
                        noticeTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Any other exception, such as a malformed url rejected by the Uri
                    // constructor, is reported with the installer-failure message.
                    string noticeTitle = Con_LangsConfig.LangList[Con_SysConfig.LangType]["GENERAL_NOTICE"].ToString();
                    string noticeDownloadInstalerFailMsg = Con_LangsConfig.LangList[Con_SysConfig.LangType]["SOFTWARE_UPDATE_INSTALER_FAIL"].ToString();
                    RadMessageBox.Show(_mainViewWindow, noticeDownloadInstalerFailMsg + "\r\n" + ex.Message,
                        noticeTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        #endregion
    }
}
