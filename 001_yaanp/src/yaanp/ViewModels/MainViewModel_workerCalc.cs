/*
 * Runs the whole judgement-matrix calculation on a BackgroundWorker thread. Each expert's pairwise
 * matrices are first made consistent and collected into matricesProcessed. In a group calculation,
 * missing cells are then filled from the other experts' values and every expert's matrices are
 * aggregated by weight. The aggregated matrices feed the AHP step, then the super matrix, limit
 * matrix and element-weight steps for each network, and finally the integration into _data2View
 * for the report. Progress, indicator text and button state reach the UI through synchronous
 * Dispatcher.Invoke calls. Every stage waits on _manualReset and checks CancellationPending, so
 * pausing and stopping take effect between matrices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using AnpLib.DataStructure;
using AnpLib.Common;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using FensaZa;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using yaanp.Views;
using yaanp.Models;
using yaanp.Models.CalcRelated;
using AnpLib.Exceptions;

namespace yaanp.ViewModels
{
    //MainViewModel_workerCalc.cs
    public partial class MainViewModel
    {

        /// <summary>
        /// NoInlining keeps the JIT from inlining this DoWork handler into its callers. The handler
        /// runs on the worker thread and ends in one of three ways: it sets e.Cancel and returns
        /// early, it finishes normally with _errorMsgOfBkgWorker cleared, or it records an
        /// exception message in _errorMsgOfBkgWorker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerCalcDoWork(object sender, DoWorkEventArgs e)
        {
            //======================================
            //从语言包中载入文字信息
            string strExpert = System.Windows.Application.Current.Resources["TextExpert"].ToString();
            string strAggregate = System.Windows.Application.Current.Resources["TextAggregate"].ToString();
            string strDecision = System.Windows.Application.Current.Resources["TextDecision"].ToString();
            string strGroup = System.Windows.Application.Current.Resources["TextGroup"].ToString();
            string strProcess = System.Windows.Application.Current.Resources["TextProcess"].ToString();
            string strFinish = System.Windows.Application.Current.Resources["TextFinish"].ToString();
            //======================================
            int dataItemCount = 0;   //要计算的总次数（参与计算的专家人数）
            int dataItemCounted = 0;  //已经计算到第几次
            int progressValue = 0;  //目前进度条的进度

            //已知专家人数
            foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
            {
                if (expert.IsCalcExpert())//如果是计算专家
                {
                    dataItemCount++;
                }
            }

            // The main progress bar is split into fixed bands that add up to 100: 65
            // preprocessing, 5 filling, 10 AHP plus super matrix (3 plus 7), 12 limit-matrix
            // weights and 8 integration. Each stage computes its value as the sum of the earlier
            // bands plus its own band scaled by the fraction done.
            int ratioGroupMatrixProcess = 65;  //评判矩阵预处理所占的进度条刻度
            int ratioAggregate = 5;  //组合专家: 补齐缺失评判所占的进度条刻度
            int ratioAhpAndSuperMatrix = 10;  //层次分析及生成超矩阵所占的进度条刻度
            int ratioAhp = 3;  //层次分析所占的进度条刻度
            int ratioGroupSuperMatrix = 7;  //生成超矩阵所占的进度条刻度
            int ratioWeights = 12;//超矩阵计算权重所占的进度条刻度
            int ratioIntegrate = 8;  //集成计算所占的进度条刻度

            // Every exception raised inside this block ends in the catch at the bottom. It becomes
            // a message in _errorMsgOfBkgWorker rather than a BackgroundWorker error, so callers
            // must inspect that field after completion.
            try
            {
                // text is reused as the main indicator caption for every stage. It is always
                // assigned before each SetIndicatorText call.
                string text;

                //判断一致化矩阵是否满足一致性条件，按adjustMatrix决定是否调整
                if (adjustMatrix)
                {
                    foreach (ProcessDataConsistentPart consistentPart
                        in _preprocessData.ConsistentData)
                    {
                        CheckJudgementMatrix(consistentPart.ConsistentMatrix, true);
                    }
                }
                else
                {
                    foreach (ProcessDataConsistentPart consistentPart
                        in _preprocessData.ConsistentData)
                    {
                        CheckJudgementMatrix(consistentPart.ConsistentMatrix, false);
                    }
                }

                // matricesProcessed is recreated on every run. It collects one
                // PreprocessedJudgment per matrix per calc expert, and the fill step and the group
                // aggregation read it afterwards.
                matricesProcessed = new List<PreprocessedJudgment>();

                // These two captions are combined with each matrix's item name to form the
                // sub-indicator text shown while that matrix is made consistent.
                string textConsistnecy = System.Windows.Application.Current.Resources["TextConsistency"].ToString();
                string textColon = System.Windows.Application.Current.Resources["TextColon"].ToString();

                // The group branch processes every calc expert in _model.Experts and drives both
                // bars: the sub bar by matrix within one expert and the main bar by expert.
                if (_isGroupCalc)//如果是组合专家
                {
                    foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
                    {
                        // WaitOne blocks the worker while the wait handle is unsignalled, which
                        // holds the calculation where it is. The CancellationPending check right
                        // after it means a stop request is honoured as soon as the wait is
                        // released. The same pair is repeated at every checkpoint in this method.
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }

                        // Non-calc experts skip all matrix work here, but the progress counter
                        // below still advances for them.
                        if (expert.IsCalcExpert()) //如果是计算专家，则其评判参与集结计算
                        {
                            //==========================================
                            //显示指示文字
                            if (_model.ProjectType == ProjectType.Ahp)
                            {
                                // AHP projects show the group caption and all other project types
                                // show the decision caption. Both are built as the expert caption,
                                // a space, the expert name, a space and the stage word.
                                text = strExpert + textSpace + expert.Name + textSpace + strGroup;
                            }
                            else
                            {
                                text = strExpert + textSpace + expert.Name + textSpace + strDecision;
                            }
                            // Every UI update is guarded by this Dispatcher null check. Without a
                            // dispatcher the calculation still runs and only the display is
                            // skipped.
                            if (_model.AnpSummary.Dispatcher != null)
                            {
                                // Dispatcher.Invoke is synchronous, so the worker waits until the
                                // UI thread has run SetIndicatorText before it continues.
                                _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                            }
                            //==========================================

                            int totalMatricesCount = expert.JudgementMatrices.ControlMatrices.Count();
                            foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                                in expert.JudgementMatrices.NetworkClusterMatrices)
                            {
                                // Null groups and groups with a null Matrices list are skipped
                                // when counting. The processing loops below do not apply this
                                // guard.
                                if (matrices != null && matrices.Matrices != null)
                                {
                                    totalMatricesCount += matrices.Matrices.Count();
                                }
                            }
                            foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                                in expert.JudgementMatrices.NetworkNodeMatrices)
                            {
                                if (matrices != null && matrices.Matrices != null)
                                {
                                    totalMatricesCount += matrices.Matrices.Count();
                                }
                            }
                            // Both counters are local to the current expert, so the sub bar starts
                            // from 0 again for each expert.
                            int matrxCounted = 0;
                            int progressValueInner = 0;

                            //初始化子进度条
                            if (_model.AnpSummary.Dispatcher != null)
                            {
                                // The sub bar is reset to 0 before this expert's first matrix is
                                // processed.
                                _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetSubProgressValue), new object[] { progressValueInner });
                            }

                            //控制因素层的矩阵
                            foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                                in expert.JudgementMatrices.ControlMatrices)
                            {
                                // The pause and cancel checkpoint is repeated for every matrix, so
                                // a stop request takes effect after at most one more matrix.
                                _manualReset.WaitOne();
                                //当后台工作线程已经请求取消时
                                if (_workerCalc.CancellationPending)
                                {
                                    //将事件的“取消”属性设置为true
                                    e.Cancel = true;
                                    return;
                                }

                                //显示子进度条的指示文字
                                //==============
                                string itemName;
                                // Any failure to resolve the matrix item's display text leaves an
                                // empty name. The caption then has two spaces around nothing, and
                                // the calculation is not interrupted.
                                try
                                {
                                    itemName = _model.AnpModel.GetTextById(matrix.ItemId).ToString();
                                }
                                catch (System.Exception)
                                {
                                    itemName = "";
                                }
                                string textIndicator = textConsistnecy + textSpace
                                    + itemName + textSpace + textColon;
                                //==============
                                if (_model.AnpSummary.Dispatcher != null)
                                {
                                    _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetSubIndicatorText), new object[] { textIndicator });
                                }

                                //计算一致化矩阵，同时保存到matrix.ConsistentMatrix.JudgeMatrix
                                JudgementMatrix4Calc tempMatrix;
                                // Matrices flagged NeedConsistentMatrix are made consistent with
                                // _matrixAdjustAlgorithm, and the result is cast to
                                // JudgementMatrix4Calc. All other matrices are wrapped directly,
                                // together with the random index _ri.
                                if (matrix.NeedConsistentMatrix)
                                {
                                    //获取一致化矩阵
                                    tempMatrix = (JudgementMatrix4Calc)matrix.GetConsistentMatrix(_matrixAdjustAlgorithm);
                                }
                                else
                                {
                                    //将计算得到的矩阵作为一致矩阵
                                    tempMatrix = new JudgementMatrix4Calc(matrix, _ri);
                                }

                                // PreprocessMatrixForCalcMatrixToItem receives both the original
                                // matrix and the computed matrix before the result is recorded.
                                PreprocessMatrixForCalcMatrixToItem(
                                    matrix, tempMatrix);

                                // Each result is tagged with expert.Id. Both the fill write-back
                                // and the group aggregation later select entries by comparing
                                // ExpertName with an expert Id.
                                PreprocessedJudgment tempItem = new PreprocessedJudgment(expert.Id, tempMatrix);
                                matricesProcessed.Add(tempItem);

                                matrxCounted++;
                                if (totalMatricesCount != 0)
                                {
                                    // The sub bar shows the matrices done as a truncated
                                    // percentage. For example, 3 of 8 matrices gives (int)(100 ×
                                    // 0.375) = 37.
                                    int progressPercent = (int)(100.0 * ((double)matrxCounted / (double)totalMatricesCount));
                                    // The bar is only ever moved forward, and the UI is called
                                    // only when the integer percentage actually changes.
                                    if (progressPercent > progressValueInner)
                                    {
                                        progressValueInner = progressPercent;
                                        if (_model.AnpSummary.Dispatcher != null)
                                        {
                                            _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetSubProgressValue), new object[] { progressValueInner });
                                        }
                                    }
                                }
                            }

                            //网内聚类因素层的矩阵
                            text = strExpert + textSpace + expert.Name + textSpace + strProcess;
                            if (_model.AnpSummary.Dispatcher != null)
                            {
                                _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                            }
                            // The network cluster matrices follow the control matrices. They go
                            // through the same consistency, record and sub-progress steps, under
                            // the "process" caption.
                            foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                                in expert.JudgementMatrices.NetworkClusterMatrices)
                            {
                                foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                                    in matrices.Matrices)
                                {
                                    _manualReset.WaitOne();
                                    //当后台工作线程已经请求取消时
                                    if (_workerCalc.CancellationPending)
                                    {
                                        //将事件的“取消”属性设置为true
                                        e.Cancel = true;
                                        return;
                                    }

                                    string itemName;
                                    try
                                    {
                                        itemName = _model.AnpModel.GetTextById(matrix.ItemId).ToString();
                                    }
                                    catch (System.Exception)
                                    {
                                        itemName = "";
                                    }
                                    string textIndicator = textConsistnecy + textSpace
                                        + itemName + textSpace + textColon;
                                    if (_model.AnpSummary.Dispatcher != null)
                                    {
                                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetSubIndicatorText), new object[] { textIndicator });
                                    }

                                    JudgementMatrix4Calc tempMatrix;
                                    if (matrix.NeedConsistentMatrix)
                                    {
                                        //获取一致化矩阵
                                        tempMatrix = (JudgementMatrix4Calc)matrix.GetConsistentMatrix(_matrixAdjustAlgorithm);
                                    }
                                    else
                                    {
                                        //将计算得到的矩阵作为一致矩阵
                                        tempMatrix = new JudgementMatrix4Calc(matrix, _ri);
                                    }

                                    PreprocessMatrixForCalcMatrixToItem(
                                        matrix, tempMatrix);

                                    PreprocessedJudgment tempItem = new PreprocessedJudgment(expert.Id, tempMatrix);
                                    matricesProcessed.Add(tempItem);

                                    matrxCounted++;
                                    if (totalMatricesCount != 0)
                                    {
                                        int progressPercent = (int)(100.0 * ((double)matrxCounted / (double)totalMatricesCount));
                                        if (progressPercent > progressValueInner)
                                        {
                                            progressValueInner = progressPercent;
                                            if (_model.AnpSummary.Dispatcher != null)
                                            {
                                                _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetSubProgressValue), new object[] { progressValueInner });
                                            }
                                        }
                                    }
                                }
                            }

                            //网内元素层的矩阵
                            text = strExpert + textSpace + expert.Name + textSpace + strFinish;
                            if (_model.AnpSummary.Dispatcher != null)
                            {
                                _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                            }
                            // The network node matrices are the third and last group for this
                            // expert, shown under the "finish" caption. The sub-bar counter
                            // carries on from the two earlier groups.
                            foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                                in expert.JudgementMatrices.NetworkNodeMatrices)
                            {
                                foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                                    in matrices.Matrices)
                                {
                                    _manualReset.WaitOne();
                                    //当后台工作线程已经请求取消时
                                    if (_workerCalc.CancellationPending)
                                    {
                                        //将事件的“取消”属性设置为true
                                        e.Cancel = true;
                                        return;
                                    }

                                    string itemName;
                                    try
                                    {
                                        itemName = _model.AnpModel.GetTextById(matrix.ItemId).ToString();
                                    }
                                    catch (System.Exception)
                                    {
                                        itemName = "";
                                    }
                                    string textIndicator = textConsistnecy + textSpace
                                        + itemName + textSpace + textColon;
                                    if (_model.AnpSummary.Dispatcher != null)
                                    {
                                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetSubIndicatorText), new object[] { textIndicator });
                                    }

                                    JudgementMatrix4Calc tempMatrix;
                                    if (matrix.NeedConsistentMatrix)
                                    {
                                        //获取一致化矩阵
                                        tempMatrix = (JudgementMatrix4Calc)matrix.GetConsistentMatrix(_matrixAdjustAlgorithm);
                                    }
                                    else
                                    {
                                        //将计算得到的矩阵作为一致矩阵
                                        tempMatrix = new JudgementMatrix4Calc(matrix, _ri);
                                    }

                                    PreprocessMatrixForCalcMatrixToItem(
                                        matrix, tempMatrix);

                                    PreprocessedJudgment tempItem = new PreprocessedJudgment(expert.Id, tempMatrix);
                                    matricesProcessed.Add(tempItem);

                                    matrxCounted++;
                                    if (totalMatricesCount != 0)
                                    {
                                        int progressPercent = (int)(100.0 * ((double)matrxCounted / (double)totalMatricesCount));
                                        if (progressPercent > progressValueInner)
                                        {
                                            progressValueInner = progressPercent;
                                            if (_model.AnpSummary.Dispatcher != null)
                                            {
                                                _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetSubProgressValue), new object[] { progressValueInner });
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //用于在测试中延迟时间
                        if (_isProgressDebugMode)
                        {
                            // In progress-debug mode each expert is slowed by 200 ms so that the
                            // bar movement can be watched.
                            System.Threading.Thread.Sleep(200);
                        }

                        // The main bar covers the 65-point preprocessing band by expert. For
                        // example, with 4 counted experts, the third finished expert gives
                        // (int)(65 × 3/4) = 48.
                        dataItemCounted++;
                        if (dataItemCount != 0)
                        {
                            int newProgressValue = (int)(ratioGroupMatrixProcess
                                * ((double)dataItemCounted / (double)dataItemCount));
                            if (newProgressValue > progressValue)
                            {
                                progressValue = newProgressValue;
                                //设置进度条
                                if (_model.AnpSummary.Dispatcher != null)
                                {
                                    _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                }
                            }
                        }
                    }
                    //设定子进度条为非可预期
                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        // After the last expert the sub bar switches to indeterminate mode,
                        // because the stages that follow report only on the main bar.
                        _model.AnpSummary.Dispatcher.Invoke(new Action<bool>(SetSubProgressIsIndeterminate), new object[] { true });
                    }

                    //结束显示子进度条的指示文字
                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        // The sub-indicator caption is cleared at the same point, so the name of
                        // the last matrix does not stay on screen.
                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetSubIndicatorText), new object[] { "" });
                    }
                }
                else//如果非组合专家
                {
                    // Without group calculation only CurrentExpert is processed, whatever its
                    // IsCalcExpert result. Its matrices are counted as one total that drives the
                    // main bar directly.
                    AnpLib.DataStructure.Expert expert = this.CurrentExpert;
                    //进行如下计数：
                    //1. 计算控制因素层的矩阵个数
                    //2. 计算网内聚类因素层、网内元素层的矩阵个数
                    int totalMatricesCount = 0;
                    //评判矩阵计数
                    int matrxCounted = 0;

                    //计算控制因素层的矩阵个数
                    totalMatricesCount += expert.JudgementMatrices.ControlMatrices.Count();

                    //计算网内聚类因素层、网内元素层的矩阵个数
                    foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                        in expert.JudgementMatrices.NetworkClusterMatrices)
                    {
                        totalMatricesCount += matrices.Matrices.Count();
                    }
                    foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                        in expert.JudgementMatrices.NetworkNodeMatrices)
                    {
                        totalMatricesCount += matrices.Matrices.Count();
                    }

                    //==========================================
                    //显示指示文字-非组合专家计算中
                    if (_model.ProjectType == ProjectType.Ahp)
                    {
                        text = strExpert + textSpace + expert.Name + textSpace + strGroup;
                    }
                    else
                    {
                        text = strExpert + textSpace + expert.Name + textSpace + strDecision;
                    }
                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                    }
                    //==========================================

                    //控制因素层的矩阵
                    foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                        in expert.JudgementMatrices.ControlMatrices)
                    {
                        // Each matrix here follows the same consistency and record steps as in the
                        // group branch, without the sub-indicator text.
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }

                        JudgementMatrix4Calc tempMatrix;
                        if (matrix.NeedConsistentMatrix)
                        {
                            //获取一致化矩阵
                            tempMatrix = (JudgementMatrix4Calc)matrix.GetConsistentMatrix(_matrixAdjustAlgorithm);
                        }
                        else
                        {
                            //将计算得到的矩阵作为一致矩阵
                            tempMatrix = new JudgementMatrix4Calc(matrix, _ri);
                        }

                        //保存到matrix.ConsistentMatrix.JudgeMatrix
                        PreprocessMatrixForCalcMatrixToItem(matrix, tempMatrix);
                        PreprocessedJudgment item = new PreprocessedJudgment(expert.Id, tempMatrix);
                        matricesProcessed.Add(item);

                        if (_isProgressDebugMode)
                        {
                            //用于在测试中延迟时间
                            System.Threading.Thread.Sleep(50);
                        }

                        matrxCounted++;
                        if (totalMatricesCount != 0)
                        {
                            // Progress in this branch is the matrix fraction of 65. For example,
                            // the 7th of 20 matrices gives (int)(65 × 0.35) = 22.
                            int newProgressValue = (int)(ratioGroupMatrixProcess
                                * ((double)matrxCounted / (double)totalMatricesCount));
                            if (newProgressValue > progressValue)
                            {
                                progressValue = newProgressValue;
                                if (_model.AnpSummary.Dispatcher != null)
                                {
                                    _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                }
                            }
                        }
                    }

                    //==============
                    //网内聚类因素层矩阵
                    text = strExpert + textSpace + expert.Name + textSpace + strProcess;
                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                    }
                    foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                        in expert.JudgementMatrices.NetworkClusterMatrices)
                    {
                        // The cluster matrices continue the same count. The 50 ms sleep in debug
                        // mode applies only to the control and cluster matrices.
                        foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                            in matrices.Matrices)
                        {
                            _manualReset.WaitOne();
                            //当后台工作线程已经请求取消时
                            if (_workerCalc.CancellationPending)
                            {
                                //将事件的“取消”属性设置为true
                                e.Cancel = true;
                                return;
                            }

                            JudgementMatrix4Calc tempMatrix;
                            if (matrix.NeedConsistentMatrix)
                            {
                                //获取一致化矩阵
                                tempMatrix = (JudgementMatrix4Calc)matrix.GetConsistentMatrix(_matrixAdjustAlgorithm);
                            }
                            else
                            {
                                //将计算得到的矩阵作为一致矩阵
                                tempMatrix = new JudgementMatrix4Calc(matrix, _ri);
                            }

                            //保存到matrix.ConsistentMatrix.JudgeMatrix
                            PreprocessMatrixForCalcMatrixToItem(matrix, tempMatrix);
                            PreprocessedJudgment item = new PreprocessedJudgment(expert.Id, tempMatrix);
                            matricesProcessed.Add(item);

                            if (_isProgressDebugMode)
                            {
                                //用于在测试中延迟时间
                                System.Threading.Thread.Sleep(50);
                            }

                            matrxCounted++;
                            if (totalMatricesCount != 0)
                            {
                                int newProgressValue = (int)(ratioGroupMatrixProcess
                                    * ((double)matrxCounted / (double)totalMatricesCount));
                                if (newProgressValue > progressValue)
                                {
                                    progressValue = newProgressValue;
                                    if (_model.AnpSummary.Dispatcher != null)
                                    {
                                        _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                    }
                                }
                            }
                        }
                    }

                    //==============
                    //网内元素层矩阵
                    text = strExpert + textSpace + expert.Name + textSpace + strFinish;
                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                    }
                    foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                        in expert.JudgementMatrices.NetworkNodeMatrices)
                    {
                        // The node matrices close the single-expert preprocessing. In debug mode
                        // each one sleeps 200 ms.
                        foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                            in matrices.Matrices)
                        {
                            _manualReset.WaitOne();
                            //当后台工作线程已经请求取消时
                            if (_workerCalc.CancellationPending)
                            {
                                //将事件的“取消”属性设置为true
                                e.Cancel = true;
                                return;
                            }

                            JudgementMatrix4Calc tempMatrix;
                            if (matrix.NeedConsistentMatrix)
                            {
                                //获取一致化矩阵
                                tempMatrix = (JudgementMatrix4Calc)matrix.GetConsistentMatrix(_matrixAdjustAlgorithm);
                            }
                            else
                            {
                                //将计算得到的矩阵作为一致矩阵
                                tempMatrix = new JudgementMatrix4Calc(matrix, _ri);
                            }

                            //保存到matrix.ConsistentMatrix.JudgeMatrix
                            PreprocessMatrixForCalcMatrixToItem(matrix, tempMatrix);
                            PreprocessedJudgment item = new PreprocessedJudgment(expert.Id, tempMatrix);
                            matricesProcessed.Add(item);

                            if (_isProgressDebugMode)
                            {
                                //用于在测试中延迟时间
                                System.Threading.Thread.Sleep(200);
                            }

                            matrxCounted++;
                            if (totalMatricesCount != 0)
                            {
                                int newProgressValue = (int)(ratioGroupMatrixProcess
                                    * ((double)matrxCounted / (double)totalMatricesCount));
                                if (newProgressValue > progressValue)
                                {
                                    progressValue = newProgressValue;
                                    if (_model.AnpSummary.Dispatcher != null)
                                    {
                                        _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                    }
                                }
                            }
                        }
                    }
                }

                //组合专家: 用其他专家的评判补齐缺失的评判值
                if (_isGroupCalc)
                {
                    // The fill stage runs only for group calculations. Each fill entry names one
                    // expert, one matrix and one row/column element pair to be completed from the
                    // other experts.
                    text = strAggregate;
                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                    }

                    // fillCount is the denominator of the 5-point fill band of the main bar.
                    int fillCount = _preprocessData.FillData.Count;
                    int filledCount = 0;
                    foreach (ProcessDataFillPart fillPart in _preprocessData.FillData)
                    {
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }

                        // The matrix is located by expert, matrix id, owning cluster and lower
                        // element ids. A null result skips the entry, but the entry is still
                        // counted for progress.
                        AnpLib.JudgementMatrix.JudgementMatrix matrixToFill = _model.GetMatrixByExpertAndMatrixId(
                            fillPart.ExpertId, fillPart.MatrixId, fillPart.MatrixOwnerClusterId, fillPart.LowerElementIds);
                        if (matrixToFill != null)
                        {
                            try
                            {
                                //评判值缺失（小于0）时才补齐
                                if (matrixToFill.GetJudgementValue(fillPart.RowElementId, fillPart.ColumnElementId) < 0d)
                                {
                                    // sum and validCount collect the contributions from the other
                                    // experts. sum holds logarithms under method 0 and raw values
                                    // otherwise.
                                    int validCount = 0;
                                    double sum = 0d;
                                    foreach (AnpLib.DataStructure.Expert otherExpert in _model.Experts)
                                    {
                                        _manualReset.WaitOne();
                                        //当后台工作线程已经请求取消时
                                        if (_workerCalc.CancellationPending)
                                        {
                                            //将事件的“取消”属性设置为true
                                            e.Cancel = true;
                                            return;
                                        }

                                        // The expert being filled never contributes to its own
                                        // value. Only other calc experts do.
                                        if (otherExpert.Id != fillPart.ExpertId && otherExpert.IsCalcExpert())
                                        {
                                            AnpLib.JudgementMatrix.JudgementMatrix otherMatrix = _model.GetMatrixByExpertAndMatrixId(
                                                otherExpert.Id, fillPart.MatrixId, fillPart.MatrixOwnerClusterId, fillPart.LowerElementIds);
                                            try
                                            {
                                                // The row and column positions are the indices of
                                                // the row and column element ids within
                                                // LowerElementIds, because the other expert's matrix
                                                // is read by index. If either id is missing, the
                                                // exception thrown below is swallowed by the empty
                                                // catch, and that expert contributes nothing.
                                                int rowIndex = -1;
                                                int columnIndex = -1;
                                                for (int index = 0; index < fillPart.LowerElementIds.Count; index++)
                                                {
                                                    if (fillPart.LowerElementIds[index] == fillPart.RowElementId)
                                                    {
                                                        rowIndex = index;
                                                    }
                                                    if (fillPart.LowerElementIds[index] == fillPart.ColumnElementId)
                                                    {
                                                        columnIndex = index;
                                                    }
                                                    if (rowIndex > 0 && columnIndex > 0)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (rowIndex < 0 || columnIndex < 0)
                                                {
                                                    throw new LowerElementId2IndexException("Lower element id was not found.");
                                                }

                                                // Only strictly positive values count. An expert
                                                // whose cell is also missing (negative) or zero is
                                                // ignored, and the result is averaged over the rest.
                                                double value = otherMatrix.JudgeMatrix.GetValue(rowIndex, columnIndex);
                                                if (value > 0d)
                                                {
                                                    // Method 0 is the geometric mean, built as the
                                                    // average of the logarithms and raised back through
                                                    // Math.Exp. Any other value of selectedFillMethod
                                                    // gives the arithmetic mean.
                                                    if (selectedFillMethod == 0)
                                                    {
                                                        //几何平均
                                                        sum += Math.Log(value);
                                                    }
                                                    else
                                                    {
                                                        sum += value;
                                                    }
                                                    validCount++;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }

                                    // When no other expert supplied a positive value, nothing is
                                    // written and the cell stays missing.
                                    if (validCount > 0)
                                    {
                                        // Worked example: other experts' values 2 and 8. Method 0
                                        // gives exp((ln 2 + ln 8)/2) = exp(ln 4) = 4, and the
                                        // arithmetic mean gives 5.
                                        double fillValue = sum / validCount;
                                        if (selectedFillMethod == 0)
                                        {
                                            fillValue = Math.Exp(fillValue);
                                        }
                                        // The fill value is written into the object returned by
                                        // Clone, not into matrixToFill. That clone is then wrapped
                                        // with _ri, so its Matrix can be compared cell by cell
                                        // with the preprocessed entries.
                                        AnpLib.JudgementMatrix.JudgementMatrix filledMatrix
                                            = (AnpLib.JudgementMatrix.JudgementMatrix)matrixToFill.Clone();
                                        filledMatrix.SetJudgementValue(fillPart.RowElementId, fillPart.ColumnElementId, fillValue);
                                        JudgementMatrix4Calc filledMatrix4Calc = new JudgementMatrix4Calc(filledMatrix, _ri);

                                        //将补齐后的值写回已预处理的评判矩阵
                                        foreach (PreprocessedJudgment processed in matricesProcessed)
                                        {
                                            _manualReset.WaitOne();
                                            //当后台工作线程已经请求取消时
                                            if (_workerCalc.CancellationPending)
                                            {
                                                //将事件的“取消”属性设置为true
                                                e.Cancel = true;
                                                return;
                                            }

                                            // Entries belonging to other experts are skipped by
                                            // comparing ExpertName with the fill entry's ExpertId.
                                            if (processed.ExpertName != fillPart.ExpertId)
                                            {
                                                continue;
                                            }
                                            JudgementMatrix4Calc target = (JudgementMatrix4Calc)processed.JudgeMatrix;
                                            // A matrix with a network matches only on equal Id and
                                            // equal NetworkId. A matrix without a network matches
                                            // only on equal Id and requires that the filled matrix
                                            // has no network either.
                                            if (target.NetworkId != null)
                                            {
                                                if (target.Id != filledMatrix4Calc.Id
                                                    || target.NetworkId != filledMatrix4Calc.NetworkId)
                                                {
                                                    continue;
                                                }
                                            }
                                            else if (target.Id != filledMatrix4Calc.Id
                                                || filledMatrix4Calc.NetworkId != null)
                                            {
                                                continue;
                                            }

                                            // Both loops use target.Matrix.Length, so the matrix
                                            // is walked as square. Every positive cell of the
                                            // filled matrix overwrites the same cell in both
                                            // Matrix and OriginalMatrix, and non-positive cells
                                            // are left as they were.
                                            for (int row = 0; row < target.Matrix.Length; row++)
                                            {
                                                for (int column = 0; column < target.Matrix.Length; column++)
                                                {
                                                    if (filledMatrix4Calc.Matrix[row][column] > 0d)
                                                    {
                                                        target.Matrix[row][column] = filledMatrix4Calc.Matrix[row][column];
                                                        target.OriginalMatrix[row][column] = filledMatrix4Calc.Matrix[row][column];
                                                    }
                                                }
                                            }
                                            // Only the first matching entry is updated.
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            //用于在测试中延迟时间
                            if (_isProgressDebugMode)
                            {
                                System.Threading.Thread.Sleep(20);
                            }

                            // The fill band comes after preprocessing. For example, 2 of 4 entries
                            // gives 65 + (int)(5 × 0.5) = 67.
                            filledCount++;
                            if (fillCount != 0)
                            {
                                int newProgressValue = ratioGroupMatrixProcess
                                    + (int)(ratioAggregate * ((double)filledCount / (double)fillCount));
                                if (newProgressValue > progressValue)
                                {
                                    progressValue = newProgressValue;
                                    if (_model.AnpSummary.Dispatcher != null)
                                    {
                                        _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                    }
                                }
                            }
                        }
                    }
                }

                // This checkpoint runs for both group and single-expert calculations, before the
                // expert weights are computed.
                _manualReset.WaitOne();
                //当后台工作线程已经请求取消时
                if (_workerCalc.CancellationPending)
                {
                    //将事件的“取消”属性设置为true
                    e.Cancel = true;
                    return;
                }

                text = System.Windows.Application.Current.Resources["TextAggregateFinish"].ToString();
                if (_model.AnpSummary.Dispatcher != null)
                {
                    _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                }

                //计算专家的权重
                int calcExpertCount = 0;
                foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
                {
                    if (expert.IsCalcExpert())
                    {
                        calcExpertCount++;
                    }
                }
                // With explicit weights, each calc expert gets its Weight divided by the sum over
                // calc experts. For example, weights 2, 3 and 5 become 0.2, 0.3 and 0.5.
                if (!IsAvgExpertWeight)
                {
                    double totalWeight = 0d;
                    foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
                    {
                        if (expert.IsCalcExpert())
                        {
                            totalWeight += expert.Weight;
                        }
                    }
                    foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
                    {
                        if (!expert.IsCalcExpert())
                        {
                            continue;
                        }
                        //权重总和为0时，按平均权重处理
                        if (Math.Abs(totalWeight) <= 1e-06)
                        {
                            expert.CalcWeight = 1d / calcExpertCount;
                        }
                        else
                        {
                            expert.CalcWeight = expert.Weight / totalWeight;
                        }
                    }
                }
                else
                {
                    // In equal-weight mode CalcWeight is assigned to every expert in the list,
                    // including non-calc experts.
                    foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
                    {
                        expert.CalcWeight = 1d / calcExpertCount;
                    }
                }

                _manualReset.WaitOne();
                //当后台工作线程已经请求取消时
                if (_workerCalc.CancellationPending)
                {
                    //将事件的“取消”属性设置为true
                    e.Cancel = true;
                    return;
                }

                // The aggregation result, matricesOfExpert, is the single set of matrices used by
                // every later step: AHP, super matrices and integration.
                text = System.Windows.Application.Current.Resources["TextAggregating"].ToString();
                if (_model.AnpSummary.Dispatcher != null)
                {
                    _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                }

                //将专家的意见聚合成一个评判矩阵
                List<AnpLib.JudgementMatrix.JudgementMatrix4Calc> matricesOfExpert
                    = null;
                // In a group calculation each calc expert becomes one ExpertData4Aggregate entry
                // holding its CalcWeight and its entries from matricesProcessed, so the filled
                // values take part.
                if (_isGroupCalc)
                {
                    List<AnpLib.DataStructure.ExpertData4Aggregate> experts
                        = new List<AnpLib.DataStructure.ExpertData4Aggregate>(_model.Experts.Count);
                    foreach (AnpLib.DataStructure.Expert expert
                        in _model.Experts)
                    {
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }
                        if (expert.IsCalcExpert())
                        {
                            string expertID = expert.Id;
                            AnpLib.DataStructure.ExpertData4Aggregate item
                                = new AnpLib.DataStructure.ExpertData4Aggregate();
                            item.Id = expertID;
                            item.Weight = expert.CalcWeight;
                            item.Matrices = new List<AnpLib.JudgementMatrix.JudgementMatrix4Calc>();
                            // The expert's preprocessed matrices are selected by comparing
                            // ExpertName with the expert Id, in the order they were recorded.
                            foreach (PreprocessedJudgment matrix in matricesProcessed)
                            {
                                if (matrix.ExpertName == expertID)
                                {
                                    item.Matrices.Add(
                                        (AnpLib.JudgementMatrix.JudgementMatrix4Calc)matrix.JudgeMatrix);
                                }
                            }
                            experts.Add(item);
                        }
                    }
                    // DataAggregate receives the equal-weight flag, the aggregation algorithm, the
                    // matrix calculation method and the expert list. AggregateGroupData returns
                    // the combined list.
                    matricesOfExpert
                        = new AnpLib.GroupDecision.DataAggregate(this.IsAvgExpertWeight
                        , _aggregateAlgorithm, _matrixCalcMethod
                        , experts).AggregateGroupData();
                }
                else
                {
                    // A single-expert calculation does not use matricesProcessed here. It casts
                    // each matrix's JudgeMatrix from CurrentExpert directly.
                    matricesOfExpert
                        = new List<AnpLib.JudgementMatrix.JudgementMatrix4Calc>();
                    //获取当前专家
                    AnpLib.DataStructure.Expert expert = CurrentExpert;

                    // Control matrices are taken as they are. The negative-weight check below
                    // applies only to network cluster and node matrices.
                    foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                        in expert.JudgementMatrices.ControlMatrices)
                    {
                        matricesOfExpert.Add(
                           (AnpLib.JudgementMatrix.JudgementMatrix4Calc)matrix.JudgeMatrix);
                    }
                    foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                        in expert.JudgementMatrices.NetworkClusterMatrices)
                    {
                        foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                            in matrices.Matrices)
                        {
                            //权重中出现负值时，重新计算评判矩阵
                            bool hasNegativeWeight = false;
                            if (matrix.JudgeMatrix != null && matrix.JudgeMatrix.Weights != null
                                && matrix.JudgeMatrix.Weights.Length != 0)
                            {
                                for (int index = 0; index < matrix.JudgeMatrix.Weights.Length; index++)
                                {
                                    if (matrix.JudgeMatrix.Weights[index] < 0d)
                                    {
                                        hasNegativeWeight = true;
                                        break;
                                    }
                                }
                            }
                            if (hasNegativeWeight)
                            {
                                // Recalculate is called before the JudgeMatrix is read, so the
                                // list receives the recalculated object.
                                matrix.Recalculate(null, AnpLib.JudgementMatrix.AdjustMethod.None, false);
                            }
                            matricesOfExpert.Add(
                                (AnpLib.JudgementMatrix.JudgementMatrix4Calc)matrix.JudgeMatrix);
                        }
                    }
                    foreach (AnpLib.JudgementMatrix.JudgementMatricesOfANetwork matrices
                        in expert.JudgementMatrices.NetworkNodeMatrices)
                    {
                        foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix
                            in matrices.Matrices)
                        {
                            //权重中出现负值时，重新计算评判矩阵
                            bool hasNegativeWeight = false;
                            if (matrix.JudgeMatrix != null && matrix.JudgeMatrix.Weights != null
                                && matrix.JudgeMatrix.Weights.Length != 0)
                            {
                                for (int index = 0; index < matrix.JudgeMatrix.Weights.Length; index++)
                                {
                                    if (matrix.JudgeMatrix.Weights[index] < 0d)
                                    {
                                        hasNegativeWeight = true;
                                        break;
                                    }
                                }
                            }
                            if (hasNegativeWeight)
                            {
                                matrix.Recalculate(null, AnpLib.JudgementMatrix.AdjustMethod.None, false);
                            }
                            matricesOfExpert.Add(
                                (AnpLib.JudgementMatrix.JudgementMatrix4Calc)matrix.JudgeMatrix);
                        }
                    }
                }
                // The aggregated list is kept in _aggregatedMatricesOfThisCalculation for use
                // after the worker has finished.
                _aggregatedMatricesOfThisCalculation = matricesOfExpert;

                //计算超矩阵权重矩阵的算法对象
                AnpLib.JudgementMatrix.JudgementMatrices calcNetworkMatrices
                    = _model.ModelData.JudgementMatrices;
                // finalMatrices is rebuilt here. It receives the AHP result matrices first, then
                // the control and cluster matrices of each network in network order.
                finalMatrices = new List<AnpLib.JudgementMatrix.JudgementMatrix4Calc>();

                _manualReset.WaitOne();
                //当后台工作线程已经请求取消时
                if (_workerCalc.CancellationPending)
                {
                    //将事件的“取消”属性设置为true
                    e.Cancel = true;
                    return;
                }

                //建立网络之间的AHP计算矩阵
                idAndWeightPairsOfAhpMatrices = new List<AnpLib.Common.IdTextPair>();
                idAndWeightPairsOfAhpMatricesDouble = new List<AnpLib.Common.IdDoublePair>();
                // The AHP step runs for AHP projects and for the MainAlt and SubGoal project
                // types. For the latter two it computes the weights linking the networks.
                if (this.ModelType == ProjectType.Ahp || this.ModelType == ProjectType.MainAlt
                    || this.ModelType == ProjectType.SubGoal)
                {

                    if (this.ModelType == ProjectType.Ahp)
                    {
                        text = System.Windows.Application.Current.Resources["TextCalculatingAHP"].ToString();
                    }
                    else
                    {
                        text = System.Windows.Application.Current.Resources["TextCalculatingNetworkDependencies"].ToString();
                    }

                    if (_model.AnpSummary.Dispatcher != null)
                    {
                        _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                    }

                    // If CalcAhp throws, these fields stay null, so results from an earlier run
                    // are not mistaken for the current one.
                    resultMatricesOfAhp = null;
                    finalResultsOfAhp = null;
                    finalResultsSensitiveOfAhp = null;
                    // CalcAhp uses the AHP tree, the control layers and the aggregated matrices.
                    // It returns the computed matrices, the final results and a sensitivity result
                    // through out parameters.
                    calcNetworkMatrices.CalcAhp(_model.AhpTree
                        , _model.ControlLayers, matricesOfExpert, false, _matrixAdjustAlgorithm
                        , out resultMatricesOfAhp, out finalResultsOfAhp,
                        out finalResultsSensitiveOfAhp, false, null, null, false);
                    // The matrices and final results are also kept in fields scoped to this
                    // calculation.
                    _resultMatricesOfAhpOfThisCalculation = resultMatricesOfAhp;
                    _finalResultsOfAhpOfThisCalculation = finalResultsOfAhp;

                    _manualReset.WaitOne();
                    //当后台工作线程已经请求取消时
                    if (_workerCalc.CancellationPending)
                    {
                        //将事件的“取消”属性设置为true
                        e.Cancel = true;
                        return;
                    }

                    // Each AHP result matrix is added to finalMatrices and recorded twice: once
                    // with its weight as text and once as a double.
                    if (resultMatricesOfAhp != null)
                    {
                        foreach (JudgementMatrix4Calc matrix in resultMatricesOfAhp)
                        {
                            _manualReset.WaitOne();
                            //当后台工作线程已经请求取消时
                            if (_workerCalc.CancellationPending)
                            {
                                //将事件的“取消”属性设置为true
                                e.Cancel = true;
                                return;
                            }

                            finalMatrices.Add(matrix);
                            // The text form uses "#0.000000000000", that is at least one integer
                            // digit and exactly twelve decimals. For example, 0.25 becomes
                            // "0.250000000000".
                            IdTextPair item = new IdTextPair(matrix.Id, matrix.Weight.ToString("#0.000000000000"), "");
                            idAndWeightPairsOfAhpMatrices.Add(item);
                            IdDoublePair item2
                                = new AnpLib.Common.IdDoublePair(matrix.Id, matrix.Weight);
                            idAndWeightPairsOfAhpMatricesDouble.Add(item2);
                        }
                    }

                    // The final AHP results are appended after the matrix weights in the same two
                    // lists, so the lists hold matrix ids first and result ids after them.
                    if (finalResultsOfAhp != null)
                    {
                        foreach (AhpResultItem resultItem in finalResultsOfAhp)
                        {
                            IdTextPair item
                                = new IdTextPair(resultItem.Id, resultItem.Weight.ToString("#0.000000000000"), "");
                            idAndWeightPairsOfAhpMatrices.Add(item);
                            IdDoublePair item2
                                = new IdDoublePair(resultItem.Id, resultItem.Weight);
                            idAndWeightPairsOfAhpMatricesDouble.Add(item2);
                        }
                    }
                    //将网络间AHP计算结果保存到模型中
                    _model.AnpModel.IdAndWeightPairsOfAhpMatricesDouble = idAndWeightPairsOfAhpMatricesDouble;
                }

                // The bar jumps at the end of the AHP step. AHP projects go to 100 − 8 = 92, since
                // only integration remains; other types go to 65 + 5 + 3 = 73.
                if (this.ModelType == ProjectType.Ahp)
                {
                    progressValue = 100 - ratioIntegrate;
                }
                else
                {
                    progressValue = ratioGroupMatrixProcess + ratioAggregate + ratioAhp;
                }
                if (_model.AnpSummary.Dispatcher != null)
                {
                    _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                }

                _manualReset.WaitOne();
                //当后台工作线程已经请求取消时
                if (_workerCalc.CancellationPending)
                {
                    //将事件的“取消”属性设置为true
                    e.Cancel = true;
                    return;
                }

                //计算各个网络的超矩阵和权重
                if (this.ModelType == ProjectType.ANP || this.ModelType == ProjectType.MainAlt
                    || this.ModelType == ProjectType.SubGoal)
                {
                    // clusterCount counts the networks that the AHP tree contains. It decides
                    // whether network names appear in the captions and is the denominator of the
                    // 7-point super matrix band.
                    int clusterCount = 0;  //统计网络的个数
                    int matrixCountOfOneCluster = 0;   //已处理的网络个数
                    foreach (AnpLib.DataStructure.AnpNetwork network in _model.Networks)
                    {
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }
                        if (_model.AhpTree.ContainsNetwork(network.Id))
                        {
                            clusterCount++;
                        }
                    }
                    // The model's super matrix list is created or emptied before any network is
                    // processed, so it only ever holds this run's results.
                    if (_model.SuperMatricesOfNetworks == null)
                    {
                        _model.SuperMatricesOfNetworks = new List<AnpLib.DataStructure.SuperMatricesOfNetwork>();
                    }
                    else
                    {
                        _model.SuperMatricesOfNetworks.Clear();
                    }

                    //初始化计算网络簇的中间结果列表
                    _calcResultDataOfNetworks = new List<yaanp.DataStructures.CalcResultDataOfNetwork>();
                    // _calcResultDataOfNetworks is rebuilt next to it. Both lists receive one
                    // entry per processed network, in the same order.
                    foreach (AnpLib.DataStructure.AnpNetwork network in _model.Networks)
                    {
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }
                        // A network is processed when the model has at most one network or when
                        // the AHP tree contains it. A lone network is therefore processed even if
                        // the tree does not contain it.
                        if (_model.Networks.Count <= 1 || _model.AhpTree.ContainsNetwork(network.Id))
                        {
                            //显示指示文字
                            //==============
                            string textNetwork = System.Windows.Application.Current.Resources["TextNetwork"].ToString();
                            string textDependency = System.Windows.Application.Current.Resources["TextDependencyOfElements"].ToString();
                            string clusterName;
                            // The network name is shown only when more than one network is
                            // counted. A lookup failure falls back to the caption without a name.
                            if (clusterCount <= 1)
                            {
                                clusterName = null;
                            }
                            else
                            {
                                try
                                {
                                    clusterName = _model.AnpModel.GetTextById(network.Id).ToString();
                                }
                                catch (Exception)
                                {
                                    clusterName = null;
                                }
                            }
                            if (clusterName == null)
                            {
                                text = textNetwork + textDependency;
                            }
                            else
                            {
                                text = textNetwork + textSpace + clusterName + textSpace + textDependency;
                            }
                            if (_model.AnpSummary.Dispatcher != null)
                            {
                                _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                            }

                            try
                            {
                                _manualReset.WaitOne();
                                //当后台工作线程已经请求取消时
                                if (_workerCalc.CancellationPending)
                                {
                                    //将事件的“取消”属性设置为true
                                    e.Cancel = true;
                                    return;
                                }
                                // One call builds, for a single network, the sub-matrix layout,
                                // the control and cluster matrices, the weight matrix, and the
                                // unweighted, weighted and limit super matrices, all from the
                                // aggregated matrices.
                                calcNetworkMatrices.CalcNetworkMatricesAndGenSuperMatrix(
                                    network.Id, _model.Networks, matricesOfExpert, false, _matrixAdjustAlgorithm,
                                    out List<AnpLib.DataStructure.SubMatrixInfo> clusterInfos,
                                    out List<AnpLib.JudgementMatrix.JudgementMatrix4Calc> controlMatrices,
                                    out List<AnpLib.JudgementMatrix.JudgementMatrix4Calc> networkClusterMatrices,
                                    out AnpLib.JudgementMatrix.SuperMatrixRelated.WeightMatrix weightMatrix,
                                    out AnpLib.JudgementMatrix.SuperMatrixRelated.SuperMatrix superMatrixNotWeighted,
                                    out AnpLib.JudgementMatrix.SuperMatrixRelated.SuperMatrix superMatrixWeighted,
                                    out AnpLib.JudgementMatrix.SuperMatrixRelated.SuperMatrix superMatrixLimited
                                    , false);

                                // The same outputs are kept twice: in _calcResultDataOfNetworks
                                // and in a SuperMatricesOfNetwork entry that also carries the
                                // network's display text and SuperMatrixIndex.
                                yaanp.DataStructures.CalcResultDataOfNetwork calcResultDataOfNetwork
                                    = new yaanp.DataStructures.CalcResultDataOfNetwork(network.Id, clusterInfos, controlMatrices
                                    , networkClusterMatrices, weightMatrix, superMatrixNotWeighted, superMatrixWeighted, superMatrixLimited);
                                _calcResultDataOfNetworks.Add(calcResultDataOfNetwork);

                                _manualReset.WaitOne();
                                //当后台工作线程已经请求取消时
                                if (_workerCalc.CancellationPending)
                                {
                                    //将事件的“取消”属性设置为true
                                    e.Cancel = true;
                                    return;
                                }

                                // The control matrices and then the cluster matrices of each
                                // network are appended after any AHP matrices already in
                                // finalMatrices.
                                foreach (AnpLib.JudgementMatrix.JudgementMatrix4Calc matrix in controlMatrices)
                                {
                                    finalMatrices.Add(matrix);
                                }

                                foreach (AnpLib.JudgementMatrix.JudgementMatrix4Calc matrix in networkClusterMatrices)
                                {
                                    finalMatrices.Add(matrix);
                                }
                                // The variable expertName holds the network's display text. It
                                // stays empty when the lookup fails.
                                string expertName = "";
                                try
                                {
                                    expertName = _model.AnpModel.GetTextById(network.Id).ToString();
                                }
                                catch (Exception)
                                {

                                }

                                AnpLib.DataStructure.SuperMatricesOfNetwork item
                                    = new AnpLib.DataStructure.SuperMatricesOfNetwork(
                                        network.Id, expertName, network.SuperMatrixIndex, clusterInfos, controlMatrices,
                                        networkClusterMatrices, weightMatrix, superMatrixNotWeighted,
                                        superMatrixWeighted, superMatrixLimited);
                                _model.SuperMatricesOfNetworks.Add(item);

                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            //用于在测试中延迟时间
                            if (_isProgressDebugMode)
                            {
                                System.Threading.Thread.Sleep(200);
                            }

                            // The super matrix band follows the AHP band. For example, 1 of 2
                            // networks gives 65 + 5 + 3 + (int)(7 × 0.5) = 76. With clusterCount 0
                            // the bar does not move.
                            matrixCountOfOneCluster += 1;
                            if (clusterCount != 0)
                            {
                                int newProgressValue
                                    = ratioGroupMatrixProcess + ratioAggregate + ratioAhp
                                    + (int)(ratioGroupSuperMatrix * ((double)matrixCountOfOneCluster
                                    / (double)clusterCount));
                                if (newProgressValue > progressValue)
                                {
                                    progressValue = newProgressValue;
                                    if (_model.AnpSummary.Dispatcher != null)
                                    {
                                        _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                    }
                                }
                            }
                        }
                    }

                    // The second pass computes a limit matrix and element weights for every super
                    // matrix stored above. Progress is measured against the number of stored
                    // entries.
                    int matrixCountOfForAllCluster = _model
                        .SuperMatricesOfNetworks.Count;
                    int matrxCounted2 = 0;
                    foreach (AnpLib.DataStructure.SuperMatricesOfNetwork superMatrix
                        in _model.SuperMatricesOfNetworks)
                    {
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }
                        //显示指示文字
                        //==============
                        string textSuperMatrix = System.Windows.Application.Current.Resources["TextSuperMatrix1"].ToString();
                        string textCalcLimitMatrix = System.Windows.Application.Current.Resources["TextCalcLimitMatrix"].ToString();
                        //==============
                        string textint = (matrxCounted2 + 1).ToString();
                        // The caption numbers the super matrices from 1 in list order.
                        text = textSuperMatrix + textSpace + textint + textSpace + textCalcLimitMatrix;
                        if (_model.AnpSummary.Dispatcher != null)
                        {
                            _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                        }

                        // A super matrix whose weighted array is null gets no limit matrix and no
                        // final weights, but it still advances the progress.
                        double[][] array = (double[][])superMatrix.WeightedSuperMatrix.array;
                        if (array != null)
                        {
                            _manualReset.WaitOne();
                            //当后台工作线程已经请求取消时
                            if (_workerCalc.CancellationPending)
                            {
                                //将事件的“取消”属性设置为true
                                e.Cancel = true;
                                return;
                            }
                            // These defaults remain in place for every method except the standard
                            // calculator, which is the only one that reports convergence through
                            // out parameters.
                            double[][] limitMatrix = null;
                            bool isConverge = false;
                            int convergeCount = -1;
                            try
                            {
                                // StandardMethod and the default case use LimitMatrixCalculator.
                                // The other methods call the super matrix's own LimitMatrixCalc,
                                // either by power or by item weight, with a flag that differs
                                // between the paired variants.
                                switch (_calcMethodOfLimitMatrix)
                                {
                                    case AnpLib.Algorithm.LimitMatrixCalcMethod.StandardMethod:
                                        limitMatrix = AnpLib.Algorithm.LimitMatrixCalculator.CalcLimitMatrixStandard(
                                            array, true, out isConverge, out convergeCount);
                                        break;

                                    case AnpLib.Algorithm.LimitMatrixCalcMethod.StandardMethodWithoutWeighted:
                                        limitMatrix = (double[][])superMatrix.LimitMatrixCalc.CalcLimitMatrixByPower(array, true);
                                        break;

                                    case AnpLib.Algorithm.LimitMatrixCalcMethod.AnpAbsIsConverge16:
                                        limitMatrix = (double[][])superMatrix.LimitMatrixCalc.CalcLimitMatrixByPower(array, false);
                                        break;

                                    case AnpLib.Algorithm.LimitMatrixCalcMethod.ItemWeightMethod://元素权重方式
                                        limitMatrix = (double[][])superMatrix.LimitMatrixCalc.CalcLimitMatrixByItemWeight(array, false);
                                        break;

                                    case AnpLib.Algorithm.LimitMatrixCalcMethod.ItemWeightMethodWithoutWeighted:
                                        limitMatrix = (double[][])superMatrix.LimitMatrixCalc.CalcLimitMatrixByItemWeight(array, true);
                                        break;

                                    default:
                                        limitMatrix = AnpLib.Algorithm.LimitMatrixCalculator.CalcLimitMatrixStandard(
                                            array, true, out isConverge, out convergeCount);
                                        break;
                                }
                            }
                            catch (Exception)
                            {
                                // Any failure is replaced by a new Exception with a fixed message.
                                // The original exception is lost, and that message is what reaches
                                // _errorMsgOfBkgWorker.
                                throw new Exception("计算极限矩阵失败。");
                            }

                            _manualReset.WaitOne();
                            //当后台工作线程已经请求取消时
                            if (_workerCalc.CancellationPending)
                            {
                                //将事件的“取消”属性设置为true
                                e.Cancel = true;
                                return;
                            }
                            // The result, the convergence flag, the method used and the iteration
                            // count are stored on the super matrix. The count stays −1 for the
                            // non-standard methods.
                            superMatrix.LimitMatrix = limitMatrix;
                            superMatrix.IsConverge = isConverge;
                            superMatrix.CalcMethodOfLimitMatrix = _calcMethodOfLimitMatrix;
                            superMatrix.ConverageCount = convergeCount;

                            //计算元素层次的权重（形式为列向量）
                            List<int> columnIndexes = null;
                            // Goal columns are looked up only when convergence was reported.
                            // Otherwise CalcWeightsFromLimitMatrix receives null column indexes
                            // together with isConverge false.
                            if (isConverge)
                            {
                                columnIndexes = GetGoalIndexColumns(_model.AnpModel, superMatrix);
                            }
                            // The weight vector must have exactly one value per element id of the
                            // super matrix. The check below throws otherwise.
                            double[] weight
                                = AnpLib.Algorithm.LimitMatrixCalculator.CalcWeightsFromLimitMatrix(
                                limitMatrix, isConverge, columnIndexes);
                            if (weight == null || weight.Length != superMatrix.ElementIds.Count)
                            {
                                throw new Exception("计算元素权重失败。");
                            }
                            // FinalWeights pairs each element id with its weight by position, so
                            // weight[i] belongs to ElementIds[i].
                            superMatrix.FinalWeights = new List<ResultWeight>(weight.Length);
                            for (int index = 0; index < weight.Length; index++)
                            {
                                ResultWeight finalWeight = new ResultWeight(
                                    superMatrix.ElementIds[index], weight[index]);
                                superMatrix.FinalWeights.Add(finalWeight);
                            }

                            // _data2ViewByCluster is recreated for every super matrix. After the
                            // loop it holds the entries of the last super matrix processed.
                            _data2ViewByCluster = new List<FensaZa.BaseData>();
                            for (int indexElement = 0; indexElement
                                < superMatrix.FinalWeights.Count; indexElement++)
                            {
                                int clusterIndex = -1;
                                string clusterName = "";
                                // An element belongs to the first sub-matrix whose inclusive range
                                // Index..IndexEnd contains its position. For example, with ranges
                                // 0–2 and 3–5, element 4 gets cluster index 1.
                                for (int index = 0; index
                                    < superMatrix.SubMatrixInfo.Count; index++)
                                {
                                    if (indexElement >= superMatrix.SubMatrixInfo[index].Index
                                        && indexElement <= superMatrix.SubMatrixInfo[index].IndexEnd)
                                    {
                                        clusterIndex = index;
                                        clusterName = superMatrix.SubMatrixInfo[index].Text;
                                        break;
                                    }
                                }
                                // An element outside every range is placed in cluster 0 and keeps
                                // an empty cluster name.
                                if (clusterIndex < 0)
                                {
                                    clusterIndex = 0;
                                }

                                ResultWeight item = superMatrix.FinalWeights[indexElement];
                                // The cluster's Text is passed to GetTextById as an id, and the
                                // result becomes ClusterName. The element's group is its cluster
                                // index.
                                item.ClusterName = _model.AnpModel.GetTextById(clusterName).ToString();
                                item.Group = clusterIndex;
                                // One BaseData entry is created per final weight, in the same
                                // order. That order lets the normalisation below write back into
                                // FinalWeights by the same index.
                                FensaZa.BaseData data
                                    = new FensaZa.BaseData(_model.AnpModel.GetTextById(item.Id).ToString(), item.Text
                                    , superMatrix.ExpertName, item.Value, -1.0, null, clusterIndex, 0.0);
                                _data2ViewByCluster.Add(data);
                            }
                            //標準化
                            double[] clusterTotals = new double[superMatrix.SubMatrixInfo.Count];
                            // Weights are normalised within each cluster. For example, weights 0.1
                            // and 0.3 in one cluster have total 0.4 and become 0.25 and 0.75.
                            for (int index = 0; index < clusterTotals.Length; index++)
                            {
                                foreach (FensaZa.BaseData data in _data2ViewByCluster)
                                {
                                    if (data.Group == index)
                                    {
                                        clusterTotals[index] += data.Value;
                                    }
                                }
                            }
                            for (int index = 0; index < _data2ViewByCluster.Count; index++)
                            {
                                // A cluster whose total is within 1e-100 of zero has all its
                                // values set to 0, which avoids dividing by that total.
                                if (Math.Abs(clusterTotals[_data2ViewByCluster[index].Group]) < 1e-100)
                                {
                                    _data2ViewByCluster[index].Value = 0;
                                }
                                else
                                {
                                    _data2ViewByCluster[index].Value
                                        = _data2ViewByCluster[index].Value /
                                        clusterTotals[_data2ViewByCluster[index].Group];
                                }
                                // The normalised value is written back into FinalWeights, so the
                                // stored super matrix results are per-cluster shares.
                                superMatrix.FinalWeights[index].Value
                                    = _data2ViewByCluster[index].Value;
                            }
                        }

                        //用于在测试中延迟时间
                        if (_isProgressDebugMode)
                        {
                            System.Threading.Thread.Sleep(200);
                        }

                        // The weights band starts at 65 + 5 + 10 = 80. For example, 1 of 3 super
                        // matrices gives 80 + (int)(12 / 3) = 84.
                        matrxCounted2 += 1;
                        if (matrixCountOfForAllCluster != 0)
                        {
                            int newProgressValue
                            = ratioGroupMatrixProcess + ratioAggregate + ratioAhpAndSuperMatrix
                            + (int)(ratioWeights * ((double)matrxCounted2
                            / (double)matrixCountOfForAllCluster));
                            if (newProgressValue > progressValue)
                            {
                                progressValue = newProgressValue;
                                if (_model.AnpSummary.Dispatcher != null)
                                {
                                    _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                                }
                            }
                        }
                    }
                }

                _manualReset.WaitOne();
                //当后台工作线程已经请求取消时
                if (_workerCalc.CancellationPending)
                {
                    //将事件的“取消”属性设置为true
                    e.Cancel = true;
                    return;
                }

                // The final stage fills _data2View. AHP projects take the AHP results. ANP
                // projects, and any project with fewer than two AHP results, take the single super
                // matrix. All other projects integrate the AHP results with the super matrices.
                text = System.Windows.Application.Current.Resources["TextIntegratingCTW"].ToString();
                if (_model.AnpSummary.Dispatcher != null)
                {
                    _model.AnpSummary.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { text });
                }

                //将计算结果放到data2View列表中，供最后报告使用
                _data2View = new List<FensaZa.BaseData>();
                // AHP entries use the result's text and weight, with group 0 and no further
                // normalisation.
                if (this.ModelType == ProjectType.Ahp)
                {
                    if (finalResultsOfAhp != null)
                    {
                        foreach (AhpResultItem resultItem in finalResultsOfAhp)
                        {
                            FensaZa.BaseData data = new FensaZa.BaseData(resultItem.Text, null, null
                                , resultItem.Weight, -1.0, null, 0, 0.0);
                            _data2View.Add(data);
                        }
                    }
                }
                else if (this.ModelType == ProjectType.ANP || finalResultsOfAhp == null
                    || finalResultsOfAhp.Count <= 1)
                {
                    // This path needs exactly one super matrix. Zero or several raise the
                    // localised ErrorCalcSuperMatrix message.
                    if (this._model.SuperMatricesOfNetworks.Count != 1)
                    {
                        string temp = System.Windows.Application.Current.Resources["ErrorCalcSuperMatrix"].ToString();
                        throw new Exception(temp);
                    }

                    AnpLib.DataStructure.SuperMatricesOfNetwork superMatrixWhole
                        = this._model.SuperMatricesOfNetworks[0];
                    // t is passed as the third BaseData argument and is always empty here.
                    string t = "";

                    foreach (AnpLib.DataStructure.ResultWeight elementWeight in superMatrixWhole.FinalWeights)
                    {
                        _manualReset.WaitOne();
                        //当后台工作线程已经请求取消时
                        if (_workerCalc.CancellationPending)
                        {
                            //将事件的“取消”属性设置为true
                            e.Cancel = true;
                            return;
                        }

                        // When alternative clusters exist, only elements whose id appears in some
                        // cluster's NodeIds are reported, each at most once. Without alternative
                        // clusters every element is reported.
                        if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count() > 0)
                        {
                            foreach (AlternativeCluster cluster in _model.AlternativeClusters)
                            {
                                if (cluster.NodeIds.IndexOf(elementWeight.Id) >= 0)
                                {
                                    FensaZa.BaseData data = new FensaZa.BaseData(_model.AnpModel.GetTextById(elementWeight.Id).ToString(), elementWeight.Text, t, elementWeight.Value, elementWeight.ZeroOneNormalize, null, elementWeight.Group, 0);
                                    this._data2View.Add(data);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            FensaZa.BaseData data = new FensaZa.BaseData(_model.AnpModel.GetTextById(elementWeight.Id).ToString(), elementWeight.Text, t, elementWeight.Value, elementWeight.ZeroOneNormalize, null, elementWeight.Group, 0);
                            this._data2View.Add(data);
                        }
                    }
                    // Group numbers are renumbered to dense indices in the order they are first
                    // seen. For example, groups 3, 3, 7 and 1 become 0, 0, 1 and 2.
                    List<int> clusterIndexes = new List<int>();
                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        if (clusterIndexes.IndexOf(data.Group) < 0)
                        {
                            clusterIndexes.Add(data.Group);
                        }
                    }

                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        for (int index = 0; index < clusterIndexes.Count; index++)
                        {
                            if (data.Group == clusterIndexes[index])
                            {
                                data.Group = index;
                                break;
                            }
                        }
                    }
                    // Values are then scaled to sum to 1 across all reported entries. For example,
                    // 2 and 6 become 0.25 and 0.75, and a total within 1e-100 of zero sets every
                    // value to 0.
                    double toalValue = 0;
                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        toalValue += data.Value;
                    }
                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        if (Math.Abs(toalValue) < 1e-100)
                        {
                            data.Value = 0;
                        }
                        else
                        {
                            data.Value = data.Value / toalValue;
                        }
                    }
                }
                else
                {
                    _manualReset.WaitOne();
                    //当后台工作线程已经请求取消时
                    if (_workerCalc.CancellationPending)
                    {
                        //将事件的“取消”属性设置为true
                        e.Cancel = true;
                        return;
                    }

                    try
                    {
                        // WeightsIntegrate combines the AHP results, all super matrices,
                        // _itemRelations and the model's control-criteria formula into one
                        // RelationWeight per element.
                        integratedWeights = AnpLib.Algorithm.RelationWeightsIntegrator.WeightsIntegrate(
                            finalResultsOfAhp, _model.SuperMatricesOfNetworks, _itemRelations
                            , _model.CtrlCriteriaIntegerFormula);
                    }
                    catch (Exception)
                    {
                        // Any integration failure is replaced by an Exception with a fixed
                        // message, which becomes the error text shown to the user.
                        throw new Exception("集存算法失败，请检查模型设置是否有循环引用。");
                    }

                    _manualReset.WaitOne();
                    //当后台工作线程已经请求取消时
                    if (_workerCalc.CancellationPending)
                    {
                        //将事件的“取消”属性设置为true
                        e.Cancel = true;
                        return;
                    }

                    // With alternative clusters, an integrated weight is kept only when
                    // IsNodeInAlternativeClusterByText matches its element and network against
                    // some cluster. The first match adds it once.
                    foreach (AnpLib.DataStructure.RelationWeight weight in integratedWeights)
                    {
                        if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count() > 0)
                        {
                            foreach (AlternativeCluster cluster in _model.AlternativeClusters)
                            {
                                if (IsNodeInAlternativeClusterByText(
                                    weight.IdOfElement, weight.NetworkId, cluster))
                                {
                                    FensaZa.BaseData item = new FensaZa.BaseData(weight.IdOfElement, weight.NetworkId, "", weight.Value, weight.ZeroOneNormalize, null, weight.Group, 0d);
                                    this._data2View.Add(item);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            FensaZa.BaseData item = new FensaZa.BaseData(weight.IdOfElement, weight.NetworkId, "", weight.Value, weight.ZeroOneNormalize, null, weight.Group, 0d);
                            this._data2View.Add(item);
                        }
                    }
                    // The integrated entries are renumbered into dense group indices in first-seen
                    // order, the same way as in the super matrix path.
                    List<int> clusterIndexes = new List<int>();
                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        if (clusterIndexes.IndexOf(data.Group) < 0)
                        {
                            clusterIndexes.Add(data.Group);
                        }
                    }

                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        for (int index = 0; index < clusterIndexes.Count; index++)
                        {
                            if (data.Group == clusterIndexes[index])
                            {
                                data.Group = index;
                                break;
                            }
                        }
                    }
                    // The integrated values are scaled so that they sum to 1 across the reported
                    // entries.
                    double toalValue = 0;
                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        toalValue += data.Value;
                    }
                    foreach (FensaZa.BaseData data in this._data2View)
                    {
                        data.Value = data.Value / toalValue;
                    }
                }

                // The bar is set to 100 only on this success path. A cancelled run or a failed run
                // leaves it where it stopped.
                progressValue = 100;
                if (_model.AnpSummary.Dispatcher != null)
                {
                    _model.AnpSummary.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { progressValue });
                }
                // Clearing the error field on success tells the completion handling that the run
                // succeeded. Early returns on cancellation leave the field unchanged.
                this._errorMsgOfBkgWorker = null;
                if (_model.AnpSummary.Dispatcher != null)
                {
                    // The stop and suspend buttons are disabled once the calculation can no longer
                    // be interrupted.
                    _model.AnpSummary.Dispatcher.Invoke(new Action<bool>(EnableStopAndSuspendButton), new object[] { false });
                }

                // The worker waits 300 ms after the bar reaches 100, before DoWork returns and the
                // BackgroundWorker raises its completion event.
                System.Threading.Thread.Sleep(300);
            }
            catch (Exception ex)
            {
                // Only the message is kept. The stack trace and the exception type are not stored,
                // and BackgroundWorker sees this run as completed without an error.
                this._errorMsgOfBkgWorker = ex.Message;//记录异常，并在进度条关闭后显示
            }
        }
    }
}
