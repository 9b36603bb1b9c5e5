using System;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Utilities;
using Caliburn.Micro;
using LicenseHelper;
using FensaZa;
using Telerik.Windows.Controls;
using Screen = Caliburn.Micro.Screen;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.Utilities;
using yaanp.Views;
using MenuItem = Telerik.Windows.Controls.RadMenuItem;
using MessageBox = Telerik.Windows.Controls.RadWindow;
using Size = System.Windows.Size;
using Telerik.Documents.SpreadsheetStreaming;
using Microsoft.WindowsAPICodePack.Dialogs;

#pragma warning disable 169

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        public void StartWizard()
        {
            // Show window for user selection
            WindowStartWizard window = new WindowStartWizard(ColorOfAccentBrush);
            window.ShowOnCenter(AppWindowMain);
            var resultDialog = window.ShowDialog();
            var resultBool = true;
            // A cancelled or closed wizard returns null or false; only an explicit true continues.
            if (resultDialog != resultBool)
                return;

            // Only one scale flag is set here and none are cleared, so these flags reflect the
            // wizard choice only if they were all false beforehand.
            switch (window.ScaleType)
            {
                case AnpLib.JudgementMatrix.ScaleType.Ratio:
                    Scale19Checked = true;
                    break;
                case AnpLib.JudgementMatrix.ScaleType.StandardOne_Five_Nine:
                    Scale15Checked = true;
                    break;
                case AnpLib.JudgementMatrix.ScaleType.HalfStep_One_Three:
                    Scale13Checked = true;
                    break;
                case AnpLib.JudgementMatrix.ScaleType.One_Two_Three_Four_Five:
                    Scale12Checked = true;
                    break;
                // Scale types not listed fall back to the ratio scale.
                default:
                    Scale19Checked = true;
                    break;
            }

            switch (window.Selection)
            {
                case StartWizardSelection.NewAhp:
                    NewAhp();
                    return;
                case StartWizardSelection.NewFullAnp:
                    NewFullTemplate();
                    return;
                case StartWizardSelection.NewSimpleAnp:
                    NewSimpleNetworkTemplate();
                    return;
                case StartWizardSelection.NewBocr:
                    // The BOCR template takes the scale as an argument, chosen from the flags in
                    // the same order as above, with the ratio scale as the fallback when no flag
                    // is set.
                    if (Scale19Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Ratio);
                    else if (Scale15Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.StandardOne_Five_Nine);
                    else if (Scale13Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.HalfStep_One_Three);
                    else if (Scale12Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.One_Two_Three_Four_Five);
                    else
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Ratio);
                    return;
                // Open and any unknown selection open the backstage page at index 1 instead of
                // creating a model.
                case StartWizardSelection.Open:
                default:
                    _ribbonViewMain.IsBackstageOpen=true;
                    _ribbonViewMain.Backstage.SelectedIndex = 1;
                    return;
            }
        }

    }
}
