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
        /// If either matrix bar chart is null, nothing changes, including PaletteMatrixChart.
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
        /// Only the pie and doughnut controls are checked for null, yet all four weight charts are
        /// assigned. If either is null, nothing changes, including PaletteMainChart.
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


        public void ShowLabel(bool isShow)
        {
            FensaZaControlBarVertical.ShowLabel = isShow;
            FensaZaControlBarHorizonal.ShowLabel = isShow;
        }

        public void ShowGrid(bool isShow)
        {
            ChartProp p;

            if (isShow)
            {
                // Vertical bars show horizontal grid lines (Y), horizontal bars show vertical ones
                // (X), so each line runs across the value axis. Each property set is read,
                // changed, and written back, so other settings are kept.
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
        /// Applies to the weight bar charts only; UnSort restores the unsorted order.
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
        /// Each tab is selected in turn before its pie and doughnut charts reset their label
        /// strategy, and the list tab is left selected at the end. Keep this order when adding tabs
        /// or charts.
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
        /// Sets the check boxes to their defaults: labels and grid on, sorting off with descending
        /// preselected. Only the IsChecked values are set here.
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

        public void SetLanguage(string lang)
        {
            this.FensaZaControlPie.SetLanguage(lang);
            this.FensaZaControlDoughnut.SetLanguage(lang);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Label and grid visibility are set once on load so the bar charts start with the same
        /// state as the default check boxes.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            FensaZaControlBarVertical.ShowLabel = true;
            FensaZaControlBarHorizonal.ShowLabel = true;

            ShowLabel(true);
            ShowGrid(true);
        }

        private void OnMatrixFilterBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            this._viewModel.MatrixFilterText = (sender as TextBox).Text;     
        }

        private void OnExpertFilterBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            this._viewModel.ExpertFilterText = (sender as TextBox).Text;
        }

        #endregion
    }
}
