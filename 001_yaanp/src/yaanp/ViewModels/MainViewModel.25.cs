/*
 * Tracks how long the open document has had unsaved changes and imports a survey spreadsheet into
 * per-expert pairwise comparisons. A DispatcherTimer calls SaveTimerOnTick, which writes the
 * elapsed time as hh:mm:ss and switches the indicator between white, yellow and red stages.
 * ImportWjx runs the import with a DoWorkEventArgs. It opens an .xlsx file and validates its first
 * worksheet. It then hands off to ImportFromSheet, which walks the expert rows, honours pause and
 * cancel requests, and posts progress to the main window's dispatcher. ImportFromSheet calls
 * GetExpertPairwises for each row to build one PairwiseOfExpert. Any errors are collected and
 * surfaced as a CheckWjxSurveyException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common.Exceptions;
using Common.WjxSurvey;
using FensaZa;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using PrintDialog = System.Windows.Forms.PrintDialog;
using Workbook = Telerik.Windows.Documents.Spreadsheet.Model.Workbook;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Remind to Save

        /// <summary>
        /// Font size of the elapsed-time indicator; SaveTimerOnTick and ResetLastSaveDateTime set
        /// it to the white, yellow or red stage size, and the setter notifies bindings.
        /// </summary>
        public int TimeToLastSaveFontSize
        {
            get => _timeToLastSaveFontSize;
            set
            {
                _timeToLastSaveFontSize = value;
                NotifyOfPropertyChange(() => TimeToLastSaveFontSize);
            }
        }

        /// <summary>
        /// Elapsed time since the reference moment, formatted as hh:mm:ss by SaveTimerOnTick, or
        /// "00:00:00" after ResetLastSaveDateTime.
        /// </summary>
        public string TimeToLastSave
        {
            get => _timeToLastSave;
            set
            {
                _timeToLastSave = value;
                NotifyOfPropertyChange(() => TimeToLastSave);
            }
        }

        /// <summary>
        /// Whole seconds since the reference moment; the fractional part is dropped by the cast in
        /// SaveTimerOnTick, so 59.9 seconds reads as 59.
        /// </summary>
        public int SecondToLastSave
        {
            get => _secondToLastSave;
            set
            {
                _secondToLastSave = value;
                NotifyOfPropertyChange(() => SecondToLastSave);
            }
        }

        /// <summary>
        /// Creates a timer and stores it in _saveTimer, replacing any earlier reference; a
        /// DispatcherTimer ticks on the dispatcher thread, so the tick handler can set bound
        /// properties directly.
        /// </summary>
        public void NewSaveTimer()
        {
            _saveTimer = new DispatcherTimer();

            // Interval is Const.SavePromptTimerMilliSeconds milliseconds; the other TimeSpan
            // fields are zero.
            _saveTimer.Interval = new TimeSpan(0, 0, 0, 0, Const.SavePromptTimerMilliSeconds);
            _saveTimer.Tick += SaveTimerOnTick;
            _saveTimer.Start();
        }

        public void PauseSaveTimer()
        {
            // The null-conditional makes pausing a no-op when NewSaveTimer has not been called
            // yet.
            _saveTimer?.Stop();
        }

        public void RestartSaveTimer()
        {
            // Same guard as PauseSaveTimer: resuming before NewSaveTimer does nothing.
            _saveTimer?.Start();
        }

        /// <summary>
        /// On each tick, either advances the reference time (when clean) or recomputes the elapsed
        /// text, seconds and colour stage (when dirty).
        /// </summary>
        private void SaveTimerOnTick(object sender, EventArgs e)
        {
            // While there are no unsaved changes the reference keeps moving to now, so once Dirty
            // turns true the counter measures roughly from when the unsaved changes began.
            if (Dirty == false)
            {
                _lastSaveDateTime = DateTime.Now;
                return;
            }

            var sinceTime = DateTime.Now - _lastSaveDateTime;


            // Only the Hours, Minutes and Seconds components are used, so 3725 seconds becomes
            // "01:02:05"; Hours does not include whole days.
            var sb = new StringBuilder();
            sb.Append(sinceTime.Hours.ToString("00"));
            sb.Append(':');

            sb.Append(sinceTime.Minutes.ToString("00"));
            sb.Append(':');

            sb.Append(sinceTime.Seconds.ToString("00"));

            TimeToLastSave = sb.ToString();

            SecondToLastSave = (int) sinceTime.TotalSeconds;

            // Stages by elapsed seconds: below SecondOfSavePromptTimerStageYellow is white with no
            // shadow, below SecondOfSavePromptTimerStageRed is yellow with shadow, anything else
            // is red with shadow.
            if (SecondToLastSave < Const.SecondOfSavePromptTimerStageYellow)
            {
                ShowTimeToLastSaveButtonShadow = false;

                TimeToLastSaveButtonForeground =
                    new SolidColorBrush(Const.SavePromptTimerStageWhiteColor);
                TimeToLastSaveFontSize = Const.SavePromptTimerStageWhiteFontsize;
            }
            else if (SecondToLastSave < Const.SecondOfSavePromptTimerStageRed)
            {
                ShowTimeToLastSaveButtonShadow = true;

                TimeToLastSaveButtonForeground =
                    new SolidColorBrush(Const.SavePromptTimerStageYellowColor);
                TimeToLastSaveFontSize = Const.SavePromptTimerStageYellowFontsize;
            }
            else
            {
                ShowTimeToLastSaveButtonShadow = true;

                TimeToLastSaveButtonForeground =
                    new SolidColorBrush(Const.SavePromptTimerStageRedColor);
                TimeToLastSaveFontSize = Const.SavePromptTimerStageRedFontsize;
            }
        }

        /// <summary>
        /// Returns the indicator to the white stage and restarts counting from now, so the next
        /// dirty tick measures from this moment.
        /// </summary>
        private void ResetLastSaveDateTime()
        {
            TimeToLastSave = "00:00:00";
            TimeToLastSaveButtonForeground = new SolidColorBrush(Const.SavePromptTimerStageWhiteColor);
            ShowTimeToLastSaveButtonShadow = false;
            TimeToLastSaveFontSize = Const.SavePromptTimerStageWhiteFontsize;

            _lastSaveDateTime = DateTime.Now;
        }

        #endregion

        #region Import Wjx

        /// <summary>
        /// Runs the import with a DoWorkEventArgs for cancellation. Problems are reported by
        /// throwing: a plain Exception for a null or missing file name, and a
        /// CheckWjxSurveyException carrying the error list for validation or parsing failures.
        /// </summary>
        public List<PairwiseOfExpert> ImportWjx(string filename, PairwiseScale pairwiseScale,
            bool canLargeThanScaleLimit, DoWorkEventArgs eventArgs)
        {
            // A null name is rejected before File.Exists, which would simply return false for it.
            if (filename == null) throw new Exception("检查文件名");

            if (!File.Exists(filename))
                throw new Exception("文件名" + filename + "不存在，检查是否已经正确选择文件.");

            List<PairwiseOfExpert> numCanFlow;

            // The file is opened read-only, and the using block closes the stream even when an
            // exception is thrown inside it.
            using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read))
            {
                var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
                    .XlsxFormatProvider();
                var wb = formatProvider.Import(stream);
                if (wb == null)
                    throw new Exception(Application.Current.Resources["NoValidateWorksheet"].ToString());

                // Only the first worksheet is imported; a workbook without one is rejected with a
                // localized message.
                if (wb.Worksheets == null || wb.Worksheets.Count <= 0 || wb.Worksheets[0] == null)
                    throw new Exception(Application.Current.Resources["WorkbookNotContainWorksheet"].ToString());
                var sheet = wb.Worksheets[0];

                // CheckSurvey validates the sheet before any parsing and returns its problems
                // through errors.
                if (!CheckSurvey(sheet, out var errors))
                    throw new CheckWjxSurveyException(errors);
                numCanFlow = ImportFromSheet(sheet, pairwiseScale, canLargeThanScaleLimit, eventArgs,
                    out var errors1);
                // A cancelled import returns null from ImportFromSheet, so it also lands here as a
                // CheckWjxSurveyException, after eventArgs.Cancel has been set.
                if (numCanFlow == null || errors1.Count > 0)
                    throw new CheckWjxSurveyException(errors1);
            }

            return numCanFlow;
        }

        /// <summary>
        /// Reads question types once from the sheet, then converts each data row into a
        /// PairwiseOfExpert. Stops at the first row that reports errors, and returns null in that
        /// case or on cancel; on success errors is an empty list.
        /// </summary>
        private List<PairwiseOfExpert> ImportFromSheet(Worksheet sheet, PairwiseScale pairwiseScale,
            bool canLargeThanScaleLimit, DoWorkEventArgs eventArgs, out List<string> errors)
        {
            var allerr = new List<string>();
            var expCol = WjxConsts.ExpertColumnIndex;

            var prePercent = 0;

            #region Generate pairwise index

            var ecell = sheet.UsedCellRange;
            // Question layout comes from the sheet itself; if it cannot be determined no row is
            // read.
            var quesTypes = GetQuestionsType(sheet, out var errors1);
            if (quesTypes == null || errors1.Count > 0)
            {
                errors = errors1;
                return null;
            }

            #endregion

            #region Generate pair matrices

            // Row 0 is treated as the header, so data rows run from 1 to RowCount - 1; a used
            // range of 11 rows gives rows = 10, read as i = 1 through 10.
            var rows = ecell.RowCount - 1;
            var aPapers = new List<PairwiseOfExpert>(rows);
            for (var i = 1; i <= rows; i++)
            {
                // 检查是否用户按下取消按钮, 每次循环仅能停止1%
                _manualReset.WaitOne(); //检测是否暂停
                // Cancellation is checked once per row, so the loop stops before the next row
                // starts; _importedExportNumber is cleared and eventArgs.Cancel tells the
                // BackgroundWorker the run was cancelled.
                if (_workerImportWjx.CancellationPending)
                {
                    eventArgs.Cancel = true;
                    _importedExportNumber = 0;
                    errors = errors1;
                    return null;
                }

                var s = Application.Current.Resources["Doing"].ToString();
                var str = s + Const.Space + i + Const.SlashDividerWithoutBlank + rows;
                // Rows fill 0–80 percent of the bar; with rows = 10 and i = 6 the value is
                // (int)(80 * 5 / 10.0) = 40.
                var indicatorPercent = (int) (80 * ((i - 1) / (double) rows));
                // This runs on the worker thread, so UI updates are posted with BeginInvoke
                // instead of being set directly.
                if (_model.AppWindowMain.Dispatcher != null)
                {
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), str);
                    // Progress is posted only when the integer percent rises, which avoids
                    // queueing repeated identical values.
                    if (indicatorPercent > prePercent)
                    {
                        prePercent = indicatorPercent;
                        _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<int>(SetProgressValue),
                            indicatorPercent);
                    }
                }

                // In progress debug mode every row waits one second so the progress display can be
                // observed.
                if (_isProgressDebugMode) Thread.Sleep(1000);

                // A single bad row aborts the whole import and its errors become the result.
                var expertPapers = GetExpertPairwises(i, sheet, pairwiseScale, canLargeThanScaleLimit, quesTypes,
                    out var errors0);
                if (expertPapers == null || errors0.Count > 0)
                {
                    errors = errors0;
                    return null;
                }

                aPapers.Add(expertPapers);
            }

            #endregion

            errors = allerr;
            return aPapers;
        }

        /// <summary>
        /// Builds one expert's comparisons from row expertRowIndex. Each question's labels m, n and
        /// p are cut from the header text in row 0, and its value is parsed from the expert's
        /// cells. Errors are gathered per question and the loop goes on; if any were recorded the
        /// method returns null.
        /// </summary>
        private PairwiseOfExpert GetExpertPairwises(int expertRowIndex, Worksheet sheet, PairwiseScale pairwiseScale,
            bool canLargeThanScaleLimit, List<IndexQuesTypePairwise> quesTypes, out List<string> errors)
        {
            PairwiseOfExpert ret = null;
            var allerr = new List<string>();
            var pairwiseRowIndex = 0;

            string expId;
            try
            {
                // The expert id comes from the ExpertColumnIndex cell; failing to read it is fatal
                // for this row and no question is examined.
                expId = sheet.Cells[expertRowIndex, WjxConsts.ExpertColumnIndex, expertRowIndex,
                    WjxConsts.ExpertColumnIndex].GetValue().Value.RawValue;
            }
            catch (Exception ex)
            {
                var o = Application.Current.Resources["Descriptor"].ToString();
                allerr.Add(o + Const.Descriptor + expertRowIndex + Const.FatalErrorClosing);
                errors = allerr;
                return null;
            }

            var pairwiseInformations = new List<PairwiseInformation>();
            foreach (var quesType in quesTypes)
            {
                // The header text is expected to contain, in order, the QuestionCode marker, m,
                // the MatchesWith marker, n, the PersonCode marker, p, then the CorrelationDegree
                // marker; the markers are built from localized resources on every iteration.
                var paired = Application.Current.Resources["QuestionCode"] + Const.Descriptor;
                var expperted = Application.Current.Resources["PersonCode"] + Const.Descriptor;
                var pdot = Const.Descriptor + Application.Current.Resources["MatchesWith"] + Const.Descriptor;
                var edot = Const.Descriptor + Application.Current.Resources["CorrelationDegree"];

                string strCell;
                try
                {
                    // pairwiseRowIndex stays 0, so labels always come from the header row at the
                    // question's first column.
                    strCell = sheet.Cells[pairwiseRowIndex, quesType.BeginColumn, pairwiseRowIndex, quesType.BeginColumn]
                        .GetValue().Value.RawValue;
                }
                catch (Exception ext)
                {
                    var r = Application.Current.Resources["Descriptor"].ToString();
                    allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                               Application.Current.Resources["Line"] +
                               Const.Descriptor + expertRowIndex + Const.Descriptor +
                               Application.Current.Resources["Column"] +
                               Const.Descriptor + quesType.BeginColumn + Const.Descriptor);
                    continue;
                }

                try
                {
                    var ps = 0;
                    var po = 0;
                    // Each label is the text between one marker's end and the next marker's start;
                    // a missing or out-of-order marker can give a negative length, which makes
                    // Substring throw and ends in the SystemError catch.
                    ps = strCell.IndexOf(paired, StringComparison.CurrentCulture);
                    ps = ps + paired.Length;
                    po = strCell.IndexOf(pdot, StringComparison.CurrentCulture);
                    var m = strCell.Substring(ps, po - ps);

                    ps = po + pdot.Length;
                    po = strCell.IndexOf(expperted, StringComparison.CurrentCulture);
                    var n = strCell.Substring(ps, po - ps);

                    ps = po + expperted.Length;
                    po = strCell.IndexOf(edot, StringComparison.CurrentCulture);
                    var p = strCell.Substring(ps, po - ps);
                    // Single-choice questions read one cell, which may hold an integer option
                    // index or text such as "C.xxx".
                    if (quesType.QuesType == QuestionType.Single)
                    {
                        string tmp1;
                        try
                        {
                            tmp1 = sheet.Cells[expertRowIndex, quesType.BeginColumn, expertRowIndex,
                                quesType.BeginColumn].GetValue().Value.RawValue;
                        }
                        catch (Exception exc)
                        {
                            var r = Application.Current.Resources["Descriptor"].ToString();
                            allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                                       Application.Current.Resources["Line"] +
                                       Const.Descriptor + expertRowIndex + Const.Descriptor +
                                       Application.Current.Resources["Column"] +
                                       Const.Descriptor + quesType.BeginColumn + Const.Descriptor);
                            continue;
                        }

                        double data;
                        // Any of the four WjxConsts empty-answer strings means no answer, stored
                        // as -1.
                        if (tmp1.Trim().Equals(WjxConsts.EmptyString1) || tmp1.Trim().Equals(WjxConsts.EmptyString2) ||
                            tmp1.Trim().Equals(WjxConsts.EmptyString3) || tmp1.Trim().Equals(WjxConsts.EmptyString4))
                        {
                            data = -1;
                        }
                        else
                        {
                            int ivalue;
                            var tryconvert = true;
                            try
                            {
                                ivalue = Convert.ToInt32(tmp1);
                            }
                            catch (Exception ex)
                            {
                                ivalue = -1;
                                tryconvert = false;
                            }

                            // When the text is not an integer, an option letter followed by a dot
                            // is accepted; the dot must be the second character.
                            if (tryconvert == false)
                            {
                                var findcharIndex = tmp1.IndexOf('.');
                                if (findcharIndex >= 0 && findcharIndex == 1)
                                {
                                    switch (tmp1[0])
                                    {
                                        case 'A':
                                            ivalue = 1;
                                            break;
                                        case 'B':
                                            ivalue = 2;
                                            break;
                                        case 'C':
                                            ivalue = 3;
                                            break;
                                        case 'D':
                                            ivalue = 4;
                                            break;
                                        case 'E':
                                            ivalue = 5;
                                            break;
                                        case 'F':
                                            ivalue = 6;
                                            break;
                                        case 'G':
                                            ivalue = 7;
                                            break;
                                        case 'H':
                                            ivalue = 8;
                                            break;
                                        case 'I':
                                            ivalue = 9;
                                            break;
                                        // An unknown letter records an error but keeps going with
                                        // -1; the pair is still added, and the recorded error
                                        // makes the method return null at the end.
                                        default:
                                            ivalue = -1;

                                            var r = Application.Current.Resources["Descriptor"].ToString();
                                            allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                                                       Application.Current.Resources["Line"] +
                                                       Const.Descriptor + expertRowIndex + Const.Descriptor +
                                                       Application.Current.Resources["Column"] +
                                                       Const.Descriptor + quesType.BeginColumn +
                                                       Const.Descriptor);
                                            errors = allerr;
                                            break;
                                    }
                                }
                                else
                                {
                                    var r = Application.Current.Resources["Descriptor"].ToString();
                                    allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                                               Application.Current.Resources["Line"] +
                                               Const.Descriptor + expertRowIndex + Const.Descriptor +
                                               Application.Current.Resources["Column"] +
                                               Const.Descriptor + quesType.BeginColumn +
                                               Const.Descriptor);
                                    continue;
                                }
                            }

                            // A positive option index is turned into a comparison value through
                            // the pairwise scale; anything else stays -1.
                            if (ivalue > 0)
                                data = GetValueByAnswerIndexOfSingle(ivalue, pairwiseScale);
                            else
                                data = -1;
                        }

                        var pair = new PairwiseInformation(quesType.QuesType, null, m, n, p);
                        pair.Value = data;
                        pairwiseInformations.Add(pair);
                    }
                    else
                    {
                        // Other question types read two adjacent numeric cells, BeginColumn and
                        // BeginColumn + 1, as the two weights.
                        string d1value, d2value;
                        double d1, d2, data;

                        try
                        {
                            d1value = sheet.Cells[expertRowIndex, quesType.BeginColumn, expertRowIndex,
                                quesType.BeginColumn].GetValue().Value.RawValue;
                            if (d1value.Trim().Equals(WjxConsts.EmptyString1) ||
                                d1value.Trim().Equals(WjxConsts.EmptyString2) ||
                                d1value.Trim().Equals(WjxConsts.EmptyString3) ||
                                d1value.Trim().Equals(WjxConsts.EmptyString4))
                                d1 = -1;
                            else
                                d1 = Convert.ToDouble(d1value);
                        }
                        catch (Exception ext)
                        {
                            var r = Application.Current.Resources["Descriptor1"].ToString() +
                                    Application.Current.Resources["DataCanNotSureAsNumber"];
                            allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                                       Application.Current.Resources["Line"] +
                                       Const.Descriptor + expertRowIndex + Const.Descriptor +
                                       Application.Current.Resources["Column"] +
                                       Const.Descriptor + quesType.BeginColumn + Const.Descriptor);
                            continue;
                        }

                        try
                        {
                            d2value = sheet.Cells[expertRowIndex, quesType.BeginColumn + 1, expertRowIndex,
                                quesType.BeginColumn + 1].GetValue().Value.RawValue;
                            // The same rules apply to the second cell, whose failures use the
                            // Descriptor2 message.
                            if (d2value.Trim().Equals(WjxConsts.EmptyString1) ||
                                d2value.Trim().Equals(WjxConsts.EmptyString2) ||
                                d2value.Trim().Equals(WjxConsts.EmptyString3) ||
                                d2value.Trim().Equals(WjxConsts.EmptyString4))
                                d2 = -1;
                            else
                                d2 = Convert.ToDouble(d2value);
                        }
                        catch (Exception ext)
                        {
                            var r = Application.Current.Resources["Descriptor2"].ToString() +
                                    Application.Current.Resources["DataCanNotSureAsNumber"];
                            allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                                       Application.Current.Resources["Line"] +
                                       Const.Descriptor + expertRowIndex + Const.Descriptor +
                                       Application.Current.Resources["Column"] +
                                       Const.Descriptor + quesType.BeginColumn + Const.Descriptor);
                            continue;
                        }

                        // Only when both weights are non-negative is a ratio attempted; if either
                        // is the -1 empty marker the value is -1.
                        if (d1 >= 0 && d2 >= 0)
                        {
                            // A 0/100 split is rewritten as 1/99 (and 100/0 as 99/1) so that
                            // neither side is zero before the ratio is computed.
                            if (Math.Abs(d1) < 0.000001 && Math.Abs(d2 - 100) < 0.000001)
                            {
                                d1 = 1;
                                d2 = 99;
                            }

                            if (Math.Abs(d2) < 0.000001 && Math.Abs(d1 - 100) < 0.000001)
                            {
                                d2 = 1;
                                d1 = 99;
                            }

                            // Any remaining zero, such as 0 and 50, yields -1. Otherwise
                            // Reciprocal receives both weights, the scale's level count, and
                            // whether results may exceed the scale limit.
                            if (Math.Abs(d1) > 0.000001 && Math.Abs(d2) > 0.000001)
                                data = ScaleValueConverter.Reciprocal(d1, d2, pairwiseScale.NumberOfScaleLevel(),
                                    canLargeThanScaleLimit);
                            else
                                data = -1;
                        }
                        else
                        {
                            data = -1;
                        }

                        var pair = new PairwiseInformation(quesType.QuesType, null, m,
                            n, p);
                        pair.Value = data;
                        pairwiseInformations.Add(pair);
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception for this question, including the label slicing above, is
                    // recorded as a system error and the loop moves on.
                    var r = Application.Current.Resources["SystemError"].ToString();
                    allerr.Add(r + Const.Descriptor + expId + Const.Descriptor +
                               Application.Current.Resources["Line"] +
                               Const.Descriptor + expertRowIndex + Const.Descriptor +
                               Application.Current.Resources["Column"] +
                               Const.Descriptor + quesType.BeginColumn + Const.Descriptor);
                }
            }

            // The expert object is built even when errors exist, but it is returned only if the
            // error list is empty.
            ret = new PairwiseOfExpert(expId, pairwiseInformations);

            errors = allerr;
            if (allerr.Count > 0) return null;
            return ret;
        }

        #endregion
    }
}
