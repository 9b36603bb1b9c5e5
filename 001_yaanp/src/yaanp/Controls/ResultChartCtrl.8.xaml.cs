/*
 * Adjusts the result view's charts and refreshes its judgement-matrix view from a chosen expert's
 * data. The public methods set palettes, labels, grid lines, sorting and language on paired bar,
 * pie and doughnut charts, and reset the tabs and tool checkboxes to defaults. Text typed in the
 * two filter boxes is passed straight to the view model. Given an expert, the matrix view finds
 * the judgement matrix that fits the current matrix info. It then rebinds the header, the matrix
 * list and a weight chart that pairs each lower element's text with its computed weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using FensaZa;
using yaanp.Controls.Models;
using yaanp.Controls.ViewModels;
using System.Windows;
using Telerik.Windows.Controls;

using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        #region Public Methods


        /// <summary>
        /// Applies one palette to all four judgement-matrix charts and stores it in
        /// PaletteMatrixChart; it returns with nothing changed when either matrix bar chart is not
        /// yet available.
        /// </summary>
        public void ChangeMatrixChartPalette(ChartPalette palette)
        {
            if (FensaZaControlBarVerticalMatrix == null || FensaZaControlBarHorizonalMatrix == null)
            {
                return;
            }

            FensaZaControlBarVerticalMatrix.Palette = palette;
            FensaZaControlBarHorizonalMatrix.Palette = palette;

            FensaZaControlPieMatrix.Palette = palette;
            FensaZaControlDoughnutMatrix.Palette = palette;

            this.PaletteMatrixChart = palette;

        }

        /// <summary>
        /// Applies one palette to the four weight charts and stores it in PaletteMainChart; the
        /// early return here depends on the pie and doughnut charts only.
        /// </summary>
        public void ChangeWeightsChartPalette(ChartPalette palette)
        {
            if (FensaZaControlPie == null || FensaZaControlDoughnut == null)
            {
                return;
            }

            FensaZaControlBarVertical.Palette = palette;
            FensaZaControlBarHorizonal.Palette = palette;

            FensaZaControlPie.Palette = palette;
            FensaZaControlDoughnut.Palette = palette;

            this.PaletteMainChart = palette;
        }


        /// <summary>
        /// Toggles value labels on the two weight bar charts only; the pie and doughnut charts are
        /// not touched.
        /// </summary>
        public void ShowLabel(bool isShow)
        {
            FensaZaControlBarVertical.ShowLabel = isShow;
            FensaZaControlBarHorizonal.ShowLabel = isShow;
        }

        /// <summary>
        /// Each bar chart's ChartProperties value is read, its major grid lines are changed, and
        /// the value is assigned back. When shown, the vertical bar chart uses Y lines and the
        /// horizontal one uses X lines.
        /// </summary>
        public void ShowGrid(bool isShow)
        {
            ChartProp p;

            if (isShow)
            {
                p = FensaZaControlBarVertical.ChartProperties;                
                p.MajorLinesVisibility = GridLineVisibility.Y;
                p.MajorLinesVisibility = GridLineVisibility.Y;
                FensaZaControlBarVertical.ChartProperties = p;

                p = FensaZaControlBarHorizonal.ChartProperties;
                p.MajorLinesVisibility = GridLineVisibility.X;
                p.MajorLinesVisibility = GridLineVisibility.X;
                FensaZaControlBarHorizonal.ChartProperties = p;
            }
            else
            {
                p = FensaZaControlBarVertical.ChartProperties;                
                p.MajorLinesVisibility = GridLineVisibility.None;
                p.MajorLinesVisibility = GridLineVisibility.None;
                FensaZaControlBarVertical.ChartProperties = p;

                p = FensaZaControlBarHorizonal.ChartProperties;
                p.MajorLinesVisibility = GridLineVisibility.None;
                p.MajorLinesVisibility = GridLineVisibility.None;
                FensaZaControlBarHorizonal.ChartProperties = p;
            }
        }

        /// <summary>
        /// With isSort true, both weight bar charts sort in the order given by descend; otherwise
        /// NoSort is called on both.
        /// </summary>
        public void Sort(bool isSort, bool descend)
        {
            if (isSort)
            {
                FensaZaControlBarVertical.Sort(descend);
                FensaZaControlBarHorizonal.Sort(descend);
            }
            else
            {
                FensaZaControlBarVertical.NoSort();
                FensaZaControlBarHorizonal.NoSort();
            }
        }

        /// <summary>
        /// Selects the chart tab, then the matrices tab, resetting the label-strategy radio buttons
        /// of the pie and doughnut controls on each. It finishes with TabList selected, so the list
        /// tab is the one shown afterwards.
        /// </summary>
        public void ResetPieAndDoughnutLabelStrategy()
        {
            TabMain.SelectedItem = TabChart;
            FensaZaControlPie.ResetStrategyRadioButton();
            FensaZaControlDoughnut.ResetStrategyRadioButton();

            TabMain.SelectedItem = TabJudgementMatrices;
            FensaZaControlPieMatrix.ResetStrategyRadioButton();
            FensaZaControlDoughnutMatrix.ResetStrategyRadioButton();

            TabMain.SelectedItem = TabList;
        }

        /// <summary>
        /// Restores the default tool states for both the weights and matrix tools: labels and grid
        /// on, sorting off, descending order preselected. Only the checkbox states are set here.
        /// </summary>
        public void ResetChartToolStatus()
        {
            CbWeightsShowLabel.IsChecked = true;
            CbWeightsShowGrid.IsChecked = true;
            CbWeightsSort.IsChecked = false;
            CbWeightsSortDescend.IsChecked = true;

            CbMatrixShowLabel.IsChecked = true;
            CbMatrixShowGrid.IsChecked = true;
            CbMatrixSort.IsChecked = false;
            CbMatrixSortDescend.IsChecked = true;
        }

        /// <summary>
        /// Only the weight pie and doughnut charts are passed the language here.
        /// </summary>
        public void SetLanguage(string lang)
        {
            this.FensaZaControlPie.SetLanguage(lang);
            this.FensaZaControlDoughnut.SetLanguage(lang);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// On load, both weight bar charts get labels and grid lines enabled, matching the checked
        /// states that ResetChartToolStatus sets.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            FensaZaControlBarVertical.ShowLabel = true;
            FensaZaControlBarHorizonal.ShowLabel = true;

            ShowLabel(true);
            ShowGrid(true);
        }

        /// <summary>
        /// Copies the filter text into the view model on each change; the sender is expected to be
        /// the TextBox raising the event.
        /// </summary>
        private void OnMatrixFilterBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            this._viewModel.MatrixFilterText = (sender as TextBox).Text;     
        }

        private void OnExpertFilterBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            this._viewModel.ExpertFilterText = (sender as TextBox).Text;
        }

        #endregion

        /// <summary>
        /// Finds the expert's judgement matrix that matches _currentMatrixInfo and shows it in the
        /// matrix header, list and weight chart. Each failure shows an error box and stops.
        /// </summary>
        void RebindMatrixToMatrixView(Expert expert)
        {
            string title;
            JudgementMatrix tarMatrix;
            bool fundMatrix, isDef = true;
            List<BaseData> datas;

            // A null expert stops here with a message box, before _currentMatrixInfo is read.
            if (expert == null)
            {
                MessageBox.Show("属性框中没有选定专家，请在图论模型编辑器中选取", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Control matrices are searched first and matched on the upper element id only;
            // fundMatrix is set only by a hit here and is passed on to the header text.
            tarMatrix = null;
            fundMatrix = false;
            foreach (JudgementMatrix jm in expert.Matrices.ControlMatrices)
            {
                if (jm.UpperElementId == _currentMatrixInfo.NodeId)
                {
                    tarMatrix = jm;
                    fundMatrix = true;
                    break;
                }
            }

            // Cluster matrices are searched next, again by upper element id alone, and the first
            // match wins.
            if (tarMatrix == null)
            {
                foreach (var item in expert.Matrices.NetworkClusterMatrices)
                {
                    foreach (var jmatrix in item.Matrices)
                    {
                        if (jmatrix.UpperElementId == _currentMatrixInfo.NodeId)
                        {
                            tarMatrix = jmatrix;
                            break;
                        }
                    }
                    if (tarMatrix != null) break;
                }
            }
            // Node matrices must also hold the same lower elements: the counts must be equal and
            // every id in _currentMatrixInfo must appear in the matrix. For current ids {3,5}, a
            // matrix with [5,3] matches, while [3,7] fails on 7.
            if (tarMatrix == null)
            {
                foreach (var item in expert.Matrices.NetworkNodeMatrices)
                {
                    foreach (var jmatrix in item.Matrices)
                    {
                        if (jmatrix.UpperElementId == _currentMatrixInfo.NodeId)
                        {
                            bool flag = true;
                            if (_currentMatrixInfo.LowerElementIds.Count == jmatrix.LowerElementsId.Count)
                            {
                                foreach (var lowerId in _currentMatrixInfo.LowerElementIds)
                                {
                                    if (jmatrix.LowerElementsId.IndexOf(lowerId) >= 0) continue;
                                    else
                                    {
                                        flag = false;
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    tarMatrix = jmatrix;
                                    break;
                                }
                            }
                        }
                    }
                    if (tarMatrix != null) break;
                }
            }

            // The three message boxes end in -1, -2 and -3 to tell apart three cases: no matching
            // matrix, no computed weights, and a weight count that differs from the lower element
            // count.
            if (tarMatrix == null)
            {
                MessageBox.Show("当前判断矩阵中没有选中的矩阵数据-1", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (tarMatrix.CalcResultMatrix?.WeightinessScales == null)
            {
                MessageBox.Show("当前判断矩阵中没有选中的矩阵数据-2", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // isDef is always true here.
            title = GetMatrixHeaderText(true, tarMatrix, fundMatrix, false, isDef);

            _viewModel.SelectedMatrixHeader = title;

            // The list is rebound before the count check below. On a mismatch, the header and list
            // therefore show the new matrix while the weight chart keeps its old data.
            RebindDataToMatrixList(tarMatrix);

            if (tarMatrix.LowerElementsId.Count != tarMatrix.CalcResultMatrix.WeightinessScales.Length)
            {
                MessageBox.Show("当前判断矩阵中没有选中的矩阵数据-3", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            datas = new List<BaseData>();

            // Builds one chart item per lower element, pairing its text with the weight at the
            // same index; the check above keeps that index in range.
            for (int i = 0; i < tarMatrix.LowerElementsId.Count; ++i)
            {
                string label;
                // Any exception while looking up the element's text gives the item an empty label
                // instead of stopping the loop.
                try
                {
                    label = _viewModel.AnpModelData.GetElementById(tarMatrix.LowerElementsId[i]).MainText;
                }
                catch (Exception)
                {
                    label = "";
                }
                
                BaseData jm = new BaseData(label, "", "", tarMatrix.CalcResultMatrix.WeightinessScales[i], -1, null, 0, 0);
                datas.Add(jm);
            }

            RebindDataToMatrixWeightChart(datas);
        }
    }
}
