// Out of the build: EndCtrlMultiConn, UserManual and LicenseTransferHelp of MainViewModel.59, moved unchanged.
// EndCtrlMultiConn reads item ids through AnpDiagram.IdProperty and adds links by AddNewConnectionByType, which nothing
// declares (and nothing calls it); the two help actions find the guide by YaanpFileHelper.CurrentLanguagePath(Helper.PATH_TO_USER_GUIDE),
// declared nowhere. Cuts: the ribbon's user manual and licence-transfer help.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using LicenseHelper;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using AnpLib.DataStructure;
using Caliburn.Micro;
using Telerik.Windows.Data;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private void EndCtrlMultiConn(RadDiagramShape source)
        {
            if (IsCtrlMultiConnecting)
            {
                var tempConn = default(RadDiagramConnection);
                foreach (var conn in _ctrlMultiTempConnections)
                {
                    // Each temporary connection's Source is a shape chosen before the mode
                    // started. The real link runs from the clicked shape to that shape, with the
                    // arrow at the target end.
                    var targetId = (string) conn.Source.GetValue(AnpDiagram.IdProperty);
                    // This skips the shape the user clicked on, so no shape is linked to itself.
                    if (targetId == (string) source.GetValue(AnpDiagram.IdProperty)) continue;
                    tempConn = new RadDiagramConnection();
                    tempConn.ZIndex = 901;
                    tempConn.Source = source;
                    tempConn.Target = conn.Source;
                    tempConn.SourceCapType = CapType.None;
                    tempConn.TargetCapType = CapType.Arrow1Filled;
                    AddNewConnectionByType((YaanpDiagram)_model.DiagramControlLayer, tempConn, (string)tempConn.GetValue(AnpDiagram.IdProperty), (string)source.GetValue(AnpDiagram.IdProperty), targetId);
                }

                // This removes the temporary lines and restores editing only after all real links
                // are added. It runs once, even when every candidate was skipped.
                ClearCtrlMultiConn();
            }
        }
        public void UserManual()
        {
            var filename = YaanpFileHelper.CurrentLanguagePath(Helper.PATH_TO_USER_GUIDE).ToString();
            PdfHelpWndHelper.ShowHelpWnd(_model.AppWindowMain, filename, Urls.HelpFilenameDefault);
        }

        public void LicenseTransferHelp()
        {
            var filename = YaanpFileHelper.CurrentLanguagePath(Helper.PATH_TO_USER_GUIDE).ToString();
            // This opens the same user guide as UserManual, but at the licence-transfer page.
            PdfHelpWndHelper.ShowHelpWnd(_model.AppWindowMain, filename, Urls.HelpFilenameOfTransferLicense,
                Urls.HelpPageOfTransferLicense);
        }
    }
}
