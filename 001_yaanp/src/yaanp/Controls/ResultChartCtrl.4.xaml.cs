/*
 * Builds a one-sheet spreadsheet report of a decision model's results on a BackgroundWorker
 * thread. The report covers a title, the project settings, alternative weights, control-criterion
 * weights and weight integration. It then adds the cluster-weighted, unweighted, weighted and
 * limit supermatrices of each network, and finally the aggregate and per-expert judgment matrices.
 * The fields _curRow and _curColumn act as a shared write cursor, advanced section by section so
 * each block starts below the previous one. Between sections the worker waits on _manualReset,
 * honours cancellation and sends progress and status text to the UI through the Dispatcher. The
 * model type and the IsResultExport flags decide which sections are written.
 */
using System;
using System.ComponentModel;
using System.Threading;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.GroupDecision;
using Common;
using FensaZa;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
        #region 生成全部数据工作表
        /// <summary>
        /// 生成全部数据工作表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerGenFullDataDoWork(object sender, DoWorkEventArgs e)
        {
            //生成报告内容
            _curRow = 0; //准备开始写行
            // Both cursors start at the top-left cell. Every later write is placed relative to
            // _curRow and _curColumn, so they must be reset before a new workbook is filled.
            _curColumn = 0;
            // Each run creates a new workbook with one worksheet and stores both in the shared
            // fields _currentWorkbook and _currentWorksheet. The Xls write calls below receive
            // only cell positions, values and style names.
            Workbook workBook = new Workbook(); //工作簿
            _currentWorkbook = workBook;
            Worksheet worksheet = workBook.Worksheets.Add();      //新建工作表
            _currentWorksheet = worksheet;
            // Custom styles are reset and then set up against the new workbook. This happens
            // before any XlsSetStyleName call, so every style name used below is registered first.
            XlsxHelper.Styles.ResetCustomCellStyles();
            XlsxHelper.Styles.InitCellStyles(_currentWorkbook);
            // Undo history is switched off and layout updates are suspended before the sheet is
            // filled cell by cell.
            _currentWorkbook.History.IsEnabled = false;
            _currentWorkbook.SuspendLayoutUpdate();
            if (_currentWorksheet == null)
                return;

            // Per-stage progress increments are 3+3+3+3+3+10 = 25, which equals 100 -
            // judgmentShare. The stages before the judgment matrices therefore cover 0 to 25
            // percent, and the judgment-matrix phase spreads over the remaining 75.
            int headerStep = 3;
            int projectInfoStep = 3;
            int alternativesStep = 3;
            int criteriaStep = 3;
            int integrationStep = 3;
            int superMatrixStep = 10;
            int judgmentShare = 75;
            int progress = 0;
            string indicatorText;

            //生成报告标题
            string reportTitle;
            // A project with a null name gets a localized placeholder caption. The chosen title
            // becomes both the worksheet name and the report heading.
            if (_viewModel.GetAnpModel().ProjectName == null)
                reportTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "NotNamed.Caption", "").ToString();
            else
                reportTitle = _viewModel.GetAnpModel().ProjectName;
            _currentWorksheet.Name = reportTitle;

            // The status caption is a localized lookup by form and key, as are all captions below.
            // The third argument is an empty default.
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "cmdGenReportFile.Caption", "").ToString(); //"导出完整数据"
            // DoWork runs off the UI thread, so status text and progress go through
            // Dispatcher.Invoke, which waits until the UI has applied them. The null-conditional
            // skips the update when the control has no Dispatcher.
            Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);

            // The title row is merged from column 0 through ReportTitleWidthColumns and written at
            // (0, 0). That cell matches the cursor, because _curRow was just reset.
            XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportTitleWidthColumns));
            XlsSetValueAsText(0, 0, reportTitle);
            XlsSetStyleName(0, 0, XlsxHelper.Styles.MainTitleStyle);
            // Skips the title row plus one blank row, so project info starts on row 2.
            _curRow += 2;

            // GenModelImage runs on the UI thread only when diagram export is on. It is invoked
            // synchronously, so the worker goes on only after it returns.
            if (IsExportWithDiagram)
                Dispatcher?.Invoke(new Action(GenModelImage));

            // At each stage boundary, WaitOne blocks while _manualReset is unsignaled. Then, if
            // cancellation is pending, the worker sets e.Cancel, queues the end caption with
            // BeginInvoke, sleeps 300 ms and returns. The partly built workbook stays in the
            // fields. The same block repeats before every later stage.
            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            // Progress is cumulative. After the header stage it reads 3, then 6, 9, 12, 15 and 25
            // after the supermatrix stage.
            progress += headerStep;
            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
            // The indicator always names the stage about to be written, not the one just finished.
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportProjectInfo.Caption", "").ToString();
            Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);

            string modelTypeText;
            // Picks the localized caption for the project's model type. Any type not listed shows
            // "-".
            switch (_modelType)
            {
                case ProjectType.Ahp:
                    modelTypeText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ModelTypesSet.AHP.工程文件|.Caption", "").ToString();
                    break;
                case ProjectType.Anp:
                    modelTypeText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ModelTypesSet.ANP.ANP工程文件|.Caption", "").ToString();
                    break;
                case ProjectType.Mdm:
                    modelTypeText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ModelTypesSet.MDM.工程文件|.Caption", "").ToString();
                    break;
                case ProjectType.CtrlAnp:
                    modelTypeText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ModelTypesSet.CtrlANP.Caption", "").ToString();
                    break;
                default:
                    modelTypeText = "-";
                    break;
            }

            string scaleTypeText;
            // With no pairwise scale set, the scale row shows "-" instead of a name.
            if (_pairwiseScaleType == null)
                scaleTypeText = "-";
            else
                scaleTypeText = _pairwiseScaleType.ScaleName;

            string aggregateText;
            // For group decisions the text joins an algorithm name and a detail caption with
            // Consts.EnterNewLineChars, putting them on two lines in one cell. For example,
            // GeometricMeanOfIndividualMatrix pairs the geometric-mean name with the matrix
            // detail. For single decisions the text stays null, and the check further down drops
            // its row.
            if (_isGroup)
            {
                switch (_aggregateAlgorithm)
                {
                    case AggregateAlgorithm.GeometricMeanOfIndividual:
                        aggregateText = $@"{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfIndividual", "").ToString()}{Consts.EnterNewLineChars}{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfResults", "").ToString()}";
                        break;
                    case AggregateAlgorithm.ArithmeticMeanOfIndividual:
                        aggregateText = $@"{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfIndividual", "").ToString()}{Consts.EnterNewLineChars}{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfResults", "").ToString()}";
                        break;
                    case AggregateAlgorithm.GeometricMeanOfIndividualMatrix:
                        aggregateText = $@"{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfIndividual", "").ToString()}{Consts.EnterNewLineChars}{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfIndividualMatrix", "").ToString()}";
                        break;
                    case AggregateAlgorithm.ArithmeticMeanOfIndividualMatrix:
                        aggregateText = $@"{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfIndividual", "").ToString()}{Consts.EnterNewLineChars}{GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfIndividualMatrix", "").ToString()}";
                        break;
                    default:
                        aggregateText = "-";
                        break;
                }
            }
            else
            {
                aggregateText = null;
            }

            // Row labels for the info block. Each label gets a trailing colon when written.
            string modelTypeLabel = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ProjectModelType.Caption", "").ToString();
            string scaleTypeLabel = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "PairwiseScaleType.Caption", "").ToString();
            string aggregateLabel = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithm.Caption", "").ToString(); //聚结方式

            // Each info row is a label merged over columns 0 to 1, then a value merged from column
            // 2 to 2 + ReportTitleWidthColumns - 2. That end is ReportTitleWidthColumns itself, so
            // values end in the same column as the title.
            _curColumn = 0;
            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
            XlsSetValueAsText(_curRow, _curColumn, modelTypeLabel + ":");
            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellRightBlueText);
            _curColumn += 2;
            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + XlsxHelper.Styles.ReportTitleWidthColumns - 2));
            XlsSetValueAsText(_curRow, _curColumn, modelTypeText);
            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalStyle);
            _curRow++;

            _curColumn = 0;
            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
            XlsSetValueAsText(_curRow, _curColumn, scaleTypeLabel + ":");
            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellRightBlueText);
            _curColumn += 2;
            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + XlsxHelper.Styles.ReportTitleWidthColumns - 2));
            XlsSetValueAsText(_curRow, _curColumn, scaleTypeText);
            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalStyle);
            _curRow++;

            // The aggregation row exists only for group projects. The _curRow++ after the block
            // runs in every case and leaves one blank row before the next section.
            if (aggregateText != null)
            {
                _curColumn = 0;
                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                XlsSetValueAsText(_curRow, _curColumn, aggregateLabel + ":");
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellRightBlueText);
                _curColumn += 2;
                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + XlsxHelper.Styles.ReportTitleWidthColumns - 2));
                XlsSetValueAsText(_curRow, _curColumn, aggregateText);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalStyle);
                _curRow++;
            }
            _curRow++;

            // This boundary follows the project-info rows.
            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            // Progress reaches 6 after project info.
            progress += projectInfoStep;
            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportAlternatives.Caption", "").ToString();
            Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);

            string decoration;
            string text;

            // Alternatives section: a separator heading, then a caption row. After that comes a
            // header row with the name (columns 0 to 1 merged) and the weight (column 2), then one
            // row per AlternativesWeightResult entry and a blank row.
            if (IsResultExportAlternatives)
            {
                _curColumn = 0;
                // Separator headings span columns 0 through ReportSeperatorWidthColumns, which
                // need not match the title width.
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportSeperatorWidthColumns));
                decoration = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "TitleDecoration.Caption", "").ToString();
                string alternativesTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AlternativesResult.Caption", "").ToString();
                // Section headings put the localized decoration text on both sides of the title,
                // separated by spaces.
                text = decoration + " " + alternativesTitle + " " + decoration;
                XlsSetValueAsText(_curRow, _curColumn, text);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.SeperatorLineCenterStyle);
                _curRow++;

                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + XlsxHelper.Styles.ReportTitleWidthColumns));
                text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AlternativesWeights.Caption", "").ToString();
                XlsSetValueAsText(_curRow, _curColumn, text);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellLeftBlueText);
                _curRow++;

                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AlternativeName.Caption", "").ToString();
                XlsSetValueAsText(_curRow, _curColumn, text);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                _curColumn += 2;
                text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "Weight.Caption", "").ToString();
                XlsSetValueAsText(_curRow, _curColumn, text);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                _curRow++;

                // Rows follow the order of AlternativesWeightResult. An empty collection leaves
                // only the header row and a blank row.
                foreach (BaseData alternative in _viewModel.AlternativesWeightResult)
                {
                    _curColumn = 0;
                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                    XlsSetValueAsText(_curRow, _curColumn, alternative.ElementName);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterText);
                    _curColumn += 2;
                    // Val is written with a plain ToString. The criteria and matrix values further
                    // down use the "0.0000" format instead.
                    XlsSetValueAsText(_curRow, _curColumn, alternative.Val.ToString());
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterText);
                    _curRow++;
                }
                _curRow++;
            }

            // This boundary is reached whether or not the alternatives section was written.
            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            progress += alternativesStep;
            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportCriteria.Caption", "").ToString();
            Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);
            // Column cursor is reset so the criteria section starts at column 0 whatever the last
            // table left.
            _curColumn = 0;

            // Criteria weights are written only for Ahp or CtrlAnp with more than two control
            // layers. The loop below skips the first and last layer, so with two or fewer there
            // would be no intermediate layer to list.
            if (_viewModel.ModelType == ProjectType.Ahp || _viewModel.ModelType == ProjectType.CtrlAnp)
            {
                if (IsResultExportCriteria && _viewModel.GetAnpModel().ControlLayers != null && _viewModel.GetAnpModel().ControlLayers.Count > 2)
                {
                    string criteriaTitle;
                    // Every type except Ahp uses the general criteria title. Ahp gets its own
                    // caption.
                    if (_viewModel.ModelType != ProjectType.Ahp)
                        criteriaTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "CriteriaResult.Caption", "").ToString();
                    else
                        criteriaTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "CriteriaResultOfAhp.Caption", "").ToString();
                    XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportSeperatorWidthColumns));
                    decoration = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "TitleDecoration.Caption", "").ToString();
                    text = decoration + " " + criteriaTitle + " " + decoration;
                    XlsSetValueAsText(_curRow, _curColumn, text);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.SeperatorLineCenterStyle);
                    _curRow++;

                    // For CtrlAnp with alternatives export on, an extra table lists
                    // FinalResultsOfAhp by text and value. Values use four decimals, so 0.123456
                    // becomes "0.1235".
                    if (_viewModel.ModelType == ProjectType.CtrlAnp && IsResultExportAlternatives)
                    {
                        _curColumn = 0;
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + XlsxHelper.Styles.ReportTitleWidthColumns));
                        text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "CriteriaWeights.Caption", "").ToString();
                        XlsSetValueAsText(_curRow, _curColumn, text);
                        XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellLeftBlueText);
                        _curRow++;

                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                        text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "CriteriaName.Caption", "").ToString();
                        XlsSetValueAsText(_curRow, _curColumn, text);
                        XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                        _curColumn += 2;
                        text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "Weight.Caption", "").ToString();
                        XlsSetValueAsText(_curRow, _curColumn, text);
                        XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                        _curRow++;

                        foreach (AhpResultItem resultItem in _viewModel.FinalResultsOfAhp)
                        {
                            _curColumn = 0;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                            XlsSetValueAsText(_curRow, _curColumn, resultItem.Text);
                            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterText);
                            _curColumn += 2;
                            XlsSetValueAsText(_curRow, _curColumn, resultItem.Value.ToString("0.0000"));
                            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterText);
                            _curRow++;
                        }
                        _curRow++;
                    }

                    // Each intermediate layer gets its own captioned table. Layers 0 and Count-1
                    // are skipped, so with 4 layers only layers 1 and 2 appear, each captioned
                    // with its index between the localized prefix and suffix.
                    for (int layerIndex = 0; layerIndex < _viewModel.GetAnpModel().ControlLayers.Count; layerIndex++)
                    {
                        if (layerIndex == 0 || layerIndex == _viewModel.GetAnpModel().ControlLayers.Count - 1)
                            continue;

                        _curColumn = 0;
                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + XlsxHelper.Styles.ReportTitleWidthColumns));
                        string layerPrefix = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ControlLayerPrefix.Caption", "").ToString();
                        string layerSuffix = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ControlLayerSuffix.Caption", "").ToString();
                        // For the en-us UI culture a space separates the index from the suffix.
                        // Other cultures join them directly. The culture name is lowercased first,
                        // so "en-US" matches.
                        if (Thread.CurrentThread.CurrentUICulture.Name.ToLower() == "en-us")
                            text = layerPrefix + layerIndex.ToString() + " " + layerSuffix;
                        else
                            text = layerPrefix + layerIndex.ToString() + layerSuffix;
                        XlsSetValueAsText(_curRow, _curColumn, text);
                        XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellLeftBlueText);
                        _curRow++;

                        XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                        text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ControlCriterionName.Caption", "").ToString();
                        XlsSetValueAsText(_curRow, _curColumn, text);
                        XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                        _curColumn += 2;
                        text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "Weight.Caption", "").ToString();
                        XlsSetValueAsText(_curRow, _curColumn, text);
                        XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NodeRowHeaderCellStyle);
                        _curRow++;

                        // Each control node takes one row: its text in merged columns 0 to 1 and
                        // its weight in column 2.
                        foreach (CtrlNodeInfo ctrlNode in _viewModel.GetAnpModel().ControlLayers[layerIndex])
                        {
                            _curColumn = 0;
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 1));
                            XlsSetValueAsText(_curRow, _curColumn, ctrlNode.Text);
                            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterText);
                            _curColumn += 2;
                            // The weight is the Text of the first pair in
                            // IdAndWeightPairsOfAhpMatrices whose Id equals the node's Id, found
                            // by a linear scan. A node with no matching pair gets an empty weight
                            // cell.
                            string weightText = "";
                            foreach (IdTextPair pair in _viewModel.IdAndWeightPairsOfAhpMatrices)
                            {
                                if (pair.Id == ctrlNode.Id)
                                {
                                    weightText = pair.Text;
                                    break;
                                }
                            }
                            XlsSetValueAsText(_curRow, _curColumn, weightText);
                            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterText);
                            _curRow++;
                        }
                        // A blank row separates consecutive layer tables.
                        _curRow++;
                    }
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            // Progress reaches 12 after the criteria stage, even when nothing was written in it.
            progress += criteriaStep;
            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportIntegration.Caption", "").ToString();
            Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);
            _curColumn = 0;

            // Integration is written only for Mdm or CtrlAnp, with its flag on and more than one
            // network. The content writer receives the cursor position just below the heading,
            // along with the results, supermatrices, relations, formula and integrated weights.
            // This method does not move _curRow after that call.
            if ((_viewModel.ModelType == ProjectType.Mdm || _viewModel.ModelType == ProjectType.CtrlAnp) &&
                IsResultExportWeightsIntegration &&
                _viewModel.GetAnpModel().Networks != null && _viewModel.GetAnpModel().Networks.Count > 1)
            {
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportSeperatorWidthColumns));
                decoration = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "TitleDecoration.Caption", "").ToString();
                string integrationTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "WeightsIntegration.Caption", "").ToString();
                text = decoration + " " + integrationTitle + " " + decoration;
                XlsSetValueAsText(_curRow, _curColumn, text);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.SeperatorLineCenterStyle);
                _curRow++;
                GenContentOfIntegrationFormulaInvoked(_curRow, _curColumn, _viewModel.FinalResultsOfAhp, _viewModel.SuperMatricesOfNetworks, _viewModel.Relations, _viewModel.CtrlCriteriaIntegerFormula, _viewModel.IntegratedWeights);
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            // Progress reaches 15 after integration.
            progress += integrationStep;
            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportSuperMatrix.Caption", "").ToString();
            Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);
            _curColumn = 0;

            // The supermatrix section runs for Mdm, CtrlAnp and Anp when at least one of the four
            // matrix flags is set. The heading is written once, above all networks.
            if ((_viewModel.ModelType == ProjectType.Mdm || _viewModel.ModelType == ProjectType.CtrlAnp || _viewModel.ModelType == ProjectType.Anp) &&
                (IsResultExportClusterWeightedMatrix || IsResultExportUnweightedSupermatrix ||
                 IsResultExportWeightedSupermatrix || IsResultExportLimitSupermatrix))
            {
                XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportSeperatorWidthColumns));
                decoration = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "TitleDecoration.Caption", "").ToString();
                string superMatricesTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "SuperMatrices.Caption", "").ToString();
                text = decoration + " " + superMatricesTitle + " " + decoration;
                XlsSetValueAsText(_curRow, _curColumn, text);
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.SeperatorLineCenterStyle);
                _curRow++;

                // networksWithNodes counts networks whose Nodes list is non-null and non-empty.
                // When more than one qualifies, each matrix title gets the network label and name
                // appended.
                int networksWithNodes = 0;
                foreach (AnpNetwork network in _viewModel.GetAnpModel().Networks)
                {
                    if (network.Nodes == null)
                        continue;
                    if (network.Nodes.Count <= 0)
                        continue;
                    networksWithNodes++;
                }

                int networkNo = 0;
                // Each network is matched to its SuperMatricesOfNetwork by comparing
                // CtrlCriterionId with NetworkId, taking the first match. Networks without a match
                // are skipped and take no number, so networkNo counts only exported networks.
                foreach (AnpNetwork network in _viewModel.GetAnpModel().Networks)
                {
                    SuperMatricesOfNetwork superMatrices = null;
                    foreach (SuperMatricesOfNetwork item in _viewModel.SuperMatricesOfNetworks)
                    {
                        if (network.CtrlCriterionId == item.NetworkId)
                        {
                            superMatrices = item;
                            break;
                        }
                    }
                    if (superMatrices == null)
                        continue;

                    networkNo++;
                    string networkLabel = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "Network.Caption", "").ToString();
                    string networkName = superMatrices.NetworkName;
                    // matrixNo numbers the exported matrices within one network, starting at 1.
                    // With two networks and all four types on, titles run 1.1 to 1.4, then 2.1 to
                    // 2.4. A type whose flag is off takes no number.
                    int matrixNo = 1;
                    string matrixCaption;
                    string matrixTitle;

                    if (IsResultExportClusterWeightedMatrix)
                    {
                        matrixCaption = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ClusterWeightedMatrix.Caption", "").ToString();
                        // For example, networkNo 2 and matrixNo 1 in a multi-network model give
                        // "2.1 caption(label:name)". With a single such network the parenthesised
                        // part is dropped.
                        if (networksWithNodes > 1)
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption + "(" + networkLabel + ":" + networkName + ")";
                        else
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption;
                        matrixNo++;

                        var clusterMatrix = superMatrices.WeightMatrix;
                        // The cluster-weighted matrix is written only when its dimension equals
                        // the SubMatrixInfo count, meaning one row and column per cluster. If that
                        // fails, the matrix number is still used but no cells are written.
                        if (_currentWorksheet != null && clusterMatrix != null && clusterMatrix.Dimense == superMatrices.SubMatrixInfo.Count)
                        {
                            // Layout: a title row merged from _curColumn to column Dimense, then a
                            // header row with cluster names in columns 1 to Dimense. Below it,
                            // column 0 holds cluster names and the values sit at (row+1,
                            // column+1), offset by the header row and column.
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, clusterMatrix.Dimense));
                            XlsSetValueAsText(_curRow, _curColumn, matrixTitle);
                            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellLeftBlueText);
                            _curRow++;

                            for (int column = 0; column < clusterMatrix.Dimense; column++)
                            {
                                string clusterName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null;
                                        string columnClusterId = null;
                                        // Each index is looked up as a row with column 0, and the
                                        // row's cluster id gives the header name. A false return
                                        // leaves the header blank, and so does any exception from
                                        // the lookup, which is caught and ignored, so the report
                                        // goes on.
                                        if (clusterMatrix.GetClusterIdsByRowAndColumn(column, 0, out rowClusterId, out columnClusterId))
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow, _curColumn + column + 1, clusterName);
                                XlsSetStyleName(_curRow, _curColumn + column + 1, XlsxHelper.Styles.NodeRowHeaderLeftCellStyle);
                            }

                            // _curColumn is set to 0 so row headers land in column 0. The same
                            // value is passed as the column index in the lookup.
                            _curColumn = 0;
                            for (int row = 0; row < clusterMatrix.Dimense; row++)
                            {
                                string clusterName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null;
                                        string columnClusterId = null;
                                        if (clusterMatrix.GetClusterIdsByRowAndColumn(row, _curColumn, out rowClusterId, out columnClusterId))
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + row + 1, _curColumn, clusterName);
                                XlsSetStyleName(_curRow + row + 1, _curColumn, XlsxHelper.Styles.NodeColumnHeaderLeftCellStyle);
                            }

                            for (int row = 0; row < clusterMatrix.Dimense; row++)
                            {
                                for (int column = 0; column < clusterMatrix.Dimense; column++)
                                {
                                    // GetItemInfo returns the value at (row, column), written as
                                    // text with four decimals.
                                    double value = clusterMatrix.GetItemInfo(row, column);
                                    XlsSetValueAsText(_curRow + row + 1, _curColumn + column + 1, value.ToString("0.0000"));
                                }
                            }
                            // Dimense + 2 moves past the header row, the Dimense value rows and
                            // one blank row. For example, with Dimense 3 and the title at row r,
                            // the values fill r+2 to r+4 and the next block starts at r+6.
                            _curRow += clusterMatrix.Dimense + 2;
                        }
                    }

                    // Unweighted layout: the title on _curRow, with rows +1 to +2 of columns 0 to
                    // 1 merged into a corner block. Cluster names go on row +1 and node names on
                    // row +2. Cluster names fill column 0 and node names column 1 from row +3, and
                    // values start at (row+3, column+2).
                    if (IsResultExportUnweightedSupermatrix)
                    {
                        _curColumn = 0;
                        matrixCaption = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "UnweightedSuperMatrix.Caption", "").ToString();
                        if (networksWithNodes > 1)
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption + "(" + networkLabel + ":" + networkName + ")";
                        else
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption;
                        matrixNo++;

                        var unweightedMatrix = superMatrices.UnweightedSuperMatrix;
                        if (_currentWorksheet != null && unweightedMatrix != null)
                        {
                            XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, unweightedMatrix.Dimense + 1));
                            XlsSetValueAsText(_curRow, _curColumn, matrixTitle);
                            XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellLeftBlueText);
                            XlsMerge(new CellIndex(_curRow + 1, 0), new CellIndex(_curRow + 2, 1));

                            // Column headers are walked one cluster at a time. clusterSize is
                            // EndIndex - BeginIndex + 1 of the cluster's SubMatrixInfo, and the
                            // header is merged across that span. For example, clusters over
                            // indexes 0 to 1 and 2 to 4 of a 5-node matrix give merges over
                            // columns 2 to 3 and 4 to 6, and the loop runs twice.
                            int mergedColumns = 0;
                            int column = 0;
                            while (column < unweightedMatrix.Dimense)
                            {
                                string clusterName = "";
                                int clusterSize = -1;
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (unweightedMatrix.GetClusterIdsByRowAndColumn(column, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                        {
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                            foreach (SubMatrixInfo info in superMatrices.SubMatrixInfo)
                                            {
                                                if (info.ClusterId == rowClusterId)
                                                {
                                                    // mergedColumns and column both start at 0 and grow
                                                    // by the same clusterSize, so the merge always
                                                    // begins at column + 2.
                                                    clusterSize = info.EndIndex - info.BeginIndex + 1;
                                                    break;
                                                }
                                            }
                                            if (clusterSize > 0)
                                                XlsMerge(new CellIndex(_curRow + 1, mergedColumns + 2), new CellIndex(_curRow + 1, mergedColumns + clusterSize + 1));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                // If no SubMatrixInfo matches the cluster, or the lookup threw,
                                // clusterSize stays -1 and is forced to 1. The loop then still
                                // advances one column and ends after at most Dimense passes.
                                if (clusterSize <= 0)
                                    clusterSize = 1;
                                XlsSetValueAsText(_curRow + 1, column + 2, clusterName);
                                XlsSetStyleName(_curRow + 1, column + 2, XlsxHelper.Styles.ClusterRowHeaderCellStyle);
                                // Both the first and last cells of the span get the cluster header
                                // style. For a one-node cluster these are the same cell.
                                XlsSetStyleName(_curRow + 1, column + clusterSize + 1, XlsxHelper.Styles.ClusterRowHeaderCellStyle);
                                column += clusterSize;
                                mergedColumns += clusterSize;
                            }

                            // The same walk runs down column 0 for row clusters, merging
                            // vertically from row _curRow + mergedRows + 3. For example, a first
                            // cluster of size 2 spans rows +3 to +4.
                            int mergedRows = 0;
                            int row = 0;
                            while (row < unweightedMatrix.Dimense)
                            {
                                string clusterName = "";
                                int clusterSize = -1;
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (unweightedMatrix.GetClusterIdsByRowAndColumn(row, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                        {
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                            foreach (SubMatrixInfo info in superMatrices.SubMatrixInfo)
                                            {
                                                if (info.ClusterId == rowClusterId)
                                                {
                                                    clusterSize = info.EndIndex - info.BeginIndex + 1;
                                                    break;
                                                }
                                            }
                                            if (clusterSize > 0)
                                                XlsMerge(new CellIndex(_curRow + mergedRows + 3, 0), new CellIndex(_curRow + mergedRows + clusterSize + 2, 0));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                if (clusterSize <= 0)
                                    clusterSize = 1;
                                XlsSetValueAsText(_curRow + row + 3, 0, clusterName);
                                XlsSetStyleName(_curRow + row + 3, 0, XlsxHelper.Styles.ClusterColumnHeaderCellStyle);
                                XlsSetStyleName(_curRow + row + clusterSize + 2, 0, XlsxHelper.Styles.ClusterColumnHeaderCellStyle);
                                row += clusterSize;
                                mergedRows += clusterSize;
                            }

                            // Column node names reuse the row lookup with column 0, taking
                            // rowNodeId. This relies on rows and columns listing the nodes in the
                            // same order.
                            for (int nodeColumn = 0; nodeColumn < unweightedMatrix.Dimense; nodeColumn++)
                            {
                                string nodeName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (unweightedMatrix.GetClusterIdsByRowAndColumn(nodeColumn, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                            nodeName = _viewModel.GetAnpModel().GetItemById(rowNodeId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + 2, nodeColumn + 2, nodeName);
                                XlsSetStyleName(_curRow + 2, nodeColumn + 2, XlsxHelper.Styles.NodeRowHeaderLeftCellStyle);
                            }

                            // Node names for rows go in column 1, next to the cluster column.
                            for (int nodeRow = 0; nodeRow < unweightedMatrix.Dimense; nodeRow++)
                            {
                                string nodeName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (unweightedMatrix.GetClusterIdsByRowAndColumn(nodeRow, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                            nodeName = _viewModel.GetAnpModel().GetItemById(rowNodeId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + nodeRow + 3, 1, nodeName);
                                XlsSetStyleName(_curRow + nodeRow + 3, 1, XlsxHelper.Styles.NodeColumnHeaderLeftCellStyle);
                            }

                            // Values are written as four-decimal text. Because they are text,
                            // spreadsheet formulas will not treat them as numbers.
                            for (int valueRow = 0; valueRow < unweightedMatrix.Dimense; valueRow++)
                            {
                                for (int valueColumn = 0; valueColumn < unweightedMatrix.Dimense; valueColumn++)
                                {
                                    double value = unweightedMatrix.GetItemInfo(valueRow, valueColumn);
                                    XlsSetValueAsText(_curRow + valueRow + 3, valueColumn + 2, value.ToString("0.0000"));
                                }
                            }
                            // Dimense + 4 covers the title, two header rows, Dimense value rows
                            // and one blank row. For example, Dimense 5 with the title at r moves
                            // the cursor to r + 9.
                            _curRow += unweightedMatrix.Dimense + 4;
                        }
                    }

                    // The weighted supermatrix uses the same layout as the unweighted one, taking
                    // its headers and values from WeightedSuperMatrix.
                    if (IsResultExportWeightedSupermatrix)
                    {
                        _curColumn = 0;
                        matrixCaption = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "WeightedSuperMatrix.Caption", "").ToString();
                        if (networksWithNodes > 1)
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption + "(" + networkLabel + ":" + networkName + ")";
                        else
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption;
                        matrixNo++;

                        var weightedMatrix = superMatrices.WeightedSuperMatrix;
                        if (_currentWorksheet != null && weightedMatrix != null)
                        {
                            XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, weightedMatrix.Dimense + 1));
                            XlsSetValueAsText(_curRow, 0, matrixTitle);
                            XlsSetStyleName(_curRow, 0, XlsxHelper.Styles.NormalCellLeftBlueText);
                            XlsMerge(new CellIndex(_curRow + 1, 0), new CellIndex(_curRow + 2, 1));

                            int mergedColumns = 0;
                            int column = 0;
                            while (column < weightedMatrix.Dimense)
                            {
                                string clusterName = "";
                                int clusterSize = -1;
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (weightedMatrix.GetClusterIdsByRowAndColumn(column, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                        {
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                            foreach (SubMatrixInfo info in superMatrices.SubMatrixInfo)
                                            {
                                                if (info.ClusterId == rowClusterId)
                                                {
                                                    clusterSize = info.EndIndex - info.BeginIndex + 1;
                                                    break;
                                                }
                                            }
                                            if (clusterSize > 0)
                                                XlsMerge(new CellIndex(_curRow + 1, mergedColumns + 2), new CellIndex(_curRow + 1, mergedColumns + clusterSize + 1));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                if (clusterSize <= 0)
                                    clusterSize = 1;
                                XlsSetValueAsText(_curRow + 1, column + 2, clusterName);
                                XlsSetStyleName(_curRow + 1, column + 2, XlsxHelper.Styles.ClusterRowHeaderCellStyle);
                                XlsSetStyleName(_curRow + 1, column + clusterSize + 1, XlsxHelper.Styles.ClusterRowHeaderCellStyle);
                                column += clusterSize;
                                mergedColumns += clusterSize;
                            }

                            int mergedRows = 0;
                            int row = 0;
                            while (row < weightedMatrix.Dimense)
                            {
                                string clusterName = "";
                                int clusterSize = -1;
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (weightedMatrix.GetClusterIdsByRowAndColumn(row, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                        {
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                            foreach (SubMatrixInfo info in superMatrices.SubMatrixInfo)
                                            {
                                                if (info.ClusterId == rowClusterId)
                                                {
                                                    clusterSize = info.EndIndex - info.BeginIndex + 1;
                                                    break;
                                                }
                                            }
                                            if (clusterSize > 0)
                                                XlsMerge(new CellIndex(_curRow + mergedRows + 3, 0), new CellIndex(_curRow + mergedRows + clusterSize + 2, 0));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                if (clusterSize <= 0)
                                    clusterSize = 1;
                                XlsSetValueAsText(_curRow + row + 3, 0, clusterName);
                                XlsSetStyleName(_curRow + row + 3, 0, XlsxHelper.Styles.ClusterColumnHeaderCellStyle);
                                XlsSetStyleName(_curRow + row + clusterSize + 2, 0, XlsxHelper.Styles.ClusterColumnHeaderCellStyle);
                                row += clusterSize;
                                mergedRows += clusterSize;
                            }

                            for (int nodeColumn = 0; nodeColumn < weightedMatrix.Dimense; nodeColumn++)
                            {
                                string nodeName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (weightedMatrix.GetClusterIdsByRowAndColumn(nodeColumn, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                            nodeName = _viewModel.GetAnpModel().GetItemById(rowNodeId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + 2, nodeColumn + 2, nodeName);
                                XlsSetStyleName(_curRow + 2, nodeColumn + 2, XlsxHelper.Styles.NodeRowHeaderLeftCellStyle);
                            }

                            for (int nodeRow = 0; nodeRow < weightedMatrix.Dimense; nodeRow++)
                            {
                                string nodeName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (weightedMatrix.GetClusterIdsByRowAndColumn(nodeRow, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                            nodeName = _viewModel.GetAnpModel().GetItemById(rowNodeId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + nodeRow + 3, 1, nodeName);
                                XlsSetStyleName(_curRow + nodeRow + 3, 1, XlsxHelper.Styles.NodeColumnHeaderLeftCellStyle);
                            }

                            // Values come from weightedMatrix with the same offsets as in the
                            // unweighted table: row + 3 and column + 2.
                            for (int valueRow = 0; valueRow < weightedMatrix.Dimense; valueRow++)
                            {
                                for (int valueColumn = 0; valueColumn < weightedMatrix.Dimense; valueColumn++)
                                {
                                    double value = weightedMatrix.GetItemInfo(valueRow, valueColumn);
                                    XlsSetValueAsText(_curRow + valueRow + 3, valueColumn + 2, value.ToString("0.0000"));
                                }
                            }
                            _curRow += superMatrices.UnweightedSuperMatrix.Dimense + 4;
                        }
                    }

                    // The limit supermatrix takes its cluster and node headers from
                    // UnweightedSuperMatrix and its title width from WeightedSuperMatrix.Dimense +
                    // 1. Its values come from the jagged LimitSuperMatrix array.
                    if (IsResultExportLimitSupermatrix)
                    {
                        _curColumn = 0;
                        matrixCaption = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "LimitSuperMatrix.Caption", "").ToString();
                        if (networksWithNodes > 1)
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption + "(" + networkLabel + ":" + networkName + ")";
                        else
                            matrixTitle = networkNo.ToString() + "." + matrixNo.ToString() + " " + matrixCaption;
                        matrixNo++;

                        var headerMatrix = superMatrices.UnweightedSuperMatrix;
                        if (_currentWorksheet != null && headerMatrix != null)
                        {
                            XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, superMatrices.WeightedSuperMatrix.Dimense + 1));
                            XlsSetValueAsText(_curRow, 0, matrixTitle);
                            XlsSetStyleName(_curRow, 0, XlsxHelper.Styles.NormalCellLeftBlueText);
                            XlsMerge(new CellIndex(_curRow + 1, 0), new CellIndex(_curRow + 2, 1));

                            int mergedColumns = 0;
                            int column = 0;
                            while (column < headerMatrix.Dimense)
                            {
                                string clusterName = "";
                                int clusterSize = -1;
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (headerMatrix.GetClusterIdsByRowAndColumn(column, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                        {
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                            foreach (SubMatrixInfo info in superMatrices.SubMatrixInfo)
                                            {
                                                if (info.ClusterId == rowClusterId)
                                                {
                                                    clusterSize = info.EndIndex - info.BeginIndex + 1;
                                                    break;
                                                }
                                            }
                                            if (clusterSize > 0)
                                                XlsMerge(new CellIndex(_curRow + 1, mergedColumns + 2), new CellIndex(_curRow + 1, mergedColumns + clusterSize + 1));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                if (clusterSize <= 0)
                                    clusterSize = 1;
                                XlsSetValueAsText(_curRow + 1, column + 2, clusterName);
                                XlsSetStyleName(_curRow + 1, column + 2, XlsxHelper.Styles.ClusterRowHeaderCellStyle);
                                XlsSetStyleName(_curRow + 1, column + clusterSize + 1, XlsxHelper.Styles.ClusterRowHeaderCellStyle);
                                column += clusterSize;
                                mergedColumns += clusterSize;
                            }

                            int mergedRows = 0;
                            int row = 0;
                            while (row < headerMatrix.Dimense)
                            {
                                string clusterName = "";
                                int clusterSize = -1;
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (headerMatrix.GetClusterIdsByRowAndColumn(row, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                        {
                                            clusterName = _viewModel.GetAnpModel().GetItemById(rowClusterId).Name;
                                            foreach (SubMatrixInfo info in superMatrices.SubMatrixInfo)
                                            {
                                                if (info.ClusterId == rowClusterId)
                                                {
                                                    clusterSize = info.EndIndex - info.BeginIndex + 1;
                                                    break;
                                                }
                                            }
                                            if (clusterSize > 0)
                                                XlsMerge(new CellIndex(_curRow + mergedRows + 3, 0), new CellIndex(_curRow + mergedRows + clusterSize + 2, 0));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                if (clusterSize <= 0)
                                    clusterSize = 1;
                                XlsSetValueAsText(_curRow + row + 3, 0, clusterName);
                                XlsSetStyleName(_curRow + row + 3, 0, XlsxHelper.Styles.ClusterColumnHeaderCellStyle);
                                XlsSetStyleName(_curRow + row + clusterSize + 2, 0, XlsxHelper.Styles.ClusterColumnHeaderCellStyle);
                                row += clusterSize;
                                mergedRows += clusterSize;
                            }

                            for (int nodeColumn = 0; nodeColumn < headerMatrix.Dimense; nodeColumn++)
                            {
                                string nodeName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (headerMatrix.GetClusterIdsByRowAndColumn(nodeColumn, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                            nodeName = _viewModel.GetAnpModel().GetItemById(rowNodeId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + 2, nodeColumn + 2, nodeName);
                                XlsSetStyleName(_curRow + 2, nodeColumn + 2, XlsxHelper.Styles.NodeRowHeaderLeftCellStyle);
                            }

                            for (int nodeRow = 0; nodeRow < headerMatrix.Dimense; nodeRow++)
                            {
                                string nodeName = "";
                                if (_viewModel.GetAnpModel() != null)
                                {
                                    try
                                    {
                                        string rowClusterId = null, rowNodeId = null, columnClusterId = null, columnNodeId = null;
                                        if (headerMatrix.GetClusterIdsByRowAndColumn(nodeRow, 0, out rowClusterId, out rowNodeId, out columnClusterId, out columnNodeId))
                                            nodeName = _viewModel.GetAnpModel().GetItemById(rowNodeId).Name;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                XlsSetValueAsText(_curRow + nodeRow + 3, 1, nodeName);
                                XlsSetStyleName(_curRow + nodeRow + 3, 1, XlsxHelper.Styles.NodeColumnHeaderLeftCellStyle);
                            }

                            // The limit values are read as a square of the outer array's Length in
                            // both loops. They go into the same offsets as the other tables.
                            for (int valueRow = 0; valueRow < superMatrices.LimitSuperMatrix.Length; valueRow++)
                            {
                                for (int valueColumn = 0; valueColumn < superMatrices.LimitSuperMatrix.Length; valueColumn++)
                                {
                                    double value = superMatrices.LimitSuperMatrix[valueRow][valueColumn];
                                    XlsSetValueAsText(_curRow + valueRow + 3, valueColumn + 2, value.ToString("0.0000"));
                                }
                            }
                            // The cursor moves by the header matrix's dimension plus 4, the same
                            // block height as the other supermatrices.
                            _curRow += headerMatrix.Dimense + 4;
                        }
                    }
                }
            }

            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            // Progress reaches 25 here, the start of the judgment-matrix share.
            progress += superMatrixStep;
            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);

            // totalCount is the number of judgment-matrix units used for progress. It is 1 for a
            // single decision or a group with no experts, experts + 1 when aggregate matrices are
            // exported, and otherwise the expert count. Every branch gives at least 1, so the
            // ratio below never divides by zero.
            int processedCount = 0;
            int totalCount;
            if (!_viewModel.IsGroupDecision)
                totalCount = 1;
            else if (_viewModel.Experts == null || _viewModel.Experts.Count == 0)
                totalCount = 1;
            else if (IsResultExportAggregateJm)
                totalCount = _viewModel.Experts.Count + 1;
            else
                totalCount = _viewModel.Experts.Count;

            int newProgress;

            // Aggregate judgment matrices are written only for group decisions with that export
            // flag on. They come before the individual experts.
            if (_viewModel.IsGroupDecision && IsResultExportAggregateJm)
            {
                if (totalCount != 0)
                {
                    _manualReset.WaitOne();
                    if (_workerGenFullData.CancellationPending)
                    {
                        e.Cancel = true;
                        indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                        Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                        Thread.Sleep(300);
                        return;
                    }
                    indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportAggregateJm.Caption", "").ToString();
                    Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);
                    // The formula is 25 + truncate(75 × processed / total). With 3 experts plus
                    // the aggregate (total 4), the aggregate starts at 25 and the experts at 43,
                    // 62 and 81. Progress is sent only when it rises.
                    newProgress = 100 - judgmentShare + (int)(judgmentShare * ((double)processedCount / (double)totalCount));
                    if (newProgress > progress)
                    {
                        progress = newProgress;
                        Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
                    }
                }
                // processedCount goes up before the content is written, so the next unit's
                // progress counts this one as done.
                processedCount++;

                // The separator merge, text and style are written only when a Dispatcher exists.
                // The cursor advances either way.
                if (Dispatcher != null)
                    XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportSeperatorWidthColumns));
                decoration = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "TitleDecoration.Caption", "").ToString();
                string aggregateTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateJudgmentMatrices.Caption", "").ToString();
                text = decoration + " " + aggregateTitle + " " + decoration;
                if (Dispatcher != null)
                {
                    XlsSetValueAsText(_curRow, _curColumn, text);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.SeperatorLineCenterStyle);
                }
                _curRow++;

                text = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithm.Caption", "").ToString(); //聚结方式
                string algorithmName;
                string algorithmDetail;
                // The same name and detail pairs as in the project info are used here. They are
                // joined after the caption and a colon in one merged row.
                switch (_aggregateAlgorithm)
                {
                    case AggregateAlgorithm.GeometricMeanOfIndividualMatrix:
                        algorithmName = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfIndividual", "").ToString();
                        algorithmDetail = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfIndividualMatrix", "").ToString();
                        break;
                    case AggregateAlgorithm.ArithmeticMeanOfIndividualMatrix:
                        algorithmName = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfIndividual", "").ToString();
                        algorithmDetail = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfIndividualMatrix", "").ToString();
                        break;
                    case AggregateAlgorithm.GeometricMeanOfIndividual:
                        algorithmName = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfIndividual", "").ToString();
                        algorithmDetail = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.GeometricMeanOfResults", "").ToString();
                        break;
                    case AggregateAlgorithm.ArithmeticMeanOfIndividual:
                        algorithmName = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfIndividual", "").ToString();
                        algorithmDetail = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "AggregateAlgorithmScpecial.ArithmeticMeanOfResults", "").ToString();
                        break;
                    default:
                        algorithmName = "-";
                        algorithmDetail = "-";
                        break;
                }
                XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, XlsxHelper.Styles.ReportTitleWidthColumns));
                XlsSetValueAsText(_curRow, _curColumn, $@"{text}:{algorithmName}{Consts.EnterNewLineChars}{algorithmDetail}");
                XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellLeftBlueText);
                _curRow++;

                // GenJudgmentReport writes the aggregate matrices at the cursor, with expert
                // number 0 and the aggregate flag true, and returns how many rows it used. That
                // count is added to _curRow.
                int aggregateRows = GenJudgmentReport(_expertAggr, 0, true, _curRow, _curColumn);
                _curRow += aggregateRows;
            }

            if (IsResultExportJms)
            {
                if (Dispatcher != null)
                    XlsMerge(new CellIndex(_curRow, 0), new CellIndex(_curRow, XlsxHelper.Styles.ReportSeperatorWidthColumns));
                decoration = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "TitleDecoration.Caption", "").ToString();
                string jmsTitle;
                // Group projects use the experts' title. Single decisions use the plain
                // judgment-matrix title.
                if (_viewModel.IsGroupDecision)
                    jmsTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "ExpertsJudgmentMatrices.Caption", "").ToString();
                else
                    jmsTitle = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "JudgmentMatrices.Caption", "").ToString();
                text = decoration + " " + jmsTitle + " " + decoration;
                if (Dispatcher != null)
                {
                    XlsSetValueAsText(_curRow, _curColumn, text);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.SeperatorLineCenterStyle);
                }
                _curRow++;

                _curColumn = 0;
                // The legend row holds three captions, each merged over three columns at columns
                // 0, 3 and 6. They are styled with the normal, adjusted and filled cell styles.
                // _curRow += 2 then leaves one blank row.
                string legendNormal = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "JmLegend.Normal.Caption", "").ToString();
                string legendAdjusted = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "JmLegend.Adjusted.Caption", "").ToString();
                string legendFilled = GlobalSetting.SaveData.CurrentLanguage.GetXObject("XFile", "JmLegend.Filled.Caption", "").ToString();
                if (Dispatcher != null)
                {
                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 2));
                    XlsSetValueAsText(_curRow, _curColumn, legendNormal);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellRightBlueText);
                }
                _curColumn += 3;
                if (Dispatcher != null)
                {
                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 2));
                    XlsSetValueAsText(_curRow, _curColumn, legendAdjusted);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterAdjustedText);
                }
                _curColumn += 3;
                if (Dispatcher != null)
                {
                    XlsMerge(new CellIndex(_curRow, _curColumn), new CellIndex(_curRow, _curColumn + 2));
                    XlsSetValueAsText(_curRow, _curColumn, legendFilled);
                    XlsSetStyleName(_curRow, _curColumn, XlsxHelper.Styles.NormalCellCenterFilledText);
                }
                _curRow += 2;
                _curColumn = 0;

                // expertNo numbers only the experts actually written, starting at 1. The aggregate
                // used 0.
                int expertNo = 1;
                if (_viewModel.IsGroupDecision)
                {
                    if (_viewModel.Experts != null)
                    {
                        int expertIndex = 0;
                        // Every expert checks pause and cancel first, so a long group report can
                        // stop between experts. The status shows "i/n", counting all experts,
                        // including disabled ones.
                        foreach (Expert expert in _viewModel.Experts)
                        {
                            _manualReset.WaitOne();
                            if (_workerGenFullData.CancellationPending)
                            {
                                e.Cancel = true;
                                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                                Thread.Sleep(300);
                                return;
                            }
                            expertIndex++;
                            if (totalCount != 0)
                            {
                                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportExpert.Caption", "").ToString();
                                Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText + " " + expertIndex.ToString() + "/" + _viewModel.Experts.Count.ToString());
                                newProgress = 100 - judgmentShare + (int)(judgmentShare * ((double)processedCount / (double)totalCount));
                                if (newProgress > progress)
                                {
                                    progress = newProgress;
                                    Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
                                }
                            }
                            // Disabled experts still raise processedCount, so progress moves past
                            // them. They write no rows and use no expertNo.
                            processedCount++;
                            if (!expert.Enabled)
                                continue;
                            // Each enabled expert's matrices start at the cursor, which then moves
                            // by the number of rows GenJudgmentReport returns.
                            int expertRows = GenJudgmentReport(expert, expertNo, false, _curRow, _curColumn);
                            _curRow += expertRows;
                            expertNo++;
                        }
                    }
                }
                else if (_viewModel.CurrentExpert != null)
                {
                    // A single decision exports only CurrentExpert and writes nothing when it is
                    // null. Here totalCount is 1, so the progress step stays at 25.
                    _manualReset.WaitOne();
                    if (_workerGenFullData.CancellationPending)
                    {
                        e.Cancel = true;
                        indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                        Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                        Thread.Sleep(300);
                        return;
                    }
                    if (totalCount != 0)
                    {
                        indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportJudgmentMatrices.Caption", "").ToString();
                        Dispatcher?.Invoke(new Action<string>(SetIndicatorText), indicatorText);
                        newProgress = 100 - judgmentShare + (int)(judgmentShare * ((double)processedCount / (double)totalCount));
                        if (newProgress > progress)
                        {
                            progress = newProgress;
                            Dispatcher?.Invoke(new Action<int>(SetProgressValue), progress);
                        }
                    }
                    processedCount++;
                    int expertRows = GenJudgmentReport(_viewModel.CurrentExpert, expertNo, false, _curRow, _curColumn);
                    _curRow += expertRows;
                    expertNo++;
                }
            }

            // This last boundary catches a cancellation requested during the judgment-matrix
            // stage.
            _manualReset.WaitOne();
            if (_workerGenFullData.CancellationPending)
            {
                e.Cancel = true;
                indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
                Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
                Thread.Sleep(300);
                return;
            }
            // On normal completion the end caption is queued asynchronously and the worker sleeps
            // 300 ms. Then ProtectFullReport runs synchronously on the UI thread as the last step.
            indicatorText = GlobalSetting.SaveData.CurrentLanguage.GetXObject("frmSheetView2", "GenReportEnd.Caption", "").ToString();
            Dispatcher?.BeginInvoke(new Action<string>(SetIndicatorText), indicatorText);
            Thread.Sleep(300);
            Dispatcher?.Invoke(new Action(ProtectFullReport));
        }
        #endregion
    }
}
