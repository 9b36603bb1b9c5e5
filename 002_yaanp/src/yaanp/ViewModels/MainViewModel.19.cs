/*
 * Holds the bindable state for the main window's busy overlay, its main and sub progress bars and
 * the suspend, resume and stop controls of a calculation thread, and opens bundled example case
 * files. Each property setter stores its backing field and raises a Caliburn.Micro change
 * notification so the bound view refreshes. The private helpers write through these properties
 * rather than the fields, so their updates reach the view as well. The main progress value is also
 * mirrored to the Windows taskbar through a TaskbarManager that is fetched on first use, on a 0 to
 * 100 scale. IsCalcThreadSuspended drives both the stop button's enabled state and the caption
 * returned by SuspendOrResume.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Caliburn.Micro;
using Microsoft.WindowsAPICodePack.Taskbar;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Properties

        /// <summary>
        /// For main progress bar.
        /// </summary>
        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                NotifyOfPropertyChange(() => ProgressValue);
            }
        }

        /// <summary>
        /// For sub progress bar.
        /// </summary>
        public int ProgressValueSub
        {
            get { return _progressValueSub; }
            set
            {
                _progressValueSub = value;
                NotifyOfPropertyChange(() => ProgressValueSub);
            }
        }

        /// <summary>
        /// For main progress bar.
        /// </summary>
        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set
            {
                _isIndeterminate = value;
                NotifyOfPropertyChange(() => IsIndeterminate);
            }
        }

        /// <summary>
        /// For the whole main window.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Unlike the other setters here, this one skips the notification when the value is
                // unchanged, so assigning the same busy state twice raises no event.
                if (Equals(value, _isBusy)) return;
                _isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
            }
        }

        /// <summary>
        /// For main progress bar.
        /// </summary>
        public string BusyContentString
        {
            get { return _busyContentString; }
            set
            {
                _busyContentString = value;
                NotifyOfPropertyChange(() => BusyContentString);
            }
        }

        /// <summary>
        /// For sub progress bar.
        /// </summary>
        public string SubBusyContentString
        {
            get { return _subBusyContentString; }
            set
            {
                _subBusyContentString = value;
                NotifyOfPropertyChange(() => SubBusyContentString);
            }
        }

        /// <summary>
        /// For main progress bar.
        /// </summary>
        public string SuspendOrResume
        {
            get
            {
                // The getter ignores whatever was last assigned and recomputes the caption from
                // the suspension flag on every read, so the setter effectively only raises a
                // notification. Both resource keys must exist in the application resources.
                if (_isCalcThreadSuspended)
                {
                    // While suspended, the button offers to resume. Otherwise it offers to
                    // suspend.
                    _suspendOrResume = Application.Current.Resources["bgntxtResume"].ToString();
                }
                else
                {
                    _suspendOrResume = Application.Current.Resources["bgntxtSuspend"].ToString();
                }
                return _suspendOrResume;
            }
            set
            {
                _suspendOrResume = value;
                NotifyOfPropertyChange(() => SuspendOrResume);
            }
        }

        /// <summary>
        /// For sub progress bar.
        /// </summary>
        public bool IsSubProgressBarShow
        {
            get { return _isSubProgressBarShow; }
            set
            {
                _isSubProgressBarShow = value;
                NotifyOfPropertyChange(() => IsSubProgressBarShow);
            }
        }

        /// <summary>
        /// For sub progress bar.
        /// </summary>
        public bool IsSubProgressIndeterminate
        {
            get { return _isSubProgressIndeterminate; }
            set
            {
                _isSubProgressIndeterminate = value;
                NotifyOfPropertyChange(() => IsSubProgressIndeterminate);
            }
        }

        /// <summary>
        /// For the calculation thread.
        /// </summary>
        public bool IsCalcThreadSuspended
        {
            get { return _isCalcThreadSuspended; }
            set
            {
                _isCalcThreadSuspended = value;
                // The stop button is disabled while the thread is suspended. Clearing the flag
                // always re-enables it, even if it had been disabled by some other path.
                if (_isCalcThreadSuspended)
                {
                    IsStopButtonEnabled = false;
                }
                else
                {
                    IsStopButtonEnabled = true;
                }
                NotifyOfPropertyChange(() => IsCalcThreadSuspended);
                // SuspendOrResume is derived from this flag, so it is notified here. Without this,
                // the bound caption would keep showing the old text.
                NotifyOfPropertyChange(() => SuspendOrResume);
            }
        }

        /// <summary>
        /// Indicates if the "Stop" button is available.
        /// Gets disabled after the "Stop" button is hit.
        /// </summary>
        public bool IsStopButtonEnabled
        {
            get { return _isStopButtonEnabled; }
            set
            {
                _isStopButtonEnabled = value;
                NotifyOfPropertyChange(() => IsStopButtonEnabled);
            }
        }

        /// <summary>
        /// Indicates if the "Suspend" button is available.
        /// Gets disabled after the "Stop" button is hit.
        /// </summary>
        public bool IsSuspendButtonEnabled
        {
            get { return _isSuspendButtonEnabled; }
            set
            {
                _isSuspendButtonEnabled = value;
                NotifyOfPropertyChange(() => IsSuspendButtonEnabled);
            }
        }

        #endregion

        #region Methods and public functions




        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExamplesGuoHeShouYiAhp()
        {
            // The path is built by plain string concatenation, so the root must already end with
            // whatever separator the file name needs. The three methods below follow the same
            // pattern with different file names.
            OpenInner(Urls.CaseFileRootUrl + Urls.CaseFileGuoHeShouYiAhpFilename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExamplesGuoHeShouYiAnp()
        {
            OpenInner(Urls.CaseFileRootUrl + Urls.CaseFileGuoHeShouYiAnpFilename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExamplesYiDongTaoCan()
        {
            OpenInner(Urls.CaseFileRootUrl + Urls.CaseFileYiDongTaoCanFilename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExamplesWaiBaoKaiFa()
        {
            OpenInner(Urls.CaseFileRootUrl + Urls.CaseFileWaiBaoKaiFaFilename);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinishProgressShow()
        {
            ProgressValue = 100;
            // The taskbar manager is looked up only once and cached in a field that
            // SetProgressValue shares, so whichever helper runs first initializes it.
            if (_taskbarManager == null)
            {
                _taskbarManager = TaskbarManager.Instance;
            }
            // Only the taskbar indicator is hidden. The in-window bar is left showing 100.
            _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
        }

        /// <summary>
        /// For both the main progress bar and the taskbar progress bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgressValue(int val)
        {
            ProgressValue = val;
            // This uses the same lazy lookup as FinishProgressShow, so calling this first is also
            // fine.
            if (_taskbarManager == null)
            {
                _taskbarManager = TaskbarManager.Instance;
            }
            // The state is reset to Normal on every call, so the taskbar bar reappears after
            // FinishProgressShow has hidden it.
            _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
            // The maximum is fixed at 100, so val is treated as a percentage. For example, 40
            // fills the taskbar bar to 40 percent, matching the in-window bar.
            _taskbarManager.SetProgressValue(val, 100);
        }

        /// <summary>
        /// For the main progress bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetIndicatorText(string text)
        {
            // Only the caption changes. The progress value and indeterminate state are left as
            // they were.
            BusyContentString = text;

        }

        /// <summary>
        /// For the sub progress bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubProgressValue(int val)
        {
            // Unlike the main bar, the sub bar has no taskbar counterpart, so only the bound
            // property is updated.
            ProgressValueSub = val;
        }

        /// <summary>
        /// For the sub progress bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubIndicatorText(string text)
        {
            // This sets only the sub bar's caption and leaves the main caption unchanged.
            SubBusyContentString = text;
        }

        /// <summary>
        /// For the sub progress bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubProgressIsIndeterminate(bool isIndeterminate)
        {
            // This switches only the sub bar between indeterminate and value display. The main bar
            // uses IsIndeterminate separately.
            IsSubProgressIndeterminate = isIndeterminate;
        }
        #endregion
    }
}
