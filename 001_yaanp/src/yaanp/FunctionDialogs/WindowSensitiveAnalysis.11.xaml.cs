using System;
using System.Collections.Generic;
using System.IO;
using AnpLib;
using FensaZa.DataStructure;
using Microsoft.Win32;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.DataStructures;
using yaanp.XlsxHelper;
using Worksheet = Telerik.Windows.Documents.Spreadsheet.Model.Worksheet;
using System.Windows;
using System.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    public partial class WindowSensitiveAnalysis
    {
        private void CbWeightsSort_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit true turns sorting on. Descending
            // order only applies while sorting is on, so its checkbox is disabled otherwise.
            if (CbWeightsSort.IsChecked == true)
            {
                CbWeightsSortDescend.IsEnabled = true;
                // The bar and range charts are sorted together so their orders stay aligned.
                FensaZaControlBar.Sort(CbWeightsSortDescend.IsChecked);
                FensaZaControlRange.Sort(CbWeightsSortDescend.IsChecked);
            }
            else
            {
                CbWeightsSortDescend.IsEnabled = false;
                FensaZaControlBar.NoSort();
                FensaZaControlRange.NoSort();
            }
        }

        /// <summary>
        /// Passes the checkbox's current state straight to both charts. This assumes the handler
        /// only runs while sorting is enabled, since the checkbox is disabled otherwise.
        /// </summary>
        private void CbWeightsSortDescend_Click(object sender, RoutedEventArgs e)
        {
            FensaZaControlBar.Sort(CbWeightsSortDescend.IsChecked);
            FensaZaControlRange.Sort(CbWeightsSortDescend.IsChecked);
        }

        private void TabControlHorizon_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Tab 0 enables every control. Tab 1 disables only the label toggle. Tab 2 disables
            // the chart controls and save and enables data export. Tabs 0 and 1 leave
            // ButtonExportData in whatever state it was last set to.
            if (TabControlHorizon.SelectedIndex == 0)
            {
                CbWeightsSortDescend.IsEnabled = true;
                CbWeightsSort.IsEnabled = true;
                CbWeightsShowLabel.IsEnabled = true;
                CbWeightsShowGrid.IsEnabled = true;
                BnHorizalSaveToFile.IsEnabled = true;
                ComboBoxHorizalPalette.IsEnabled = true;
            }
            else if (TabControlHorizon.SelectedIndex == 1)
            {
                CbWeightsSortDescend.IsEnabled = true;
                CbWeightsSort.IsEnabled = true;
                CbWeightsShowLabel.IsEnabled = false;
                CbWeightsShowGrid.IsEnabled = true;
                ComboBoxHorizalPalette.IsEnabled = true;
                BnHorizalSaveToFile.IsEnabled = true;
            }
            else if (TabControlHorizon.SelectedIndex == 2)
            {
                CbWeightsSortDescend.IsEnabled = false;
                CbWeightsSort.IsEnabled = false;
                CbWeightsShowLabel.IsEnabled = false;
                CbWeightsShowGrid.IsEnabled = false;
                BnHorizalSaveToFile.IsEnabled = false;
                ButtonExportData.IsEnabled = true;
                ComboBoxHorizalPalette.IsEnabled = false;
            }
        }

        private void BaseScaleClicked(object sender, RoutedEventArgs e)
        {
            var windowSensitiveAnalysisBaseScaleInformation = new WindowSensitiveAnalysisBaseScaleInformation();
            windowSensitiveAnalysisBaseScaleInformation.Owner = this;
            windowSensitiveAnalysisBaseScaleInformation.ShowDialog();
        }


    }
}
