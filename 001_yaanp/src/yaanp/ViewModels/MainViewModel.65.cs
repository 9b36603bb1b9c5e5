/*
 * Switches the main network diagram or the control-layer diagram into or out of sort-index edit
 * mode. Entering resets the pointer tool, clears the selection, locks editing on that diagram,
 * disables the other diagram and its tool groups, then adds sort-index shapes. Leaving undoes each
 * of these steps. The network variant also adds cluster-to-cluster connections on entry, recolours
 * connections whose ZIndex is 902, and records their original brushes in
 * _bidirectConnectionsInDiagramReviewMode so the exit path can restore them. Entry and exit calls
 * must be paired, because exit relies on the list filled at entry.
 */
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
        /// Does nothing when DiagramMain is null; otherwise both branches start from the same tool
        /// reset below.
        /// </summary>
        private void SwitchNetworkDiagramSortIndexEditMode(bool isSortIndexEditMode)
        {
            if (_model.DiagramMain != null)
            {
                // Forces the pointer tool and clears every other tool flag, so no connector, pan
                // or text tool stays active across the mode change.
                _model.DiagramMain.ActiveTool = MouseTool.PointerTool;
                PointerToolChecked = true;

                ConnectorUnidirectToolSelected = false;
                ConnectorBidirectToolSelected = false;
                ConnectorUndirectToolSelected = false;
                PanToolSelected = false;
                TextToolSelected = false;

                // Clears the selection before the diagram is locked or unlocked, so no item stays
                // selected across the switch.
                _model.DiagramMain.DeselectAll();

                if (isSortIndexEditMode)
                {
                    // Cluster connections are added before the recolour loop, so any of them with
                    // ZIndex 902 are also recoloured and recorded.
                    AddConnectionsBetweenClusters();

                    foreach (IConnection connection in _model.DiagramMain.Connections)
                    {
                        if (connection is RadDiagramConnection rdc)
                        {
                            // Only connections at ZIndex 902 are recoloured. Each one's Id, Stroke
                            // and Foreground are saved first so the exit branch can put them back.
                            if (rdc.ZIndex == 902)
                            {
                                var item = new ItemStrokeProps(rdc.Id, rdc.Stroke, null, rdc.Foreground, 0d);
                                _bidirectConnectionsInDiagramReviewMode.Add(item);

                                rdc.Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                                rdc.Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                            }
                        }
                    }

                    // Entry shows connections through ShowOrHideC2CConnections(true, true); the
                    // exit branch calls ShowOrHideNormalConnections(true) instead.
                    ShowOrHideC2CConnections(true, true);

                    // Clears existing sort indices on the main diagram and restarts numbering, so
                    // the first index assigned in this session is 1.
                    ResetSortIndex(_model.DiagramMain);
                    NextNetworkSortIndexNumber = 1;

                    IsNextNetworkSortIndexNumberVisible = true;

                    // Disables the control-layer diagram and its sort-index button, so only one
                    // diagram can be in sort-index mode at a time.
                    _model.DiagramControlLayer.IsEnabled = false;

                    IsCtrlSortIndexButtonEnabled = false;

                    CtrlShapeToolEnabled = false;
                    CtrlOtherToolEnabled = false;

                    // Turns off every clipboard, move, resize, rotate, connector and text-edit
                    // action, which leaves the diagram usable only for assigning indices.
                    _model.DiagramMain.AllowCopy = false;
                    _model.DiagramMain.AllowCut = false;
                    _model.DiagramMain.AllowDelete = false;
                    _model.DiagramMain.AllowPaste = false;
                    _model.DiagramMain.IsDraggingEnabled = false;
                    _model.DiagramMain.IsResizingEnabled = false;
                    _model.DiagramMain.IsRotationEnabled = false;
                    _model.DiagramMain.IsConnectorsManipulationEnabled = false;
                    _model.DiagramMain.IsEditable = false;

                    NetworkShapeToolEnabled = false;
                    NetworkOtherToolEnabled = false;

                    IsElementInfluenceModeEnabled = false;

                    IsNetworkReviewButtonEnabled = false;

                    // These two properties take no direct assignment here, so the view is told to
                    // read them again after the state change.
                    NotifyOfPropertyChange(() => NetworkDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);

                    // Sort-index shapes are created last, once editing is already locked.
                    CreateSortIndexShapeForDiagram(_model.DiagramMain);
                }
                else
                {
                    // Matches each saved entry to a live connection by Id and restores its Stroke
                    // from StrokeBrush and its Foreground from BackGround. A saved Id with no
                    // matching connection is skipped.
                    foreach (ItemStrokeProps item in _bidirectConnectionsInDiagramReviewMode)
                    {
                        foreach (IConnection connection in _model.DiagramMain.Connections)
                        {
                            if (connection.Id == item.ItemId)
                            {
                                if (connection is RadDiagramConnection rdc)
                                {
                                    rdc.Stroke = item.StrokeBrush;
                                    rdc.Foreground = item.BackGround;
                                }

                                // Ids are treated as unique, so the search stops at the first
                                // match.
                                break;
                            }
                        }
                    }

                    // Emptying the list means the next entry starts with a fresh record instead of
                    // adding to stale brushes.
                    _bidirectConnectionsInDiagramReviewMode.Clear();

                    // Brushes are restored before the cluster connections are removed, so recorded
                    // cluster connections still exist to be matched.
                    RemoveConnectionsBetweenClusters();

                    ShowOrHideNormalConnections(true);

                    // Removes the sort-index shapes, resets the counter to 1 and hides it,
                    // mirroring the entry steps.
                    DeleteSortIndexShapeFromDiagram(_model.DiagramMain);
                    NextNetworkSortIndexNumber = 1;

                    IsNextNetworkSortIndexNumberVisible = false;

                    // Re-enables the control-layer diagram and every tool and edit permission the
                    // entry branch turned off.
                    _model.DiagramControlLayer.IsEnabled = true;

                    IsCtrlSortIndexButtonEnabled = true;

                    CtrlShapeToolEnabled = true;
                    CtrlOtherToolEnabled = true;

                    _model.DiagramMain.AllowCopy = true;
                    _model.DiagramMain.AllowCut = true;
                    _model.DiagramMain.AllowDelete = true;
                    _model.DiagramMain.AllowPaste = true;
                    _model.DiagramMain.IsDraggingEnabled = true;
                    _model.DiagramMain.IsResizingEnabled = true;
                    _model.DiagramMain.IsRotationEnabled = true;
                    _model.DiagramMain.IsConnectorsManipulationEnabled = true;
                    _model.DiagramMain.IsEditable = true;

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
        /// Does nothing when DiagramControlLayer is null. This variant has no connection
        /// recolouring or cluster connections, only locking, unlocking and sort-index shapes.
        /// </summary>
        private void SwitchCtrlDiagramSortIndexEditMode(bool isSortIndexEditMode)
        {
            if (_model.DiagramControlLayer != null)
            {
                _model.DiagramControlLayer.ActiveTool = MouseTool.PointerTool;
                PointerToolChecked = true;

                ConnectorUnidirectToolSelected = false;
                ConnectorBidirectToolSelected = false;
                ConnectorUndirectToolSelected = false;
                PanToolSelected = false;
                TextToolSelected = false;

                _model.DiagramControlLayer.DeselectAll();

                if (isSortIndexEditMode)
                {
                    // Same ordering as the network variant: existing indices are cleared and
                    // numbering restarts at 1 before shapes are created.
                    ResetSortIndex(_model.DiagramControlLayer);
                    NextCtrlSortIndexNumber = 1;

                    IsNextCtrlSortIndexNumberVisible = true;

                    // Disables the main diagram together with its sort-index, review and influence
                    // controls, so the network diagram can't be changed while control-layer
                    // indices are set.
                    _model.DiagramMain.IsEnabled = false;

                    IsElementInfluenceModeEnabled = false;

                    IsNetworkSortIndexButtonEnabled = false;

                    IsNetworkReviewButtonEnabled = false;

                    NetworkShapeToolEnabled = false;
                    NetworkOtherToolEnabled = false;

                    // Locks every edit action on the control layer, as in the network variant.
                    _model.DiagramControlLayer.AllowCopy = false;
                    _model.DiagramControlLayer.AllowCut = false;
                    _model.DiagramControlLayer.AllowDelete = false;
                    _model.DiagramControlLayer.AllowPaste = false;
                    _model.DiagramControlLayer.IsDraggingEnabled = false;
                    _model.DiagramControlLayer.IsResizingEnabled = false;
                    _model.DiagramControlLayer.IsRotationEnabled = false;
                    _model.DiagramControlLayer.IsConnectorsManipulationEnabled = false;
                    _model.DiagramControlLayer.IsEditable = false;

                    CtrlShapeToolEnabled = false;
                    CtrlOtherToolEnabled = false;

                    // These two properties take no direct assignment here, so the view is told to
                    // read them again after the state change.
                    NotifyOfPropertyChange(() => CtrlDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);

                    // Sort-index shapes are added only after the control layer is locked.
                    CreateSortIndexShapeForDiagram(_model.DiagramControlLayer);
                }
                else
                {
                    // Removes the sort-index shapes and resets the counter before control returns
                    // to the main diagram.
                    DeleteSortIndexShapeFromDiagram(_model.DiagramControlLayer);
                    NextCtrlSortIndexNumber = 1;

                    IsNextCtrlSortIndexNumberVisible = false;

                    // Re-enables the main diagram and its controls, undoing the lock set on entry.
                    _model.DiagramMain.IsEnabled = true;

                    IsElementInfluenceModeEnabled = true;

                    IsNetworkSortIndexButtonEnabled = true;

                    IsNetworkReviewButtonEnabled = true;

                    NetworkShapeToolEnabled = true;
                    NetworkOtherToolEnabled = true;

                    _model.DiagramControlLayer.AllowCopy = true;
                    _model.DiagramControlLayer.AllowCut = true;
                    _model.DiagramControlLayer.AllowDelete = true;
                    _model.DiagramControlLayer.AllowPaste = true;
                    _model.DiagramControlLayer.IsDraggingEnabled = true;
                    _model.DiagramControlLayer.IsResizingEnabled = true;
                    _model.DiagramControlLayer.IsRotationEnabled = true;
                    _model.DiagramControlLayer.IsConnectorsManipulationEnabled = true;
                    _model.DiagramControlLayer.IsEditable = true;

                    CtrlShapeToolEnabled = true;
                    CtrlOtherToolEnabled = true;

                    // The control-layer header brush and the shared check-and-connection tool
                    // state are refreshed for the view.
                    NotifyOfPropertyChange(() => CtrlDiagramHeaderBrush);
                    NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);
                }
            }
        }
    }
}
