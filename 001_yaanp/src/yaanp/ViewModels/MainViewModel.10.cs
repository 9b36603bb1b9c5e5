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
// Stopping is disabled while suspended, so the stop control is usable only while the worker runs.
set
{
_isCalcThreadSuspended = value;
if (_isCalcThreadSuspended)
{
IsStopButtonEnabled = false;
}
else
{
IsStopButtonEnabled = true;
}
NotifyOfPropertyChange(() => IsCalcThreadSuspended);
// The label is derived from the suspended state, so it must be re-notified whenever that state
// changes.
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
// Reset before preprocessing so progress reported from the worker starts from zero.
ProgressValue = 0;

_preprocessData = Preprocess.GenPreprocessData(CheckBaseConsistent, _isGroupCalc, CurrentExpert.Name, _model,
SetProgressValue, SetIndicatorText,
_workerPreProcess, e, _manualReset, _isProgressDebugMode);
if (_preprocessData == null)
_errorMsgOfBkgWorker = null;

}
catch (Exception ex)
{
// Only the message is kept; the dialog after completion shows it instead of the exception.
_errorMsgOfBkgWorker = ex.Message;
}
}


private void EndPreProcessOfCalcTerminated()
{
IsBusy = false;
_currentBkWorker = null;
FinishProgressShow();

string str = Properties.Resources.str_MsgTip.ToString();
string str2 = Properties.Resources.str_MsgIndicatorThreadCancel.ToString();
UiUtilities.UiUtilities.ShowDesktopAlert(str, str2, 5000, null, MessageLevel.Information);
}

#endregion

#region Calc
#endregion
}
}
