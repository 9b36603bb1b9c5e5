// Out of the build: members of ResultChartCtrl moved here unchanged. The full-data report (all-data tab, report export)
// takes its texts from GlobalSetting.SaveData.CurrentLanguage.GetXObject, SmartSimTr.Language, StringResources.ID_*,
// YAANP.Util.Diagram.DocumentManager and Project.Instance, which nothing declares; members that only start or call them go with them.


namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// get full data and gen
        /// </summary>
        public void ReGenFullDataView()
        {
            // The full view is rebuilt only when tab index 6 is open and the full data grid has
            // been requested.
            if (_currentTabIndex != 6 || !_genAllDataGrid)
            {
                return;
            }

            // Clears the export settings so the rebuild only refreshes the view and writes no
            // report file.
            _isExportReport = false;
            _filenameExportReport = "";
            _filetypeExportReport = 1;

            StartGenFullData();
        }
    }
}
