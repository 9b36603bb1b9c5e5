/*
 * Switches the open network diagram between normal editing and a read-only review mode. Entering
 * review turns off editing on the network diagram and the control-layer diagram and on the related
 * tool flags. It then recolors every connection whose ZIndex is 902 and shows connections
 * according to the review sub-mode. Leaving review turns editing back on and restores those
 * colors. It then deletes every connection with ZIndex 910 and shows normal connections again. The
 * list _bidirectConnectionsInDiagramReviewMode carries the saved colors from entry to exit, so
 * review must be entered before exit can restore anything.
 */
using AnpLib;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel: Screen
    {
        /// <summary>
        /// Does nothing when no network diagram is open; the control-layer diagram is then used without a
        /// null check.
        /// </summary>
        void SwitchNetworkDiagramReviewMode(bool isReview)
        {
            //Проверяем, что текущий документ это сеть
            if(_model.DiagramMain != null)
            {
                // The pointer tool is forced and the other tool flags are cleared in both
                // directions, so no connector, pan or text tool stays active across a mode switch.
                _model.DiagramMain.ActiveTool = MouseTool.PointerTool;
                PointerToolChecked = true;
                ConnectorUnidirectToolSelected = false;
                ConnectorBidirectToolSelected = false;
                ConnectorUndirectToolSelected = false;
                PanToolSelected = false;
                TextToolSelected = false;
                if(isReview)
                {
                    //Отключаем редактирование схемы управления и сети
                    _model.DiagramControlLayer.IsEnabled = false;
                    IsCtrlSortIndexButtonEnabled = false;
                    CtrlShapeToolEnabled = false;
                    CtrlOtherToolEnabled = false;
                    _model.DiagramMain.AllowDelete = false;
                    _model.DiagramMain.AllowCopy = false;
                    _model.DiagramMain.AllowCut = false;
                    _model.DiagramMain.AllowPaste = false;
                    _model.DiagramMain.IsDraggingEnabled = false;
                    _model.DiagramMain.IsResizingEnabled = false;
                    _model.DiagramMain.IsRotationEnabled = false;
                    NetworkShapeToolEnabled = false;
                    NetworkOtherToolEnabled = false;
                    IsElementInfluenceModeEnabled = false;
                    IsNetworkSortIndexButtonEnabled = false;
                    AddConnectionsBetweenClusters();
                    //Сохраняем исходное состояние двунаправленных связей и раскрашиваем их
                    foreach (var item in _model.DiagramMain.Connections)
                    {
                        // Connections holds IConnection items; only RadDiagramConnection instances
                        // expose ZIndex, Stroke and BidirectionalStroke, so other kinds are
                        // ignored.
                        if(item is RadDiagramConnection)
                        {
                            RadDiagramConnection connection = (RadDiagramConnection)item;
                            // Only connections with ZIndex 902 are recolored. Their Name is saved
                            // with both original brushes, and on exit those brushes are read back
                            // as StrokeBrush and BackGround.
                            if(connection.ZIndex == 902)
                            {
                                ItemStrokeProps strokeProps = new ItemStrokeProps(connection.Name, connection.Stroke, null,
                                connection.BidirectionalStroke, 0d);
                                _bidirectConnectionsInDiagramReviewMode.Add(strokeProps);
                                // Both the main stroke and the bidirectional stroke get the same
                                // review color, so the whole connection is drawn in one color
                                // while reviewing.
                                connection.Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                                connection.BidirectionalStroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                            }
                        }
                    }
                    //Показываем связи в соответствии с выбранным режимом просмотра
                    if (IsNetworkDiagramReviewC2CMode)
                        ShowOrHideC2CConnections(true, true);
                    else if (IsNetworkDiagramReviewShowSourceMode)
                        ShowConnectionsOfSelectedNodesOfReview(true);
                    else if (IsNetworkDiagramReviewShowTargetMode)
                        ShowConnectionsOfSelectedNodesOfReview(false);
                }
                else
                {
                    //Осуществляем выход из режима просмотра сети
                    _model.DiagramControlLayer.IsEnabled = true;
                    IsCtrlSortIndexButtonEnabled = true;
                    CtrlShapeToolEnabled = true;
                    CtrlOtherToolEnabled = true;
                    _model.DiagramMain.AllowDelete = true;
                    _model.DiagramMain.AllowCopy = true;
                    _model.DiagramMain.AllowCut = true;
                    _model.DiagramMain.AllowPaste = true;
                    _model.DiagramMain.IsDraggingEnabled = true;
                    _model.DiagramMain.IsResizingEnabled = true;
                    _model.DiagramMain.IsRotationEnabled = true;
                    NetworkShapeToolEnabled = true;
                    NetworkOtherToolEnabled = true;
                    IsElementInfluenceModeEnabled = true;
                    IsNetworkSortIndexButtonEnabled = true;
                    //Восстанавливаем исходное состояние двунаправленных связей
                    foreach (ItemStrokeProps item in _bidirectConnectionsInDiagramReviewMode)
                    {
                        // Each saved entry is matched to a live connection by Name, and the first
                        // match wins. A saved name that no longer matches any connection is
                        // skipped without error. Every saved entry rescans the whole Connections
                        // collection.
                        foreach (var conn in _model.DiagramMain.Connections)
                        {
                            if(conn is RadDiagramConnection)
                            {
                                if(((RadDiagramConnection)conn).Name == item.ItemId)
                                {
                                    RadDiagramConnection temp = (RadDiagramConnection)conn;
                                    temp.Stroke = item.StrokeBrush;
                                    temp.BidirectionalStroke = item.BackGround;
                                    break;
                                }
                            }
                        }
                    }
                    // The list is emptied after restoring, so the next entry into review saves
                    // only the colors current at that time.
                    _bidirectConnectionsInDiagramReviewMode.Clear();

                    // Deleting the cluster connections happens after the colors are restored and
                    // before normal connections are shown again.
                    RemoveConnectionsBetweenClusters();
                    ShowOrHideNormalConnections(true);
                }
                // This runs after either branch, so bindings reread
                // IsDiagramCheckAndConnToolEnabled whether review was entered or left.
                base.NotifyOfPropertyChange(() => IsDiagramCheckAndConnToolEnabled);
            }
        }

        /// <summary>
        /// Matching connections are collected into a separate list first and removed afterwards,
        /// because removing items from Connections while enumerating it could fail.
        /// </summary>
        void RemoveConnectionsBetweenClusters()
        {
            List<RadDiagramConnection> clusterConnections = new List<RadDiagramConnection>();
            foreach (IConnection item in _model.DiagramMain.Connections)
            {
                if(item is RadDiagramConnection && ((RadDiagramConnection)item).ZIndex == 910)
                {
                    clusterConnections.Add((RadDiagramConnection)item);
                }
            }
            foreach (RadDiagramConnection conn in clusterConnections)
            {
                _model.DiagramMain.RemoveConnection(conn, false);
            }
        }
    }
}
