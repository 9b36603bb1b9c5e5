/*
 * Runs as a background worker's work step that imports a batch of Excel files into assessment
 * models and then checks that they can be combined. Each file goes through GetFceInfoFromExcel and
 * lands in the error list, the model list, or (when it must be saved first) only in the errors,
 * while a repeated testee/examiner pair gets a numbered examiner name. The loaded models must then
 * agree, against the first model as reference, on evaluation level types, weight vector count and
 * weight item texts. Results are published through the shared fields _models, _errors and
 * _fileNamesReaded, and _isExcept marks an exception. After each file the worker waits on
 * _manualReset, honours cancellation and pushes progress and status text to the UI through the
 * view's Dispatcher.
 */
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.WindowsAPICodePack.Taskbar;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.Properties;
using Fce.Common;
using System.Windows.Controls;
using NPOI.SS.Util;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        #region Private Methods

        #region _workerImportXlsData

        #endregion _workerImportXlsData

        #endregion Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkerImportXlsDataDoWork(object sender, DoWorkEventArgs e)
        {
            string indicatorText;

            // Holds the name pairs seen in this run only; it starts empty on every call, so names
            // from an earlier import are never counted as duplicates.
            List<QuesNameInfo> quesNameInfos = new List<QuesNameInfo>();

            // With nothing queued the method returns before any progress or status update, and
            // _models, _errors and _fileNamesReaded keep their earlier values.
            if (_filenamesOfToImport == null || _filenamesOfToImport.Count <= 0)
            {
                return;
            }

            int percentMax = 100;
            double progressValue = 0;

            try
            {
                // Plain list assignment, so _importExcelFilenames and _filenamesOfToImport refer
                // to the same list instance.
                _importExcelFilenames = _filenamesOfToImport;
                int fileExcelCnt = _importExcelFilenames.Count;
                int indexFile = 0;
                string currentFilenameOpen = "";

                // errors gathers per-file messages and later the consistency messages;
                // fileNamesReaded matches models entry for entry, while fileNamesReadedTmp takes
                // the files that yielded no model.
                List<string> errors = new List<string>();
                List<string> fileNamesReaded = new List<string>();
                List<string> fileNamesReadedTmp = new List<string>();
                FCEModel fceModelInfo;
                List<FCEModel> models = new List<FCEModel>();
                bool isPassCheck;
                var passCheck = true;

                // Each file adds an equal share of 100. For example, 3 files give a step of 33.33,
                // so the bar shows 33, 66 and 99 after the cast to int, and the final step sets it
                // to exactly 100.
                double step = (double)percentMax / (double)fileExcelCnt;
                // One-based counter for the status text; it rises once per processed file on both
                // the needs-save path and the normal path.
                int cntOpen = 1;
                foreach (string filename in _importExcelFilenames)
                {
                    try
                    {
                        try
                        {
                            bool needSave;
                            // currentFilenameOpen reports which file was being opened and is what
                            // gets logged when no model comes back; needSave diverts the file away
                            // from the model list.
                            fceModelInfo = GetFceInfoFromExcel(filename, out currentFilenameOpen, out isPassCheck, out needSave);

                            // Renaming applies only when the file holds exactly one testee with
                            // exactly one examiner score, so multi-testee files are never checked
                            // for duplicates.
                            if (fceModelInfo?.Testees != null
                            && fceModelInfo.Testees.Length == 1
                            && fceModelInfo.Testees[0] != null
                            && fceModelInfo.Testees[0].ExaminerScores != null
                            && fceModelInfo.Testees[0].ExaminerScores.Length == 1
                            && fceModelInfo.Testees[0].ExaminerScores[0] != null)
                            {
                                // Only the first occurrence of a testee/expert name pair goes
                                // into quesNameInfos. Later matches are renamed using the count
                                // returned here and are not added, so the list keeps original
                                // names only.
                                var cntDup = GetNumberIfDuplicate(quesNameInfos,
                                    fceModelInfo.Testees[0].Name,
                                    fceModelInfo.Testees[0].ExaminerScores[0].Name);
                                if (cntDup < 0)
                                {
                                    quesNameInfos.Add(new QuesNameInfo(
                                        fceModelInfo.Testees[0].Name,
                                        fceModelInfo.Testees[0].ExaminerScores[0].Name,
                                        0));
                                }
                                else
                                {
                                    // The name must contain an underscore, because LastIndexOf
                                    // would return -1 and Substring(0, -1) throws. The character
                                    // right after the last underscore is replaced by the count,
                                    // e.g. "P_1x" with cntDup 2 gives name1 "P", name2 "x" and the
                                    // new name "P_2_x".
                                    var splitIndex = fceModelInfo.Testees[0].ExaminerScores[0].Name.LastIndexOf("_");
                                    var name1 = fceModelInfo.Testees[0].ExaminerScores[0].Name.Substring(0, splitIndex);
                                    var name2 = fceModelInfo.Testees[0].ExaminerScores[0].Name.Substring(splitIndex + 2);

                                    fceModelInfo.Testees[0].ExaminerScores[0].Name = name1 + "_" + cntDup + "_" + name2;
                                }
                            }

                            // A file that needs saving first is reported as an error under its
                            // .xml name and is kept out of models and fileNamesReaded. Its
                            // duplicate-name entry was still recorded above.
                            if (needSave == true)
                            {
                                var filenameFce = PathUtil.RemoveExtentFilename(filename) + ".xml"
                                    + System.Windows.Application.Current.Resources["InfoTip_ExcelNeedSave"].ToString();

                                errors.Add(filenameFce);

                                // Blocks here until _manualReset is signaled, which lets the
                                // import be paused between files before cancellation is checked.
                                _manualReset.WaitOne();
                                if (_workerImportXls.CancellationPending)
                                {
                                    e.Cancel = true;
                                    indicatorText = System.Windows.Application.Current.Resources["InfoTip_ImportCancelled"].ToString();
                                    if (_model.View.Dispatcher != null)
                                    {
                                        _model.View.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                                    }

                                    Thread.Sleep(300);
                                    return;
                                }

                                // This branch repeats the progress and status steps because the
                                // continue below skips the shared ones at the end of the loop
                                // body; without them the bar would fall short for skipped files.
                                progressValue = progressValue + step;
                                if (_model.View.Dispatcher != null)
                                {
                                    _model.View.Dispatcher.Invoke(new Action<int>(SetProgressValue), (int)progressValue);
                                }

                                var tmpstr1 = System.Windows.Application.Current.Resources["InfoTip_Opennin"].ToString();
                                var tmpstr2 = System.Windows.Application.Current.Resources["InfoTip_ExcelSplit"].ToString();
                                indicatorText = tmpstr1 + " " + cntOpen + " " + tmpstr2;

                                cntOpen += 1;

                                if (_model.View.Dispatcher != null)
                                {
                                    _model.View.Dispatcher.Invoke(new Action<string>(SetIndicatorText), indicatorText);
                                }

                                // The finally block still runs on continue, so indexFile advances
                                // for this file as well.
                                continue;
                            }

                            // A null model means the file could not be turned into an assessment.
                            // The name recorded is the one GetFceInfoFromExcel reported as open,
                            // not the loop's filename.
                            if (fceModelInfo == null)
                            {
                                errors.Add(currentFilenameOpen);
                                fileNamesReadedTmp.Add(filename);
                            }
                            else
                            {
                                models.Add(fceModelInfo);
                                fileNamesReaded.Add(filename);
                            }
                        }
                        catch (System.Exception)
                        {
                            // Logs "requested file | file being opened" and publishes the list to
                            // _errors before rethrowing. That way the messages gathered so far
                            // stay visible after the outer catch ends the whole import.
                            errors.Add(string.Format("{0}{1}{2}", filename, " | ", currentFilenameOpen));

                            _errors = errors;
                            throw;
                        }
                    }
                    finally
                    {
                        indexFile = indexFile + 1;
                    }

                    // The pause and cancel check run after every file, so a cancel takes effect
                    // only between files, never inside GetFceInfoFromExcel.
                    _manualReset.WaitOne();
                    if (_workerImportXls.CancellationPending)
                    {
                        // Posts the cancel message with BeginInvoke, which does not wait for the
                        // UI, then sleeps 300 ms and returns. _models and _errors are left as they
                        // were before this run.
                        e.Cancel = true;
                        indicatorText = System.Windows.Application.Current.Resources["InfoTip_ImportCancelled"].ToString();
                        if (_model.View.Dispatcher != null)
                        {
                            _model.View.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                        }

                        Thread.Sleep(300);
                        return;
                    }

                    // Dispatcher.Invoke blocks this worker until the UI thread has applied the
                    // value, so progress updates arrive in order.
                    progressValue = progressValue + step;
                    if (_model.View.Dispatcher != null)
                    {
                        _model.View.Dispatcher.Invoke(new Action<int>(SetProgressValue), (int)progressValue);
                    }

                    var tmpstr3 = System.Windows.Application.Current.Resources["InfoTip_Opennin"].ToString();
                    var tmpstr4 = System.Windows.Application.Current.Resources["InfoTip_ExcelSplit"].ToString();
                    var tmpstr5 = System.Windows.Application.Current.Resources["Info_OpenningExcel"].ToString();
                    // Composes "<opening> n <split> total <opening-excel>" from resources, e.g.
                    // the 2nd of 5 files shows the counter 2 and the total 5.
                    indicatorText = tmpstr3 + " " + cntOpen + " " + tmpstr4 + " " + fileExcelCnt + " " + tmpstr5;

                    cntOpen += 1;

                    if (_model.View.Dispatcher != null)
                    {
                        _model.View.Dispatcher.Invoke(new Action<string>(SetIndicatorText), indicatorText);
                    }
                }

                List<string> evallvltypes = new List<string>();
                // Stays -1 until the first model is seen, then holds that model's level-type count
                // as the reference length.
                int evallvltypeIdx = -1;

                foreach (FCEModel model in models)
                {
                    // A model without level types fails the whole batch, and checking stops at the
                    // first failure.
                    if (model.LevelTypes == null || model.LevelTypes.Count <= 0)
                    {
                        var tmp = System.Windows.Application.Current.Resources["ErrorTip_NoEvalLvlTypes"].ToString();
                        errors.Add(tmp);
                        passCheck = false;
                        break;
                    }

                    if (evallvltypeIdx < 0)
                    {
                        // The first model's level types, compared by their string form, become the
                        // reference for every later model.
                        evallvltypeIdx = model.LevelTypes.Count;
                        foreach (EvalLevelTypes evaltype in model.LevelTypes)
                        {
                            evallvltypes.Add(evaltype.ToString());
                        }

                        continue;
                    }

                    // Comparing lengths first makes sure evallvltypes[i] is always in range in the
                    // loop below.
                    if (model.LevelTypes.Count != evallvltypeIdx)
                    {
                        var tmp = System.Windows.Application.Current.Resources["ErrorTip_NotSameEvalLvlTypes"].ToString();
                        errors.Add(tmp);

                        passCheck = false;

                        break;
                    }

                    for (int i = 0; i < model.LevelTypes.Count; i++)
                    {
                        // This break leaves only the inner for loop, and the passCheck test below
                        // then ends the outer loop.
                        if (model.LevelTypes[i].ToString() != evallvltypes[i])
                        {
                            var tmp = System.Windows.Application.Current.Resources["InfoTip_NotSameWeightVectorItem"].ToString();
                            errors.Add(tmp);

                            passCheck = false;

                            break;
                        }
                    }

                    if (passCheck == false)
                    {
                        break;
                    }
                }

                // Reference count of weight vectors; 0 or less means no reference has been taken
                // yet.
                int levelCompareIdx = -1;
                // Runs only if every model passed the level-type check, so failures are reported
                // by stage, not all at once.
                if (passCheck)
                {
                    foreach (FCEModel model in models)
                    {
                        if (model.WeightVectors == null)
                        {
                            var tmp = System.Windows.Application.Current.Resources["InfoTip_NoWeightsInExcel"].ToString();
                            errors.Add(tmp);
                            passCheck = false;
                            break;
                        }

                        var firstAssessment = model;

                        // Each model must contain exactly one testee; any other count ends the
                        // check.
                        if (firstAssessment.Testees == null || firstAssessment.Testees.Length != 1)
                        {
                            var tmp = System.Windows.Application.Current.Resources["ErrorTip_NoWeightsInExcel"].ToString();
                            errors.Add(tmp);
                            passCheck = false;
                            break;
                        }

                        if (firstAssessment.WeightVectors == null || firstAssessment.WeightVectors.Length == 0)
                        {
                            var tmp = System.Windows.Application.Current.Resources["ErrorTip_NoWeightsInExcel"].ToString();
                            errors.Add(tmp);
                            passCheck = false;
                            break;
                        }

                        // Empty weight vectors were rejected just above, so the first model sets a
                        // positive reference and later models are compared against it.
                        if (levelCompareIdx <= 0)
                        {
                            levelCompareIdx = firstAssessment.WeightVectors.Length;
                            continue;
                        }

                        if (firstAssessment.WeightVectors.Length != levelCompareIdx)
                        {
                            var tmp = System.Windows.Application.Current.Resources["ErrorTip_NotSameEvalLvlTypes"].ToString();
                            errors.Add(tmp);
                            passCheck = false;
                            break;
                        }
                    }
                }

                // Collects the first model's weight item texts in order; every later model must
                // match them position by position.
                List<string> itemNames = new List<string>();
                if (passCheck)
                {
                    foreach (FCEModel model in models)
                    {
                        // Indexing without checks relies on the previous pass having confirmed one
                        // testee and non-empty weights for every model. That pass ran because
                        // passCheck is still true.
                        var weights = model.WeightVectors;

                        if (itemNames.Count == 0)
                        {
                            // Because the first model's weights are non-empty, itemNames is filled
                            // here and this branch runs only once.
                            for (int h = 0; h < weights.Length; h++)
                            {
                                itemNames.Add(weights[h].Text);
                            }

                            continue;
                        }

                        for (int h = 0; h < weights.Length; h++)
                        {
                            // Equal weight counts were confirmed in the previous stage, so
                            // itemNames[h] stays in range.
                            if (weights[h].Text != itemNames[h])
                            {
                                var tmp = System.Windows.Application.Current.Resources["InfoTip_NotSameWeightVectorItem"].ToString();
                                errors.Add(tmp);
                                passCheck = false;
                                break;
                            }
                        }

                        if (passCheck == false)
                        {
                            break;
                        }
                    }
                }

                // Results are published even when a check failed, so a failed check shows only as
                // a message in _errors. Because _errors is the same list instance, the message
                // added below is visible through it too.
                _models = models;
                _errors = errors;
                _fileNamesReaded = fileNamesReaded;

                // A summary error is appended after any specific consistency message.
                if (passCheck == false)
                {
                    var errString = System.Windows.Application.Current.Resources["ErrorTip_CheckErrorInExcel"].ToString();
                    errors.Add(errString);
                }

                // Cached weight and level-type state is cleared on every completed pass, whether
                // or not the checks passed, so nothing from an earlier import stays paired with
                // the new models.
                _currentWeightVectors = null;
                _normalizedWeights = null;
                _currentLevelTypes = null;

                // Marks the project changed whenever at least one model loaded, even if the
                // consistency checks failed.
                if (_models != null && _models.Count > 0)
                {
                    Dirty = true;
                }
            }
            catch (System.Exception)
            {
                // Any exception, including one rethrown from a file read, ends up here. The worker
                // returns without setting e.Cancel and without the final progress update, leaving
                // _isExcept as the only failure signal.
                _isExcept = true;
                return;
            }

            // One last pause and cancel check after all validation, so a cancel requested now
            // still stops the worker before the final status update.
            _manualReset.WaitOne();
            if (_workerImportXls.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = System.Windows.Application.Current.Resources["InfoTip_ImportCancelled"].ToString();
                if (_model.View.Dispatcher != null)
                {
                    _model.View.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                }

                Thread.Sleep(300);
                return;
            }

            // Jumps to the full 100 regardless of how the per-file steps rounded.
            progressValue = percentMax;

            if (_model.View.Dispatcher != null)
            {
                _model.View.Dispatcher.Invoke(new Action<int>(SetProgressValue), (int)progressValue);
            }

            // The final status switches to the project-opening message once every file has been
            // read and checked.
            indicatorText = System.Windows.Application.Current.Resources["InfoTip_OpenningProject"].ToString();

            if (_model.View.Dispatcher != null)
            {
                _model.View.Dispatcher.Invoke(new Action<string>(SetIndicatorText), indicatorText);
            }

            return;
        }

    }
}
