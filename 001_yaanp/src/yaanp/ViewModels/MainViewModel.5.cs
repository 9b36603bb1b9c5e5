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
        private void StartSurveyImport(string[] filenames)
        {
            _workerSurveyImport = new BackgroundWorker();
            _workerSurveyImport.WorkerSupportsCancellation = true;
            _workerSurveyImport.DoWork += WorkerImportDoWork;
            _workerSurveyImport.RunWorkerCompleted += WorkerImportRunWorkerCompleted;
            BusyContentString = Application.Current.Resources["ID_IMPORT_EXPERT_EXECUTING"].ToString();
            IsSubProgressBarShow = false;
            IsBusy = true;
            EnableStopAndSuspendButton(true);
            _currentBkWorker = _workerSurveyImport;
            // Stored so that the stop and suspend buttons act on this worker.
            _workerSurveyImport.RunWorkerAsync(filenames);
        }






        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowVersionIdFetchErrorMessages(List<String> errors)
        {
            FinishProgressShow();
            WindowListboxMessageBox box = new WindowListboxMessageBox(Application.Current.Resources["ID_VERSION_FETCH_ERRORS"].ToString(), errors) { Owner = _model.AppWindowMain };
            box.ShowDialog();
        }
    

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerImportDoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null) throw new Exception(Application.Current.Resources["ID_ARGUMENT_IS_NULL"].ToString());
            if (!(e.Argument is string[])) throw new Exception(Application.Current.Resources["ID_ARGUMENT_IS_NOT_A_FILENAMES_ARRAY"].ToString());
            var filenames = (string[]) e.Argument;
            int savedCount = 0;
            List<string> errors = new List<string>();

            // Published before the loop so that the errors collected so far stay visible after a
            // cancel or an early return.
            _errorsFromCalcThread = errors;

            var fileCount = filenames.Length;
            var workedCount = 0;

            var max = 0;

            foreach (var filename in filenames)
            {
                _manualReset.WaitOne();
                if (_workerSurveyImport.CancellationPending)
                {
                    e.Cancel = true;
                    // Records how many experts were already added before stopping, so that the
                    // count stays accurate.
                    _importedExportNumber = savedCount;
                    return;
                }
                try
                {
                    string text = (string)Application.Current.Resources["ID_IMPORT_EXPERT_XLS"].ToString();

                    var indicatorInfoMessage = (string)text + (string)"(" + (workedCount + 1).ToString() + (string)" / " +
                                           fileCount.ToString();
                    var value = (int)(100d * ((double)workedCount / fileCount));
                    if (_model.AppWindowMain.Dispatcher != null)
                    {
                        _model.AppWindowMain.Dispatcher.Invoke(new Action<String>(SetIndicatorText), indicatorInfoMessage);
                        if (value > max)
                        {
                            max = value;

                            _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), value);
                        }
                    }

                    List<string> errorStringList;
                    // A reader can return both an expert and errors. The errors are kept either
                    // way, and only a non-null expert is counted.
                    var expert = ReadExpertDataFromAhpXls(filename, out errorStringList);
                    if (errorStringList != null)
                    {
                        if (errorStringList.Count > 0)
                        {
                            foreach (string errorMessage in errorStringList)
                            {
                                errors.Add(errorMessage);
                            }
                        }
                    }
                    
                    // A null expert means the file gave nothing usable. It is skipped without
                    // adding an error of its own.
                    if (expert != null)
                    {
                        this._model.Experts.Add(expert);
                        savedCount++;
                    }
                }
                catch (Exception e2)
                {
                    errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_EXPORT_DATA_FORMATSTRING"].ToString(), filename, Application.Current.Resources["ID_ERROR_IN_EXPORT_EXECUTION"].ToString(), e2.ToString()));
                }
                finally
                {
                    // Placed in finally so that the progress count still advances when a file
                    // throws.
                    workedCount++;
                }
            }
            _importedExportNumber = savedCount;
        }
    }
}
