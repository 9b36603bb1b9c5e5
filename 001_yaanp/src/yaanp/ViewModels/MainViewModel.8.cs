/*
 * Runs on a background worker to check judgement matrices, either for every expert in the model or
 * only for the current expert, and gathers each non-null CheckMatrix result into
 * _resultsOfMatrixCheck. Each expert's matrices are flattened into one list by a local helper. For
 * each step the loop pushes indicator text and progress to the UI through Dispatcher, then waits
 * on _manualReset so a pause holds it, then honours cancellation by setting e.Cancel and
 * returning. Progress is sent only when the integer percentage rises.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Application = System.Windows.Application;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerMatrixCheckDoWork(object sender, DoWorkEventArgs e)
        {
            // All experts are checked unless a bool argument is passed; any other argument,
            // including null, keeps this default.
            var isAllExperts = true;

            if (e.Argument is bool) isAllExperts = (bool)e.Argument;

            // A new list is made on every run, so earlier results are dropped even if this run is
            // cancelled or returns early.
            _resultsOfMatrixCheck = new List<MatrixCheckResult>();

            var status0 = Application.Current.Resources[@"indicator0"].ToString();
            var status1 = Application.Current.Resources[@"indicator1"].ToString();
            var status2 = Application.Current.Resources[@"indicator2"].ToString();
            var status4 = Application.Current.Resources[@"indicator4"].ToString();

            // Flattens control matrices, then each network's cluster matrices, then each network's
            // node matrices, in that order. Null groups and null inner lists are skipped, but null
            // entries inside a list are kept for the caller to skip.
            List<JudgementMatrix> CollectMatrices(JudgementMatrices judgementMatrices)
            {
                var list = new List<JudgementMatrix>();

                if (judgementMatrices.ControlMatrices != null)
                    list.AddRange(judgementMatrices.ControlMatrices);

                if (judgementMatrices.NetworkClusterMatrices != null)
                {
                    foreach (var matricesOfANetwork in judgementMatrices.NetworkClusterMatrices)
                    {
                        if (matricesOfANetwork is null || matricesOfANetwork.Matrices is null) continue;

                        list.AddRange(matricesOfANetwork.Matrices);
                    }
                }

                if (judgementMatrices.NetworkNodeMatrices != null)
                {
                    foreach (var matricesOfANetwork in judgementMatrices.NetworkNodeMatrices)
                    {
                        if (matricesOfANetwork is null || matricesOfANetwork.Matrices is null) continue;

                        list.AddRange(matricesOfANetwork.Matrices);
                    }
                }

                return list;
            }

            if (isAllExperts)
            {
                // With no expert list the run ends with an empty result list and no progress
                // update.
                if (_model.Experts == null) return;

                var expertCount = _model.Experts.Count;
                var expertIndex = 0;
                var maxValue = 0;

                foreach (var expert in _model.Experts)
                {
                    if (expert == null) continue;

                    // expertIndex is read before it is incremented, so the first expert shows 0 of
                    // N.
                    var indicatorText = status0 + " " + expert.Name + " " + status2 + " " + expertIndex + "/" + expertCount;

                    if (Dispatcher != null)
                        Dispatcher.Invoke(new Action<string>(SetIndicatorText), indicatorText);

                    // With 4 experts the values are 0, 25, 50 and 75; 0 is not above maxValue, so
                    // the first send is 25. This loop never sends 100. Null experts are skipped
                    // before expertIndex grows, which lowers the final value further.
                    var tmpPer = (int) (100.0 * ((double) expertIndex / (double) expertCount));

                    if (tmpPer > maxValue)
                    {
                        maxValue = tmpPer;

                        if (Dispatcher != null)
                            Dispatcher.Invoke(new Action<int>(SetProgressValue), maxValue);
                    }

                    expertIndex++;

                    // Blocks while the reset event is unset. Cancellation is checked right after,
                    // so a cancel made during a pause stops the run as soon as it resumes.
                    _manualReset.WaitOne();

                    if (_workerMatrixCheck.CancellationPending)
                    {
                        e.Cancel = true;

                        return;
                    }

                    if (expert.Matrices == null) continue;

                    var matrices = CollectMatrices(expert.Matrices);
                    var count = matrices.Count;

                    if (count == 0) continue;

                    var index = 0;
                    // subValue restarts at 0 for each expert, so sub-progress is sent again from
                    // the first matrix.
                    var subValue = 0;

                    foreach (var jm in matrices)
                    {
                        index++;

                        // The null-conditionals let a null matrix still get a name and a progress
                        // step before it is skipped below.
                        var name = GetElementName(jm?.UpperElementId, jm?.OwnerClusterId);

                        var subIndicatorText = status4 + " (" + index + "/" + count + ") " + name;

                        if (Dispatcher != null)
                            Dispatcher.Invoke(new Action<string>(SetSubIndicatorText), subIndicatorText);

                        // index is incremented first, so 3 matrices give 33, 66 and 100.
                        var tmpSubPer = (int) (100.0 * ((double) index / (double) count));

                        if (tmpSubPer > subValue)
                        {
                            subValue = tmpSubPer;

                            if (Dispatcher != null)
                                Dispatcher.Invoke(new Action<int>(SetSubProgressValue), subValue);
                        }

                        _manualReset.WaitOne();

                        if (_workerMatrixCheck.CancellationPending)
                        {
                            e.Cancel = true;

                            return;
                        }

                        // Matrices with a positive NaCount are not checked and add no result.
                        if (jm == null || jm.NaCount > 0) continue;

                        var result = CheckMatrix(expert.Id, jm);

                        // A null result from CheckMatrix adds no entry.
                        if (result is null) continue;

                        _resultsOfMatrixCheck.Add(result);
                    }
                }
            }
            else
            {
                // Copies the field once, so the whole run works on one expert even if
                // _currentExpert changes meanwhile.
                var currentExpert = _currentExpert;

                if (currentExpert == null || currentExpert.Matrices == null) return;

                var matrices = CollectMatrices(currentExpert.Matrices);
                var count = matrices.Count;

                // An expert with no matrices ends the run without any progress update.
                if (count == 0) return;

                var index = 0;
                var maxValue = 0;

                foreach (var jm in matrices)
                {
                    index++;

                    var name = GetElementName(jm?.UpperElementId, jm?.OwnerClusterId);

                    // Unlike the all-experts branch, each matrix is shown in the main indicator
                    // and no sub-indicator is used.
                    var indicatorText = status0 + " " + currentExpert.Name + " " + status1 + " (" + index + "/" + count + ") " + name;

                    if (Dispatcher != null)
                        Dispatcher.Invoke(new Action<string>(SetIndicatorText), indicatorText);

                    // With 2 matrices the values are 50 and 100, so this branch does reach 100.
                    var tmpPer = (int) (100.0 * ((double) index / (double) count));

                    if (tmpPer > maxValue)
                    {
                        maxValue = tmpPer;

                        if (Dispatcher != null)
                            Dispatcher.Invoke(new Action<int>(SetProgressValue), maxValue);
                    }

                    _manualReset.WaitOne();

                    if (_workerMatrixCheck.CancellationPending)
                    {
                        e.Cancel = true;

                        return;
                    }

                    // Same skip rule as the all-experts branch.
                    if (jm == null || jm.NaCount > 0) continue;

                    var result = CheckMatrix(currentExpert.Id, jm);

                    if (result is null) continue;

                    _resultsOfMatrixCheck.Add(result);
                }
            }
        }
    }
}
