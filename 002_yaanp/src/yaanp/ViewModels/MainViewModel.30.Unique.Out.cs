// Out of the build: Downclient_DownloadFileCompleted of MainViewModel.30.Unique, moved unchanged. It reads GlobalRes
// (ProductRegistryInstallPath, UpdaterParaPrefix, UpdaterPara: the registry key and updater arguments), a holder that nothing
// declares and whose values the callers don't show; CommonMethods.CalcMd5 too. Cut: installing a downloaded update.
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
                TryClose();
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
