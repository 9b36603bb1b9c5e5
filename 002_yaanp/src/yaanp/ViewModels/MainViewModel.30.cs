/*
 * Part of the main view model that covers the alert popup position, the update check, restarting
 * the program and invalidating the license. A background worker passes its argument on to the
 * version check. A version string is split into three numbers. A restart launches the executing
 * assembly again as a new process from a separate thread. The two license helpers report the
 * outcome through their return values and swallow exceptions.
 */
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
            // If the argument is null or not an OtherWorkerThreadPara, the as-cast yields null and
            // no version check runs.
            var tpara = e.Argument as OtherWorkerThreadPara;
            if (tpara != null) ThreadCheckNewVersion(tpara.UpdateInvokeDialogDelegate);
        }
        /// <summary>
        /// Reads two two-digit fields and then the rest, so "010203" gives 1, 2 and 3. A string
        /// shorter than five characters, or one with non-digits, makes Substring or int.Parse
        /// throw.
        /// </summary>
        private void ParseVersion(string verString, out int ver1, out int ver2, out int ver3)
        {
            ver1 = int.Parse(verString.Substring(0, 2));
            ver2 = int.Parse(verString.Substring(2, 2));
            ver3 = int.Parse(verString.Substring(4));
        }


        //执行重启
        private void Restart()
        {
            //开辟一个新的线程来延迟执行脚本
            var thReset = new Thread(run);
            // The assembly file path is passed to the thread as its start argument, and run uses
            // it as the file name to execute.
            object o = Assembly.GetExecutingAssembly().Location;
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



        private bool InvalidateLicenseDeleteFile()
        {
            bool result = false;
            string invalidateLicensePath = ConfigurationManager.AppSettings[@"LicenseLocalFileName"];
            // A missing file returns false without attempting a delete.
            if (!File.Exists(invalidateLicensePath)) return result;
            try
            {
                // Any failure to delete is swallowed, so the result stays false.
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
                // An exception leaves msg null, so callers get null whenever the helper fails.
                msg = SSAppHelper.InvalidateExistingLicense();
            }
            catch (Exception)
            {
            }
            return msg;
        }
    }

}
