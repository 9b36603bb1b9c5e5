/*
 * Keeps the two diagrams (the network diagram and the control layer) in step with the model as
 * items are added or removed. DiagramItemsChanged is the entry point: it refreshes the
 * command-availability flags and returns early unless the change is an add. For adds drawn by
 * hand, it gives new items defaults through InitializeSingleAddedItem and InitializeAddedShape.
 * Items from a file open, load, import or paste are left as they are. It then passes control-layer
 * adds to SyncControlLayerItem, which registers goals and criteria and switches the network
 * diagram to a criterion's network. The fields _addedNetworkNodeShape, _addedConnection,
 * _addedGoalShape and _goalExistedInControlLayer are set here and read elsewhere in the class.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using AnpLib;
using AnpLib.Exceptions;
using Caliburn.Micro;
using FensaZa;
using Microsoft.Win32;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Media.Imaging;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Compared with a diagram's Name to tell which of the two diagrams raised an event.
        /// </summary>
        private const string NetworkDiagramName = "DiagramMain";
        private const string ControlDiagramName = "DiagramControlLayer";
        private const string CriterionCategoryName = "Criterion";
        /// <summary>
        /// Keys into the application resources, read through GetResourceText.
        /// </summary>
        private const string ContainerCaptionResourceKey = "ContainerCaption";
        private const string MissingDataResourceKey = "MissingData";
        private const string ErrorCaptionResourceKey = "ErrorCaption";
        /// <summary>
        /// Token in a NoCorrespondingDataFoundException message that is replaced with the localized
        /// missing-data text.
        /// </summary>
        private const string MissingDataPlaceholder = "{0}";
        /// <summary>
        /// Connector names removed from new shapes: all three from type 201 and the first two from
        /// type 202.
        /// </summary>
        private const string FirstUnusedConnectorName = "Connector1";
        private const string SecondUnusedConnectorName = "Connector2";
        private const string ThirdUnusedConnectorName = "Connector3";

        /// <summary>
        /// Runs only when exactly one item was added by hand. _addedNetworkNodeShape ends up
        /// holding the shape only when it is of type 203 or 208, and is set to null for any other
        /// single shape. A connection is always stored in _addedConnection.
        /// </summary>
        private void InitializeSingleAddedItem(object addedItem, YaanpDiagram diagram)
        {
            if (addedItem is RadDiagramShape)
            {
                var shape = (RadDiagramShape) addedItem;
                shape.FontFamily = new System.Windows.Media.FontFamily(DefaultFontFamily);
                shape.FontSize = DefaultFontSize;
                shape.FontStyle = DefaultFontStyle;
                shape.FontWeight = DefaultFontWeight;

                if (shape.GetItemType() == 203 || shape.GetItemType() == 208)
                    _addedNetworkNodeShape = shape;
                else
                    _addedNetworkNodeShape = null;
            }

            if (addedItem is RadDiagramConnection)
            {
                var connection = (RadDiagramConnection) addedItem;
                _addedConnection = connection;
                // Type 0 marks a connection with no type yet, so it takes the model's current
                // connection tool. On the control layer a tool value of 902 is stored as 901; in
                // every other case the tool's value is kept.
                if (connection.GetItemType() == 0)
                {
                    connection.SetItemType(_model.CurrentConnTool);
                    if (diagram.Name == NetworkDiagramName)
                        connection.SetItemType(_model.CurrentConnTool);
                    else if (connection.GetItemType() != 902)
                        connection.SetItemType(_model.CurrentConnTool);
                    else
                        connection.SetItemType(901);
                }
            }
        }

        /// <summary>
        /// Defaults are filled only when the content text is empty, so a shape that already has
        /// text keeps both its content and its node index. Types 100–103 and 201–205 get their
        /// constant default text, and any other type gets an empty string. The node index comes
        /// from GetNextNodeIndex on the diagram that raised the event. Connector trimming for types
        /// 201 and 202 runs whatever the content.
        /// </summary>
        private void InitializeAddedShape(RadDiagramShapeBase shape, YaanpDiagram sourceDiagram)
        {
            if (shape.Content.ToString().Length == 0)
            {
                switch (shape.GetItemType())
                {
                    case 100:
                        shape.Content = Const.DefaultContent100;
                        break;
                    case 101:
                        shape.Content = Const.DefaultContent101;
                        break;
                    case 102:
                        shape.Content = Const.DefaultContent102;
                        break;
                    case 103:
                        shape.Content = Const.DefaultContent103;
                        break;
                    case 201:
                        shape.Content = Const.DefaultContent201;
                        break;
                    case 202:
                        shape.Content = Const.DefaultContent202;
                        break;
                    case 203:
                        shape.Content = Const.DefaultContent203;
                        break;
                    case 204:
                        shape.Content = Const.DefaultContent204;
                        // A collapsed type-204 container shows the localized caption instead of
                        // its content.
                        if (shape is RadDiagramContainerShape)
                            ((RadDiagramContainerShape) shape).CollapsedContent =
                                GetResourceText(ContainerCaptionResourceKey);
                        break;
                    case 205:
                        shape.Content = Const.DefaultContent205;
                        break;
                    default:
                        shape.Content = "";
                        break;
                }

                shape.SetNodeIndex(GetNextNodeIndex(sourceDiagram));
            }

            if (shape.GetItemType() == 201)
            {
                shape.Connectors.Remove(shape.Connectors[FirstUnusedConnectorName]);
                shape.Connectors.Remove(shape.Connectors[SecondUnusedConnectorName]);
                shape.Connectors.Remove(shape.Connectors[ThirdUnusedConnectorName]);
            }

            if (shape.GetItemType() == 202)
            {
                shape.Connectors.Remove(shape.Connectors[FirstUnusedConnectorName]);
                shape.Connectors.Remove(shape.Connectors[SecondUnusedConnectorName]);
            }
        }

        /// <summary>
        /// The key must exist in the application resources, because ToString is called on the value
        /// found.
        /// </summary>
        private static string GetResourceText(string key)
        {
            return System.Windows.Application.Current.Resources[key].ToString();
        }

        /// <summary>
        /// Handles an add, remove or other change of items on either diagram. The flag refresh runs
        /// for every action, and the initialization, sync and z-order steps run only for adds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DiagramItemsChanged(DiagramItemsChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => IsPrintAndExportEnable);

            YaanpDiagram diagram;
            bool isNetworkDiagram;
            // Any source name other than the network diagram's is treated as the control layer.
            if (((YaanpDiagram) e.Source).Name == NetworkDiagramName)
            {
                diagram = (YaanpDiagram) _model.DiagramMain;
                isNetworkDiagram = true;
            }
            else
            {
                diagram = (YaanpDiagram) _model.DiagramControlLayer;
                isNetworkDiagram = false;
            }

            // Only ever set to true here, never reset.
            if (diagram.ActiveTool == MouseTool.PathTool)
                IsPathDrawing = true;

            // With routing off, the flag ends up true exactly when at least one new item is a
            // connection. For new items [shape, connection], the shape sets it false, then the
            // connection sets it true and stops the loop.
            if (e.NewItems.Count() >= 1 && !CanRoutingConnection)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is RadDiagramConnection)
                    {
                        IsDeleteAllPointersOfConnectionEnabled = true;
                        break;
                    }

                    IsDeleteAllPointersOfConnectionEnabled = false;
                }
            }

            if (diagram != null)
            {
                if (diagram.Items.Count > 0)
                {
                    if (isNetworkDiagram)
                        CanNetworkCopyImageToClipboard = true;
                    else
                        CanControlCopyImageToClipboard = true;
                    CanRibbonMoveToOrigin = true;

                    // CanLayout becomes true at the first non-null shape. If the diagram has items
                    // but no shapes, CanLayout keeps its earlier value.
                    foreach (var shape in diagram.Shapes)
                    {
                        if (shape == null)
                        {
                            CanLayout = false;
                            continue;
                        }

                        CanLayout = true;
                        break;
                    }

                    // If no new connection turned the flag on, any existing non-null connection
                    // does so, but only while routing is off.
                    if (!IsDeleteAllPointersOfConnectionEnabled)
                    {
                        foreach (var connection in diagram.Connections)
                        {
                            if (CanRoutingConnection || connection == null)
                            {
                                IsDeleteAllPointersOfConnectionEnabled = false;
                                continue;
                            }

                            IsDeleteAllPointersOfConnectionEnabled = true;
                            break;
                        }
                    }
                }
                else
                {
                    // An emptied diagram turns off every command that needs items.
                    if (isNetworkDiagram)
                        CanNetworkCopyImageToClipboard = false;
                    else
                        CanControlCopyImageToClipboard = false;
                    CanRibbonMoveToOrigin = false;
                    CanLayout = false;
                    IsDeletePointersOfConnectionEnabled = false;
                    IsDeleteAllPointersOfConnectionEnabled = false;
                }
            }

            // Removals, resets and other actions stop here.
            if (e.Action != NotifyCollectionChangedAction.Add)
                return;

            // Loaded or pasted items already carry their content and index; only a leading
            // type-204 container gets its collapsed caption set.
            if (_model.IsOpenOrLoadOrImportFile || IsPasteItems)
            {
                if (e.NewItems.Count() > 0)
                {
                    var container = e.NewItems.First() as RadDiagramContainerShape;
                    if (container != null && container.GetItemType() == 204)
                        container.CollapsedContent = GetResourceText(ContainerCaptionResourceKey);
                }
            }
            else
            {
                // Single-item initialization needs exactly one new item, while shape defaults look
                // only at the first new item.
                if (e.NewItems.Count() == 1)
                    InitializeSingleAddedItem(e.NewItems.First(), diagram);

                if (e.NewItems.Count() > 0)
                {
                    var newItem = e.NewItems.First();
                    if (newItem is RadDiagramShape || newItem is RadDiagramContainerShape)
                        InitializeAddedShape((RadDiagramShapeBase) newItem, e.Source as YaanpDiagram);
                }
            }

            // Sync is skipped during a file open, load or import, but it still runs for pasted
            // items.
            if (diagram.Name == ControlDiagramName && !_model.IsOpenOrLoadOrImportFile && e.NewItems.Count() >= 1)
                SyncControlLayerItem(e.NewItems.First());

            if (e.NewItems != null)
            {
                IEnumerator<object> enumerator = e.NewItems.GetEnumerator();
                if (enumerator != null)
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;
                        if (current is IDiagramItem)
                        {
                            var tmpIDItem = (IDiagramItem) current;
                            // An item whose ZIndex is still a base value, or is not positive, is
                            // placed above all others. If the current maximum is 7 it gets 8, and
                            // if the maximum is 0 or less it gets 3.
                            if (tmpIDItem.ZIndex == Const.ShapeBaseZindex ||
                                tmpIDItem.ZIndex == Const.ConnectionBaseZindex ||
                                tmpIDItem.ZIndex <= 0)
                            {
                                var maxIndex = GetMaxZorderOfAllDiagramItems(diagram);

                                if (maxIndex <= 0)
                                    tmpIDItem.ZIndex = 3;
                                else
                                    tmpIDItem.ZIndex = maxIndex + 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reflects a new control-layer item in the model. Shapes of types 201 and 202 are handled,
        /// and a new connection triggers a save of the open network.
        /// </summary>
        private void SyncControlLayerItem(object addedItem)
        {
            if (addedItem is RadDiagramShape)
            {
                var shape = (RadDiagramShape) addedItem;
                // ItemsChanged comes after the add, so the counts include the new shape: another
                // goal or criterion already existed when more than one stands now.
                GetControlLayerShapeCount(out var goalCount, out var ctrlCriterionCount);
                // Only the first goal is registered with the model by its Id. A later goal is just
                // flagged and kept in _addedGoalShape for other code to act on.
                if (shape.GetItemType() == 201)
                {
                    if (goalCount > 1)
                    {
                        _goalExistedInControlLayer = true;
                        _addedGoalShape = shape;
                    }
                    else
                    {
                        _model.AddGoal(shape.Id);
                    }
                }

                if (shape.GetItemType() == 202)
                {
                    // If a criterion already exists, the open network is saved before it is
                    // cleared. The new criterion's network, made from the cleared diagram, is then
                    // loaded and the tag moves to the new criterion's id (its network's key).
                    // Clearing first would lose unsaved edits.
                    if (ctrlCriterionCount > 1)
                    {
                        SaveNetworkAndReportMissingData();
                        NetworkFunction.Reset();
                        _model.DiagramMain.Clear();
                        _model.DiagramMain.Items.Clear();
                        _model.LoadNetwork(shape.Id, _model.DiagramMain.Tag);
                        _model.DiagramMain.Tag = shape.Id;
                    }
                    else
                    {
                        // The first criterion is registered under the Criterion category. A
                        // network is created for its Id with the current Tag passed in, and the
                        // Tag then becomes the criterion's Id so later saves go to that network.
                        _model.AddCriterion(CriterionCategoryName, shape.Id);
                        _model.CreateNetwork(shape.Id, _model.DiagramMain.Tag);
                        _model.DiagramMain.Tag = shape.Id;
                    }
                }
            }

            // A new link on the control layer first saves the network now shown. With more than
            // one criterion the Tag is then cleared, leaving the network diagram tied to no
            // criterion.
            if (addedItem is RadDiagramConnection)
            {
                SaveNetworkAndReportMissingData();
                if (GetCtrlCriterionNumber() > 1)
                    _model.DiagramMain.Tag = null;
            }
        }

        /// <summary>
        /// A missing-data error is shown to the user with the placeholder replaced by localized
        /// text. Null-tag and null-diagram errors are swallowed, so callers go on with their clear,
        /// load or create steps as if the save had happened.
        /// </summary>
        private void SaveNetworkAndReportMissingData()
        {
            try
            {
                SaveNetwork();
            }
            catch (NoCorrespondingDataFoundException ex)
            {
                string dataName = GetResourceText(MissingDataResourceKey);
                string caption = GetResourceText(ErrorCaptionResourceKey);
                System.Windows.MessageBox.Show(ex.Message.Replace(MissingDataPlaceholder, dataName), caption,
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            catch (NullDiagramTagException)
            {
            }
            catch (NullDiagramException)
            {
            }
        }

    }
}
