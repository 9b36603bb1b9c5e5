/*
 * Runs a calculation in two background stages and drives the busy indicator, progress bars and
 * stop and suspend buttons bound to these properties. StartPreProcessOfCalc starts a worker whose
 * DoWork builds preprocessing data and keeps either the result or an exception message in shared
 * fields. The completion handler sends the outcome to the UI dispatcher. From there, a cancelled
 * run shows an alert. A normal run shows any error, or goes straight to StartCalc when there is
 * nothing to review. Otherwise it asks the user through WindowCalculatePreprocess first.
 * _currentBkWorker always points at whichever worker is active.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using AnpLib.DataStructure;
using Caliburn.Micro;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.MultiThreadCalc;
using yaanp.UiUtilities;
namespace yaanp.ViewModels
{
public partial class MainViewModel : Screen
{
#region UI progress
public string BusyContentString
{
get 
{ return _busyContentString; }
set
{
_busyContentString = value;
NotifyOfPropertyChange(() => BusyContentString);
}
}

public string SubBusyContentString
{
get { return _subBusyContentString; }
set
{
_subBusyContentString = value;
NotifyOfPropertyChange(() => SubBusyContentString);
}
}

public string SuspendOrResume
{
get
{
// The label is derived from IsCalcThreadSuspended on every read, so a value given to the setter is
// replaced at the next get; the setter mostly serves to raise the change notification.
if (IsCalcThreadSuspended)
{
_suspendOrResume = Properties.Resources.str_Resume;
} 
else
{
_suspendOrResume = Properties.Resources.str_Suspend;
}
return _suspendOrResume;
}
set
{
_suspendOrResume = value;
NotifyOfPropertyChange(() => SuspendOrResume);
}
}

public bool IsSubProgressBarShow
{
get { return _isSubProgressBarShow; }
set
{
_isSubProgressBarShow = value;
NotifyOfPropertyChange(() => IsSubProgressBarShow);
}
}

public bool IsSubProgressIndeterminate
{
get { return _isSubProgressIndeterminate; }
set
{
_isSubProgressIndeterminate = value;
NotifyOfPropertyChange(() => IsSubProgressIndeterminate);
}
}

public bool IsCalcThreadSuspended
{
get { return _isCalcThreadSuspended; }
set
{
_isCalcThreadSuspended = value;
// While suspended the stop button is disabled, and it is re-enabled on resume.
if (_isCalcThreadSuspended)
{
IsStopButtonEnabled = false;
}
else
{
IsStopButtonEnabled = true;
}
NotifyOfPropertyChange(() => IsCalcThreadSuspended);
// SuspendOrResume depends on this flag, so it is notified as well to refresh its bound label.
NotifyOfPropertyChange(() => SuspendOrResume);
}
}

public bool IsStopButtonEnabled
{
get { return _isStopButtonEnabled; }
set
{
_isStopButtonEnabled = value;
NotifyOfPropertyChange(() => IsStopButtonEnabled);
}
}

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

#region PreProcess

private void WorkerPreProcessDoWork(object sender, DoWorkEventArgs e)
{
try
{
ProgressValue = 0;
_errorMsgOfBkgWorker = null;

// The worker, its event args and _manualReset are passed along with the progress callbacks, so the
// preprocessing runs against this worker's state.
_preprocessData = Preprocess.GenPreprocessData(CheckBaseConsistent, _isGroupCalc, CurrentExpert.Id, _model,
SetProgressValue, SetIndicatorText,
_workerPreProcess, e, _manualReset, _isProgressDebugMode);
if (_preprocessData == null)
_errorMsgOfBkgWorker = null;

}
catch (Exception ex)
{
// The exception is not rethrown out of DoWork; its message is kept for the completion path, which
// shows it on the UI thread.
_errorMsgOfBkgWorker = ex.Message;
}
}


private void EndPreProcessOfCalcTerminated()
{
IsBusy = false;
// Clearing the reference means the stop button no longer targets the finished worker.
_currentBkWorker = null;
FinishProgressShow();

string str = Properties.Resources.str_MsgTip.ToString();
string str2 = Properties.Resources.str_MsgIndicatorThreadCancel.ToString();
UiUtilities.UiUtilities.ShowDesktopAlert(str, str2, 5000, null, MessageLevel.Information);
}

#endregion

#region Calc
#endregion

#region UI progress

#endregion

#region PreProcess
private void StartPreProcessOfCalc()
{
EnableStopAndSuspendButton(true);
IsSubProgressBarShow = false;
BusyContentString = Properties.Resources.str_Preprocessing.ToString();
IsBusy = true;
// A new worker is created each run, and its handlers are attached before RunWorkerAsync starts it.
_workerPreProcess = new BackgroundWorker();
_workerPreProcess.RunWorkerCompleted +=
new RunWorkerCompletedEventHandler(WorkerPreProcessRunWorkerCompleted);
_workerPreProcess.DoWork += new DoWorkEventHandler(WorkerPreProcessDoWork);
_workerPreProcess.WorkerReportsProgress = true;
// The stop button cancels the running worker (CalcThreadStopClick).
_workerPreProcess.WorkerSupportsCancellation = true;
// The reference is set before starting so that stopping can reach this worker.
_currentBkWorker = _workerPreProcess;
_workerPreProcess.RunWorkerAsync();
}

private void WorkerPreProcessRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
{
// DoWork catches its own exceptions, so failures arrive here as not cancelled and are reported
// through _errorMsgOfBkgWorker.
if (e.Cancelled == false)
{
if (_model.MainUiDispatcher != null)
_model.MainUiDispatcher.Invoke(new System.Action(EndPreProcessOfCalcNormally), new object[] { });
}
else
{
if (_model.MainUiDispatcher != null)
_model.MainUiDispatcher.Invoke(new System.Action(EndPreProcessOfCalcTerminated), new object[] { });
}
}

private void EndPreProcessOfCalcNormally()
{
IsBusy = false;
_currentBkWorker = null;
FinishProgressShow();
if (_errorMsgOfBkgWorker != null)
{
MessageBox.Show(_errorMsgOfBkgWorker, Properties.Resources.str_Error, MessageBoxButton.OK, MessageBoxImage.Error);
return;
}
// No preprocessing data means nothing to review, so the calculation starts directly.
if (_preprocessData == null)
{
StartCalc();
return;
}
// For example, an empty ConsistentData with a null FillData skips the dialog, while a non-empty
// list in either one opens it.
bool hasConsistentData = _preprocessData.ConsistentData != null && _preprocessData.ConsistentData.Count > 0;
if (!hasConsistentData && (_preprocessData.FillData == null || _preprocessData.FillData.Count <= 0))
{
StartCalc();
return;
}
var window = new WindowCalculatePreprocess(_preprocessData);
window.Owner = _mainViewWindow;

window.ShowDialog();

// Closing or cancelling the dialog abandons the run; otherwise the chosen fill method and matrix
// adjustment are kept for the calculation.
if (window.DialogResult != true) return;
selectedFillMethod = window.FillMethodNo;
adjustMatrix = window.AdjustMatrix;
StartCalc();
}
#endregion

#region Calc
private void StartCalc()
{
IsSubProgressIndeterminate = false;

// The sub progress bar is shown only for a group calculation.
if (!_isGroupCalc)
IsSubProgressBarShow = false;
else
IsSubProgressBarShow = true;
ProgressValue = 0;
ProgressValueSub = 0;
BusyContentString = Properties.Resources.str_CalcProcessing.ToString();
IsBusy = true;

// This follows the same worker setup as preprocessing, with the completed and DoWork handlers
// attached before starting.
_workerCalc = new BackgroundWorker();
_workerCalc.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCalcRunWorkerCompleted);
_workerCalc.DoWork += new DoWorkEventHandler(WorkerCalcDoWork);
_workerCalc.WorkerReportsProgress = true;
_workerCalc.WorkerSupportsCancellation = true;
EnableStopAndSuspendButton(true);
_currentBkWorker = _workerCalc;
_workerCalc.RunWorkerAsync();
}
#endregion
}
}
