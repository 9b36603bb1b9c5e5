namespace yaanp.ViewModels
{
    #region

    using System;
    using System.ComponentModel;
    using System.Windows;
    using Anp;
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

        private void Downclient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (_wndDownloadProgress != null)
            {
                _wndDownloadProgress.Close();
                _wndDownloadProgress = null;
            }

            if (_setupFileMd5Expected == null)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();
                var cs = AppProxy.CurrentApp.Text[Caa.Di(38192)].ToString();

                MessageBox.Show(_mainViewWindow, cs, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string md5;

            try
            {
                md5 = UtilitySecurity.GetMd5HashFromFile(_setupFilename);
            }
            catch (System.Exception ex)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();

                var txt = AppProxy.CurrentApp.Text[Caa.Di(38226)].ToString();
                txt = txt + ex.Message;
                MessageBox.Show(_mainViewWindow, txt, caption, MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }

            if (!string.Equals(_setupFileMd5Expected, md5))
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();
                var cs = AppProxy.CurrentApp.Text[Caa.Di(38684)].ToString();
                MessageBox.Show(_mainViewWindow, cs, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string hasAssembly = null;

            try
            {
                var key = Caa.Di(38280);
                var subKey = Caa.Di(38298);

                var cuKey = Registry.CurrentUser.OpenSubKey(subKey, false);
                var o = cuKey.GetValue(key);
                if (cuKey.GetValueKind(key) == RegistryValueKind.String)
                {
                    var path = o.ToString();
                    hasAssembly = path.Substring(0, path.LastIndexOf('\\'));
                }
            }
            catch (System.Exception)
            {
                var txt = AppProxy.CurrentApp.Text[Caa.Di(5452)].ToString();

                var xts = AppProxy.CurrentApp.Text[Caa.Di(38358)].ToString();
                if (MessageBox.Show(_mainViewWindow, xts, txt, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }
            }

            if (hasAssembly == null)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();
                var txt = AppProxy.CurrentApp.Text[Caa.Di(38440)].ToString();
                MessageBox.Show(_mainViewWindow, txt, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                var dlg = new WindowUpdateConfirm { Owner = _mainViewWindow };
                var ret = dlg.ShowDialog();
                if (ret.HasValue && ret.Value == false)
                {
                    return;
                }

                System.Diagnostics.Process.Start(_setupFilename,
                    Caa.Di(38484) + hasAssembly + Caa.Di(21376));
                TryCloseAsync();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();

                var cs = AppProxy.CurrentApp.Text[Caa.Di(38516)].ToString();
                MessageBox.Show(_mainViewWindow, cs + ex.Message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (System.Exception ex)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11706)].ToString();
                var cs = AppProxy.CurrentApp.Text[Caa.Di(38588)].ToString();
                MessageBox.Show(_mainViewWindow, cs + ex.Message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private string GetDetailInfo(System.Xml.XmlDocument xmlDoc)
        {
            try
            {
                var macId = AppProxy.CurrentApp.Text[Caa.Di(38952)].ToString();
                return xmlDoc.SelectSingleNode(Caa.Di(38796)).SelectSingleNode(macId).InnerText.Trim();
            }
            catch (System.Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 图形连接到指针上时，是否继续转换
        /// </summary>
        /// <returns>true为继续转向</returns>
        private bool ContinueLayout()
        {
            var result = false;

            if (CanRoutingConnection)
            {
                var caption = AppProxy.CurrentApp.Text[Caa.Di(11992)].ToString();
                var queryConnectToPin = AppProxy.CurrentApp.Text[Caa.Di(37976)].ToString();

                if (MessageBox.Show
                        (_mainViewWindow, queryConnectToPin, caption,
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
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
            if (md5 != null)
            {
                _setupFileMd5Expected = md5;
            }

            bool? result;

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

            if (result.HasValue && result.Value)
            {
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
                return xmlDoc.SelectSingleNode(Caa.Di(38796)).SelectSingleNode(pdfId).InnerText.Trim();
            }
            catch (System.Exception)
            {
                return "";
            }
        }
    }
}
