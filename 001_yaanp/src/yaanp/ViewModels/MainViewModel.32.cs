/*
 * Collects display texts from the ANP model and runs a background import for the main view model.
 * GetElementsNameFromModel flattens control-layer elements and each network's clusters and cluster
 * elements into path-like strings. GetMatrixInfoForWjx turns each judgement matrix that already
 * holds relative values into an id/text/count entry, and adds network prefixes only when the model
 * has more than one network. WjxCopyToClipboard puts WjxSurveyText on the clipboard and reports
 * the outcome in a desktop alert. For an import, StartWjxImport resets
 * _importedExpertNumberFromWjx and _errorMsgsOfImportFromWjx, marks the view busy and starts
 * _workerImportWjx. Its completion handler dispatches to EndWjxImportNormally or
 * EndWjxImportTerminated, and both clear the busy state and _currentBkWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common.DataStruct;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 方法
        /// <summary>
        /// 从模型获取所有元素的名称
        /// </summary>
        /// <returns>模型所有元素的名称</returns>
        private List<string> GetElementsNameFromModel()
        {
            // Each level is null-checked (_model, AnpModelData, CtrlLayerElements, Networks), so a
            // model without data gives an empty list instead of throwing; output order is control
            // elements first, then, network by network, each cluster followed by its elements.
            var returnList = new List<string>();
            if (_model != null)
            {
                if (_model.AnpModelData != null)
                {
                    if (_model.AnpModelData.CtrlLayerElements != null)
                    {
                        // Control-layer elements are added as bare MainText, with no prefix,
                        // whatever the number of networks.
                        foreach (var ctrlElement in _model.AnpModelData.CtrlLayerElements)
                        {
                            if (ctrlElement != null)
                            {
                                returnList.Add(ctrlElement.MainText);
                            }
                        }
                    }
                    if (_model.AnpModelData.Networks != null)
                    {
                        // The network count decides the labelling: with more than one network
                        // every cluster and element text of a network is prefixed by the MainText
                        // of that network's control criterion.
                        var networkNumber = GetNetworkNumber();
                        foreach (var anpNetwork in _model.AnpModelData.Networks)
                        {
                            string ctrlNameStr = null;
                            if (networkNumber > 1)
                            {
                                if (anpNetwork != null)
                                {
                                    try
                                    {
                                        // If GetElementById throws, or returns null so that
                                        // reading MainText throws, the prefix falls back to an
                                        // empty string, and the cluster text then starts with the
                                        // separator alone.
                                        ctrlNameStr = _model.AnpModelData.GetElementById(anpNetwork.CtrlCriterionId)
                                            .MainText;
                                    }
                                    catch (Exception)
                                    {
                                        ctrlNameStr = "";
                                    }
                                }
                            }
                            else
                            {
                                // With a single network no prefix is used; ctrlNameStr stays null
                                // only when networkNumber > 1 and the network entry itself is
                                // null, and such entries are skipped by the check below.
                                ctrlNameStr = "";
                            }
                            if (anpNetwork != null)
                            {
                                if (anpNetwork.Clusters != null)
                                {
                                    foreach (var cluster in anpNetwork.Clusters)
                                    {
                                        if (cluster != null)
                                        {
                                            string textStr;
                                            // Example with two networks, criterion "K", and
                                            // cluster "C" holding element "E": entries are
                                            // "K"+Sepertor+"C" and "K"+Sepertor+"C"+Sepertor+"E";
                                            // with one network they are "C" and "C"+Sepertor+"E".
                                            if (networkNumber > 1 && ctrlNameStr != null)
                                            {
                                                //返回二元组：“1.最佳的企业战略/1.1.竞争能力”
                                                textStr = ctrlNameStr + ItemPath.Sepertor + cluster.MainText;
                                            }
                                            else
                                            {
                                                //返回元素名称
                                                textStr = cluster.MainText;
                                            }
                                            // The cluster entry is added before its elements, so
                                            // each element line follows its cluster's line and
                                            // reuses that text as its prefix.
                                            returnList.Add(textStr);
                                            if (cluster.ElementsOfCluster != null)
                                            {
                                                foreach (var element in cluster.ElementsOfCluster)
                                                {
                                                    if (element != null)
                                                    {
                                                        //返回三元组
                                                        returnList.Add(textStr + ItemPath.Sepertor +
                                                                       element.MainText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return returnList;
        }
        /// <summary>
        ///     为问卷生成所有的判断矩阵
        /// </summary>
        private List<IdTextPairWithSelection> GetMatrixInfoForWjx()
        {
            // Three matrix groups are scanned in order: control matrices, network cluster
            // matrices, then network node matrices; only matrices whose RelativeValues is non-null
            // and non-empty produce an entry.
            var matrixInfo = new List<IdTextPairWithSelection>();
            var networkNumber = GetNetworkNumber();
            if (_model.JudgementMatricesData.ControlMatrices != null)
            {
                foreach (var judgementMatrix in _model.JudgementMatricesData.ControlMatrices)
                {
                    //有相对值才进行处理
                    if (judgementMatrix != null)
                    {
                        if (judgementMatrix.RelativeValues != null)
                        {
                            if (judgementMatrix.RelativeValues.Count > 0)
                            {
                                string textStr;
                                try
                                {
                                    // The label is the upper element's MainText; a failed lookup
                                    // (an exception or a null element) leaves an empty label
                                    // instead of aborting the whole list.
                                    textStr = _model.AnpModelData.GetElementById(judgementMatrix.UpperElementId).MainText;
                                }
                                catch (Exception)
                                {
                                    textStr = "";
                                }
                                int matrixElementNumber;
                                if (judgementMatrix.LowerElementsId != null)
                                {
                                    // The count is the number of pairwise comparisons among n
                                    // lower elements, n(n-1)/2: 4 lower elements give 4*3/2 = 6, 0
                                    // or 1 elements give 0, and a null list also gives 0.
                                    matrixElementNumber = judgementMatrix.LowerElementsId.Count
                                                          *
                                                          (judgementMatrix.LowerElementsId.Count - 1) /
                                                          2;
                                }
                                else
                                {
                                    matrixElementNumber = 0;
                                }
                                // Each entry carries the matrix Uuid as id, the label as text, the
                                // count as a string and true as the last argument; every entry
                                // this method adds uses true there.
                                var oneIdTextPait = new IdTextPairWithSelection(judgementMatrix.Uuid, textStr,
                                    matrixElementNumber.ToString(), true);
                                matrixInfo.Add(oneIdTextPait);
                            }
                        }
                    }
                }
            }
            if (_model.JudgementMatricesData.NetworkClusterMatrices != null)
            {
                foreach (var judgementMatricesOfANetwork in _model.JudgementMatricesData.NetworkClusterMatrices)
                {
                    if (judgementMatricesOfANetwork != null)
                    {
                        string networkText = null;
                        try
                        {
                            // The network's own text is looked up once per network and reused as
                            // the prefix for all of its matrices; a failed lookup gives an empty
                            // prefix.
                            networkText =
                                _model.AnpModelData.GetElementById(judgementMatricesOfANetwork.NetworkId).MainText;
                        }
                        catch (Exception)
                        {
                            networkText = "";
                        }
                        foreach (var judgementMatrix in judgementMatricesOfANetwork.Matrices)
                        {
                            if (judgementMatrix != null)
                            {
                                if (judgementMatrix.RelativeValues != null)
                                {
                                    if (judgementMatrix.RelativeValues.Count > 0)
                                    {
                                        string textStr = null;
                                        try
                                        {
                                            textStr =
                                                _model.AnpModelData.GetElementById(judgementMatrix.UpperElementId)
                                                    .MainText;
                                        }
                                        catch (Exception)
                                        {
                                            textStr = "";
                                        }
                                        // The label is prefixed only when several networks exist,
                                        // e.g. network "N" and upper element "U" give
                                        // "N"+Sepertor+"U".
                                        if (networkNumber > 1)
                                        {
                                            textStr = networkText + ItemPath.Sepertor + textStr;
                                        }
                                        int matrixElementNumber;
                                        if (judgementMatrix.LowerElementsId != null)
                                        {
                                            matrixElementNumber = judgementMatrix.LowerElementsId.Count
                                                                  *
                                                                  (judgementMatrix.LowerElementsId.Count - 1) /
                                                                  2;
                                        }
                                        else
                                        {
                                            matrixElementNumber = 0;
                                        }
                                        var oneIdTextPait = new IdTextPairWithSelection(judgementMatrix.Uuid,
                                            textStr, matrixElementNumber.ToString(), true);
                                        matrixInfo.Add(oneIdTextPait);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (_model.JudgementMatricesData.NetworkNodeMatrices != null)
            {
                foreach (var judgementMatricesOfANetwork in _model.JudgementMatricesData.NetworkNodeMatrices)
                {
                    if (judgementMatricesOfANetwork != null)
                    {
                        string networkText = null;
                        try
                        {
                            networkText =
                                _model.AnpModelData.GetElementById(judgementMatricesOfANetwork.NetworkId).MainText;
                        }
                        catch (Exception)
                        {
                            networkText = "";
                        }
                        foreach (var judgementMatrix in judgementMatricesOfANetwork.Matrices)
                        {
                            if (judgementMatrix != null)
                            {
                                if (judgementMatrix.RelativeValues != null)
                                {
                                    if (judgementMatrix.RelativeValues.Count > 0)
                                    {
                                        // Node matrix labels combine up to four parts: network
                                        // text, the cluster of the upper element, the upper
                                        // element, and the owner cluster in parentheses.
                                        var clusterId = GetClusterIdOfElement(judgementMatrix.UpperElementId);
                                        string clusterText = null;
                                        try
                                        {
                                            clusterText = _model.AnpModelData.GetElementById(clusterId).MainText;
                                        }
                                        catch (Exception)
                                        {
                                            // Unlike the other lookups, this one falls back to
                                            // null rather than an empty string, so the branches
                                            // below leave the cluster segment out entirely instead
                                            // of emitting an empty one.
                                            clusterText = null;
                                        }
                                        string textStr = null;
                                        try
                                        {
                                            textStr =
                                                _model.AnpModelData.GetElementById(judgementMatrix.UpperElementId)
                                                    .MainText;
                                        }
                                        catch (Exception)
                                        {
                                            textStr = "";
                                        }
                                        string ownerClusterText = null;
                                        try
                                        {
                                            ownerClusterText =
                                                _model.AnpModelData.GetElementById(judgementMatrix.OwnerClusterId)
                                                    .MainText;
                                        }
                                        catch (Exception)
                                        {
                                            ownerClusterText = "";
                                        }
                                        // Example with network "N", cluster "C", element "U" and
                                        // owner cluster "O": several networks give
                                        // "N"+Sepertor+"C"+Sepertor+"U(O)", a single network gives
                                        // "C"+Sepertor+"U(O)", and without a cluster text the
                                        // results are "N"+Sepertor+"U(O)" or "U(O)".
                                        if (networkNumber > 1)
                                        {
                                            if (clusterText != null)
                                            {
                                                textStr = networkText + ItemPath.Sepertor + clusterText +
                                                          ItemPath.Sepertor + textStr + "(" + ownerClusterText +
                                                          ")";
                                            }
                                            else
                                            {
                                                textStr = networkText + ItemPath.Sepertor + textStr + "(" +
                                                          ownerClusterText + ")";
                                            }
                                        }
                                        else
                                        {
                                            if (clusterText != null)
                                            {
                                                textStr = clusterText + ItemPath.Sepertor + textStr +
                                                          "(" + ownerClusterText + ")";
                                            }
                                            else
                                            {
                                                textStr = textStr + "(" + ownerClusterText + ")";
                                            }
                                        }
                                        IdTextPairWithSelection oneIdTextPait;
                                        if (judgementMatrix.RelativeValues == null)
                                        {
                                            oneIdTextPait = new IdTextPairWithSelection(judgementMatrix.UpperElementId, textStr,
                                                "没有相对值", true);
                                            matrixInfo.Add(oneIdTextPait);
                                        }
                                        else
                                        {
                                            if (judgementMatrix.RelativeValues.Count > 0)
                                            {
                                                // Node matrices report RelativeValues.Count as their
                                                // count string, not the n(n-1)/2 pair count used for
                                                // the other two groups.
                                                oneIdTextPait = new IdTextPairWithSelection(judgementMatrix.Uuid,
                                                    textStr,
                                                    judgementMatrix.RelativeValues.Count.ToString(), true);
                                                matrixInfo.Add(oneIdTextPait);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return matrixInfo;
        }

        private void WjxCopyToClipboard()
        {
            try
            {
                // Clipboard.SetText throws for a null string and can throw when the clipboard
                // cannot be opened; in both cases control jumps to the catch, which shows the
                // error text instead of the success text.
                Clipboard.SetText(WjxSurveyText);
                // Alert title and message come from the application's resource dictionary by key,
                // so the wording follows the loaded resources.
                var okMsg = Application.Current.Resources[RebaseResourses.WjxCopyToClipboardOk].ToString();
                var titleStr = Application.Current.Resources[RebaseResourses.WjxCopyToClipboardTitle].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(titleStr, okMsg, 10000);
            }
            catch (Exception)
            {
                var errMsg = Application.Current.Resources[RebaseResourses.WjxCopyToClipboardErr].ToString();
                var titleStr = Application.Current.Resources[RebaseResourses.WjxCopyToClipboardTitle].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(titleStr, errMsg, 5000);
            }
        }


        private void StartWjxImport(string filename)
        {
            // A new worker is created for each import, and both handlers are attached before
            // RunWorkerAsync so the completion handler is already in place for this run.
            _workerImportWjx = new BackgroundWorker();
            // Cancellation support allows CancelAsync on this worker; a run that finishes with
            // Cancelled set is routed to EndWjxImportTerminated by the completion handler.
            _workerImportWjx.WorkerSupportsCancellation = true;
            _workerImportWjx.DoWork += WorkerWjxImportDoWork;
            _workerImportWjx.RunWorkerCompleted += WorkerWjxImportRunWorkerCompleted;
            BusyContentString =
                Application.Current.Resources[RebaseResourses.ElementStrOfWorkerReadWjxProgres]
                    .ToString();
            // UI state is prepared before the start: progress reset to 0, sub progress bar hidden,
            // busy indicator on, stop and suspend buttons enabled.
            SetProgressValue(0);
            IsSubProgressBarShow = false;
            IsBusy = true;
            EnableStopAndSuspendButton(true);
            // The worker is recorded as _currentBkWorker so the rest of the view model can reach
            // the running worker; both end methods set it back to null.
            _currentBkWorker = _workerImportWjx;
            // The count and the error list are reset before the worker starts because the end
            // methods read them to decide on Dirty and on which dialog or alert to show, so values
            // from an earlier import must not carry over.
            _importedExpertNumberFromWjx = 0;

            _errorMsgsOfImportFromWjx = new List<string>();

            // The filename reaches WorkerWjxImportDoWork as the Argument of its DoWorkEventArgs.
            _workerImportWjx.RunWorkerAsync(filename);
        }

        /// <summary>
        ///     问卷星后台导入线程运行完
        /// </summary>
        private void WorkerWjxImportRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled runs take the terminated path and return early, so the normal summary
            // never appears for them; both paths go through the main window's Dispatcher.Invoke,
            // which runs the method on the dispatcher's thread and waits for it to finish.
            if (e.Cancelled)
            {
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.Invoke(new Action(EndWjxImportTerminated));
                }
                return;
            }

            if (_model.AppWindowMain.Dispatcher != null)
            {
                _model.AppWindowMain.Dispatcher.Invoke(new Action(EndWjxImportNormally));
            }
        }

        /// <summary>
        ///     正常执行完数据文件导入后台进程后调用
        /// </summary>
        private void EndWjxImportNormally()
        {
            // Busy state and progress are cleared first, so the UI is released before the error
            // dialog or the alert appears.
            IsBusy = false;
            _currentBkWorker = null;
            FinishProgressShow();
            ExpertsNumberString = null;

            // When any error was collected, only the error list is shown and the summary alert is
            // skipped; Dirty is still set if some experts were imported.
            if (_errorMsgsOfImportFromWjx != null && _errorMsgsOfImportFromWjx.Count > 0)
            {
                //生成错误处理窗口
                var errDialog = new FunctionDialogs.WindowsErrorsList(_errorMsgsOfImportFromWjx);
                // Owning the dialog by the main window ties it to that window; ShowDialog blocks
                // until the user closes it, and only after that is the imported count checked.
                errDialog.Owner = _model.AppWindowMain;
                errDialog.ShowDialog();
                if (_importedExpertNumberFromWjx > 0)
                {
                    Dirty = true;
                }
                return;
            }
            // Dirty is set only when at least one expert was imported; otherwise it keeps its
            // previous value.
            if (_importedExpertNumberFromWjx > 0)
            {
                Dirty = true;
            }
            var title = Application.Current.Resources[RebaseResourses.ElementStrOfImportWjxCaption]
                .ToString();
            var okedStr =
                Application.Current.Resources[RebaseResourses.ElementStrOfImportWjxExpertNumber]
                    .ToString();
            var expertNumberInModel =
                Application.Current.Resources[RebaseResourses.ExpertNumberInModel].ToString();
            var expertUnitStr =
                Application.Current.Resources[RebaseResourses.ElementStrOfImportWjxExpertUnit].ToString();
            // Example: with 3 experts imported and 10 experts now in the model, the text reads
            // okedStr + "; 3; " + expertNumberInModel + "10; " + expertUnitStr.
            var outputStr =
                okedStr + "; " + _importedExpertNumberFromWjx + "; " +
                expertNumberInModel + _model.Experts.Count + "; " + expertUnitStr;

            UiUtilities.UiUtilities.ShowDesktopAlert(title, outputStr, 5000);
        }
        /// <summary>
        ///     强制结束导入数据文件后台进程时调用
        /// </summary>
        private void EndWjxImportTerminated()
        {
            // Same teardown as the normal path, but this method reads neither
            // _importedExpertNumberFromWjx nor _errorMsgsOfImportFromWjx, so Dirty keeps its value
            // and collected errors are not listed.
            IsBusy = false;
            _currentBkWorker = null;
            FinishProgressShow();
            ExpertsNumberString = null;
            var msgStr =
                Application.Current.Resources[RebaseResourses.ElementStrOfImportInterupted].ToString();
            var titleStr =
                Application.Current.Resources[RebaseResourses.ElementStrOfTitleImportInterupted].ToString();
            UiUtilities.UiUtilities.ShowDesktopAlert(titleStr, msgStr, 5000);
        }
        #endregion
    }
}
