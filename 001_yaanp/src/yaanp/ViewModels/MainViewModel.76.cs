/*
 * Checks the whole model against its diagrams and reports the result. It clears diagram selection,
 * checks the control layer, then walks each control node of the last control layer. Nodes with the
 * "NetworkDgm" id or a matching diagram item get their network layer checked, and the rest get a
 * warning. All errors are merged and shown in the message pane, and the method returns true only
 * when none were found.
 */
using AnpLib.DataStructure;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private bool CheckModelAllUsingDiagram()
        {
            _model.DiagramControlLayer.DeselectAll();
            foreach (var anpNetworkDiagram in _model.NetworkDiagrams)
            {
                _model.DiagramMain.DeselectAll();
            }
            List<CheckErrorOfModel> lst0 = CheckControlLayerUsingDiagram();
            var lst = new List<List<CheckErrorOfModel>>();
            // A null ControlLayers gives an empty sequence, so only control-layer errors remain.
            foreach (var controlNodeInfo in _model.ControlLayers == null ? new List<CtrlNodeInfo>() : _model.ControlLayers[_model.ControlLayers.Count - 1])
            {
                bool hasDiagram = false;
                // This node is checked directly, without looking for a matching diagram item.
                if ((string)controlNodeInfo.Id == "NetworkDgm")
                {
                    var lstError = CheckNetworkLayerUsingDiagram((string)controlNodeInfo.Id);
                    lst.Add(lstError);
                    continue;
                }
                foreach (RadDiagramItem radDiagramItem in _model.DiagramControlLayer.Items)
                    if (radDiagramItem.Id == (string) controlNodeInfo.Id)
                    {
                        hasDiagram = true;
                        // Exactly the matching item is left selected while its network layer is
                        // checked.
                        _model.DiagramControlLayer.DeselectAll();
                        radDiagramItem.IsSelected = true;
                        break;
                    }

                if (hasDiagram)
                {
                    var lstError = CheckNetworkLayerUsingDiagram((string)controlNodeInfo.Id);
                    lst.Add(lstError);
                    continue;
                }

                // A node with no diagram item gets a warning made of the localized text plus its
                // id.
                var message = Application.Current.Resources["NoVisualNetworkOfLayer"].ToString();
                var error = new CheckErrorOfModel(null, "", message + ": " + controlNodeInfo.Id, ErrorType.Warning);
                lst0.Add(error);
            }
            // Control-layer errors come first, then each checked layer's errors in node order.
            var lst1 = new List<CheckErrorOfModel>();
            lst1.AddRange(lst0);
            foreach (var item in lst)
                lst1.AddRange(item);

            // With no errors, the pane is cleared, deactivated and given its base header.
            if (lst1.Count <= 0)
            {
                ModelCheckErrors = null;
                IsModelMessageActived = false;
                PaneModelMessageHeader = _paneMessageHeaderBase;
                return true;
            }

            var errors = new ObservableCollection<CheckErrorOfModel>(lst1);
            ModelCheckErrors = errors;
            IsModelMessageActived = true;
            // For example, three errors give the base header followed by " | 3".
            PaneModelMessageHeader = _paneMessageHeaderBase + $@" | {errors.Count}";
            return false;
        }
    }
}
