/*
 * Holds MainViewModel's helpers for diagram layout confirmation and for the update check, download
 * and restart. ContinueLayout asks the user before a relayout when routing is on or when a
 * connection has bend points, using ConnectionHasMorePoints. On the update side,
 * UpdateCheckBackgroundWorker_DoWork starts ThreadCheckNewVersion with the caller's dialog
 * delegate. UpdateInfoInvokeFun shows a notify dialog, then downloads the setup file into the temp
 * folder while a modal progress window is open, recording the expected MD5 and target path in
 * shared fields.
 */
namespace yaanp.ViewModels
{
    #region

    using System;
    using System.ComponentModel;
    using System.Windows;
    using Caliburn.Micro;
    using Microsoft.Win32;
    using Models;
    using Telerik.Windows.Diagrams.Core;
    using WindowUpdateConfirm = FunctionDialogs.WindowUpdateConfirm;
    using WindowUpdateNotify = FunctionDialogs.WindowUpdateNotify;
    using WindowUpdatePdfNotify = FunctionDialogs.WindowUpdatePdfNotify;

    #endregion

    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 判断连接线是否有折点
        /// </summary>
        /// <returns></returns>
        private bool ConnectionHasMorePoints()
        {
            // Stays false when the model, diagram or connection list is null or empty, so a
            // missing diagram counts as having no bend points.
            var result = false;

            if (_model?.DiagramMain?.Connections != null)
            {
                var connections = _model.DiagramMain.Connections;

                if (connections.Count > 0)
                {
                    foreach (var o in connections)
                    {
                        var connection = o;

                        // Returns true at the first connection with any ConnectionPoints; the
                        // remaining connections are not checked.
                        if (connection.ConnectionPoints.Count > 0)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }





        public void UpdateCheckBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any argument that is not an OtherWorkerThreadPara, including null, makes the work
            // item do nothing.
            var para = e.Argument as OtherWorkerThreadPara;
            if (para != null)
            {
                ThreadCheckNewVersion(para.UpdateInvokeDialogDelegate);
            }
        }


        private void ParseVersion(string verString, out int ver1, out int ver2, out int ver3)
        {
            // Splits a fixed-layout string: two digits, two digits, then the rest, so "010203"
            // gives 1, 2 and 3; a string shorter than four characters or with non-digits throws.
            ver1 = Int32.Parse(verString.Substring(0, 2));
            ver2 = Int32.Parse(verString.Substring(2, 2));
            ver3 = Int32.Parse(verString.Substring(4));
        }



        private void Restart()
        {
            // The new thread runs run with the current executable's path as its argument, started
            // after a 500 ms pause on the calling thread.
            var system = new System.Threading.Thread(run);

            var filename = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            System.Threading.Thread.Sleep(500);

            system.Start(filename);
        }


        /// <summary>
        /// 图形连接到指针上时，是否继续转换
        /// </summary>
        /// <returns>true为继续转向</returns>
        private bool ContinueLayout()
        {
            var result = false;

            // With routing on, the user is always asked; otherwise the question comes only if some
            // connection has bend points.
            if (CanRoutingConnection)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11992)].ToString();
                var queryConnectToPin = AppProxy.CurrentApp.Text[Caa.Di(37976)].ToString();

                if (MessageBox.Show
                        (_mainViewWindow, queryConnectToPin, caption,
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Answering No returns false and cancels the layout; no dialog at all, or Yes,
                    // falls through to true.
                    return result;
                }
            }
            else
            {
                if (ConnectionHasMorePoints())
                {
                    var caption = AppProxy.CurrentApp.Text[Caa.Di(11992)].ToString();
                    // 由于布局变化，线路连接关系或会因此而改变，是否继续？
                    var queryLayoutChanged = AppProxy.CurrentApp.Text[Caa.Di(38024)].ToString();

                    if (MessageBox.Show
                            (_mainViewWindow, queryLayoutChanged, caption,
                                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return result;
                    }
                }
            }

            result = true;
            return result;
        }

        public void UpdateInfoInvokeFun(string info, string detailInfo, string detailPdf, string url, string md5)
        {
            // A null md5 keeps whatever expected hash was stored before.
            if (md5 != null)
            {
                _setupFileMd5Expected = md5;
            }

            bool? result;

            // A non-blank PDF detail selects the PDF dialog; GetDetailPdf returns an empty string
            // on any failure, which picks the plain dialog here.
            if (!string.IsNullOrWhiteSpace(detailPdf))
            {
                // Pdf更新文件，询问用户是否更新

                var dlg = new WindowUpdatePdfNotify(info, detailPdf, detailInfo) {Owner = _mainViewWindow};
                result = dlg.ShowDialog();
            }
            else
            {
                var dlg = new WindowUpdateNotify(info, detailInfo, url) {Owner = _mainViewWindow};
                result = dlg.ShowDialog();
            }

            // ShowDialog returns a nullable bool, so only an explicit true starts the download;
            // false or null ends here.
            if (result.HasValue && result.Value)
            {
                // A random file name keeps repeated downloads from colliding in the temp folder.
                _setupFilename = System.IO.Path.GetTempPath() + Const.AppName + Caa.Di(38070) + System.IO.Path.GetRandomFileName() + Caa.Di(38090);

                try
                {
                    var downclient = new System.Net.WebClient();
                    downclient.DownloadProgressChanged += Downclient_DownloadProgressChanged;
                    downclient.DownloadFileCompleted += Downclient_DownloadFileCompleted;
                    //通过WebClient类的DownloadFileAsync方法实现文件的异步下载。 
                    downclient.DownloadFileAsync(new Uri(url), _setupFilename);
                    _wndDownloadProgress = new FunctionDialogs.WindowProgress {Owner = _mainViewWindow};
                    _wndDownloadProgress.ShowDialog();
                }
                catch (System.Net.WebException ex)
                {
                    var txt = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();
                    var cs = AppProxy.CurrentApp.Text[Caa.Di(38102)].ToString();

                    MessageBox.Show(_mainViewWindow, cs + Caa.Di(9974) + ex.Message, txt, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (System.Exception ex)
                {
                    var txt = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();
                    var cs = AppProxy.CurrentApp.Text[Caa.Di(38160)].ToString();

                    MessageBox.Show(_mainViewWindow, cs + Caa.Di(9974) + ex.Message, txt, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private string GetDetailPdf(System.Xml.XmlDocument xmlDoc)
        {
            try
            {
                var pdfId = AppProxy.CurrentApp.Text[Caa.Di(38998)].ToString();
                // A missing node makes SelectSingleNode return null, and the resulting exception
                // is swallowed below.
                return xmlDoc.SelectSingleNode(Caa.Di(38796)).SelectSingleNode(pdfId).InnerText.Trim();
            }
            catch (System.Exception)
            {
                return "";
            }
        }
    }
}
