/*
 * Checks experts' pairwise judgement matrices before an ANP calculation and gathers consistency
 * and fill data for it. IsMatricesReadyForCalculate walks each selected expert's control, cluster
 * and node matrices. It passes each matrix through CheckJudmentMatrix, which uses
 * IsMatrixReadyForCalculate and turns each problem into a localized CheckErrorOfMatrix.
 * GenPreprocessData walks the same matrices on a background thread: it computes each matrix's
 * order consistency and consistency value, and collects inconsistent matrices plus gaps covered by
 * other experts into a PreprocessData. A missing entry (a negative value) only blocks calculation
 * when no other enabled expert has filled that pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using yaanp.Models;
using yaanp.Models.CalcRelated;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace yaanp.MultiThreadCalc
{
    /// <summary>
    /// Holds only static helpers and keeps no state between calls, so each method reads the model
    /// afresh.
    /// </summary>
    public class Preprocess
    {
        /// <summary>
        /// Returns one error per unusable matrix or uncovered gap, or null when there are no
        /// experts or nothing is wrong, so null alone does not tell these apart. In group mode
        /// every expert is checked; otherwise only the expert whose Id equals expertId, which must
        /// then be non-null because Equals is called on it. Unlike GenPreprocessData, the Enabled
        /// flag is not consulted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<CheckErrorOfMatrix> IsMatricesReadyForCalculate(
            bool checkBaseConsistent,
            bool isGroup,
            string expertId,
            MainModel model)
        {
            List<CheckErrorOfMatrix> errors = new List<CheckErrorOfMatrix>();

            if (model == null || model.Experts == null || model.Experts.Count <= 0)
            { return null; }

            foreach (Expert _expert in model.Experts)
            {
                if (isGroup || expertId.Equals(_expert.Id))
                {
                    // Control, cluster and node matrices are checked in that order, which is also
                    // the order of the errors in the returned list.
                    foreach (JudgementMatrix jm in _expert.Matrices.ControlMatrices)
                    {
                        CheckJudmentMatrix(checkBaseConsistent, model, _expert, isGroup, jm, errors);
                    }

                    foreach (JudgementMatricesOfANetwork jmNetwork
                        in _expert.Matrices.NetworkClusterMatrices)
                    {
                        foreach (JudgementMatrix jm in jmNetwork.Matrices)
                        {
                            CheckJudmentMatrix(checkBaseConsistent, model, _expert, isGroup, jm, errors);
                        }
                    }

                    foreach (JudgementMatricesOfANetwork jmNetwork
                        in _expert.Matrices.NetworkNodeMatrices)
                    {
                        foreach (JudgementMatrix jm in jmNetwork.Matrices)
                        {
                            CheckJudmentMatrix(checkBaseConsistent, model, _expert, isGroup, jm, errors);
                        }
                    }
                }
            }

            // An empty list is turned into null, so callers test for null rather than for Count.
            if (errors.Count == 0)
            { return null; }

            return errors;
        }

        /// <summary>
        /// Appends the problems of one matrix to errors, choosing among three cases from
        /// IsMatrixReadyForCalculate: not ready with no list (inconsistent while
        /// checkBaseConsistent is set), not ready with a list, and ready but with gaps. The object
        /// parameters are cast back to MainModel, Expert and JudgementMatrix, so any other type
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckJudmentMatrix(bool checkBaseConsistent, object model, object expert, bool isGroup, object jm, List<CheckErrorOfMatrix> errors)
        {
            List<ProcessDataFillPart> lackinfos;
            if (!IsMatrixReadyForCalculate(checkBaseConsistent, expert, jm, model, out lackinfos))
            {
                // A null list only comes from the inconsistent-status exit, so a single error
                // without an element pair is added for the whole matrix.
                if (lackinfos == null)
                {
                    // The title is the upper element's text, or empty when it is not found,
                    // followed by the owning cluster's text in parentheses when that cluster is
                    // found; e.g. upper "Cost" in cluster "Criteria" gives "Cost(Criteria)".
                    ModelElement ele2 = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).UpperElementId);
                    string title2 = "";
                    if (ele2 != null)
                        title2 = ele2.MainText;

                    string strCluster = null;
                    if (((JudgementMatrix)jm).OwnerClusterId != null)
                    {
                        ModelElement clusterElement = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).OwnerClusterId);
                        if (clusterElement != null)
                            strCluster = clusterElement.MainText;
                    }

                    if (strCluster != null)
                        title2 += "(" + strCluster + ")";

                    string str1 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_3"].ToString();
                    string str2 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_4"].ToString();
                    string str3 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_5"].ToString();
                    // The message is resource 3, a space, the expert name, resource 4, a space,
                    // the title and resource 5.
                    string strReport = str1 + " " + ((Expert)expert).Name + str2 + " " + title2 + str3;

                    CheckErrorOfMatrix cr = new CheckErrorOfMatrix(
                        ((Expert)expert).Id,
                        ((JudgementMatrix)jm).UpperElementId,
                        ((JudgementMatrix)jm).OwnerClusterId,
                        null,
                        null,
                        strReport,
                        ErrorType.LackInformation);

                    errors.Add(cr);
                }
                else
                {
                    // When not ready, the list holds every gap of the matrix, including those
                    // other experts cover; only gaps with FilledExpertNumber 0 are reported, each
                    // carrying its element pair.
                    foreach (ProcessDataFillPart fd in lackinfos)
                    {
                        if (fd.FilledExpertNumber == 0)
                        {
                            ModelElement ele2 = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).UpperElementId);
                            string title2 = "";
                            if (ele2 != null)
                                title2 = ele2.MainText;

                            string strCluster = null;
                            if (((JudgementMatrix)jm).OwnerClusterId != null)
                            {
                                ModelElement clusterElement = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).OwnerClusterId);
                                if (clusterElement != null)
                                    strCluster = clusterElement.MainText;
                            }

                            if (strCluster != null)
                                title2 += "(" + strCluster + ")";

                            string str1 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_3"].ToString();
                            string str2 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_4"].ToString();
                            string str3 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_5"].ToString();
                            string str4 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_6"].ToString();

                            // Same text as the whole-matrix message, followed by a space, the
                            // gap's LackInfo and resource 6.
                            string strReport = str1 + " " + ((Expert)expert).Name + str2 + " " + title2
                                + str3 + " " + fd.LackInfo + str4;

                            CheckErrorOfMatrix cr = new CheckErrorOfMatrix(
                                ((Expert)expert).Id,
                                ((JudgementMatrix)jm).UpperElementId,
                                ((JudgementMatrix)jm).OwnerClusterId,
                                fd.Element1Id,
                                fd.Element2Id,
                                strReport,
                                ErrorType.LackInformation);

                            errors.Add(cr);
                        }
                    }
                }
            }
            else
            {
                // Ready with gaps means each listed missing entry is filled by at least one other
                // enabled expert; such gaps are reported only for a single-expert check, and in
                // group mode nothing is added.
                if (lackinfos.Count > 0)
                {
                    //仅是自己所关联的判断矩阵未填充完全
                    if (!isGroup)
                    {
                        foreach (ProcessDataFillPart fd in lackinfos)
                        {
                            ModelElement ele2 = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).UpperElementId);
                            string title2 = "";
                            if (ele2 != null)
                                title2 = ele2.MainText;

                            string strCluster = null;
                            if (((JudgementMatrix)jm).OwnerClusterId != null)
                            {
                                ModelElement clusterElement = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).OwnerClusterId);
                                if (clusterElement != null)
                                    strCluster = clusterElement.MainText;
                            }

                            if (strCluster != null)
                                title2 += "(" + strCluster + ")";

                            string str1 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_3"].ToString();
                            string str2 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_4"].ToString();
                            string str3 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_5"].ToString();
                            string str4 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_6"].ToString();

                            string strReport = str1 + " " + ((Expert)expert).Name + str2 + " " + title2
                                + str3 + " " + fd.LackInfo + str4;

                            CheckErrorOfMatrix cr = new CheckErrorOfMatrix(
                                ((Expert)expert).Id,
                                ((JudgementMatrix)jm).UpperElementId,
                                ((JudgementMatrix)jm).OwnerClusterId,
                                fd.Element1Id,
                                fd.Element2Id,
                                strReport,
                                ErrorType.LackInformation);

                            errors.Add(cr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the consistency and fill data for the selected enabled experts on a worker
        /// thread. Returns null when there are no experts, when the worker is cancelled, or when a
        /// cluster or node matrix is not ready (after an error box). An unready control matrix
        /// throws instead. Unlike IsMatricesReadyForCalculate it stops at the first unready matrix.
        /// manualReset must not be null, and expertId must be non-null when isGroup is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PreprocessData GenPreprocessData(
            bool checkBaseConsistent,
            bool isGroup,
            string expertId,
            MainModel model,
            Action<int> setProgressValue,
            Action<string> setIndicatorText,
            BackgroundWorker bkWorker,
            DoWorkEventArgs workerArg,
            ManualResetEvent manualReset,
            bool isProgressDebugMode)
        {
            // dc collects matrices that fail a consistency test, df the gaps that other experts
            // cover.
            List<ProcessDataConsistentPart> dc = new List<ProcessDataConsistentPart>();
            List<ProcessDataFillPart> df = new List<ProcessDataFillPart>();
            if (model == null || model.Experts == null || model.Experts.Count <= 0)
            { return null; }

            string str1 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_1"].ToString();
            // Indicator prefixes are read once before the loop: str2 labels the control phase of
            // multi-network models, str3 that of multi-layer ones, str4 and str5 the cluster and
            // node phases.
            string str2 = System.Windows.Application.Current.Resources["GlobalRes_Common_StandardObject"].ToString();
            string str3 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_7"].ToString();
            string str4 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_8"].ToString();
            string str5 = System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_9"].ToString();

            // count is the number of enabled experts in the whole model, regardless of isGroup,
            // and is the progress denominator; count2 counts experts processed so far and oldValue
            // is the last percentage sent.
            int count = 0;
            int count2 = 0;
            int oldValue = 0;
            foreach (Expert _expert in model.Experts)
            {
                if (_expert.Enabled)
                    count++;
            }

            foreach (Expert _expert in model.Experts)
            {
                // Blocks while the event is reset, which lets the caller pause between experts;
                // cancellation is then checked once per expert, so a cancel requested mid-expert
                // takes effect at the next expert.
                manualReset.WaitOne();
                if (bkWorker != null && bkWorker.CancellationPending)
                {
                    // Setting Cancel marks the BackgroundWorker run as cancelled; returning null
                    // drops everything gathered so far.
                    workerArg.Cancel = true;
                    return null;
                }

                if (isGroup || expertId.Equals(_expert.Id))
                {
                    if (_expert.Enabled)
                    {
                        // Control matrices are processed only when the model is multi-layer or has
                        // more than one network; otherwise this phase and its indicator text are
                        // skipped.
                        if (model.ModelType == ProjectType.MultiLayer || model.Networks.Count > 1)
                        {
                            string str;
                            if (model.ModelType == ProjectType.MultiLayer)
                                str = str1 + " " + _expert.Name + " " + str3;
                            else
                                str = str1 + " " + _expert.Name + " " + str2;
                            // BeginInvoke queues the update on the UI thread and returns at once,
                            // so the worker does not wait for the UI; with no dispatcher the
                            // update is not sent.
                            if (model.AppWindowMain.Dispatcher != null)
                                model.AppWindowMain.Dispatcher.BeginInvoke(setIndicatorText, str);

                            foreach (JudgementMatrix jm in _expert.Matrices.ControlMatrices)
                            {
                                string strUp = "";
                                // If the lookup returns null, reading MainText throws and the
                                // catch substitutes the localized null text, so the matrix is
                                // still evaluated.
                                try
                                {
                                    strUp = model.AnpModelData.GetElementById(jm.UpperElementId).MainText;
                                }
                                catch (Exception)
                                {
                                    strUp = System.Windows.Application.Current.Resources["GlobalRes_Common_Null"].ToString();
                                }

                                // Cleared before each Calculate so no value from an earlier run is
                                // left on the matrix.
                                jm.IsAdjustMatrix = false;
                                List<ProcessDataFillPart> lackFills;
                                if (!IsMatrixReadyForCalculate(checkBaseConsistent, _expert, jm, model, out lackFills))
                                {
                                    // For control matrices an unready matrix ends the whole run
                                    // with an exception; cluster and node matrices show a message
                                    // box and return null instead.
                                    throw new Exception(System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_17"].ToString());
                                }
                                // The matrix is ready here, so any listed gaps are covered by
                                // other experts and go into df.
                                foreach (ProcessDataFillPart fd in lackFills)
                                {
                                    df.Add(fd);
                                }
                                // The order-consistency flag and the value returned by Calculate
                                // together decide whether the matrix is recorded in dc.
                                bool oc = jm.CheckOrderConsistency();
                                var consist = jm.Calculate(null, AdjustMethod.Auto, false);
                                InsertToProcessConsistentData(dc, consist, oc, _expert.Name, strUp, jm);
                            }
                        }

                        {
                            string str = str1 + " " + _expert.Name + " " + str4;
                            if (model.AppWindowMain.Dispatcher != null)
                                model.AppWindowMain.Dispatcher.BeginInvoke(setIndicatorText, str);
                        }
                        foreach (JudgementMatricesOfANetwork jmNetwork
                            in _expert.Matrices.NetworkClusterMatrices)
                        {
                            // A missing network element only drops the network suffix from the
                            // matrix titles.
                            var networkElement = model.AnpModelData.GetElementById(jmNetwork.NetworkId);
                            string strNetworkName = networkElement == null ? null : networkElement.MainText;
                            foreach (JudgementMatrix jm in jmNetwork.Matrices)
                            {
                                // Unlike the control phase there is no catch here, so the upper
                                // element of a cluster or node matrix must be found or reading
                                // MainText throws.
                                string strUp = model.AnpModelData.GetElementById(jm.UpperElementId).MainText;

                                jm.IsAdjustMatrix = false;
                                List<ProcessDataFillPart> lackFills;
                                if (!IsMatrixReadyForCalculate(checkBaseConsistent, _expert, jm, model, out lackFills))
                                {
                                    System.Windows.MessageBox.Show(System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_17"].ToString(),
                                        System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_18"].ToString(),
                                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                                    // Returning here discards the data of every expert already
                                    // processed.
                                    return null;
                                }
                                foreach (ProcessDataFillPart fd in lackFills)
                                {
                                    df.Add(fd);
                                }
                                bool oc = jm.CheckOrderConsistency();
                                var consist = jm.Calculate(null, AdjustMethod.Auto, false);
                                string strTmp;
                                // The network name is appended in parentheses when known; e.g.
                                // "Cost" in network "Main" gives "Cost(Main)".
                                if (strNetworkName != null)
                                    strTmp = strUp + "(" + strNetworkName + ")";
                                else
                                    strTmp = strUp;
                                InsertToProcessConsistentData(dc, consist, oc, _expert.Name, strTmp, jm);
                            }
                        }

                        {
                            string str = str1 + " " + _expert.Name + " " + str5;
                            if (model.AppWindowMain.Dispatcher != null)
                                model.AppWindowMain.Dispatcher.BeginInvoke(setIndicatorText, str);
                        }
                        foreach (JudgementMatricesOfANetwork jmNetwork
                            in _expert.Matrices.NetworkNodeMatrices)
                        {
                            var networkElement = model.AnpModelData.GetElementById(jmNetwork.NetworkId);
                            string strNetworkName = networkElement == null ? null : networkElement.MainText;
                            foreach (JudgementMatrix jm in jmNetwork.Matrices)
                            {
                                string strUp = model.AnpModelData.GetElementById(jm.UpperElementId).MainText;

                                jm.IsAdjustMatrix = false;
                                List<ProcessDataFillPart> lackFills;
                                if (!IsMatrixReadyForCalculate(checkBaseConsistent, _expert, jm, model, out lackFills))
                                {
                                    System.Windows.MessageBox.Show(System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_17"].ToString(),
                                        System.Windows.Application.Current.Resources["GlobalRes_ProcessPreprocess_Info_18"].ToString(),
                                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                                    return null;
                                }
                                foreach (ProcessDataFillPart fd in lackFills)
                                {
                                    df.Add(fd);
                                }
                                bool oc = jm.CheckOrderConsistency();
                                var consist = jm.Calculate(null, AdjustMethod.Auto, false);
                                string strTmp;
                                if (strNetworkName != null)
                                    strTmp = strUp + "(" + strNetworkName + ")";
                                else
                                    strTmp = strUp;
                                InsertToProcessConsistentData(dc, consist, oc, _expert.Name, strTmp, jm);
                            }
                        }

                        // Progress is truncated to an integer and sent only when it grows: with 3
                        // enabled experts it goes 33, 66, 100. Because count includes every
                        // enabled expert, a single-expert run with 3 enabled experts ends at 33.
                        count2++;
                        int newValue = (int)(100.0 * ((double)count2 / count));
                        if (newValue > oldValue)
                        {
                            oldValue = newValue;
                            if (model.AppWindowMain.Dispatcher != null)
                                model.AppWindowMain.Dispatcher.BeginInvoke(setProgressValue, oldValue);
                        }

                        // Debug mode pauses 300 ms per expert so the progress updates can be
                        // watched.
                        if (isProgressDebugMode)
                            System.Threading.Thread.Sleep(300);
                    }
                }
            }

            return new PreprocessData(dc, df);
        }

        /// <summary>
        /// True for every status other than Default and Filling, including Inconsistent, so it
        /// tells only whether filling has finished, not whether the matrix passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMatrixReadyForMatrixCheck(JudgementMatrix jm)
        {
            if (jm.Status == MatrixStatus.Default ||
                jm.Status == MatrixStatus.Filling)  //未填充或正在填充
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断矩阵填充值是否完整
        /// </summary>
        /// <param name="lackInfos">缺失填充的值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsMatrixReadyForCalculate(
            bool checkBaseConsistent,
            object expertCurrent,
            object jm, object model,
            out List<ProcessDataFillPart> lackInfos)
        {
            // Decides whether one matrix can be calculated and lists its missing entries. ready
            // starts true, and only a missing entry that no other enabled expert has filled clears
            // it.
            bool ready = true;
            // With checkBaseConsistent set, an Inconsistent matrix fails at once with a null list,
            // which is the signal CheckJudmentMatrix uses for a whole-matrix error.
            if (((JudgementMatrix)jm).Status == MatrixStatus.Inconsistent && checkBaseConsistent)
            {
                lackInfos = null;
                return false;
            }

            List<ProcessDataFillPart> infos = new List<ProcessDataFillPart>();
            // Only unfinished matrices are scanned; any other status returns ready with an empty
            // list.
            if (((JudgementMatrix)jm).Status == MatrixStatus.Default ||
                ((JudgementMatrix)jm).Status == MatrixStatus.Filling)   //未填充或正在填充
            {
                foreach (RelativeValue rv in ((JudgementMatrix)jm).RelativeValues)
                {
                    // A negative value marks a missing entry; zero is neither treated as missing
                    // here nor counted as filled below.
                    if (rv.Value < 0.0)   //缺失值
                    {
                        // count is the number of other enabled experts whose matching matrix holds
                        // a positive value for the same pair. Example: gap A vs B, expert 2
                        // disabled, expert 3 holding 3.0, so count is 1 and the gap is covered.
                        int count = 0;
                        foreach (Expert expert in ((MainModel)model).Experts)
                        {
                            // The current expert is skipped by Id and others are skipped when
                            // disabled; the current expert's own Enabled flag is not checked.
                            if (expert.Id.Equals(((Expert)expertCurrent).Id))
                                continue;

                            if (!expert.Enabled)
                                continue;

                            JudgementMatrix matrixExt = null;
                            // The matching matrix is found by upper element and cluster when the
                            // matrix has an owner cluster. Otherwise it is looked up by upper
                            // element, first among control matrices and then among cluster
                            // matrices.
                            if (((JudgementMatrix)jm).OwnerClusterId != null)
                                matrixExt = (JudgementMatrix)((JudgementMatrices)(expert.Matrices)).GetMatricesByUpperAnClusterIDOfNodeMatrix(((JudgementMatrix)jm).UpperElementId, ((JudgementMatrix)jm).OwnerClusterId);
                            else
                            {
                                JudgementMatrix mtest =
                                (JudgementMatrix)((JudgementMatrices)(expert.Matrices)).GetMatrixByUpperOfControlMatrix(((JudgementMatrix)jm).UpperElementId);
                                if (mtest != null)
                                    matrixExt = mtest;
                                else
                                {
                                    mtest = (JudgementMatrix)((JudgementMatrices)(expert.Matrices)).GetMatrixByUpperOfClusterMatrix(((JudgementMatrix)jm).UpperElementId);
                                    if (mtest != null)
                                        matrixExt = mtest;
                                }
                            }

                            if (matrixExt != null)
                            {
                                // Any exception from GetRelative is swallowed, so that expert
                                // simply does not count.
                                try
                                {
                                    if (matrixExt.GetRelative(rv.Element1Id, rv.Element2Id) > 0.0)
                                        count++;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // One uncovered gap makes the matrix unready, but the loop goes on so
                        // every gap is still listed.
                        if (count == 0)
                            ready = false;

                        ModelElement e1 = ((MainModel)model).AnpModelData.GetElementById(rv.Element1Id);
                        ModelElement e2 = ((MainModel)model).AnpModelData.GetElementById(rv.Element2Id);
                        ModelElement eUpper = ((MainModel)model).AnpModelData.GetElementById(((JudgementMatrix)jm).UpperElementId);
                        string title1 = null, title2 = null, titleUpper = null;
                        // A gap is listed only when both elements and the upper element are found;
                        // otherwise it can still clear ready while producing no entry.
                        if (e1 != null && e2 != null && eUpper != null)
                        {
                            titleUpper = eUpper.MainText;
                            title1 = e1.MainText;
                            title2 = e2.MainText;
                            // lackInfo copies all lower element ids of the matrix, not just the
                            // pair, and the covering-expert count is passed as the last argument.
                            List<String> lackInfo = new List<string>();
                            for (int i = 0; i < ((JudgementMatrix)jm).LowerElementsId.Count; i++)
                            {
                                lackInfo.Add(((JudgementMatrix)jm).LowerElementsId[i]);
                            }
                            ProcessDataFillPart data = new ProcessDataFillPart(
                                ((Expert)expertCurrent).Id,
                                ((Expert)expertCurrent).Name,
                                ((JudgementMatrix)jm).UpperElementId,
                                ((JudgementMatrix)jm).OwnerClusterId,
                                lackInfo, titleUpper, e1.Id,
                                e2.Id,
                                title1 + System.Windows.Application.Current.Resources["GlobalRes_Common_RelativeCompareOperator"].ToString() + title2,
                                count);

                            infos.Add(data);
                        }
                    }
                }
            }

            // The list is non-null on every path past the inconsistent check, so callers may read
            // Count whenever ready is true.
            lackInfos = infos;
            return ready;
        }

        /// <summary>
        /// Adds a ProcessDataConsistentPart for a matrix that fails either consistency test;
        /// expertName and matrixTitle are cast to string, and jm to JudgementMatrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InsertToProcessConsistentData(List<ProcessDataConsistentPart> consistentPart,
            double consistent, bool isOrderConsistent, object expertName, object matrixTitle,object jm)
        {
            // A value of exactly 0.1 passes; e.g. 0.12 is recorded, while 0.08 is recorded only
            // when order consistency also failed.
            if (!isOrderConsistent || consistent > 0.1)
            {
                ProcessDataConsistentPart cd = new ProcessDataConsistentPart((string)expertName,
                    (string)matrixTitle, consistent, isOrderConsistent, (JudgementMatrix)jm);
                consistentPart.Add(cd);
            }
        }
    }
}
