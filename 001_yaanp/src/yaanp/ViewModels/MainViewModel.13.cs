using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using Telerik.Windows;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.Models;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        public void ButtonSaveChartToPng()
        {
            // A null filename means no image was saved, and then no status text or notice is
            // shown.
            string filename = _resultChartMain.SaveChartToPng();
            if (filename == null) return;

            // When status text changes are turned off, the desktop notice is skipped too, even
            // after a successful save.
            if (!_isChangeStatusText) return;
            _model.StatusLeftText = "<status text>";
            ApplyChangeToLeftTextOfStatusBar();

            // The message parts are read from application resources so they follow the loaded
            // language; a missing key makes ToString throw on null.
            string info1 = Application.Current.Resources["SaveImageSucceedHintMessage1"].ToString();
            string info2 = Application.Current.Resources["SaveImageSucceedHintMessage2"].ToString();
            string info3 = Application.Current.Resources["SaveImageSucceedHintMessage3"].ToString();

            // The notice stays for 5000 ms and lists the saved file path on its own line between
            // the two hint texts.
            UiUtilities.UiUtilities.ShowDesktopAlert(info1,
                info2 + Environment.NewLine + filename + Environment.NewLine + info3,
                5000, Urls.RenvaTorOfficalWeb,
                MessageLevel.Information, true, true, _model.AppWindowMain, _popAlterInfoPosition);
        }

    }
}
