/*
 * Runs a matrix consistency check on a background worker while the busy indicator and progress
 * bars are shown, then returns to the UI thread to report the outcome. The run's results and error
 * message sit in shared fields that are read when the worker completes. A cancelled run shows a
 * "terminated" alert. A normal run shows an error, an "all consistent" alert, or a dialog listing
 * the inconsistencies. Experts the user picks in that dialog are disabled in the model only after
 * a yes/no confirmation.
 */
#region using

using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Windows.Controls;
using System.Windows;
using System.Runtime.CompilerServices;
using AnpLib.Common;
using AnpLib.DataStructure;

using yaanp.FunctionDialogs;

using yaanp.Models;
#endregion

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {




        /// <summary>
        /// A null or empty list at normal completion is reported as all matrices being consistent.
        /// </summary>
        private List<MatrixCheckResult> _resultsOfMatrixCheck = null;

        private BackgroundWorker _workerMatrixCheck;
        /// <summary>
        /// Holds the running worker and is set back to null on both the cancelled and the normal
        /// completion paths.
        /// </summary>
        private BackgroundWorker _currentBkWorker = null;
        /// <summary>
        /// When this is not null at normal completion, an error box is shown and the results are
        /// ignored.
        /// </summary>
        private string _errorMsgOfBkgWorker = null;

        #region Matrix consistency

        /// <summary>
        /// Runs on the UI thread through the dispatcher. It clears the busy state and alerts that
        /// the check was terminated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void EndOfMatrixCheckTerminated()
        {
            IsBusy = false;

            _currentBkWorker = null;

            FinishProgressShow();
            UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["MatrixCheckCompleted"].ToString(), Application.Current.Resources["Terminated"].ToString());
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartMatrixCheckOfCalc(bool isGroup)
        {
            // A new worker is made on each start. It supports cancellation, so a cancelled run
            // ends in EndOfMatrixCheckTerminated.
            _workerMatrixCheck = new BackgroundWorker();
            _workerMatrixCheck.WorkerSupportsCancellation = true;
            _workerMatrixCheck.DoWork += WorkerMatrixCheckDoWork;
            _workerMatrixCheck.RunWorkerCompleted += WorkerMatrixCheckWorkerCompleted;

            BusyContentString = Application.Current.Resources["MatrixCheckMsgPrefix"].ToString();

            SetProgressValue(0);
            SetSubProgressValue(0);

            IsSubProgressBarShow = true;

            // Group mode uses a determinate sub-progress bar. A single check shows an
            // indeterminate one with blank indicator text.
            if (isGroup)
            {
                IsSubProgressIndeterminate = false;
            }
            else
            {
                SetSubIndicatorText("");
                IsSubProgressIndeterminate = true;
            }

            IsBusy = true;

            EnableStopAndSuspendButton(true);
            // Reset before the run so an earlier run's error is not shown again.
            _errorMsgOfBkgWorker = null;

            _currentBkWorker = _workerMatrixCheck;
            // isGroup is handed to the DoWork handler as its argument.
            _workerMatrixCheck.RunWorkerAsync(isGroup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerMatrixCheckWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If the main window's Dispatcher is null, neither ending runs and the busy state is
            // left set.
            if (e.Cancelled)
            {
                if (_model.MainWindow.Dispatcher != null)
                    _model.MainWindow.Dispatcher.Invoke(new Action(EndOfMatrixCheckTerminated));
            }
            else if (_model.MainWindow.Dispatcher != null)
            {
                _model.MainWindow.Dispatcher.Invoke(new Action(EndOfMatrixCheckCalcNormally));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void EndOfMatrixCheckCalcNormally()
        {
            IsBusy = false;

            _currentBkWorker = null;

            FinishProgressShow();

            if (_errorMsgOfBkgWorker != null)
            {
                MessageBox.Show(_errorMsgOfBkgWorker, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (_resultsOfMatrixCheck == null || _resultsOfMatrixCheck.Count <= 0)
            {
                UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["MatrixCheck"].ToString(), Application.Current.Resources["AllConsistent"].ToString());
                return;
            }

            WindowMatrixCheck dlg = new WindowMatrixCheck(_resultsOfMatrixCheck, _model);
            dlg.Owner = _model.MainWindow;

            // Closing the dialog without a true result, or with no experts disabled, leaves the
            // model unchanged.
            if (dlg.ShowDialog() != true)
                return;

            if (dlg.DisabledExperts == null || dlg.DisabledExperts.Count <= 0)
                return;

            string caption = Application.Current.Resources["WantToComputeTheProject"].ToString();

            string bodyTop = Application.Current.Resources["InvalidMatrix"].ToString();
            string bodyBottom = Application.Current.Resources["TotalExperts"].ToString();
            string question = Application.Current.Resources["ComputeWithoutThem"].ToString();
            // For example, with 3 disabled experts the text begins with "3" followed directly by
            // the InvalidMatrix resource.
            string messageBoxText = $"{dlg.DisabledExperts.Count}{bodyTop}\n\n{bodyBottom}\n\n{question}";

            if (MessageBox.Show(messageBoxText, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            // Each pair is matched to an expert by Id. The inner loop stops at the first match, so
            // only the first expert with a given Id is disabled.
            foreach (IdTextPair pair in dlg.DisabledExperts)
            {
                foreach (Expert expert in _model.Experts)
                {
                    if (pair.Id == expert.Id)
                    {
                        expert.IsEnabled = false;
                        break;
                    }
                }
            }

            Experts = null;

            // The count shown comes from the dialog's list, not from the number of experts
            // actually matched above.
            UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["MatrixCheckCompleted"].ToString(), $"{dlg.DisabledExperts.Count}{Application.Current.Resources["TemporaryRemoved"]}");
        }
    }
}
