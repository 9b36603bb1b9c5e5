/*
 * Builds a one-sheet spreadsheet report for the selected testee on a background thread. It writes
 * sections from top to bottom through the shared _curRow/_curColumn cursor and the Xls* helpers: a
 * title, the integration algorithm line, and then, each only when its Show flag and its data
 * allow, an element score list, membership table, weight vector, level scores, objective criterion
 * settings, fuzzy evaluation vector and fuzzy matrix. Between sections the worker waits on
 * _manualReset, checks for cancellation, and sends progress and status text to the UI thread
 * through the main window's Dispatcher. The run ends by invoking ProtectFullReport on the UI
 * thread, after a short pause.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Runs as a BackgroundWorker DoWork handler, so it is off the UI thread and every progress
        /// or status change goes through the main window's Dispatcher. A cancelled run sets
        /// e.Cancel and returns early at one of the eight checkpoints below. The rows written up to
        /// that point stay in the workbook held by _currentWorkbook.
        /// </summary>
        private void WorkerGenFullDataDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Looks up a string resource in the application's resource dictionary by key. Every
            // visible text in the report and in the status indicator is taken from these keys
            // rather than from literals, apart from separators such as ". ", ": " and ", ".
            Func<string, string> localize = key => Application.Current.Resources[key].ToString();

            // Every write below takes its position from these two shared fields, so a new report
            // starts at row 0, column 0. Each section resets _curColumn itself and advances
            // _curRow past its own rows.
            _curRow = 0;
            _curColumn = 0;
            // A new workbook and sheet are created on each run and kept in the shared fields. The
            // Xls* calls below take no workbook argument and receive only row and column numbers.
            Workbook workbook = new Workbook();
            _currentWorkbook = workbook;
            Worksheet worksheet = workbook.Worksheets.Add();
            _currentWorksheet = worksheet;
            // Custom styles are cleared first and then set up for the new workbook. This happens
            // before any cell is written, so the style names used below (MainTitleStyle,
            // NormalCellCenterText and the rest) are already set up for this workbook.
            yaanp.XlsxHelper.Styles.ResetCustomCellStyles();
            yaanp.XlsxHelper.Styles.InitCellStyles(_currentWorkbook);
            // Undo history is turned off and layout updates are suspended before the many
            // single-cell writes that follow.
            _currentWorkbook.History.IsEnabled = false;
            _currentWorkbook.SuspendLayoutUpdate();
            // If there is no worksheet, the method returns before writing anything or reporting
            // any progress.
            if (_currentWorksheet == null)
                return;

            // These are progress weights per section. The eight additions below are 20, 20, 15, 5,
            // 20, 5, 5 and 10, with addPer used twice, and they sum to 100. The running total
            // after each checkpoint is therefore 20, 40, 55, 60, 80, 85, 90 and finally 100.
            int modelImagePer = 20;
            int addPer = 20;
            int minddPer = 15;
            int weightVectorPer = 5;
            int objectiveSettingsPer = 5;
            int fuzzyVectorPer = 5;
            int fuzzyMatrixPer = 10;
            int allProgress = 0;

            // The selected testee's name serves as the sheet name, the report title and the label
            // in the score list. With no testee selected, a localized placeholder is used instead.
            string title;
            if (_currentSelectedTestee != null)
                title = _currentSelectedTestee.Name;
            else
                title = localize("Main.WorkerGenFullDataDoWork.TitleEmptyTestee");
            _currentWorksheet.Name = title;

            string status = localize("Main.WorkerGenFullDataDoWork.StatusFinishedReportTitle");
            // Dispatcher.Invoke blocks the worker until the UI thread has run SetIndicatorText, so
            // the text is visible before the work continues. When Dispatcher is null, the update
            // is skipped.
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // The title occupies row 0, merged from column 0 to ReportTitleWidthColumns. The
            // literal 0, 0 in the next two calls agrees with _curRow, because the cursor is still
            // at row 0 here.
            XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
            XlsSetValueAsText(0, 0, title);
            XlsSetStyleName(0, 0, yaanp.XlsxHelper.Styles.MainTitleStyle);
            // Advancing by two rows leaves one empty row under the title. Every section below ends
            // the same way with a trailing blank row.
            _curRow += 2;

            // The model image is generated only when all four conditions hold: a score
            // distribution is requested, AHP is in use, integration is WeightedAverage, and a
            // dispatcher exists. Invoke is synchronous, so GenModelImage has finished on the UI
            // thread before the worker reaches the checkpoint.
            if (ShowResultScoreDistribution && IsAhp
                && _currentFceFuzzyIntegrationAlgoruthm == FceFuzzyIntegrationAlgoruthm.WeightedAverage
                && _model.AppWindowMain.Dispatcher != null)
            {
                _model.AppWindowMain.Dispatcher.Invoke(new Action(GenModelImage));
            }

            // This is the first of eight identical checkpoints. The code waits on _manualReset, so
            // generation can be held between sections, and then checks CancellationPending. When
            // cancellation is not requested, it adds this section's weight to the progress and
            // posts the next status text.
            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                // e.Cancel = true makes the BackgroundWorker report the run as cancelled to its
                // completion handler, instead of reporting it as finished.
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                // BeginInvoke only queues the cancelled status without waiting for the UI thread.
                // The worker then sleeps 300 ms and returns, and no further rows or progress are
                // written.
                Thread.Sleep(300);
                return;
            }
            // After this step the progress is 20 of 100.
            allProgress += modelImagePer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusFinishedReportTitle");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            string algorithmName;
            string algorithmDescription;
            // Picks the localized name and description of the fuzzy integration operator. Three
            // operators have their own case. The default branch covers WeightedAverage and any
            // other value, which all use the Algorithm3 texts.
            switch (_currentFceFuzzyIntegrationAlgoruthm)
            {
                case FceFuzzyIntegrationAlgoruthm.MinMax:
                    algorithmName = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm0Name");
                    algorithmDescription = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm0Description");
                    break;
                case FceFuzzyIntegrationAlgoruthm.ProductMax:
                    algorithmName = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm1Name");
                    algorithmDescription = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm1Description");
                    break;
                case FceFuzzyIntegrationAlgoruthm.MinBoundedSum:
                    algorithmName = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm2Name");
                    algorithmDescription = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm2Description");
                    break;
                default:
                    algorithmName = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm3Name");
                    algorithmDescription = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithm3Description");
                    break;
            }
            string algorithmTitle = localize("Main.WorkerGenFullDataDoWork.FuzzyAlgorithmTitle");
            _curColumn = 0;
            // A single line merged across ReportSeperatorWidthColumns, holding the algorithm
            // title, the name, ": " and the description joined together. This line is written in
            // every run, whatever the Show flags are.
            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
            XlsSetValueAsText(_curRow, _curColumn, algorithmTitle + algorithmName + ": " + algorithmDescription);
            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
            _curRow += 2;

            // Element score list section, written only when ShowResultScoreList is set. It opens
            // with a decorated, centered separator line, like every section below.
            if (ShowResultScoreList)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.ScoreListTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                _curColumn = 0;
                // This is the layout that all tables below share. The label is merged over columns
                // 0-1 and the values start at column 2. Here column 2 holds the testee's
                // evaluation text.
                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                XlsSetValueAsText(_curRow, _curColumn, title);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                _curColumn += 2;
                string testeeDescription;
                // Without a selected testee, the value cell is written with empty text, so the row
                // keeps its layout.
                if (_currentSelectedTestee != null)
                    testeeDescription = _currentSelectedTestee.EvaValueString;
                else
                    testeeDescription = "";
                XlsSetValueAsText(_curRow, _curColumn, testeeDescription);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                _curRow += 2;

                // Scores are grouped by LayerName in the order they come. A group header (a
                // numbered layer name plus an Element/Score header row) is written only when the
                // layer name differs from the previous item's. With layers A, A, B, A this gives
                // headers 1. A, 2. B and 3. A, so a layer that returns later is numbered again.
                if (_scoresOfAllElementOfAhp != null && _scoresOfAllElementOfAhp.Count > 0)
                {
                    int groupIndex = 1;
                    // The first group header is written before the loop. Because groupName is set
                    // to the first item's layer here, the loop's first item matches it and does
                    // not write the header a second time.
                    string groupName = _scoresOfAllElementOfAhp[0].LayerName;
                    _curColumn = 0;
                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
                    XlsSetValueAsText(_curRow, _curColumn, groupIndex.ToString() + ". " + groupName);
                    XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                    ++groupIndex;
                    ++_curRow;
                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                    XlsSetValueAsText(_curRow, _curColumn, localize("Main.WorkerGenFullDataDoWork.ElementColumnName"));
                    XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                    _curColumn += 2;
                    XlsSetValueAsText(_curRow, _curColumn, localize("Main.WorkerGenFullDataDoWork.ScoreColumnName"));
                    XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                    ++_curRow;

                    foreach (AhpElementScore l in ScoresOfAllElementOfAhp)
                    {
                        // A change of layer name starts a new numbered header, followed by its
                        // column header row, before the element row is written.
                        if (groupName != l.LayerName)
                        {
                            groupName = l.LayerName;
                            _curColumn = 0;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
                            XlsSetValueAsText(_curRow, _curColumn, groupIndex.ToString() + ". " + groupName);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                            ++groupIndex;
                            ++_curRow;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                            XlsSetValueAsText(_curRow, _curColumn, localize("Main.WorkerGenFullDataDoWork.ElementColumnName"));
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                            _curColumn += 2;
                            XlsSetValueAsText(_curRow, _curColumn, localize("Main.WorkerGenFullDataDoWork.ScoreColumnName"));
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                            ++_curRow;
                        }

                        _curColumn = 0;
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                        XlsSetValueAsText(_curRow, _curColumn, l.ElementName);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                        _curColumn += 2;
                        // The score is formatted with _oriDataDigitalNumber decimals. With 3
                        // decimals the format is F3, and 2.71828 shows as 2.718. The same F plus
                        // digit-count format is used for every number in the report.
                        XlsSetValueAsText(_curRow, _curColumn, l.Score.ToString("F" + _oriDataDigitalNumber.ToString()));
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                        ++_curRow;
                    }
                    // One blank row follows the list. When the score list is null or empty, only
                    // the separator and the testee row are written.
                    ++_curRow;
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            allProgress += addPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusMembership");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // The membership table needs both the testee's own IsShowMembership flag and the
            // global ShowResultMembership option.
            if (_currentSelectedTestee.IsShowMembership && ShowResultMembership)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.MembershipTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                s = localize("Main.WorkerGenFullDataDoWork.MembershipNameColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                _curColumn += 2;
                // Only the first result's value names become column headers. Every result row
                // places its values in the same columns by position, starting at column 2.
                if (_membershipResultsOfTestee != null && _membershipResultsOfTestee.Count > 0)
                {
                    for (int i = 0; i < _membershipResultsOfTestee[0].Values.Length; i++)
                    {
                        s = _membershipResultsOfTestee[0].Values[i].Name;
                        XlsSetValueAsText(_curRow, _curColumn, s);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                        ++_curColumn;
                    }
                }
                // The max membership header goes right after the last value header. With three
                // values, those headers sit in columns 2-4 and this one in column 5. With no
                // results it lands in column 2.
                s = localize("Main.WorkerGenFullDataDoWork.MembershipMaxColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                ++_curRow;

                if (_membershipResultsOfTestee != null)
                {
                    int resultIndex = 0;
                    foreach (DataItemOfMembershipResult result in _membershipResultsOfTestee)
                    {
                        _curColumn = 0;
                        // A single subtitle row is written before the second result and never
                        // again. The first result stands above it on its own, and every later
                        // result comes under the subtitle.
                        if (resultIndex == 1)
                        {
                            string subTitle = localize("Main.WorkerGenFullDataDoWork.MembershipSubItemsTitle");
                            // The subtitle is merged from column 0 to Values.Length + 2. This
                            // covers the two label columns, the value columns and the max column.
                            // With 3 values the merge spans columns 0-5.
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, result.Values.Length + 2));
                            XlsSetValueAsText(_curRow, _curColumn, subTitle);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                            ++_curRow;
                        }
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                        XlsSetValueAsText(_curRow, _curColumn, result.Name);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                        _curColumn += 2;
                        for (int i = 0; i < result.Values.Length; i++)
                        {
                            s = result.Values[i].Value.ToString("F" + _oriDataDigitalNumber.ToString());
                            XlsSetValueAsText(_curRow, _curColumn, s);
                            // Values flagged IsMaxValue get the highlight style, and all other
                            // values get the normal centered style.
                            if (result.Values[i].IsMaxValue)
                                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.MaxMembershipCellStyle);
                            else
                                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                            ++_curColumn;
                        }
                        // The last column holds the result's ResultOfMaxMembership text, always in
                        // the highlight style.
                        XlsSetValueAsText(_curRow, _curColumn, result.ResultOfMaxMembership);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.MaxMembershipCellStyle);
                        ++_curRow;
                        // resultIndex counts the rows already written and is used only for the
                        // subtitle check above.
                        ++resultIndex;
                    }
                    ++_curRow;
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            allProgress += minddPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusWeightVector");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // The weight vector section needs both the option and a non-null list. A non-null but
            // empty list gives the separator and the header row only.
            if (ShowResultWeightVector && _currentWeightVectors != null)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.WeightVectorTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                s = localize("Main.WorkerGenFullDataDoWork.CriterionColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                _curColumn += 2;
                s = localize("Main.WorkerGenFullDataDoWork.WeightColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                ++_curRow;

                if (_currentWeightVectors.Count > 0)
                {
                    // The weights are summed so that each can be divided by the total before
                    // output.
                    double sum = 0d;
                    for (int i = 0; i < _currentWeightVectors.Count; i++)
                        sum += _currentWeightVectors[i].Value;

                    if (Math.Abs(sum - 1e-06) > 0d)
                    {
                        // Each weight is divided by the sum. Weights 2, 3 and 5 (sum 10) give 0.2,
                        // 0.3 and 0.5, so the shown weights add up to 1.
                        for (int i = 0; i < _currentWeightVectors.Count; i++)
                        {
                            WeightVector wv = _currentWeightVectors[i];
                            wv.Value = wv.Value / sum;
                        }
                    }

                    // One row per weight, with the criterion text in columns 0-1 and the weight in
                    // column 2.
                    for (int i = 0; i < _currentWeightVectors.Count; i++)
                    {
                        WeightVector wv = _currentWeightVectors[i];
                        _curColumn = 0;
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                        XlsSetValueAsText(_curRow, _curColumn, wv.Text);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                        _curColumn += 2;
                        XlsSetValueAsText(_curRow, _curColumn, wv.Value.ToString("F" + _oriDataDigitalNumber.ToString()));
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                        ++_curRow;
                    }
                    ++_curRow;
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            allProgress += weightVectorPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusFuzzyEvaluationScore");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // The level score section needs the option and a non-null list of level type sets.
            if (ShowResultLevelScore && _currentLevelTypes != null)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.LevelTypesTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                if (_currentLevelTypes.Count > 0)
                {
                    // The numbering starts at 1 and advances only when a set header is written.
                    int levelTypesIndex = 1;
                    foreach (EvalLevelTypes levelTypes in _currentLevelTypes)
                    {
                        string levelTypesName = levelTypes.Name;
                        // Per-set headers appear only when there is more than one set. With a
                        // single set, its level rows follow the separator directly, with no title
                        // and no Level/Score header row. With two sets, each one gets 1. or 2.,
                        // its name and a header row.
                        if (_currentLevelTypes.Count > 1)
                        {
                            _curColumn = 0;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
                            XlsSetValueAsText(_curRow, _curColumn, levelTypesIndex.ToString() + ". " + levelTypesName);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                            ++levelTypesIndex;
                            ++_curRow;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                            s = localize("Main.WorkerGenFullDataDoWork.LevelColumnName");
                            XlsSetValueAsText(_curRow, _curColumn, s);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                            _curColumn += 2;
                            s = localize("Main.WorkerGenFullDataDoWork.ScoreColumnName");
                            XlsSetValueAsText(_curRow, _curColumn, s);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                            ++_curRow;
                        }

                        // One row per level, with the level text in columns 0-1 and the level's
                        // value in column 2.
                        foreach (LevelValue level in levelTypes.Levles)
                        {
                            _curColumn = 0;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                            XlsSetValueAsText(_curRow, _curColumn, level.Text);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                            _curColumn += 2;
                            XlsSetValueAsText(_curRow, _curColumn, level.Value.ToString("F" + _oriDataDigitalNumber.ToString()));
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                            ++_curRow;
                        }
                    }
                    // A single blank row follows all sets, not one per set.
                    ++_curRow;
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            allProgress += addPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusParams");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // The settings section needs at least one objective criterion setting and
            // _showResultObjectiveSettings set.
            if (_model.ObjectiveCriterionSettings != null && _model.ObjectiveCriterionSettings.Count > 0 && _showResultObjectiveSettings)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.ConfigurationTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                // The header layout is: criterion merged over 0-1, single columns 2 and 3, then
                // the method column merged over eight columns, 4 to 11. Data rows below use the
                // same spans.
                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                s = localize("Main.WorkerGenFullDataDoWork.CriterionColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                _curColumn += 2;
                s = localize("Main.WorkerGenFullDataDoWork.TransformedValueColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                ++_curColumn;
                s = localize("Main.WorkerGenFullDataDoWork.OriDataValueColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                ++_curColumn;
                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 7));
                s = localize("Main.WorkerGenFullDataDoWork.TransformationMethodColumnName");
                XlsSetValueAsText(_curRow, _curColumn, s);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                ++_curRow;

                // This stays null when no entry's last path segment matches the selected testee.
                // In that case only the separator, the header row and a blank row are written.
                CriteriaValueOfTestee testeeValues = null;
                foreach (CriteriaValueOfTestee values in _currentObjectiveValues)
                {
                    // Names are full paths. The text after the last divider is the subject name.
                    // The +2 assumes Const.SplitToken is two characters long. The first
                    // match ends the search.
                    int i = values.TesteeName.LastIndexOf(Const.SplitToken);
                    string name;
                    if (i < 0)
                        name = values.TesteeName;
                    else
                        name = values.TesteeName.Substring(i + 2);
                    // The comparison is exact and case-sensitive against the selected testee's
                    // name.
                    if (name == _currentSelectedTestee.Name)
                    {
                        testeeValues = values;
                        break;
                    }
                }

                // Each objective criterion setting produces one row, in the settings' order, even
                // when the testee has no value for it.
                if (testeeValues != null)
                {
                    for (int i = 0; i < _model.ObjectiveCriterionSettings.Count; i++)
                    {
                        ObjectiveCriterionSetting setting = _model.ObjectiveCriterionSettings[i];
                        _curColumn = 0;
                        // The setting's Name is matched exactly against the names in the testee's
                        // values, and the first equal name is used.
                        string criterionPath = setting.Name;
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                        XlsSetValueAsText(_curRow, _curColumn, criterionPath);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                        _curColumn += 2;

                        TextDoubleTriple criterionValue = null;
                        foreach (TextDoubleTriple dt in testeeValues.Values)
                        {
                            if (dt.Name == criterionPath)
                            {
                                criterionValue = dt;
                                break;
                            }
                        }
                        // When no value matches, columns 2 and 3 stay empty. The column still
                        // advances at both steps, so the method description always starts at
                        // column 4 under its header.
                        if (criterionValue != null)
                        {
                            XlsSetValueAsText(_curRow, _curColumn, criterionValue.OriValue.ToString("F" + _oriDataDigitalNumber.ToString()));
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                        }
                        ++_curColumn;
                        if (criterionValue != null)
                        {
                            XlsSetValueAsText(_curRow, _curColumn, criterionValue.FinalValueString);
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                        }
                        ++_curColumn;

                        // Builds the method description from the setting's parameters. Every
                        // number uses the same decimal count as the data cells.
                        StringBuilder description = new StringBuilder();
                        string positiveText = localize("Main.WorkerGenFullDataDoWork.PositiveDirection");
                        string negativeText = localize("Main.WorkerGenFullDataDoWork.NegativeDirection");
                        string transMethodName;
                        switch (setting.TransType)
                        {
                            // Gives the name, SplitToken and four bounds in the order TolerateMin,
                            // BestMin, BestMax, TolerateMax. With 2 decimals and bounds 0, 10, 20
                            // and 30, the text after the name is (0.00, 10.00, 20.00, 30.00).
                            case ObjectiveTransType.OptimalInterval:
                                transMethodName = localize("Main.WorkerGenFullDataDoWork.TransTypeOptimalInterval");
                                description.Append(transMethodName + Const.SplitToken);
                                description.Append("(");
                                description.Append(setting.TolerateMin.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append(", ");
                                description.Append(setting.BestMin.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append(", ");
                                description.Append(setting.BestMax.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append(", ");
                                description.Append(setting.TolerateMax.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append(")");
                                break;
                            // Gives the name, SplitToken, (MinLinear, MaxLinear), and then the
                            // positive or negative direction text chosen by IsBenifitLinear. Range
                            // 1 to 5 with 1 decimal gives (1.0, 5.0), followed by the direction.
                            case ObjectiveTransType.Linear:
                                transMethodName = localize("Main.WorkerGenFullDataDoWork.TransTypeLinear");
                                description.Append(transMethodName + Const.SplitToken);
                                description.Append("(");
                                description.Append(setting.MinLinear.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append(", ");
                                description.Append(setting.MaxLinear.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append("), ");
                                if (setting.IsBenifitLinear)
                                    description.Append(positiveText);
                                else
                                    description.Append(negativeText);
                                break;
                            // Std01 uses the same shape as Linear, with MinZeroOne, MaxZeroOne and
                            // IsBenifitZeroOne.
                            case ObjectiveTransType.Std01:
                                transMethodName = localize("Main.WorkerGenFullDataDoWork.TransTypeStd01");
                                description.Append(transMethodName + Const.SplitToken);
                                description.Append("(");
                                description.Append(setting.MinZeroOne.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append(", ");
                                description.Append(setting.MaxZeroOne.ToString("F" + _oriDataDigitalNumber.ToString()));
                                description.Append("), ");
                                if (setting.IsBenifitZeroOne)
                                    description.Append(positiveText);
                                else
                                    description.Append(negativeText);
                                break;
                            // The custom formula text is appended exactly as stored, after the
                            // name and SplitToken.
                            case ObjectiveTransType.CustomFormula:
                                transMethodName = localize("Main.WorkerGenFullDataDoWork.TransTypeCustomFormula");
                                description.Append(transMethodName + Const.SplitToken);
                                description.Append(setting.Formula);
                                break;
                            // Fuzzy uses " (" after the name, not SplitToken, and lists each fuzzy
                            // setting as Name: Min ~ Max, with "; " only between entries. Two
                            // settings give name (Low: 0.00 ~ 0.50; High: 0.50 ~ 1.00).
                            case ObjectiveTransType.Fuzzy:
                                transMethodName = localize("Main.WorkerGenFullDataDoWork.TransTypeFuzzy");
                                description.Append(transMethodName + " (");
                                bool first = true;
                                foreach (ObjectiveFuzzySettings fs in setting.FuzzySettings)
                                {
                                    if (first)
                                        first = false;
                                    else
                                        description.Append("; ");
                                    description.Append(fs.Name);
                                    description.Append(": ");
                                    description.Append(fs.Min.ToString("F" + _oriDataDigitalNumber.ToString()));
                                    description.Append(" ~ ");
                                    description.Append(fs.Max.ToString("F" + _oriDataDigitalNumber.ToString()));
                                }
                                description.Append(")");
                                break;
                            // Any other transformation type leaves the description empty, so the
                            // merged method cell is written blank.
                            default:
                                break;
                        }

                        // The description is merged over eight columns, 4 to 11, matching the
                        // header span.
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 7));
                        XlsSetValueAsText(_curRow, _curColumn, description.ToString());
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                        ++_curRow;
                    }
                }
                ++_curRow;
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            allProgress += objectiveSettingsPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusMembershipVector");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // Counts the criteria whose transformation is not Fuzzy. The fuzzy vector section
            // below uses this count to decide whether to list each group's criteria.
            int nonFuzzyCount = 0;
            if (_model.ObjectiveCriterionSettings != null && _model.ObjectiveCriterionSettings.Count > 0)
            {
                for (int i = 0; i < _model.ObjectiveCriterionSettings.Count; i++)
                {
                    if (_model.ObjectiveCriterionSettings[i].TransType != ObjectiveTransType.Fuzzy)
                        ++nonFuzzyCount;
                }
            }

            // The fuzzy vector section needs both calculation lists to be non-empty and
            // _showResultFuzzyVector set.
            if (_model.FceCalcResults != null && _model.FceCalcResults.Count > 0
                && _model.FceCalcData != null && _model.FceCalcData.Count > 0
                && _showResultFuzzyVector)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.FuzzyVectorTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                // Writes one block per calculation result. Each block ends with a blank row, even
                // when it writes nothing else.
                for (int resultIndex = 0; resultIndex < _model.FceCalcResults.Count; resultIndex++)
                {
                    _curColumn = 0;
                    string resultName = _model.FceCalcResults[resultIndex].Name;
                    EvalLevelTypes levelTypes = null;
                    string levelTitle = null;
                    // When there is exactly one result and one level type set, that set is used
                    // with no block title. Otherwise the block gets a numbered title, and the set
                    // is looked up in FceCalcData[0] by a name equal to the result's name.
                    if (_model.FceCalcResults.Count == 1 && _model.FceCalcData[0].Models.LevelTypes.Count == 1)
                    {
                        levelTypes = _model.FceCalcData[0].Models.LevelTypes[0];
                    }
                    else
                    {
                        StringBuilder titleBuilder = new StringBuilder();
                        titleBuilder.Append((resultIndex + 1).ToString() + ". " + resultName);
                        // The first set whose Name equals the result name is used. Without a
                        // match, levelTypes stays null and the block writes only its trailing
                        // blank row.
                        foreach (EvalLevelTypes lt in _model.FceCalcData[0].Models.LevelTypes)
                        {
                            if (lt.Name == resultName)
                            {
                                levelTypes = lt;
                                break;
                            }
                        }
                        levelTitle = titleBuilder.ToString();
                    }

                    // The numbered title is written only when a set was found. A multi-result
                    // block with no matching set therefore shows no title either.
                    if (levelTitle != null && levelTypes != null)
                    {
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
                        XlsSetValueAsText(_curRow, _curColumn, levelTitle);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                        ++_curRow;
                    }

                    if (levelTypes != null)
                    {
                        // The level names form the header row, starting at column 0. Unlike the
                        // other tables, this one has no two-column label cell, because the vector
                        // values below also start at column 0.
                        if (levelTypes.Levles.Count > 0)
                        {
                            for (int k = 0; k < levelTypes.Levles.Count; k++)
                            {
                                XlsSetValueAsText(_curRow, _curColumn, levelTypes.Levles[k].Text);
                                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                                ++_curColumn;
                            }
                        }
                        // The row advances even when the set has no levels, which leaves an empty
                        // header row.
                        ++_curRow;

                        // There is no break in this loop, so every result whose last path segment
                        // matches the testee writes its own vector row.
                        foreach (FCEResult result in _model.FceCalcResults[resultIndex].Results)
                        {
                            _curColumn = 0;
                            int idx = result.Name.LastIndexOf(Const.SplitToken);
                            string tName;
                            if (idx >= 0)
                                tName = result.Name.Substring(idx + 2);
                            else
                                tName = result.Name;
                            // A vector is written only when its length equals the number of
                            // levels. For example, a 4-element vector under 5 levels is left out.
                            if (tName == _currentSelectedTestee.Name && result.EvaVector.Length == levelTypes.Levles.Count)
                            {
                                for (int j = 0; j < result.EvaVector.Length; j++)
                                {
                                    s = result.EvaVector[j].ToString("F" + _oriDataDigitalNumber.ToString());
                                    XlsSetValueAsText(_curRow, _curColumn, s);
                                    XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellCenterText);
                                    _curColumn++;
                                }
                                _curRow++;

                                // The criteria of this group are listed only when there is more
                                // than one result or at least one non-fuzzy criterion. The list
                                // comes under a localized inner group title.
                                if (_model.FceCalcResults.Count > 1 || nonFuzzyCount > 0)
                                {
                                    _curColumn = 0;
                                    string tName2 = localize("Main.WorkerGenFullDataDoWork.InnerGroupResult");
                                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
                                    XlsSetValueAsText(_curRow, _curColumn, tName2);
                                    XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                                    _curRow++;

                                    // FceCalcData is indexed with the same resultIndex as
                                    // FceCalcResults, so the two lists are read as parallel, entry
                                    // by entry.
                                    WeightVector[] f1 = _model.FceCalcData[resultIndex].Models.WeightVectors;

                                    for (int j = 0; j < f1.Length; j++)
                                    {
                                        _curColumn = 0;
                                        bool add = false;
                                        // A criterion is marked only when a setting with exactly
                                        // its text exists and that setting's transformation is
                                        // Fuzzy. The first setting with that name that is Fuzzy
                                        // ends the search.
                                        foreach (ObjectiveCriterionSetting ocs in _model.ObjectiveCriterionSettings)
                                        {
                                            if (ocs.Name == f1[j].Text)
                                            {
                                                if (ocs.TransType == ObjectiveTransType.Fuzzy)
                                                {
                                                    add = true;
                                                    break;
                                                }
                                            }
                                        }

                                        var ddj = localize("Main.WorkerGenFullDataDoWork.FullNameMarker");
                                        string ss;
                                        if (add)
                                        {
                                            // Marked criteria get the localized marker in
                                            // parentheses. Cost with the marker M shows as
                                            // Cost(M).
                                            ss = f1[j].Text + "(" + ddj + ")";
                                        }
                                        else
                                        {
                                            ss = f1[j].Text;
                                        }
                                        // Each criterion name is merged over three columns, 0 to
                                        // 2, with one name per row.
                                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 2));
                                        XlsSetValueAsText(_curRow, _curColumn, ss);
                                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                                        _curRow++;
                                    }
                                }
                            }
                        }
                    }
                    // This blank row separates result blocks, whether or not anything was written
                    // for this result.
                    ++_curRow;
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            allProgress += fuzzyVectorPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusFuzzyMatrix");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });

            // The fuzzy matrix section uses the same conditions as the vector section, with
            // _showResultFuzzyMatrix in place of _showResultFuzzyVector.
            if (_model.FceCalcResults != null && _model.FceCalcResults.Count > 0
                && _model.FceCalcData != null && _model.FceCalcData.Count > 0
                && _showResultFuzzyMatrix)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, yaanp.XlsxHelper.Styles.ReportSeperatorWidthColumns));
                string decoration = localize("Main.WorkerGenFullDataDoWork.SectionDecoration");
                string s = localize("Main.WorkerGenFullDataDoWork.FuzzyMatrixTitle");
                XlsSetValueAsText(_curRow, _curColumn, decoration + " " + s + " " + decoration);
                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.SeperatorLineCenterStyle);
                ++_curRow;

                for (int resultIndex = 0; resultIndex < _model.FceCalcResults.Count; resultIndex++)
                {
                    _curColumn = 0;
                    string resultName = _model.FceCalcResults[resultIndex].Name;
                    EvalLevelTypes levelTypes = null;
                    string levelTitle = null;
                    // The level set and block title are chosen exactly as in the vector section: a
                    // single result with a single set gets no title, and otherwise the set is
                    // looked up by name in FceCalcData[0].
                    if (_model.FceCalcResults.Count == 1 && _model.FceCalcData[0].Models.LevelTypes.Count == 1)
                    {
                        levelTypes = _model.FceCalcData[0].Models.LevelTypes[0];
                    }
                    else
                    {
                        StringBuilder titleBuilder = new StringBuilder();
                        titleBuilder.Append((resultIndex + 1).ToString() + ". " + resultName);
                        foreach (EvalLevelTypes lt in _model.FceCalcData[0].Models.LevelTypes)
                        {
                            if (lt.Name == resultName)
                            {
                                levelTypes = lt;
                                break;
                            }
                        }
                        levelTitle = titleBuilder.ToString();
                    }

                    if (levelTitle != null && levelTypes != null)
                    {
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + yaanp.XlsxHelper.Styles.ReportTitleWidthColumns));
                        XlsSetValueAsText(_curRow, _curColumn, levelTitle);
                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlueText);
                        ++_curRow;
                    }

                    if (levelTypes != null)
                    {
                        if (levelTypes.Levles.Count > 0)
                        {
                            // An empty, styled two-column corner cell comes first, so the level
                            // names line up from column 2 with the matrix values below them.
                            _curColumn = 0;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                            XlsSetValueAsText(_curRow, _curColumn, "");
                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                            _curColumn += 2;
                            for (int k = 0; k < levelTypes.Levles.Count; k++)
                            {
                                XlsSetValueAsText(_curRow, _curColumn, levelTypes.Levles[k].Text);
                                XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NodeRowHeaderCellStyle);
                                ++_curColumn;
                            }
                        }
                        ++_curRow;

                        // Unlike the vector section, only the first result whose last path segment
                        // matches the selected testee is used.
                        FCEResult testeeResult = null;
                        foreach (FCEResult result in _model.FceCalcResults[resultIndex].Results)
                        {
                            int idx = result.Name.LastIndexOf(Const.SplitToken);
                            string tName;
                            if (idx < 0)
                                tName = result.Name;
                            else
                                tName = result.Name.Substring(idx + 2);
                            if (tName == _currentSelectedTestee.Name)
                            {
                                testeeResult = result;
                                break;
                            }
                        }

                        if (testeeResult != null)
                        {
                            // An exception while reading or writing the matrix is caught and
                            // ignored. The rows already written stay, and the loop continues with
                            // the next result.
                            try
                            {
                                WeightVector[] weightVectors = _model.FceCalcData[resultIndex].Models.WeightVectors;
                                // The matrix is written only when it has as many rows as the group
                                // has weight vectors. Row labels come from the weight vectors and
                                // the values from the matrix row with the same index.
                                if (weightVectors.Length == testeeResult.EvaMatrix.Length)
                                {
                                    for (int row = 0; row < weightVectors.Length; row++)
                                    {
                                        _curColumn = 0;
                                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                                        XlsSetValueAsText(_curRow, _curColumn, weightVectors[row].Text);
                                        XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                                        _curColumn += 2;
                                        // The number of value columns per row follows that matrix
                                        // row's own length, not the number of levels.
                                        for (int col = 0; col < testeeResult.EvaMatrix[row].Length; col++)
                                        {
                                            s = testeeResult.EvaMatrix[row][col].ToString("F" + _oriDataDigitalNumber.ToString());
                                            XlsSetValueAsText(_curRow, _curColumn, s);
                                            XlsSetStyleName(_curRow, _curColumn, yaanp.XlsxHelper.Styles.NormalCellLeftBlackText);
                                            ++_curColumn;
                                        }
                                        ++_curRow;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // This blank row separates matrix blocks in the same way as in the vector
                    // section.
                    ++_curRow;
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                status = localize("Main.WorkerGenFullDataDoWork.StatusCancelled");
                if (_model.AppWindowMain.Dispatcher != null)
                    _model.AppWindowMain.Dispatcher.BeginInvoke(new Action<string>(SetIndicatorText), new object[] { status });
                Thread.Sleep(300);
                return;
            }
            // After this addition the progress reaches 100. The status then changes to the
            // protecting step.
            allProgress += fuzzyMatrixPer;
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), new object[] { allProgress });
            status = localize("Main.WorkerGenFullDataDoWork.StatusProtecting");
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), new object[] { status });
            // The worker pauses 300 ms after posting the status and before the final step.
            Thread.Sleep(300);

            // ProtectFullReport runs on the UI thread through a blocking Invoke. The empty
            // argument array matches its parameterless Action delegate.
            if (_model.AppWindowMain.Dispatcher != null)
                _model.AppWindowMain.Dispatcher.Invoke(new Action(ProtectFullReport), new object[0]);
        }
    }
}
