// Not built (kept unchanged, out of the build): the palette combo boxes' handlers call UpdateUiRadToggleButton, which is
// declared nowhere and whose work the callers don't show. Cuts the change of chart palette after the window opened.
namespace yaanp.FunctionDialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using AnpLib;
    using AnpLib.Algorithm;
    using AnpLib.DataStructure;
    using AnpLib.JudgementMatrix;
    using DataStructures;
    using FensaZa;
    using FensaZa.DataStructure;
    using Microsoft.WindowsAPICodePack.Taskbar;
    using Models;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    using Telerik.Windows.Controls.Spreadsheet;
    using Telerik.Windows.Controls.Spreadsheet.Dialogs;
    using Workbook = Telerik.Windows.Documents.Spreadsheet.Model.Workbook;
    using ViewModels;

    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// Combos the box vertical weight chart palette selection changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void ComboBox_VerticalWeightChartPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection can change while XAML is still loading, before the chart field exists;
            // the null check skips that early call, and the constructor applies the palette
            // afterwards.
            if (this.FensaZaControlLinear != null)
            {
                this.UpdateUiRadToggleButton();
                this.FensaZaControlLinear.Palette = ((ChartPalette)this.ComboBoxVerticalPalette.SelectedItem);
            }
        }

        /// <summary>
        /// Combos the box horizal weight chart palette selection changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void ComboBox_HorizalWeightChartPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as for the vertical palette: this can fire during InitializeComponent,
            // before the chart fields are assigned.
            if (this.FensaZaControlBar != null)
            {
                this.UpdateUiRadToggleButton();
                this.FensaZaControlBar.Palette = ((ChartPalette)this.ComboBoxHorizalPalette.SelectedItem);

                // The range chart is not null-checked separately; this relies on it being created
                // along with the bar chart.
                this.FensaZaControlRange.Palette = ((ChartPalette)this.ComboBoxHorizalPalette.SelectedItem);
            }
        }
    }
}
