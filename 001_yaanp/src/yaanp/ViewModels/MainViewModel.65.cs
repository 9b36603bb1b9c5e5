using System.Windows.Media;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using yaanp.DataStructures;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Toggles numbering mode for the network diagram. Entering it locks editing, disables the
        /// control diagram and its tools, and recolours two-way links; leaving it restores each of
        /// these. Nothing happens when the network diagram is null.
        /// </summary>
        private void SwitchNetworkDiagramSortIndexEditMode(bool isSortIndexEditMode)
        {
            if (_model.NetworkDiagram != null)
            {
                // Both modes begin with the pointer tool active and every other tool unselected,
                // so no connector, pan or text tool stays active across the switch.
                _model.NetworkDiagram.ActiveTool = MouseTool.PointerTool;
                PointerToolChecked = true;

                ConnectorUnidirectToolSelected = false;
                ConnectorBidirectToolSelected = false;
                ConnectorUndirectToolSelected = false;
                PanToolSelected = false;
                TextToolSelected = false;

                // Selection is cleared so that no selected item stays open to editing once the
                // flags below lock the diagram.
                _model.NetworkDiagram.DeselectAll();

                if (isSortIndexEditMode)
                {
                    // Inter-cluster connections are added before the recolouring loop, so any of
                    // them with ZIndex 902 are recoloured and recorded as well.
                    AddConnectionsBetweenClusters();

                    foreach (IConnection connection in _model.NetworkDiagram.Connections)
                    {
                        if (connection is RadDiagramConnection rdc)
                        {
                            // Only connections with ZIndex 902 are recoloured and recorded. Their
                            // original stroke and foreground are saved first so that leaving the
                            // mode can put them back.
                            if (rdc.ZIndex == 902)
                            {
                                var item = new ItemStrokeProps(rdc.Id, rdc.Stroke, null, rdc.Foreground, 0d);
                                _bidirectConnectionsInDiagramReviewMode.Add(item);

                                rdc.Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                                rdc.Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                            }
                        }
                    }

                    ShowOrHideC2CConnections(true, true);

                    // Existing numbers are cleared so that numbering starts again from 1.
                    ResetSortIndex(_model.NetworkDiagram);
                    NextNetworkSortIndexNumber = 1;

                    IsNextNetworkSortIndexNumberVisible = true;

                    _model.CtrlDiagram.IsEnabled = false;

                    IsCtrlSortIndexButtonEnabled = false;

                    CtrlShapeToolEnabled = false;
                    CtrlOtherToolEnabled = false;

                    _model.NetworkDiagram.AllowCopy = false;
                    _model.NetworkDiagram.AllowCut = false;
                    _model.NetworkDiagram.AllowDelete = false;
                    _model.NetworkDiagram.AllowPaste = false;
                    _model.NetworkDiagram.IsDraggingEnabled = false;
                    _model.NetworkDiagram.IsResizingEnabled = false;
                    _model.NetworkDiagram.IsRotationEnabled = false;
                    _model.NetworkDiagram.IsConnectorsManipulationEnabled = false;
                    _model.NetworkDiagram.IsEditable = false;

                    NetworkShapeToolEnabled = false;
                    NetworkOtherToolEnabled = false;

                    IsElementInfluenceModeEnabled = false;

                    IsNetworkReviewButtonEnabled = false;

                    // The header brush and the combined tool flag appear to be computed, so the
                    // view is told to re-read them after the mode changes.
                    NotifyOfPropertyChange(() => NetworkDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);

                    CreateSortIndexShapeForDiagram(_model.NetworkDiagram);
                }
                else
                {
                    // Each saved item is matched to a live connection by Id. If that connection
                    // has been removed in the meantime, its saved colours are skipped. The inner
                    // loop stops at the first Id match.
                    foreach (ItemStrokeProps item in _bidirectConnectionsInDiagramReviewMode)
                    {
                        foreach (IConnection connection in _model.NetworkDiagram.Connections)
                        {
                            if (connection.Id == item.Id)
                            {
                                if (connection is RadDiagramConnection rdc)
                                {
                                    rdc.Stroke = item.Stroke;
                                    rdc.Foreground = item.Foreground;
                                }

                                break;
                            }
                        }
                    }

                    // The saved list is cleared so that the next entry into the mode does not
                    // restore stale entries or add duplicates.
                    _bidirectConnectionsInDiagramReviewMode.Clear();

                    // This undoes AddConnectionsBetweenClusters, which runs on entry.
                    RemoveConnectionsBetweenClusters();

                    ShowOrHideNormalConnections(true);

                    DeleteSortIndexShapeFromDiagram(_model.NetworkDiagram);
                    // The counter is reset on exit too, so the next entry always shows 1, even
                    // before ResetSortIndex runs.
                    NextNetworkSortIndexNumber = 1;

                    IsNextNetworkSortIndexNumberVisible = false;

                    _model.CtrlDiagram.IsEnabled = true;

                    IsCtrlSortIndexButtonEnabled = true;

                    CtrlShapeToolEnabled = true;
                    CtrlOtherToolEnabled = true;

                    _model.NetworkDiagram.AllowCopy = true;
                    _model.NetworkDiagram.AllowCut = true;
                    _model.NetworkDiagram.AllowDelete = true;
                    _model.NetworkDiagram.AllowPaste = true;
                    _model.NetworkDiagram.IsDraggingEnabled = true;
                    _model.NetworkDiagram.IsResizingEnabled = true;
                    _model.NetworkDiagram.IsRotationEnabled = true;
                    _model.NetworkDiagram.IsConnectorsManipulationEnabled = true;
                    _model.NetworkDiagram.IsEditable = true;

                    NetworkShapeToolEnabled = true;
                    NetworkOtherToolEnabled = true;

                    IsElementInfluenceModeEnabled = true;

                    IsNetworkReviewButtonEnabled = true;

                    NotifyOfPropertyChange(() => NetworkDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);
                }
            }
        }

        /// <summary>
        /// This is the control-diagram counterpart. It has no link recolouring or cluster
        /// connections; it only resets the numbering and locks or unlocks the diagrams. Nothing
        /// happens when the control diagram is null, but the network diagram is accessed without a
        /// null check.
        /// </summary>
        private void SwitchCtrlDiagramSortIndexEditMode(bool isSortIndexEditMode)
        {
            if (_model.CtrlDiagram != null)
            {
                _model.CtrlDiagram.ActiveTool = MouseTool.PointerTool;
                PointerToolChecked = true;

                ConnectorUnidirectToolSelected = false;
                ConnectorBidirectToolSelected = false;
                ConnectorUndirectToolSelected = false;
                PanToolSelected = false;
                TextToolSelected = false;

                _model.CtrlDiagram.DeselectAll();

                if (isSortIndexEditMode)
                {
                    ResetSortIndex(_model.CtrlDiagram);
                    NextCtrlSortIndexNumber = 1;

                    IsNextCtrlSortIndexNumberVisible = true;

                    // The other diagram is disabled so that only one diagram can be numbered at a
                    // time.
                    _model.NetworkDiagram.IsEnabled = false;

                    IsElementInfluenceModeEnabled = false;

                    IsNetworkSortIndexButtonEnabled = false;

                    IsNetworkReviewButtonEnabled = false;

                    NetworkShapeToolEnabled = false;
                    NetworkOtherToolEnabled = false;

                    _model.CtrlDiagram.AllowCopy = false;
                    _model.CtrlDiagram.AllowCut = false;
                    _model.CtrlDiagram.AllowDelete = false;
                    _model.CtrlDiagram.AllowPaste = false;
                    _model.CtrlDiagram.IsDraggingEnabled = false;
                    _model.CtrlDiagram.IsResizingEnabled = false;
                    _model.CtrlDiagram.IsRotationEnabled = false;
                    _model.CtrlDiagram.IsConnectorsManipulationEnabled = false;
                    _model.CtrlDiagram.IsEditable = false;

                    CtrlShapeToolEnabled = false;
                    CtrlOtherToolEnabled = false;

                    NotifyOfPropertyChange(() => CtrlDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);

                    // The numbering shape is created last, after editing is locked.
                    CreateSortIndexShapeForDiagram(_model.CtrlDiagram);
                }
                else
                {
                    // The numbering shape is removed before editing is unlocked again.
                    DeleteSortIndexShapeFromDiagram(_model.CtrlDiagram);
                    NextCtrlSortIndexNumber = 1;

                    IsNextCtrlSortIndexNumberVisible = false;

                    _model.NetworkDiagram.IsEnabled = true;

                    IsElementInfluenceModeEnabled = true;

                    IsNetworkSortIndexButtonEnabled = true;

                    IsNetworkReviewButtonEnabled = true;

                    NetworkShapeToolEnabled = true;
                    NetworkOtherToolEnabled = true;

                    _model.CtrlDiagram.AllowCopy = true;
                    _model.CtrlDiagram.AllowCut = true;
                    _model.CtrlDiagram.AllowDelete = true;
                    _model.CtrlDiagram.AllowPaste = true;
                    _model.CtrlDiagram.IsDraggingEnabled = true;
                    _model.CtrlDiagram.IsResizingEnabled = true;
                    _model.CtrlDiagram.IsRotationEnabled = true;
                    _model.CtrlDiagram.IsConnectorsManipulationEnabled = true;
                    _model.CtrlDiagram.IsEditable = true;

                    CtrlShapeToolEnabled = true;
                    CtrlOtherToolEnabled = true;

                    NotifyOfPropertyChange(() => CtrlDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);
                }
            }
        }
    }
}
