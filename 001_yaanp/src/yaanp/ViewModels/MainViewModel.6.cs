/*
 * Finishes the background import of expert survey data and runs consistency checks on judgement
 * matrices. When the import worker completes, WorkerImportRunWorkerCompleted clears the busy state
 * and stores the post-import expert count. It then uses the main window's dispatcher to show
 * either the error list followed by a summary alert, or a summary alert titled for a finished or
 * cancelled run; both read _expertNumberBeforeImport, _importedExportNumber and
 * _expertNumberAfterImported. For matrix checks, the ribbon handlers call StartMatrixCheckOfCalc
 * with a group flag. MatricesCheck walks the control, network-cluster and network-node matrices of
 * all experts or of the current expert, and CheckMatrix keeps only matrices whose consistency
 * ratio is above 0.1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.MultiThreadCalc;
using yaanp.UiUtilities;
namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 事件响应方法及函数
        /// <summary>
        /// 获取专家调查问卷数据并导入进行异步处理的后台响应代码
        /// </summary>
        private void WorkerImportRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The busy flag and worker reference are cleared before any branch, so they are reset
            // even when the handler returns early because there is no dispatcher.
            IsBusy = false;
            _currentBkWorker = null;
            // A null experts collection counts as zero; both alert methods show this value next to
            // the before-import and imported counts.
            _expertNumberAfterImported = _model.Experts == null ? 0 : _model.Experts.Count; 
            // Dirty is set on every completion path, including cancellation and reported errors.
            Dirty = true;

            // Dispatcher.Invoke is synchronous, so this handler does not return until the chosen
            // dialog or alert code has run.
            var dispatcher = _model.AppWindowMain.Dispatcher;
            // With no dispatcher, nothing is shown, but the flags and counts above have already
            // been updated.
            if (dispatcher == null)
                return;

            // Errors take precedence: when any error string was collected, e.Cancelled is never
            // examined and only the error-list path runs.
            if (_errorsFromCalcThread != null && _errorsFromCalcThread.Count != 0) //返回了错误信息的情况
            {
                dispatcher.Invoke(new Action<List<string>>(ShowShowErrorListAndCompletedInfo2SurveyImport), _errorsFromCalcThread);
                return;
            }
            if (e.Cancelled)
            {
                // A cancelled run and a finished run differ only in the alert title chosen by the
                // callee.
                dispatcher.Invoke(new Action<bool>(ShowStatisticsDesktopAlert4SurveyImport), true);
            }
            else
            {
                dispatcher.Invoke(new Action<bool>(ShowStatisticsDesktopAlert4SurveyImport), false);
            }
        }

        /// <summary>
        /// 显示导入及类型检查的错误记录
        /// </summary>
        /// <param name="errors">错误记录的字符串列表</param>
        private void ShowShowErrorListAndCompletedInfo2SurveyImport(List<string> errors)
        {
            // The progress display is closed and the expert-number text cleared before the modal
            // list box opens.
            FinishProgressShow();
            ExpertsNumberString = null;
            WindowListboxMessageBox errorMessageBox =
                new WindowListboxMessageBox((string) Application.Current.Resources["P16"], errors)
                {
                    Owner = _model.AppWindowMain
                };
            // ShowDialog blocks until the user closes the list, so the summary alert below appears
            // only afterwards.
            errorMessageBox.ShowDialog();

            string strTitle = (string)Application.Current.Resources["P141"];
            string strInfo1 = (string)Application.Current.Resources["P142"];
            string strInfo2 = (string)Application.Current.Resources["P143"];
            string strInfo3 = (string)Application.Current.Resources["P144"];

            // Three lines, each a resource string followed by a number; e.g. before 5, imported 3,
            // after 8 gives P142 text + "5", P143 text + "3", P144 text + "8".
            UiUtilities.UiUtilities.ShowDesktopAlert(strTitle, strInfo1 + _expertNumberBeforeImport + Environment.NewLine + strInfo2 + _importedExportNumber.ToString() + Environment.NewLine + strInfo3 + _expertNumberAfterImported.ToString());

            // Returns the ribbon to its first tab once the import feedback is done.
            _ribbonViewMain.SelectedIndex = 0;
        }
        /// <summary>
        /// 显示统计结果的消息框，有中断与否两种情况
        /// </summary>
        /// <param name="isCancelled">专家调查问卷的导入并统计的后台进程是否被用户中断</param>
        private void ShowStatisticsDesktopAlert4SurveyImport(bool isCancelled)
        {
            // The empty initial value is always replaced by one of the two resource titles below.
            var strTitle = "";
            string strInfo1, strInfo2, strInfo3;

            FinishProgressShow();
            ExpertsNumberString = null;
            // P121 titles a run that completed; P161 titles one the user interrupted.
            if (!isCancelled)//未中断
            {
                strTitle = (string) Application.Current.Resources["P121"];
            }
            else
            {
                strTitle = (string) Application.Current.Resources["P161"];               
            }
            strInfo1 = (string)Application.Current.Resources["P142"];
            strInfo2 = (string) Application.Current.Resources["P143"];
            strInfo3 = (string)Application.Current.Resources["P144"];
            
            // String.Concat builds the same three-line message as the error path; only the title
            // source differs.
            UiUtilities.UiUtilities.ShowDesktopAlert(strTitle, String.Concat(strInfo1, _expertNumberBeforeImport, Environment.NewLine, strInfo2, _importedExportNumber, Environment.NewLine, strInfo3, _expertNumberAfterImported));

            _ribbonViewMain.SelectedIndex = 0;
        }


        /// <summary>
        /// 是否满足单个专家矩阵检验的条件判断
        /// </summary>
        /// <param name="expert">专家</param>
        private bool IsReady4SingleMatrixCheck(Expert expert)
        {
            // A null expert or a null matrix container means the single-expert check cannot start.
            if (expert == null)
                return false;
            if (expert.Matrices == null)
                return false;

            //需控制判断准则矩阵
            if (expert.Matrices.ControlMatrices != null)
                foreach (JudgementMatrix jm in expert.Matrices.ControlMatrices)
                {
                    // Null matrices are skipped and do not block the check.
                    if (jm == null)
                        continue;
                    // A single matrix with any NA entry makes the whole expert not ready; the scan
                    // stops at the first one.
                    if (jm.NaCount > 0)
                        return false;
                }

            //需控制网络层判断准则矩阵
            if (expert.Matrices.NetworkClusterMatrices != null)
                foreach (JudgementMatricesOfANetwork jmsNetworkCluster in expert.Matrices.NetworkClusterMatrices)
                {
                    if (jmsNetworkCluster?.Matrices == null)
                        continue;
                    foreach (JudgementMatrix jm in jmsNetworkCluster.Matrices)
                    {
                        if (jm == null)
                            continue;
                        if (jm.NaCount > 0)
                            return false;
                    }
                }

            //元素判断准则矩阵
            if (expert.Matrices.NetworkNodeMatrices != null)
                foreach (JudgementMatricesOfANetwork jmsNetworkNode in expert.Matrices.NetworkNodeMatrices)
                {
                    if (jmsNetworkNode?.Matrices == null)
                        continue;
                    foreach (JudgementMatrix jm in jmsNetworkNode.Matrices)
                    {
                        if (jm == null)
                            continue;
                        if (jm.NaCount > 0)
                            return false;
                    }
                }

            // Reached when no non-null matrix has NA entries; this includes an expert whose three
            // collections are all null or empty.
            return true;
        }
        /// <summary>
        /// 矩阵检验
        /// </summary>
        /// <param name="isGroup">是否是矩阵群检验</param>
        private List<MatrixCheckResult> MatricesCheck(bool isGroup)
        {

            // Holds only inconsistent matrices; stays empty when every checked matrix passes or
            // nothing is checked.
            List<MatrixCheckResult> lstResult = new List<MatrixCheckResult>();

            // Group mode scans every expert; single mode scans only _currentExpert.
            if (isGroup)
            {
                // A null experts collection yields an empty result.
                if (_model.Experts != null)
                    foreach (Expert expert in _model.Experts) //微软的API函数解释：如果使用 foreach，则 item 是只读的。
                    {
                        // Experts with null matrices are skipped without any message.
                        if ((expert?.Matrices != null))
                        {
                            //需控制判断准则矩阵
                            if (expert.Matrices.ControlMatrices != null)
                                foreach (JudgementMatrix jm in expert.Matrices.ControlMatrices)
                                {
                                    if (jm == null)
                                        continue;
                                    // Unlike the single-expert readiness check, group mode does
                                    // not reject whole experts; each matrix not ready for checking
                                    // is just skipped.
                                    if (Preprocess.IsMatrixReadyForMatrixCheck(jm))
                                    {
                                        // CheckMatrix returns null for a matrix that passes the
                                        // consistency test, so only failing matrices are added.
                                        MatrixCheckResult result = CheckMatrix(expert.Id, jm);
                                        if (result != null)
                                            lstResult.Add(result);
                                    }
                                }

                            //需控制网络层判断准则矩阵
                            if (expert.Matrices.NetworkClusterMatrices != null)
                                foreach (JudgementMatricesOfANetwork jmsNetworkCluster in expert.Matrices.NetworkClusterMatrices)
                                {
                                    // Null cluster groups or groups with null matrix lists are
                                    // skipped.
                                    if (jmsNetworkCluster?.Matrices == null)
                                        continue;
                                    foreach (JudgementMatrix jm in jmsNetworkCluster.Matrices)
                                    {
                                        if (jm == null)
                                            continue;
                                        if (Preprocess.IsMatrixReadyForMatrixCheck(jm))
                                        {
                                            MatrixCheckResult result = CheckMatrix(expert.Id, jm);
                                            if (result != null)
                                                lstResult.Add(result);
                                        }
                                    }
                                }

                            //元素判断准则矩阵
                            if (expert.Matrices.NetworkNodeMatrices != null)
                                foreach (JudgementMatricesOfANetwork jmsNetworkNode in expert.Matrices.NetworkNodeMatrices)
                                {
                                    // Node groups are filtered the same way as cluster groups.
                                    if (jmsNetworkNode?.Matrices == null)
                                        continue;
                                    foreach (JudgementMatrix jm in jmsNetworkNode.Matrices)
                                    {
                                        if (jm == null)
                                            continue;
                                        if (Preprocess.IsMatrixReadyForMatrixCheck(jm))
                                        {
                                            MatrixCheckResult result = CheckMatrix(expert.Id, jm);
                                            if (result != null)
                                                lstResult.Add(result);
                                        }
                                    }
                                }
                        }
                    }
            }
            else //单个专家检验
            {
                // Uses the same three-level walk as the group branch; RibbonCheckMatrixSingleClick
                // has already required this expert to be non-null and free of NA entries.
                var expert = _currentExpert;
                if (expert?.Matrices != null)
                {
                    //需控制判断准则矩阵
                    if (expert.Matrices.ControlMatrices != null)
                        foreach (JudgementMatrix jm in expert.Matrices.ControlMatrices)
                        {
                            if (jm == null)
                                continue;
                            if (Preprocess.IsMatrixReadyForMatrixCheck(jm))
                            {
                                MatrixCheckResult result = CheckMatrix(expert.Id, jm);
                                if (result != null)
                                    lstResult.Add(result);
                            }
                        }

                    //需控制网络层判断准则矩阵
                    if (expert.Matrices.NetworkClusterMatrices != null)
                        foreach (JudgementMatricesOfANetwork jmsNetworkCluster in expert.Matrices.NetworkClusterMatrices)
                        {
                            if (jmsNetworkCluster?.Matrices == null)
                                continue;
                            foreach (JudgementMatrix jm in jmsNetworkCluster.Matrices)
                            {
                                if (jm == null)
                                    continue;
                                if (Preprocess.IsMatrixReadyForMatrixCheck(jm))
                                {
                                    MatrixCheckResult result = CheckMatrix(expert.Id, jm);
                                    if (result != null)
                                        lstResult.Add(result);
                                }
                            }
                        }

                    //元素判断准则矩阵
                    if (expert.Matrices.NetworkNodeMatrices != null)
                        foreach (JudgementMatricesOfANetwork jmsNetworkNode in expert.Matrices.NetworkNodeMatrices)
                        {
                            if (jmsNetworkNode?.Matrices == null)
                                continue;
                            foreach (JudgementMatrix jm in jmsNetworkNode.Matrices)
                            {
                                if (jm == null)
                                    continue;
                                if (Preprocess.IsMatrixReadyForMatrixCheck(jm))
                                {
                                    MatrixCheckResult result = CheckMatrix(expert.Id, jm);
                                    if (result != null)
                                        lstResult.Add(result);
                                }
                            }
                        }
                }
            }
            // Results are ordered by expert, then control, cluster and node matrices in collection
            // order.
            return lstResult;
        }

        /// <summary>
        /// Calculates the matrix twice, first with false and then with true as the last argument,
        /// and reports both runs along with labels looked up from the model.
        /// </summary>
        private MatrixCheckResult CheckMatrix(string expertId, JudgementMatrix matrix)
        {
            // CI is read right after each Calculate call, so each CI value belongs to the run that
            // produced it.
            double consistencyRatio = matrix.Calculate(null, AdjustMethod.AdjustThenCalc, false);
            double ci = matrix.CalcResultMatrix.CI;
            // The negated comparison also treats a NaN ratio as passing; e.g. 0.1 is dropped,
            // while 0.1001 is reported.
            if (!(consistencyRatio > 0.1)) //通过一致性检验的矩阵不列入结果
                return null;

            bool isZeroArrAlert;
            // Flags matrices whose status says a zero element exists, so the result can carry that
            // warning.
            if (matrix.Status == MatrixStatus.ZeroElementExists)
                isZeroArrAlert = true;
            else
                isZeroArrAlert = false;

            string parentNodeId;
            // Any exception from the lookup of the upper element's MainText leaves an empty label
            // instead of failing the check.
            try
            {
                parentNodeId = _model.AnpModelData.GetElementById(matrix.UpperElementId).MainText;
            }
            catch (Exception)
            {
                parentNodeId = "";
            }

            string lowerId;
            try
            {
                // A null or empty OwnerClusterId gives an empty label without a lookup.
                if (matrix.OwnerClusterId != null && matrix.OwnerClusterId.Length > 0)
                    lowerId = _model.AnpModelData.GetElementById(matrix.OwnerClusterId).MainText;
                else
                    lowerId = "";
            }
            catch (Exception)
            {
                lowerId = "";
            }

            // The second run's ratio and CI are stored as the adjusted values, alongside the first
            // run's figures.
            double adjustedConsistencyRatio = matrix.Calculate(null, AdjustMethod.AdjustThenCalc, true);
            double adjustedCi = matrix.CalcResultMatrix.CI;

            // Stays 0 unless the algorithm reported after the second run is AbsoluteDeviation.
            int changedCount = 0;
            if (matrix.CalcResultMatrix.AdjustAlgorithm == AnpLib.DataStructure.MatrixAdjustAlgorithm.AbsoluteDeviation)
            {
                //统计调整前后上三角部分发生变化的元素个数
                for (int i = 0; i < matrix.CalcResultMatrix.InnerMatrix.Length; i++)
                {
                    for (int j = i + 1; j < matrix.CalcResultMatrix.InnerMatrix.Length; j++)
                    {
                        if (Math.Abs(matrix.CalcResultMatrix.InnerMatrix[i][j] - matrix.CalcResultMatrix.OriMatrix[i][j]) > 1e-6)
                            changedCount++;
                    }
                }
            }

            // The count of lower elements is passed as the matrix size.
            return new MatrixCheckResult(expertId, matrix.NetworkId, matrix, parentNodeId, lowerId,
                matrix.LowerElementsId.Count, matrix.CalcResultMatrix.AdjustAlgorithm, consistencyRatio,
                adjustedConsistencyRatio, ci, adjustedCi, changedCount, isZeroArrAlert);
        }
        #endregion

        public void RibbonCheckMatrixGroupClick()
        {
            // Group mode has no precondition here; matrices that are not ready are filtered inside
            // MatricesCheck.
            StartMatrixCheckOfCalc(true);
        }

        public void RibbonCheckMatrixSingleClick()
        {
            string caption = (string) Application.Current.Resources["P_MatrixCheckTitle"];
            // The same caption is used for both refusal messages.
            if (_currentExpert == null)
            {
                MessageBox.Show((string) Application.Current.Resources["P_NoExpertSelected"], caption,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // The current expert is refused outright if any matrix has NA entries, rather than
            // those matrices being skipped.
            if (!IsReady4SingleMatrixCheck(_currentExpert))
            {
                MessageBox.Show((string) Application.Current.Resources["P_ExpertMatricesNotReady"], caption,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // false selects the single-expert branch of the check.
            StartMatrixCheckOfCalc(false);
        }
    }
}
