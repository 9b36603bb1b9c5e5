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
            var result = false;

            if (_model?.DiagramMain?.Connections != null)
            {
                var connections = _model.DiagramMain.Connections;

                if (connections.Count > 0)
                {
                    foreach (var o in connections)
                    {
                        var connection = o;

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
            var para = e.Argument as OtherWorkerThreadPara;
            if (para != null)
            {
                ThreadCheckNewVersion(para.UpdateInvokeDialogDelegate);
            }
        }


        private void ParseVersion(string verString, out int ver1, out int ver2, out int ver3)
        {
            ver1 = Int32.Parse(verString.Substring(0, 2));
            ver2 = Int32.Parse(verString.Substring(2, 2));
            ver3 = Int32.Parse(verString.Substring(4));
        }



        private void Restart()
        {
            var system = new System.Threading.Thread(run);

            var filename = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            System.Threading.Thread.Sleep(500);

            system.Start(filename);
        }
    }
}
