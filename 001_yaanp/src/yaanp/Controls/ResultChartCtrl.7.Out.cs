// Out of the build: members of ResultChartCtrl moved here unchanged. The full-data report (all-data tab, report export)
// takes its texts from GlobalSetting.SaveData.CurrentLanguage.GetXObject, SmartSimTr.Language, StringResources.ID_*,
// YAANP.Util.Diagram.DocumentManager and Project.Instance, which nothing declares; members that only start or call them go with them.
using System;
using System.Data;
using System.Windows;
using Microsoft.Win32;
using yaanp.UiUtilities;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
        private void RadTabControlBase_OnSelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // The index is stored before the change handler runs, so code that reads
            // _currentTabIndex during that handler already sees the new tab.
            this._currentTabIndex = TabMain.SelectedIndex;
            this.OnSelectedTabChanged(TabMain.SelectedIndex, TabMain.SelectedIndex);

            #region 换标签页的时候重置饼状图

            // Pie and doughnut charts are reset whenever their tab is entered, so they always
            // start from their initial state rather than the state left on the previous visit.
            if (this._currentTabIndex == 1)
            {
                this.FensaZaControlPie.Reset();
                this.FensaZaControlDoughnut.Reset();
            }

            if (this._currentTabIndex == 4)
            {
                // A full garbage collection runs before the matrix pie and doughnut charts are
                // rebuilt on entering tab 4.
                GC.Collect();
                this.FensaZaControlPieMatrix.Reset();
                this.FensaZaControlDoughnutMatrix.Reset();
            }

            #endregion

            //触发报告导出
            if (this._currentTabIndex == 6 && this._genAllDataGrid)
            {
                this._isExportReport = false;
                this._filenameExportReport = "";
                this._filetypeExportReport = 1;
                this.StartGenFullData();
            }
        }
    }
}
