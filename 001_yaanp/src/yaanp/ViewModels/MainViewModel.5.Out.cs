// Out of the build: WorkerVersionCheckDoWork of MainViewModel.5, moved unchanged. It compares the survey file's
// check cell with Common.ConstantValues.FILENAME_CHECK_STRING_1, which nothing declares and whose text no caller shows;
// its only starter, StartSurveyVersionIdCheck, stays out for the decoder (MainViewModel.5.Hidden.cs).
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
        private void WorkerVersionCheckDoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared first so that a cancelled or failed check leaves it null, and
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
                // Blocks here while the run is paused. The cancel flag is read only after the wait
                // returns, so a paused run has to be resumed before a cancel takes effect.
                _manualReset.WaitOne();
                if (_workerVersionCheck.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                string text = Application.Current.Resources["ID_VERSION_CHECK_XLS"].ToString();

                var indicatorInfoMessage = text + "(" + (workedCount + 1).ToString() + " / " + fileCount.ToString();
                // Uses the count finished before this file, so the bar never reaches 100 inside
                // the loop. For example, with 3 files it shows 0, 33 and 66.
                var value = (int)(100d * ((double)workedCount / fileCount));
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.Invoke(new Action<String>(SetIndicatorText), indicatorInfoMessage);
                    // The progress value is sent to the UI thread only when it rises. This skips
                    // repeated Invoke calls when many files map to the same percentage.
                    if (value > max)
                    {
                        max = value;

                        _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), value);
                    }
                }
                // Counted before the file is opened, so a file that fails still advances the
                // indicator.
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
                    ICell currentCell = currentRow.GetCell(3);
                    if (currentCell == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_ID"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;
                    }
                    // Cell D of the first row must hold the fixed check string. Otherwise the
                    // sheet is not treated as a survey file.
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
                    // The version id is cell D of the second row. The first file that gets this
                    // far sets the reference, and every later file must match it exactly after
                    // trimming. Files rejected earlier never set the reference.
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
                    // Row 1 was already checked for null above, so no second null test is needed
                    // before reading cell F.
                    currentRow = sheet.GetRow(1);
                    currentCell = currentRow.GetCell(5);
                    if (currentCell == null)
                    {
                        var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_NOT_VALID_SCALE_TYPE"].ToString();
                        errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_COMMON_FORMATSTRING"].ToString(), filename, message));
                        continue;

                    }

                    string scaleTypeInString = currentCell.ToString().Trim();

                    // The scale type is overwritten for every file that gets this far, so the last
                    // one wins. It is not compared between files, and an unmatched text gives
                    // UnKnown rather than an error.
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
                    // Any read or parse failure becomes an entry in the error list, and the loop
                    // moves on. The finally block still closes the stream.
                    var message = Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_EXCEPTION_THROWN"].ToString();
                    errors.Add(String.Format(Application.Current.Resources["ID_ERROR_IN_VERSION_FETCH_EXCEPTION_FORMATSTRING"].ToString(), filename, message, ex.ToString()));
                    continue;
                }
                finally
                {
                    // release the file resource (no need to write to disk)
                    if(file != null)
                    {
                        // The file was only read, so a failure while closing it is ignored and
                        // cannot hide the real result.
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
            // These are set only when the loop runs to the end. They are set even when errors were
            // collected, and the completion handler decides what to do with them.
            _currentFilenames = filenames;
            _versionId = fileVersionID;
            _errorsFromCalcThread = errors;
        }
    }
}
