using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using yaanp.FunctionDialogs;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartSurveyVersionIdCheck(string[] filenames)
        {
            _workerVersionCheck = new BackgroundWorker();
            _workerVersionCheck.WorkerSupportsCancellation = true;
            _workerVersionCheck.DoWork += WorkerVersionCheckDoWork;
            _workerVersionCheck.RunWorkerCompleted += WorkerVersionCheckRunWorkerCompleted;
            BusyContentString = Application.Current.Resources["ID_VERSION_CHECK_EXECUTING"].ToString();
            IsSubProgressBarShow = false;
            IsBusy = true;
            EnableStopAndSuspendButton(true);
            _currentBkWorker = _workerVersionCheck;
            // Stored so that the stop and suspend buttons act on this worker.
            _workerVersionCheck.RunWorkerAsync(filenames);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerVersionCheckRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
            // Cleared so that the stop and suspend controls no longer point at a finished worker.
            _currentBkWorker = null;
            // Any error, even from a single file, stops the process here, and the import never
            // starts.
            if (_errorsFromCalcThread != null)
            {
                if (_errorsFromCalcThread.Count > 0)
                {
                    if (_model.AppWindowMain.Dispatcher != null)
                    {
                        _model.AppWindowMain.Dispatcher.Invoke(new Action<List<String>>(ShowVersionIdFetchErrorMessages), _errorsFromCalcThread);
                    }
                    return;

                }
            }

            // This is also reached after a cancel. In that case _currentFilenames is null and
            // EndOfVersionCheck returns early.
            if (_model.AppWindowMain.Dispatcher != null)
            {
                _model.AppWindowMain.Dispatcher.Invoke(new System.Action(EndOfVersionCheck));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndOfVersionCheck()
        {
            ProjectType pt;
            List<string> typeProjectErrors;
            bool importResult = false;
            List<string> errors;

            FinishProgressShow();
            if (_currentFilenames == null)
            {
                return;
            }
            if (_currentFilenames.Length == 0)
            {
                return;
            }
            // The project type is taken from the first file only. The other files are assumed to
            // share it.
            pt = GetModelTypeFromAhpXlsFiles(_currentFilenames[0], out typeProjectErrors);

            if (typeProjectErrors != null)
            {
                if (typeProjectErrors.Count > 0)
                {
                    WindowListboxMessageBox box = new WindowListboxMessageBox(Application.Current.Resources["ID_WINDOW_TITLE_ERROR_OCCURED"].ToString(), typeProjectErrors) { Owner = _model.AppWindowMain };
                    box.ShowDialog();
                    return;
                }
            }

            // A false result means the import failed. A true result with errors means some values
            // were filled with defaults, which is why the two outcomes use different titles.
            importResult = ImportAhpXls(_currentFilenames, _versionId, pt, out errors);

            if (importResult == false)
            {
                if (errors != null)
                {
                    if (errors.Count > 0)
                    {
                        WindowListboxMessageBox box = new WindowListboxMessageBox(Application.Current.Resources["ID_WINDOW_TITLE_ERROR_OCCURED"].ToString(), errors) { Owner = _model.AppWindowMain };
                        box.ShowDialog();
                    }

                }
            }
            else
            {
                if (errors != null)
                {
                    if (errors.Count > 0)
                    {
                        WindowListboxMessageBox box = new WindowListboxMessageBox(Application.Current.Resources["ID_WINDOW_TITLE_FILLED_WITH_DEFAULTVALUE"].ToString(), errors) {Owner = _model.AppWindowMain};
                        box.ShowDialog();
                    }
                }

            }
        }

    }
}
