using yaanp.FunctionDialogs;
using yaanp.Models;
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Telerik.Windows.Controls;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using yaanp.DataStructures;
using yaanp.Properties;
using Telerik.Windows.Data;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        private void ThreadCheckNewVersion(UpdateInvokeDialogDelegate updateInvokeDialogDelegate)
        {
            int iLatestVer1 = 0, iLatestVer2 = 0, iLatestVer3 = 0;
            var cd = new XmlDocument();
            try
            {
                // 加载XML文档
                // The update address is the setting "UpdateUrl" (appSettings); without one nothing loads and no check is made.
                cd.Load(ConfigurationManager.AppSettings["UpdateUrl"]);

                //查找定位节点
                string latestVersion = cd.SelectSingleNode(@"LatestUpdates").SelectSingleNode(@"Version").InnerText.Trim();
                string releaseTime = cd.SelectSingleNode(@"LatestUpdates").SelectSingleNode(@"Time").InnerText.Trim();

                // 查版本号
                ParseVersion(latestVersion.Trim(), out iLatestVer1, out iLatestVer2, out iLatestVer3);
                int iVer = iLatestVer1*10000000 + iLatestVer2*100000 + iLatestVer3;

                int iCurVer1 = int.Parse(Assembly.GetExecutingAssembly().GetName().Version.Major + "");
                int iCurVer2 = int.Parse(Assembly.GetExecutingAssembly().GetName().Version.Minor + "");
                int iCurVer3 = int.Parse(Assembly.GetExecutingAssembly().GetName().Version.Build + "");
                int iCurVer = iCurVer1*10000000 + iCurVer2*100000 + iCurVer3;
                if (iVer <= iCurVer) return;

                string officialWebSite = Application.Current.Resources["OfficialWebSite"].ToString();
                string updatesummary = string.Concat(new string[]
                {
                    @"版本: ", iLatestVer1.ToString(), ".", iLatestVer2.ToString(), ".", iLatestVer3.ToString(),
                    @"  发布时间: ", releaseTime, "\r\n", officialWebSite
                });
                string sversion = GetDetailInfo(cd);
                string downloadSite = cd.SelectSingleNode(@"LatestUpdates").SelectSingleNode(@"DownloadSite").InnerText.Trim();
                string releasenoteSite = cd.SelectSingleNode(@"LatestUpdates").SelectSingleNode(@"ReleaseNote").InnerText.Trim();

                // The release note is the document the notice shows; the record carries no MD5.
                _mainViewWindow?.Dispatcher.BeginInvoke(updateInvokeDialogDelegate,
                    updatesummary, sversion, releasenoteSite, downloadSite, null);
            }
            catch
            {
            }
        }

        private void Downclient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            var percent = e.ProgressPercentage;
            if (_wndDownloadProgress != null)
            {
                _wndDownloadProgress.Progress = percent;
            }
        }

        private string GetDetailInfo(XmlDocument xmlDoc)
        {
            var detailNodeName = Application.Current.Resources["DetailNodeName"].ToString();
            return xmlDoc.SelectSingleNode(@"LatestUpdates")
                .SelectSingleNode(detailNodeName).InnerText.Trim();
        }


        private void Downclient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (_wndDownloadProgress != null)
            {
                _wndDownloadProgress.Close();
                _wndDownloadProgress = null;
            }
            if (_setupFileMd5Expected == null)
            {
                MessageBox.Show(_mainViewWindow, Application.Current.Resources["PromptDownloadFileNotExist"].ToString(),
                    Application.Current.Resources["Alert"].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            //验证md5
            string md5;
            try
            {
                md5 = CommonMethods.CalcMd5(_setupFilename);
            }
            catch (Exception exception)
            {
                MessageBox.Show(_mainViewWindow,
                    string.Format(Application.Current.Resources["PromptGetFileMd5Error"].ToString(), exception.Message),
                    Application.Current.Resources["Alert"].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            string executableFilePath = null;
            if (!_setupFileMd5Expected.Equals(md5))
            {
                MessageBox.Show(_mainViewWindow, Application.Current.Resources["PromptCheckFileMd5Error"].ToString(),
                    Application.Current.Resources["Alert"].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            try
            {
                string installPathOrderFirst = "InstallToken";
                var installKey = Registry.CurrentUser.OpenSubKey(GlobalRes.ProductRegistryInstallPath, false);
                object oFoundSoftwarePath = installKey.GetValue(installPathOrderFirst);
                if (installKey.GetValueKind(installPathOrderFirst) == RegistryValueKind.String)
                {
                    string foundInstallPath = oFoundSoftwarePath.ToString();
                    executableFilePath = foundInstallPath.Substring(0, foundInstallPath.LastIndexOf('\\'));
                }
            }
            catch (Exception)
            {
                var dgv = MessageBox.Show(_mainViewWindow,
                    Application.Current.Resources["PromptUpdateInstallDirectoryNeedManmade"].ToString(),
                    Application.Current.Resources["Confirm"].ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (dgv == MessageBoxResult.No) return;
            }
            if (executableFilePath == null)
            {
                MessageBox.Show(_mainViewWindow, Application.Current.Resources["LogMsgFailToLocateUpdateDirectory"].ToString(),
                    Application.Current.Resources["Alert"].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            try
            {
                var updateConfirm = new WindowUpdateConfirm();
                updateConfirm.Owner = _mainViewWindow;
                if (updateConfirm.ShowDialog() == false) return;
                Process.Start(_setupFilename, GlobalRes.UpdaterParaPrefix + executableFilePath + GlobalRes.UpdaterPara);
                //关闭程序。
                TryCloseAsync();
            }
            catch (Win32Exception exception)
            {
                MessageBox.Show(_mainViewWindow,
                    string.Format(Application.Current.Resources["PromptRunUpdateProcessFail"].ToString(), exception.Message),
                    Application.Current.Resources["Alert"].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception exception)
            {
                MessageBox.Show(_mainViewWindow,
                    string.Format(Application.Current.Resources["PromptUpdateToolFailed"].ToString(), exception.Message),
                    Application.Current.Resources["Alert"].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

    }
}
