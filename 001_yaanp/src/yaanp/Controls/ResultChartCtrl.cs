/*
 * Presents a set of calculated decision-model results in several views: weight charts, a weight
 * list, weights-distribution diagrams, supermatrices, a weight-integration sheet and spreadsheets.
 * The constructor gets the view model from DataContext, binds an initial weight list to the four
 * weight charts and seeds the view model with palette and chart settings. RebindData later
 * replaces every result in one pass. It shows or hides tabs and the expert column by model type
 * and group mode, then attaches each calculated matrix to the matching judgement matrix of the
 * expert being shown. Handlers on the all-data spreadsheet limit which keys and messages reach it,
 * and the checkbox and palette handlers restyle charts after binding.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.GroupDecision;
using AnpLib.JudgementMatrix;
using FensaZa;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Spreadsheet;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.Controls.ViewModels;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl : UserControl
    {
        /// <summary>
        /// 实际用于响应在 SpreadsheetAllData 上键盘按键时的回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SpreadsheetAllDataOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Collects whether any blocked shortcut was pressed, so the event is marked handled in
            // one place at the end; every other key passes through untouched.
            bool isHandled = false;
            // Either Ctrl key counts. The state is read from the keyboard directly rather than
            // from the event's modifiers.
            bool isCtrlPressed = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            // Ctrl+S, N, O, P, V, F and H are each swallowed, so the spreadsheet's own save, new,
            // open, print, paste, find and replace-style commands never run from these keys.
            if (isCtrlPressed && e.Key == Key.S)
            {
                isHandled = true;
            }
            if (isCtrlPressed && e.Key == Key.N)
            {
                isHandled = true;
            }
            if (isCtrlPressed && e.Key == Key.O)
            {
                isHandled = true;
            }
            if (isCtrlPressed && e.Key == Key.P)
            {
                isHandled = true;
            }
            if (isCtrlPressed && e.Key == Key.V)
            {
                isHandled = true;
            }
            if (isCtrlPressed && e.Key == Key.F)
            {
                isHandled = true;
            }
            if (isCtrlPressed && e.Key == Key.H)
            {
                isHandled = true;
            }
            // Delete is blocked with or without Ctrl, so cell contents cannot be cleared from the
            // keyboard.
            if (e.Key == Key.Delete)
            {
                isHandled = true;
            }

            // Setting Handled on the tunnelling PreviewKeyDown stops the key before the
            // spreadsheet's own KeyDown handling sees it.
            if (isHandled)
            {
                e.Handled = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SpreadsheetAllDataOnMessageShowing(object sender, MessageShowingEventArgs e)
        {
            // Two notification types are singled out by their enum values. Only these are
            // suppressed, and all other messages still show.
            const Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType suppressedNotification =
                (Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType)1;
            const Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType otherSuppressedNotification =
                (Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType)34;

            // IsHandled tells the spreadsheet that its message box has been dealt with, so nothing
            // is displayed for these two types.
            if (e.NotificationType == suppressedNotification || e.NotificationType == otherSuppressedNotification)
            {
                e.IsHandled = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ResultChartCtrl(List<BaseData> alternativesWeightResult, ChartPalette palette, ChartProp chartProp)
        {
            // Must run first: the named chart and combo box controls used below do not exist until
            // the XAML is loaded.
            InitializeComponent();
            // Both bar charts start without a horizontal axis title.
            FensaZaControlBarVertical.AxisTitleHorizontal = null;
            FensaZaControlBarHorizonal.AxisTitleHorizontal = null;
            // A null weight list is rejected before any chart is bound. The palette and chart
            // settings, by contrast, fall back to defaults.
            if (alternativesWeightResult == null)
            {
                throw new Exception(Anp.SharedResource.NullParamHit);
            }

            if (palette == null)
            {
                palette = ChartPalettes.Material;
            }
            if (chartProp == null)
            {
                chartProp = new ChartProp();
            }

            FensaZaControlBarVertical.Data = alternativesWeightResult;
            // The four charts take their palette from the current selection of ComboBoxPalette,
            // not from the palette argument. The argument, or its default, goes only to the view
            // model below.
            FensaZaControlBarVertical.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);
            FensaZaControlBarHorizonal.Data = alternativesWeightResult;
            FensaZaControlBarHorizonal.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);
            FensaZaControlPie.Data = alternativesWeightResult;
            FensaZaControlPie.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);
            FensaZaControlDoughnut.Data = alternativesWeightResult;
            FensaZaControlDoughnut.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);

            // Requires the XAML to set DataContext to a ResultChartCtrlViewModel. Otherwise the
            // cast throws. RebindData and RebindDataToMatrixWeightChart rely on this field being
            // set here.
            this._viewModel = (ResultChartCtrlViewModel)this.DataContext;

            this._viewModel.Palette = palette;

            this._viewModel.ChartProperties = chartProp;

            this._viewModel.AlternativesWeightResult = alternativesWeightResult;
        }

        /// <summary>
        /// The core code of the control to reset all memers for showing the result.
        /// </summary>
        /// <param name="pairwiseScaleType">判断矩阵及排序向量将要使用标度的类型（1-9标度还是5、7标度）。</param>
        /// <param name="isGroup">当前处理的案例是否为群组模式。</param>
        /// <param name="currentExpert">如果是个人模式的话，要传入此参数。</param>
        /// <param name="modelType">模型的类型。</param>
        /// <param name="isAvgExpertWeight">平均专家权重。</param>
        /// <param name="ctrlDiagramData">层次控制数据。</param>
        /// <param name="networkDiagramData">网络集数据。</param>
        /// <param name="aggregateAlgorithm">如果是群组模式的话，要传入此参数。</param>
        /// <param name="anpModelData">模型数据。</param>
        /// <param name="alternativesWeightResult">所有要素的权重列表。</param>
        /// <param name="finalMatrices">所有判断矩阵列表。</param>
        /// <param name="finalResultsOfAhp">控制层AHP结果数据。</param>
        /// <param name="idAndWeightPairsOfAhpMatrices">AHP所有判断矩阵权重计算数据。</param>
        /// <param name="experts">如果是群组模式的话，要传入此参数。表示专家列表。</param>
        /// <param name="matricesProcessed">判断矩阵处理过程的中间结果数据列表。</param>
        /// <param name="superMatricesOfNetworks">上级矩阵（Super Matrix）数据。</param>
        /// <param name="relations">用户在控制层创建的所有网络节点间的关系列表。</param>
        /// <param name="formula">整合公式。</param>
        /// <param name="integratedWeights">整合权重列表。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RebindData(PairwiseScale pairwiseScaleType, bool isGroup, Expert currentExpert, ProjectType modelType,
            bool isAvgExpertWeight, string ctrlDiagramData, List<IdTextPair> networkDiagramData, AggregateAlgorithm aggregateAlgorithm
            , AnpModel anpModelData, List<BaseData> alternativesWeightResult, List<JudgementMatrix4Calc> finalMatrices
            , List<AhpResultItem> finalResultsOfAhp, List<IdTextPair> idAndWeightPairsOfAhpMatrices, List<Expert> experts, List<PreprocessedJudgment> matricesProcessed
            , List<SuperMatricesOfNetwork> superMatricesOfNetworks, List<ElementRelation> relations, CtrlCriteriaIntegerFormula formula, List<RelationWeight> integratedWeights)
        {
            // Switches back to the list tab first, so a new result set always opens on the same
            // view.
            this.TabMain.SelectedItem = TabList;
            try
            {
                // The custom style set is reset before each workbook is initialised, so the
                // all-data sheet and the integration sheet each get their own styles. Any failure
                // here is ignored and rebinding carries on.
                yaanp.XlsxHelper.Styles.ResetCustomCellStyles();
                yaanp.XlsxHelper.Styles.InitCellStyles(this.SpreadsheetAllData.Workbook);
            }
            catch (Exception)
            {

            }

            try
            {
                yaanp.XlsxHelper.Styles.ResetCustomCellStyles();
                yaanp.XlsxHelper.Styles.InitCellStyles(this.SpreadsheetWeightIntegration.Workbook);
            }
            catch (Exception)
            {

            }

            // These fields keep the mode of the current result set for later handlers; they are
            // overwritten on every rebind.
            this._isGroup = isGroup;
            this._pairwiseScaleType = pairwiseScaleType;
            this._aggregateAlgorithm = aggregateAlgorithm;
            this._modelType = modelType;

            // Cluster-weight display and grouping by cluster are turned off only for clustering
            // models.
            if (modelType == ProjectType.Clustering)
            {
                ButtonShowWeightsOfCluster.IsEnabled = false;
                ButtonGroupByCluster.IsEnabled = false;
            }
            else
            {
                ButtonShowWeightsOfCluster.IsEnabled = true;
                ButtonGroupByCluster.IsEnabled = true;
            }

            // In group mode the expert column gets a starting width of 239 that the splitter can
            // move between 136 and 399. In single-expert mode it is pinned to zero width and the
            // splitter is hidden.
            if (isGroup)
            {
                this.ColumnExpertList.Width = new GridLength(239);
                ColumnExpertList.MinWidth = 136;
                ColumnExpertList.MaxWidth = 399;
                this.SplitterOfExperts.Visibility = Visibility.Visible;
            }
            else
            {
                this.ColumnExpertList.Width = new GridLength(0);
                this.ColumnExpertList.MinWidth = 0;
                this.ColumnExpertList.MaxWidth = 0;
                this.SplitterOfExperts.Visibility = Visibility.Hidden;
            }

            // Clearing both filter boxes makes the rebuilt lists start unfiltered.
            this.FilterBoxMatrixList.Text = "";
            this.FilterBoxExpertList.Text = "";

            // The bar charts here use the palette chosen in ComboBoxWeightsPalette, whereas the
            // constructor used ComboBoxPalette.
            this.FensaZaControlBarVertical.Data = alternativesWeightResult;
            this.FensaZaControlBarVertical.Palette = ((ChartPalette)this.ComboBoxWeightsPalette.SelectedItem);

            this.FensaZaControlBarHorizonal.Data = alternativesWeightResult;
            this.FensaZaControlBarHorizonal.Palette = ((ChartPalette)this.ComboBoxWeightsPalette.SelectedItem);

            // Pie and doughnut charts get only new data, so they keep whatever palette they
            // already have.
            this.FensaZaControlPie.Data = alternativesWeightResult;

            this.FensaZaControlDoughnut.Data = alternativesWeightResult;

            this._viewModel.AlternativesWeightResult = alternativesWeightResult;
            // Each weight is copied into a RealtimeWeightInfo carrying element and cluster names,
            // both weights and the cluster type. The list view model is built from this copy, not
            // from the original list.
            ObservableCollection<RealtimeWeightInfo> weights = new ObservableCollection<RealtimeWeightInfo>();
            foreach (BaseData weight in alternativesWeightResult)
            {
                var rtWeight = new RealtimeWeightInfo(weight.ElementName, weight.ClusterName, weight.Val, weight.ValOfCluster, 1, weight.ClusterType);
                weights.Add(rtWeight);
            }

            // The list view model takes the current ShowWeightOfClusterColumn setting when it is
            // created, so an existing column choice carries over to the new list.
            ResultListCtrlViewModel resultListCtrlVm = new ResultListCtrlViewModel(weights, _viewModel.ShowWeightOfClusterColumn);

            this._viewModel.ResultListCtrlVm = resultListCtrlVm;

            this._viewModel.PairwiseScaleType = pairwiseScaleType;
            this._viewModel.IsGroup = isGroup;
            this._viewModel.ModelType = modelType;
            this._viewModel.IsAvgExpertWeight = isAvgExpertWeight;

            this._viewModel.AggregateAlgorithmOfGroup = aggregateAlgorithm;
            this._viewModel.AnpModelData = anpModelData;
            this._viewModel.ResultMatrices = finalMatrices;
            this._viewModel.FinalResultsOfAhp = finalResultsOfAhp;
            this._viewModel.IdAndWeightPairsOfAhpMatrices = idAndWeightPairsOfAhpMatrices;
            this._viewModel.MatricesProcessed = matricesProcessed;
            this._viewModel.SuperMatricesOfNetworks = superMatricesOfNetworks;
            this._viewModel.Relations = relations;
            this._viewModel.Formula = formula;
            this._viewModel.IntegratedWeights = integratedWeights;

            this._viewModel.CtrlDiagramData = ctrlDiagramData;
            this._viewModel.NetworkDiagramData = networkDiagramData;

            // Every id in networkDiagramData becomes a visible expanding node of the distribution
            // diagram. A null networkDiagramData would throw here.
            List<string> visibleIdsOfExpandingNodes = new List<string>();
            foreach (IdTextPair pair in networkDiagramData)
            {
                visibleIdsOfExpandingNodes.Add(pair.Id);
            }

            // Decides how many control-layer diagrams the distribution view sets up. Clustering
            // gives 1 and SimpleAhp gives 0. AnP and ANnP give 1 only when the model has at least
            // one control-layer element. Any other type stays 0. For example, an AnP model with an
            // empty CtrlLayerElements list gives 0.
            int nNetworks = 0;
            if (modelType == ProjectType.Clustering)
            {
                nNetworks = 1;
            }
            if (modelType == ProjectType.SimpleAhp)
            {
                nNetworks = 0;
            }
            if (modelType == ProjectType.ANnP)
            {
                if (this._viewModel.AnpModelData.CtrlLayerElements != null)
                {
                    if (this._viewModel.AnpModelData.CtrlLayerElements.Count > 0)
                    {
                        nNetworks = 1;
                    }
                    else
                    {
                        nNetworks = 0;
                    }
                }
                else
                {
                    nNetworks = 0;
                }
            }
            if (modelType == ProjectType.AnP)
            {
                if (this._viewModel.AnpModelData.CtrlLayerElements != null)
                {
                    if (this._viewModel.AnpModelData.CtrlLayerElements.Count > 0)
                    {
                        nNetworks = 1;
                    }
                    else
                    {
                        nNetworks = 0;
                    }

                }
                else
                {
                    nNetworks = 0;
                }
            }

            // The diagrams are initialised before the id/weight pairs are cleared and new data is
            // assigned.
            WeightsDistribution.InitDiagrams(nNetworks, visibleIdsOfExpandingNodes);
            WeightsDistribution.IdAndWeightPairs4WeightDistrobutionDia.Clear();

            // Control-layer data (AHP weights and the control diagram) is passed only when there
            // is a control diagram and at least one control-layer element. Otherwise both are set
            // to null, while supermatrices and network diagram data are passed either way.
            if (ctrlDiagramData != null && this._viewModel.AnpModelData.CtrlLayerElements != null && this._viewModel.AnpModelData.CtrlLayerElements.Count > 0)
            {
                WeightsDistribution.WeightsOfAhp = idAndWeightPairsOfAhpMatrices;
                WeightsDistribution.SuperMatricesOfNetworks = superMatricesOfNetworks;
                WeightsDistribution.CtrlLayerDiagramData = ctrlDiagramData;
                WeightsDistribution.NetworkLayersDiagramData = networkDiagramData;
            }
            else
            {
                WeightsDistribution.WeightsOfAhp = null;
                WeightsDistribution.SuperMatricesOfNetworks = superMatricesOfNetworks;
                WeightsDistribution.CtrlLayerDiagramData = null;
                WeightsDistribution.NetworkLayersDiagramData = networkDiagramData;
            }

            // Counts networks with at least one node. Networks whose Nodes is null or empty are
            // skipped.
            int nNetworksHasElements = 0;
            foreach (AnpNetwork network in _viewModel.AnpModelData.Networks)
            {
                if (network.Nodes != null && network.Nodes.Count > 0)
                {
                    nNetworksHasElements++;
                }
            }

            // Weight integration is shown and generated only for models other than clustering and
            // SimpleAhp that have more than one non-empty network. For example, three networks
            // with one of them empty give a count of 2, so the tab is shown.
            if (modelType != ProjectType.Clustering && modelType != ProjectType.SimpleAhp && nNetworksHasElements > 1)
            {
                TabWeightIntegration.Visibility = Visibility.Visible;
                GenIntegrationData(finalResultsOfAhp, superMatricesOfNetworks, relations, formula, integratedWeights);
            }
            else
            {
                TabWeightIntegration.Visibility = Visibility.Collapsed;
            }

            // Picks the expert whose judgement matrices receive the calculated matrices. In single
            // mode this is the current expert.
            Expert expertAggr = null;
            if (isGroup)
            {
                if (experts != null)
                {
                    // In group mode a clone of the first expert is made and given the name "x" and
                    // id "-1", then kept in _expertAggr. An empty experts list would throw here.
                    expertAggr = experts[0].Clone();
                    expertAggr.Name = "x";
                    expertAggr.Id = "-1";

                    _expertAggr = expertAggr;
                }
            }
            else
            {
                expertAggr = currentExpert;
            }

            // Each calculated matrix is matched to a judgement matrix in three stages: control
            // matrices, then cluster matrices of each network, then node matrices. Each later
            // stage runs only when the earlier ones found nothing.
            foreach (JudgementMatrix4Calc matrix in this._viewModel.ResultMatrices)
            {
                bool foundMatrix = false;

                // Control and cluster matrices are matched on the upper element id alone.
                foreach (JudgementMatrix mat in expertAggr.Matrices.ControlMatrices)
                {
                    if (matrix.UpperElementID.Equals(mat.UpperElementId))
                    {
                        mat.CalcResultMatrix = matrix;
                        foundMatrix = true;
                        break;
                    }
                }

                if (!foundMatrix)
                {
                    foreach (JudgementMatricesOfANetwork ClusterMatrices in expertAggr.Matrices.NetworkClusterMatrices)
                    {
                        foreach (JudgementMatrix mat in ClusterMatrices.Matrices)
                        {
                            if (matrix.UpperElementID.Equals(mat.UpperElementId))
                            {
                                mat.CalcResultMatrix = matrix;
                                foundMatrix = true;
                                break;
                            }
                        }
                    }
                }

                if (!foundMatrix)
                {
                    // Node matrices can share an upper element, so these also require the same set
                    // of lower elements.
                    foreach (JudgementMatricesOfANetwork NodeMatrices in expertAggr.Matrices.NetworkNodeMatrices)
                    {
                        foreach (JudgementMatrix mat in NodeMatrices.Matrices)
                        {
                            // The counts must agree and every lower id of the calculated matrix
                            // must occur in the judgement matrix, in any order. For example,
                            // {a,b,c} matches {c,a,b}, but {a,b,d} does not.
                            if (matrix.UpperElementID.Equals(mat.UpperElementId) && matrix.LowerElementsId.Length == mat.LowerElementsId.Count)
                            {
                                bool foundLowerElements = true;
                                for (int i = 0; i < matrix.LowerElementsId.Length; i++)
                                {
                                    int j = mat.LowerElementsId.IndexOf(matrix.LowerElementsId[i]);
                                    if (j < 0)
                                    {
                                        foundLowerElements = false;
                                        break;
                                    }
                                }

                                if (foundLowerElements)
                                {
                                    mat.CalcResultMatrix = matrix;
                                    foundMatrix = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // One unmatched matrix stops the rebind with an error message. Expert selection,
                // list selection, the supermatrix tab and the all-data flag below are then left as
                // they were.
                if (!foundMatrix)
                {
                    MessageBox.Show(Anp.SharedResource.NoCalcResultMatrixFound, Anp.SharedResource.Warning, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // Group mode hands the view model the full expert list and keeps its first ExpertInfos
            // entry as the current expert info.
            if (isGroup)
            {
                this._viewModel.Experts = experts;
                this._currentExpertInfo = this._viewModel.ExpertInfos[0];
            }
            else
            {
                this._viewModel.CurrentExpert = currentExpert;
            }

            // Selecting the first entry gives each list a starting selection. Empty lists are left
            // without one.
            if (ListBoxExperts.Items.Count > 0)
            {
                this.ListBoxExperts.SelectedItem = this.ListBoxExperts.Items[0];
            }

            if (ListBoxMatrices.Items.Count > 0)
            {
                this.ListBoxMatrices.SelectedItem = this.ListBoxMatrices.Items[0];
            }

            // Supermatrices are shown for every model type except clustering. The model is handed
            // to the supermatrix control before its data is rebound.
            if (modelType != ProjectType.Clustering)
            {
                TabSuperMatrices.Visibility = System.Windows.Visibility.Visible;
                this.SupermatrixCtrlMain.AnpModel = this._viewModel.AnpModelData;
                RebindDataToSupermatrix(this._viewModel.SuperMatricesOfNetworks);
            }
            else
            {
                TabSuperMatrices.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The results are bound: opening the all-data tab builds its sheet from them.
            _genAllDataGrid = true;
        }

        /// <summary>
        /// Rebind data to matrix weight chart.
        /// </summary>
        /// <param name="weightsResult">Weights result.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RebindDataToMatrixWeightChart(List<BaseData> weightsResult)
        {
            // The four matrix charts all show the same weights and take the palette currently
            // selected in ComboBoxPalette.
            this.FensaZaControlBarVerticalMatrix.Data = weightsResult;
            this.FensaZaControlBarVerticalMatrix.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);

            this.FensaZaControlBarHorizonalMatrix.Data = weightsResult;
            this.FensaZaControlBarHorizonalMatrix.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);

            this.FensaZaControlPieMatrix.Data = weightsResult;
            this.FensaZaControlPieMatrix.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);

            this.FensaZaControlDoughnutMatrix.Data = weightsResult;
            this.FensaZaControlDoughnutMatrix.Palette = ((ChartPalette)this.ComboBoxPalette.SelectedItem);


            // The view model keeps the same list as the charts, so both views describe the same
            // matrix.
            this._viewModel.WeightsResultOfMatrix = weightsResult;
        }

        /// <summary>
        /// Rebind data to supermatrix.
        /// </summary>
        /// <param name="supermatrices">Supermatrices.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RebindDataToSupermatrix(List<SuperMatricesOfNetwork> supermatrices)
        {
            // Forwards the list unchanged. The supermatrix control's AnpModel is set beforehand in
            // RebindData.
            SupermatrixCtrlMain.RebindData(supermatrices);
        }

        /// <summary>
        /// The callback for selection changed event of the chart's color paletter for the matrix.the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ComboBox_MatrixChartPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The type checks skip events whose sender is not a combo box or whose selection is
            // not a palette, such as a cleared selection.
            if (sender is ComboBox)
            {
                ComboBox comboBox = (ComboBox)sender;
                if (comboBox.SelectedItem is ChartPalette)
                {
                    ChartPalette chartPalette = (ChartPalette)comboBox.SelectedItem;
                    ChangeMatrixChartPalette(chartPalette);
                }
            }
        }

        /// <summary>
        /// The callback for selection changed event of the chart's color paletter for weights.the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ComboBox_WeightChartPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as the matrix handler, but the chosen palette goes to the weight charts
            // instead.
            if (sender is ComboBox)
            {
                ComboBox comboBox = (ComboBox)sender;
                if (comboBox.SelectedItem is ChartPalette)
                {
                    ChartPalette chartPalette = (ChartPalette)comboBox.SelectedItem;
                    ChangeWeightsChartPalette(chartPalette);
                }
            }
        }

        /// <summary>
        /// Callback for click event of the checkbox for showing label in the weights bar chart.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CbWeightsShowLabel_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so an indeterminate state counts as unchecked and hides the
            // labels. Only the two bar charts are affected.
            if (CbWeightsShowLabel.IsChecked == true)
            {
                FensaZaControlBarVertical.ShowLabel = true;
                FensaZaControlBarHorizonal.ShowLabel = true;
            }
            else
            {
                FensaZaControlBarVertical.ShowLabel = false;
                FensaZaControlBarHorizonal.ShowLabel = false;
            }
        }

        /// <summary>
        /// Callback for click event of the checkbox for showing grid in the weights bar chart.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CbWeightsShowGrid_Click(object sender, RoutedEventArgs e)
        {
            // Gridlines follow the value axis of each chart: Y lines for the vertical bar chart
            // and X lines for the horizontal one.
            if (CbWeightsShowGrid.IsChecked == true)
            {
                // The settings object is read, changed and assigned back through the
                // ChartProperties setter rather than only changed in place.
                ChartProp chartPropVertical = FensaZaControlBarVertical.ChartProperties;
                chartPropVertical.MajorLinesVisibility = GridLineVisibility.Y;
                FensaZaControlBarVertical.ChartProperties = chartPropVertical;

                ChartProp chartPropHorizonal = FensaZaControlBarHorizonal.ChartProperties;
                chartPropHorizonal.MajorLinesVisibility = GridLineVisibility.X;
                FensaZaControlBarHorizonal.ChartProperties = chartPropHorizonal;
            }
            else
            {
                // Unchecked, or indeterminate, turns the major gridlines off on both bar charts.
                ChartProp chartPropVertical = FensaZaControlBarVertical.ChartProperties;
                chartPropVertical.MajorLinesVisibility = GridLineVisibility.None;
                FensaZaControlBarVertical.ChartProperties = chartPropVertical;

                ChartProp chartPropHorizonal = FensaZaControlBarHorizonal.ChartProperties;
                chartPropHorizonal.MajorLinesVisibility = GridLineVisibility.None;
                FensaZaControlBarHorizonal.ChartProperties = chartPropHorizonal;
            }
        }
    }
}
