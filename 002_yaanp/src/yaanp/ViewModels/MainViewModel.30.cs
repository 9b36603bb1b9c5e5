using yaanp.DataPageGenerator;
using yaanp.Dialog;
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
using yaanp.Services;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public Telerik.Windows.Controls.AlertScreenPosition PopAlterInfoPosition {
            get { return _popAlterInfoPosition; }
            set {
                _popAlterInfoPosition = value;
                NotifyOfPropertyChange(() => PopAlterInfoPosition);
            }
        }

        public void UpdateCheckBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var tpara = e.Argument as OtherWorkerThreadPara;
            if (tpara != null) ThreadCheckNewVersion(tpara.UpdateInvokeDialogDelegate);
        }
        private void ParseVersion(string verString, out int ver1, out int ver2, out int ver3)
        {
            ver1 = int.Parse(verString.Substring(0, 2));
            ver2 = int.Parse(verString.Substring(2, 2));
            ver3 = int.Parse(verString.Substring(4));
        }

        private string GetDetailInfo(XmlDocument xmlDoc)
        {
            var detailNodeName = Application.Current.Resources["DetailNodeName"].ToString();
            return xmlDoc.SelectSingleNode(@"LatestUpdates")
                .SelectSingleNode(detailNodeName).InnerText.Trim();
        }

        //执行重启
        private void Restart()
        {
            //开辟一个新的线程来延迟执行脚本
            var thReset = new Thread(run);
            object o = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Thread.Sleep(500); //延迟 500 毫秒
            thReset.Start(o); //开始执行线程
        }

        private void run(object obj)
        {
            var p = new Process();
            //传入执行文件路径
            p.StartInfo.FileName = obj.ToString();
            p.Start();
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


        private bool InvalidateLicenseDeleteFile()
        {
            bool result = false;
            string invalidateLicensePath = ConfigurationManager.AppSettings[@"LicenseLocalFileName"];
            if (!File.Exists(invalidateLicensePath)) return result;
            try
            {
                File.Delete(invalidateLicensePath);
                result = true;
            }
            catch (Exception)
            {
            }
            return result;
        }
        private string InvalidateLicense()
        {
            string msg = null;
            try
            {
                msg = SSAppHelper.InvalidateExistingLicense();
            }
            catch (Exception)
            {
            }
            return msg;
        }
    }

}
