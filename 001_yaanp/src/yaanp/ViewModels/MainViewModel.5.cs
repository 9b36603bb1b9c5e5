/*
 * Checks and then imports a set of AHP Excel workbooks, running each pass on a BackgroundWorker
 * while the main window shows a busy indicator and progress. StartSurveyVersionIdCheck starts a
 * worker that reads an ID, a version ID and a scale type from each file's first sheet. When the
 * worker finishes it leaves the filenames, the shared version ID and the errors in fields, which
 * the completion handler reads. If there are no errors, EndOfVersionCheck works out the project
 * type and calls ImportAhpXls on the UI thread. StartSurveyImport runs a similar loop that reads
 * expert data from each file into _model.Experts. Both loops wait on _manualReset and check
 * cancellation before each file, so the stop and suspend controls act between files.
 */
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
        /// <summary>
        /// Creates a new worker on each call and wires it to the import handlers, then turns on the
        /// busy state without the sub-progress bar. The filenames array becomes the worker
        /// argument, and WorkerImportDoWork checks its type before using it.
        /// </summary>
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
            // The worker is stored before RunWorkerAsync, so the stop and suspend controls can
            // reach it as soon as it runs.
            _currentBkWorker = _workerSurveyImport;
            _workerSurveyImport.RunWorkerAsync(filenames);
        }






        /// <summary>
        /// Closes the progress display first, then lists every version-check error in a modal
        /// dialog owned by the main window. The completion handler calls this through the
        /// dispatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowVersionIdFetchErrorMessages(List<String> errors)
        {
            FinishProgressShow();
            WindowListboxMessageBox box = new WindowListboxMessageBox(Application.Current.Resources["ID_VERSION_FETCH_ERRORS"].ToString(), errors) { Owner = _model.AppWindowMain };
            box.ShowDialog();
        }
    

        /// <summary>
        /// Runs on the worker thread. Each file goes through ReadExpertDataFromAhpXls; its error
        /// strings are added to the shared list, and a non-null expert is added to _model.Experts
        /// and counted. An exception on one file is recorded with the filename, and the loop goes
        /// on to the next file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerImportDoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null) throw new Exception(Application.Current.Resources["ID_ARGUMENT_IS_NULL"].ToString());
            if (!(e.Argument is string[])) throw new Exception(Application.Current.Resources["ID_ARGUMENT_IS_NOT_A_FILENAMES_ARRAY"].ToString());
            var filenames = (string[]) e.Argument;
            int savedCount = 0;
            List<string> errors = new List<string>();

            // The list is published before the loop starts, so errors gathered so far can still be
            // seen after the loop leaves early on cancellation.
            _errorsFromCalcThread = errors;

            var fileCount = filenames.Length;
            var workedCount = 0;

            var max = 0;

            foreach (var filename in filenames)
            {
                // Blocks while _manualReset is not set, which holds the loop between files.
                // Cancellation is checked only after the wait ends.
                _manualReset.WaitOne();
                if (_workerSurveyImport.CancellationPending)
                {
                    e.Cancel = true;
                    // On cancellation the count of experts added so far is still stored; experts
                    // already added stay in the model.
                    _importedExportNumber = savedCount;
                    return;
                }
                try
                {
                    string text = (string)Application.Current.Resources["ID_IMPORT_EXPERT_XLS"].ToString();

                    var indicatorInfoMessage = (string)text + (string)"(" + (workedCount + 1).ToString() + (string)" / " +
                                           fileCount.ToString();
                    // The value is the share of files finished before this one. With 3 files,
                    // files 1 to 3 give 0, 33 and 66, so this loop never reports 100.
                    var value = (int)(100d * ((double)workedCount / fileCount));
                    if (_model.AppWindowMain.Dispatcher != null)
                    {
                        _model.AppWindowMain.Dispatcher.Invoke(new Action<String>(SetIndicatorText), indicatorInfoMessage);
                        // Only a rise is sent to the window. Because max starts at 0, the 0 for
                        // the first file is never sent.
                        if (value > max)
                        {
                            max = value;

                            _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), value);
                        }
                    }

                    List<string> errorStringList;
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
                    // Counted in finally, so a file that threw still moves the indicator and the
                    // percentage forward.
                    workedCount++;
                }
            }
            _importedExportNumber = savedCount;
        }

        /// <summary>
        /// For each file, cell 3 of sheet row 0 must equal FILENAME_CHECK_STRING_1. Cell 3 of row 1
        /// holds the version ID, which every file must share. Cell 5 of row 1 names the scale type.
        /// Each failed check adds a formatted message and moves on to the next file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerVersionCheckDoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared first, so a run that is cancelled or that throws leaves it null, and
            // EndOfVersionCheck then returns without importing.
            _currentFilenames = null;
            if (e.Argument == null) throw new Exception(Application.Current.Resources["ID_ARGUMENT_IS_NULL"].ToString());
            if (!(e.Argument is string[])) throw new Exception(Application.Current.Resources["ID_ARGUMENT_IS_NOT_A_FILENAMES_ARRAY"].ToString());
            var filenames = (string[])e.Argument;
            String fileVersionID=null;

            var errors = new List<string>();
            var fileCount = filenames.Length;
            var workedCount = 0;
            var max = 0;

            foreach (var filename in filenames)
            {
                _manualReset.WaitOne();
                if (_workerVersionCheck.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                string text = Application.Current.Resources["ID_VERSION_CHECK_XLS"].ToString();

                var indicatorInfoMessage = text + "(" + (workedCount + 1).ToString() + " / " + fileCount.ToString();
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
                // Advanced here, before the file is opened, because the many continue paths below
                // would skip a later increment.
                workedCount++;

                FileStream file=null;
                try
                {
                    file = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    IWorkbook book = new HSSFWorkbook(file);
                    if (book.NumberOfSheets < 1)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NO_WORKSHEET"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        // A continue inside try still runs the finally block, so the stream is
                        // disposed on every early exit.
                        continue;
                    }
                    var sheet = (ISheet) book.GetSheetAt(0);
                    if (sheet == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NO_WORKSHEET"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    int rowCount = 0;
                    IRow currentRow = sheet.GetRow(rowCount);
                    if (currentRow == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NO_WORKSHEET"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    rowCount++;
                    // NPOI cell indexes start at zero, so this reads the fourth column of the
                    // first row.
                    ICell currentCell = currentRow.GetCell(3);
                    if (currentCell == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_ID"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    if (currentCell.ToString().Trim() != Common.ConstantValues.FILENAME_CHECK_STRING_1)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_ID"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    currentRow = sheet.GetRow(rowCount);
                    if (currentRow == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_ID"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    rowCount++;
                    currentCell = currentRow.GetCell(3);
                    if (currentCell == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_ID"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    // The first file that reaches this point sets the expected ID, and later files
                    // are compared with it. For IDs A, A, B the third file is reported as a
                    // mismatch. A file that fails an earlier check never sets the ID.
                    var versionId = currentCell.ToString().Trim();
                    if (fileVersionID == null)
                    {
                        fileVersionID = versionId;
                    }
                    else 
                    {
                        if (versionId != fileVersionID)
                        {
                            var message = Application.Current.Resources["ID_ERROR_IN_VERSION_ID_FETCH_NOT_MATCH"].ToString();
                            errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                            continue;
                        }
                    }
                    // Row 1 is fetched again by index. It is the same row whose cell 3 was just
                    // read, so it is known to be non-null here.
                    currentRow = sheet.GetRow(1);
                    currentCell = currentRow.GetCell(5);
                    if (currentCell == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_SCALE_TYPE"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;

                    }

                    // The text is compared with three localized resource strings, and any other
                    // value gives ScaleType.UnKnown. Every file that reaches this point overwrites
                    // _scaleTypeOfExcelData, so the last one decides.
                    string scaleTypeInString = currentCell.ToString().Trim();

                    if(scaleTypeInString.Equals(Application.Current.Resources["ID_SCALE_TYPE_STRING1"].ToString()))
                    {
                        _scaleTypeOfExcelData = ScaleType.Linear9;
                    }
                    else if (scaleTypeInString.Equals(Application.Current.Resources["ID_SCALE_TYPE_STRING2"].ToString()))
                    {
                        _scaleTypeOfExcelData = ScaleType.Multiplier2n;
                    }
                    else if (scaleTypeInString.Equals(Application.Current.Resources["ID_SCALE_TYPE_STRING3"].ToString()))
                    {
                        _scaleTypeOfExcelData = ScaleType.Multiplier3n;
                    }
                    else
                    {
                        _scaleTypeOfExcelData = ScaleType.UnKnown;
                    }

                }
                catch (Exception ex)
                {
                    // Any exception while opening or parsing the workbook is logged with its full
                    // text, and the next file is tried.
                    var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_EXCEPTION_THROWN"].ToString();
                    errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_EXCEPTION_FORMATSTRING"].ToString(), filename, message, ex.ToString()));
                    continue;
                }
                finally
                {
                    // release the file resource (no need to write to disk)
                    if(file != null)
                    {
                        // An exception from Dispose is swallowed, so it cannot replace the file's
                        // result or stop the loop.
                        try
                        {
                            file.Dispose();
                        }
                        catch(Exception)
                        {

                        }
                    }
                }
            }
            // These are set only after every file has been handled. A cancelled run returns
            // earlier, leaving _currentFilenames null and not publishing this run's errors.
            _currentFilenames = filenames;
            _versionId = fileVersionID;
            _errorsFromCalcThread = errors;
        }


        /// <summary>
        /// Creates a new version-check worker on each call and turns on the busy state. The worker
        /// is stored in _currentBkWorker before it starts, so stop and suspend can reach it.
        /// </summary>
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
            _workerVersionCheck.RunWorkerAsync(filenames);
        }

        /// <summary>
        /// Clears the busy state and the worker reference. If any file reported an error, the whole
        /// list is shown and the import does not run, so one bad file holds back every file.
        /// Otherwise the import step is invoked on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerVersionCheckRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
            _currentBkWorker = null;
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

            if (_model.AppWindowMain.Dispatcher != null)
            {
                _model.AppWindowMain.Dispatcher.Invoke(new System.Action(EndOfVersionCheck));
            }
        }

        /// <summary>
        /// The project type is taken from the first file only. All files are then imported with the
        /// shared version ID and that type. If ImportAhpXls reports failure, its messages are shown
        /// under the error title. If it succeeds, any messages it returned are shown under the
        /// ID_WINDOW_TITLE_FILLED_WITH_DEFAULTVALUE title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndOfVersionCheck()
        {
            ProjectType pt;
            List<string> typeProjectErrors;
            bool importResult = false;
            List<string> errors;

            FinishProgressShow();
            // Null means the version check was cancelled or threw before it finished; an empty
            // array means no files were given. In both cases nothing is imported.
            if (_currentFilenames == null)
            {
                return;
            }
            if (_currentFilenames.Length == 0)
            {
                return;
            }
            // Errors from reading the project type stop the import before ImportAhpXls is called.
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
