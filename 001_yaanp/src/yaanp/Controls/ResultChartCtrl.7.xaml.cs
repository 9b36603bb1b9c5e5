/*
 * Handles the checkbox, button and tab events of a result chart view. The sort checkboxes come in
 * pairs: the main box switches sorting on or off, and the descend box picks the direction. Each
 * pair always drives a vertical and a horizontal bar chart together. SaveChartToPng asks for a PNG
 * path, exports whichever chart tile is visible on tab 1 or tab 4, and returns that tile's header.
 * Changing tabs records the new index, resets the pie and doughnut strategy choices, and on tab 6
 * can start generating the full data.
 */
using System;
using System.Data;
using System.Windows;
using Microsoft.Win32;
using yaanp.UiUtilities;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Checking the main box also checks the descend box, so sorting starts out descending.
        /// Unchecking it clears the descend box and returns both charts to their unsorted order
        /// through NoSort.
        /// </summary>
        private void CbWeightsSort_Click(object sender, RoutedEventArgs e)
        {
            if (this.CbWeightsSort.IsChecked == true)
            {
                this.CbWeightsSortDescend.IsChecked = true;
                this.FensaZaControlBarVertical.Sort(this.CbWeightsSortDescend.IsChecked);
                this.FensaZaControlBarHorizonal.Sort(this.CbWeightsSortDescend.IsChecked);
            }
            else
            {
                this.CbWeightsSortDescend.IsChecked = false;
                this.FensaZaControlBarVertical.NoSort();
                this.FensaZaControlBarHorizonal.NoSort();
            }
        }

        /// <summary>
        /// Passes the nullable state of the descend box straight to both charts. It does not read
        /// CbWeightsSort, so clicking this box sorts both charts even while the main box is
        /// unchecked.
        /// </summary>
        private void CbWeightsSortDescend_Click(object sender, RoutedEventArgs e)
        {
            this.FensaZaControlBarVertical.Sort(this.CbWeightsSortDescend.IsChecked);
            this.FensaZaControlBarHorizonal.Sort(this.CbWeightsSortDescend.IsChecked);
        }

        /// <summary>
        /// Same pairing rule as the weights sort, applied to the two matrix bar charts.
        /// </summary>
        private void CbMatrixSort_Click(object sender, RoutedEventArgs e)
        {
            if (this.CbMatrixSort.IsChecked == true)
            {
                this.CbMatrixSortDescend.IsChecked = true;
                this.FensaZaControlBarVerticalMatrix.Sort(this.CbMatrixSortDescend.IsChecked);
                this.FensaZaControlBarHorizonalMatrix.Sort(this.CbMatrixSortDescend.IsChecked);
            }
            else
            {
                this.CbMatrixSortDescend.IsChecked = false;
                this.FensaZaControlBarVerticalMatrix.NoSort();
                this.FensaZaControlBarHorizonalMatrix.NoSort();
            }
        }

        private void CbMatrixSortDescend_Click(object sender, RoutedEventArgs e)
        {
            this.FensaZaControlBarVerticalMatrix.Sort(this.CbMatrixSortDescend.IsChecked);
            this.FensaZaControlBarHorizonalMatrix.Sort(this.CbMatrixSortDescend.IsChecked);
        }

        //显示数据标签
        private void CbMatrixShowLabel_Click(object sender, RoutedEventArgs e)
        {
            // Both matrix bar charts always get the same label state.
            if (this.CbMatrixShowLabel.IsChecked == true)
            {
                this.FensaZaControlBarVerticalMatrix.ShowLabel = true;
                this.FensaZaControlBarHorizonalMatrix.ShowLabel = true;
            }
            else
            {
                this.FensaZaControlBarVerticalMatrix.ShowLabel = false;
                this.FensaZaControlBarHorizonalMatrix.ShowLabel = false;
            }
        }

        //是否显示网格线
        private void CbMatrixShowGrid_Click(object sender, RoutedEventArgs e)
        {
            if (this.CbMatrixShowGrid.IsChecked == true)
            {
                // The properties object is read, changed and assigned back, so the change goes
                // through the ChartProperties setter rather than only being made on a fetched
                // copy. The vertical chart gets lines along Y and the horizontal chart along X.
                var propR = this.FensaZaControlBarVerticalMatrix.ChartProperties;
                propR.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.Y;
                this.FensaZaControlBarVerticalMatrix.ChartProperties = propR;
                var propL = this.FensaZaControlBarHorizonalMatrix.ChartProperties;
                propL.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.X;
                this.FensaZaControlBarHorizonalMatrix.ChartProperties = propL;
            }
            else
            {
                // Unchecking turns the major grid lines off on both matrix bar charts.
                var propR = this.FensaZaControlBarVerticalMatrix.ChartProperties;
                propR.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.None;
                this.FensaZaControlBarVerticalMatrix.ChartProperties = propR;
                var propL = this.FensaZaControlBarHorizonalMatrix.ChartProperties;
                propL.MajorLinesVisibility = Telerik.Windows.Controls.ChartView.GridLineVisibility.None;
                this.FensaZaControlBarHorizonalMatrix.ChartProperties = propL;
            }
        }

        #region 导出报表

        /// <summary>
        /// 保存文件按钮
        /// </summary>
        private void BnSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            // The header string returned by SaveChartToPng is not used here.
            this.SaveChartToPng();
        }

        /// <summary>
        /// 存储Chart到Png
        /// </summary>
        /// <returns></returns>
        public string SaveChartToPng()
        {
            #region 选择文件名

            // Tabs 0, 2, 3, 5 and 6 are refused before any dialog appears: an error box is shown
            // and null is returned. Any other index, including 1 and 4, goes on to the save
            // dialog.
            if (TabMain.SelectedIndex == 0 || TabMain.SelectedIndex == 2 || TabMain.SelectedIndex == 3 ||
                TabMain.SelectedIndex == 5 || TabMain.SelectedIndex == 6)
            {
                var title = Application.Current.Resources["AnpFuncSaveAsAllChartsTitle"].ToString();
                MessageBox.Show(Application.Current.Resources["AnpFuncSelectFloderFailed"].ToString(),
                    title, MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }

            var defaultName = Application.Current.Resources["AnpFuncFloderDefaultName"].ToString();
            // The dialog only offers .png files and starts from a default name taken from the
            // application resources.
            var sfd = new SaveFileDialog();
            sfd.DefaultExt = ".png";
            sfd.FileName = defaultName;
            sfd.Filter = "PNG (*.png)|*.png";

            // ShowDialog returns a nullable bool, so cancelling or closing the dialog (false or
            // null) returns null and nothing is written.
            if (sfd.ShowDialog() != true)
            {
                return null;
            }
            var fileName = sfd.FileName;

            #endregion 选择文件名

            #region

            // rtnStr carries the header of the exported tile back to the caller, and saved records
            // whether an export actually ran.
            string rtnStr = null;
            bool saved = false;

            try
            {
                // Within the tab, the tiles are checked in a fixed order: bar, belt, pie, then
                // doughnut. Only the first visible one is exported, and its header is returned.
                // For example, if both the bar and pie tiles are visible, only the vertical bar
                // chart is written.
                if (TabMain.SelectedIndex == 1)
                {
                    if (TileBar.Visibility == Visibility.Visible)
                    {
                        rtnStr = TileBar.Header.ToString();
                        FensaZaControlBarVertical.ExportToPng(fileName);
                        saved = true;
                    }
                    else if (TileBelt.Visibility == Visibility.Visible)
                    {
                        rtnStr = TileBelt.Header.ToString();
                        FensaZaControlBarHorizonal.ExportToPng(fileName);
                        saved = true;
                    }
                    else if (TilePie.Visibility == Visibility.Visible)
                    {
                        rtnStr = TilePie.Header.ToString();
                        FensaZaControlPie.ExportToPng(fileName);
                        saved = true;
                    }
                    else if (TileDoughnut.Visibility == Visibility.Visible)
                    {
                        rtnStr = TileDoughnut.Header.ToString();
                        FensaZaControlDoughnut.ExportToPng(fileName);
                        saved = true;
                    }
                    else
                    {
                        // No visible tile means no export: an error box is shown and null is
                        // returned, even though the user has already picked a file name.
                        var title = Application.Current.Resources["AnpFuncSaveAsAllChartsTitle"].ToString();
                        MessageBox.Show(Application.Current.Resources["AnpFuncSelectFloderFailed"].ToString(),
                            title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }
                }
                else if (TabMain.SelectedIndex == 4)
                {
                    // Same first-visible-wins order as tab 1, but using the matrix tiles and their
                    // charts.
                    if (TileBarMatrix.Visibility == Visibility.Visible)
                    {
                        rtnStr = TileBarMatrix.Header.ToString();
                        FensaZaControlBarVerticalMatrix.ExportToPng(fileName);
                        saved = true;
                    }
                    else if (TileBeltMatrix.Visibility == Visibility.Visible)
                    {
                        rtnStr = TileBeltMatrix.Header.ToString();
                        FensaZaControlBarHorizonalMatrix.ExportToPng(fileName);
                        saved = true;
                    }
                    else if (TilePieMatrix.Visibility == Visibility.Visible)
                    {
                        rtnStr = TilePieMatrix.Header.ToString();
                        FensaZaControlPieMatrix.ExportToPng(fileName);
                        saved = true;
                    }
                    else if (TileDoughnutMatrix.Visibility == Visibility.Visible)
                    {
                        rtnStr = TileDoughnutMatrix.Header.ToString();
                        FensaZaControlDoughnutMatrix.ExportToPng(fileName);
                        saved = true;
                    }
                    else
                    {
                        var title = Application.Current.Resources["AnpFuncSaveAsAllChartsTitle"].ToString();
                        MessageBox.Show(Application.Current.Resources["AnpFuncSelectFloderFailed"].ToString(),
                            title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from reading a header or from exporting is shown together with its
                // full text, and null is returned. In that case no success alert appears.
                var errTitle = Application.Current.Resources["ErrWindowsTitle"].ToString();
                var errMsg = Application.Current.Resources["AnpFuncFailedWithErrorMsg"].ToString();
                var errDetail = Application.Current.Resources["AnpFuncErrorDetail"].ToString();
                MessageBox.Show(errMsg + ":    \r\n" + errDetail + ":    \r\n" + e.ToString(), errTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }

            // saved is still false only when the tab index passed the first check without being 1
            // or 4, for example 7 or -1. rtnStr is then still null, so the method returns null
            // silently.
            if (!saved)
            {
                return rtnStr;
            }

            var alertTitle = Application.Current.Resources["AnpFuncSaveAsAllChartsTitle"].ToString();
            var successMsg = Application.Current.Resources["AnpFuncSaveChartSucceed"].ToString();
            var fileNameLabel = Application.Current.Resources["AnpFuncFileName"].ToString();
            // The success alert shows the message, a file name label and the full chosen path.
            yaanp.UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, successMsg + fileNameLabel + fileName, 5000, null,
                yaanp.UiUtilities.MessageLevel.Information, true, true, null,
                default(Telerik.Windows.Controls.AlertScreenPosition));
            #endregion
            return rtnStr;
        }


        #endregion


        private void RadTabControlBase_OnSelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // The stored index is updated first, so the checks below and any handler of
            // OnSelectedTabChanged see the new tab. The same index is passed for both arguments.
            this._currentTabIndex = TabMain.SelectedIndex;
            this.OnSelectedTabChanged(TabMain.SelectedIndex, TabMain.SelectedIndex);

            #region 换标签页的时候重置饼状图

            if (this._currentTabIndex == 1)
            {
                // Entering tab 1 resets the strategy radio buttons of its pie and doughnut charts.
                this.FensaZaControlPie.ResetStrategyRadioButton();
                this.FensaZaControlDoughnut.ResetStrategyRadioButton();
            }

            if (this._currentTabIndex == 4)
            {
                // A full garbage collection is forced each time tab 4 is selected, before its pie
                // and doughnut strategy choices are reset.
                GC.Collect();
                this.FensaZaControlPieMatrix.ResetStrategyRadioButton();
                this.FensaZaControlDoughnutMatrix.ResetStrategyRadioButton();
            }

            #endregion

            //触发报告导出
            if (this._currentTabIndex == 6 && this._genAllDataGrid)
            {
                // Entering tab 6 while _genAllDataGrid is set clears the report export settings
                // (not exporting, empty file name, type 1) before StartGenFullData runs, so any
                // export request set earlier is dropped.
                this._isExportReport = false;
                this._filenameExportReport = "";
                this._filetypeExportReport = 1;
                this.StartGenFullData();
            }
        }
    }
}
