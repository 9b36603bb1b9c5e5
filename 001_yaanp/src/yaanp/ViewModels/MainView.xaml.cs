/*
 * Runs after a diagram command has executed. MainViewModel.DiagramCommandExecuted marks the model
 * dirty, records which diagram ran the command, and then picks its work by matching the command
 * name against strings returned by GetText. Most branches end by rebuilding the outline of
 * _currentFocusDiagram; others recalculate z-order, refresh item container generators, or check
 * the result of the command. A rejected result is taken back in one of two ways: by removing the
 * new item and dropping an entry from the diagram's undo stack, or by UndoDiagramChange. The user
 * is then told through the status bar, a desktop alert, or both. The branches are separate if
 * statements, so one command name can run more than one of them, and an early return skips every
 * later branch.
 */
using AnpLib.Common;
using Caliburn.Micro;
using Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.FunctionDialogs;
using yaanp.UiUtilities;
using DiagramCommand = Telerik.Windows.Diagrams.Core.ICommand;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Handles every executed diagram command, whatever its kind. The work depends only on
        /// e.Command.Name, on the kind of the diagram that ran the command, and on fields set
        /// elsewhere, such as _addedConnection, _addedGoalShape and _goalExistedInControlLayer. The
        /// method returns nothing, and several branches return early once they have rejected a
        /// change.
        /// </summary>
        public void DiagramCommandExecuted(CommandRoutedEventArgs e)
        {
            // Both flags and the shape and connection counts are updated first, so they hold even
            // when a later branch returns early or undoes the change.
            Dirty = true;
            ModelDirty = true;
            RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

            // theDiagram stays null when the command's diagram is not a YaanpDiagram. The later
            // branches pass it on as it is.
            YaanpDiagram theDiagram = null;
            if (GetCommandDiagram(e) is YaanpDiagram)
            {
                theDiagram = (YaanpDiagram)GetCommandDiagram(e);
                // A diagram whose kind equals GetText(5770) becomes the focused diagram through
                // SetFocusedNetworkDiagram. Any other YaanpDiagram goes through SetFocusedDiagram.
                if (GetDiagramKind(theDiagram) == GetText(5770))
                {
                    SetFocusedNetworkDiagram(_model, theDiagram);
                }
                else
                {
                    SetFocusedDiagram(_model, theDiagram);
                }

                IsDiagramOk = true;
            }

            string commandName = e.Command.Name;

            // These two command names recalculate z-order for the current selection with false.
            // The pair checked at 58 does the same with true. In both cases the outline is
            // refreshed afterwards, so its order follows the new z-order.
            if (commandName == GetText(31920) || commandName == GetText(31950))
            {
                if (GetCommandDiagram(e) is RadDiagram)
                {
                    ReCalculateZorder(((RadDiagram)GetCommandDiagram(e)).SelectedItems, false);
                }

                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }

            if (commandName == GetText(31982) || commandName == GetText(32012))
            {
                if (GetCommandDiagram(e) is RadDiagram)
                {
                    ReCalculateZorder(((RadDiagram)GetCommandDiagram(e)).SelectedItems, true);
                }

                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }

            if (commandName == GetText(32040))
            {
                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }

            // These commands refresh the container generators of both the structure diagram and
            // the network diagram, not only the diagram that ran the command.
            if (commandName == GetText(32096) || commandName == GetText(32118))
            {
                if (GetStructureDiagram(_model) != null && ((RadDiagram)GetStructureDiagram(_model)).ContainerGenerator != null)
                {
                    // The as cast gives null when the generator is not a GenericContainerGenerator
                    // of RadDiagramItem. In that case the refresh is skipped.
                    GenericContainerGenerator<RadDiagramItem> structureGenerator = ((RadDiagram)GetStructureDiagram(_model)).ContainerGenerator as GenericContainerGenerator<RadDiagramItem>;
                    if (structureGenerator != null)
                    {
                        RefreshContainerGenerator(structureGenerator);
                    }
                }

                if (GetNetworkDiagram(_model) != null && ((RadDiagram)GetNetworkDiagram(_model)).ContainerGenerator != null)
                {
                    GenericContainerGenerator<RadDiagramItem> networkGenerator = ((RadDiagram)GetNetworkDiagram(_model)).ContainerGenerator as GenericContainerGenerator<RadDiagramItem>;
                    if (networkGenerator != null)
                    {
                        RefreshContainerGenerator(networkGenerator);
                    }
                }

                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }

            // This branch checks a newly drawn connection, held in _addedConnection, against
            // several rules in a fixed order. Each rule that fails removes the connection and
            // returns. A connection that passes may also be expanded into several connections when
            // one of its ends is a container.
            if (commandName == GetText(32146))
            {
                if (_addedConnection != null)
                {
                    RadDiagramConnection connection = _addedConnection;

                    // A connection with a missing end is removed at once and the user is alerted.
                    // The later rules are never reached, and they read both ends, so this check
                    // must come first.
                    if (connection.Source == null || connection.Target == null)
                    {
                        RemoveConnectionFromDiagram(theDiagram, connection, false);
                        // After the removal, the entry at index 0 of the undo stack is dropped.
                        // This only happens when the stack is an ObservableCollection. Any
                        // exception, such as the ArgumentOutOfRangeException from an empty
                        // collection, is swallowed.
                        if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                        {
                            try
                            {
                                ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                        string alertMessage = Application.Current.Resources[GetText(32826)].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                        return;
                    }

                    // When either end is a text shape and the texts of the two ends differ, the
                    // method returns and keeps the connection. No outline refresh happens in that
                    // case. When the texts match, the connection is removed here and execution
                    // goes on to the checks below.
                    if (connection.Source is RadDiagramTextShape || connection.Target is RadDiagramTextShape)
                    {
                        if (GetShapeText(connection.Source) != GetShapeText(connection.Target))
                        {
                            return;
                        }

                        connection.ConnectionPoints.Clear();
                        RemoveConnectionFromDiagram(theDiagram, connection, false);
                        if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                        {
                            try
                            {
                                ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    string sourceText = GetShapeText(connection.Source);
                    string targetText = GetShapeText(connection.Target);
                    string connectionName = GetItemName(connection);

                    // Both ends carrying the same text, for example a shape joined to itself,
                    // removes the connection without any alert. Execution then continues to the
                    // container check at 248.
                    if (sourceText == targetText)
                    {
                        connection.ConnectionPoints.Clear();
                        RemoveConnectionFromDiagram(theDiagram, connection, false);
                        if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                        {
                            try
                            {
                                ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else
                    {
                        // Type code 900 is rejected when it joins shape to shape, shape to
                        // container, or container to shape. Container to container is not caught
                        // by this rule.
                        if (GetItemTypeCode(connection) == 900
                            && ((connection.Source is RadDiagramShape && (connection.Target is RadDiagramShape || connection.Target is RadDiagramContainerShape))
                                || (connection.Source is RadDiagramContainerShape && connection.Target is RadDiagramShape)))
                        {
                            RemoveConnectionFromDiagram(theDiagram, connection, false);
                            if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                            {
                                try
                                {
                                    ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                                }
                                catch (Exception)
                                {
                                }
                            }

                            string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                            string alertMessage = Application.Current.Resources[GetText(32178)].ToString();
                            UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                            return;
                        }

                        // Type code 901 is rejected only on diagrams whose kind is not
                        // GetText(5770), and only when the target is a RadDiagramShape with type
                        // code 100 or 201.
                        if (GetItemTypeCode(connection) == 901
                            && GetDiagramKind(theDiagram) != GetText(5770)
                            && connection.Target is RadDiagramShape
                            && (GetItemTypeCode((RadDiagramShape)connection.Target) == 100 || GetItemTypeCode((RadDiagramShape)connection.Target) == 201))
                        {
                            RemoveConnectionFromDiagram(theDiagram, connection, false);
                            if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                            {
                                try
                                {
                                    ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                                }
                                catch (Exception)
                                {
                                }
                            }

                            string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                            string alertMessage = Application.Current.Resources[GetText(32276)].ToString();
                            UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                            return;
                        }

                        // Type code 902 is rejected on every diagram whose kind is not
                        // GetText(5770), whatever its ends are.
                        if (GetItemTypeCode(connection) == 902 && GetDiagramKind(theDiagram) != GetText(5770))
                        {
                            RemoveConnectionFromDiagram(theDiagram, connection, false);
                            if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                            {
                                try
                                {
                                    ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                                }
                                catch (Exception)
                                {
                                }
                            }

                            string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                            string alertMessage = Application.Current.Resources[GetText(32324)].ToString();
                            UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                            return;
                        }

                        // This call runs only when neither end is a container, because the &&
                        // skips it otherwise. A true result shows an alert and returns. A false
                        // result lets execution reach the container check.
                        if (!(connection.Source is RadDiagramContainerShape) && !(connection.Target is RadDiagramContainerShape)
                            && AddNewConnectionByType((YaanpDiagram)GetCommandDiagram(e), connection, connectionName, sourceText, targetText))
                        {
                            string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                            string alertMessage = Application.Current.Resources[GetText(32406)].ToString();
                            UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                            return;
                        }
                    }

                    // On a diagram of kind GetText(5770), any connection that touches a container
                    // is always removed first. What happens next depends on which ends are
                    // containers.
                    if (GetDiagramKind(theDiagram) == GetText(5770)
                        && (connection.Source is RadDiagramContainerShape || connection.Target is RadDiagramContainerShape))
                    {
                        RemoveConnectionFromDiagram(theDiagram, connection, false);
                        if (theDiagram.UndoRedoService.UndoStack is ObservableCollection<DiagramCommand>)
                        {
                            try
                            {
                                ((ObservableCollection<DiagramCommand>)theDiagram.UndoRedoService.UndoStack).RemoveAt(0);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Container to container creates no connections. When _isChangeStatusText
                        // is set, the user only gets a status text and a two-line alert joined by
                        // GetText(9974).
                        if (connection.Source is RadDiagramContainerShape && connection.Target is RadDiagramContainerShape)
                        {
                            if (_isChangeStatusText)
                            {
                                SetStatusText(_model, GetText(32460));
                                ApplyChangeToLeftTextOfStatusBar();

                                string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                                string firstLine = Application.Current.Resources[GetText(32530)].ToString();
                                string secondLine = Application.Current.Resources[GetText(32602)].ToString();
                                UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, string.Concat(firstLine, GetText(9974), secondLine), 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                            }
                        }
                        else if (connection.Source is RadDiagramContainerShape)
                        {
                            // The user's choice on the checkbox is saved before the result is
                            // tested, so it is kept even when the user declines. Checking the box
                            // turns off later confirmations. Only an explicit false result stops
                            // the fan-out.
                            if (_confirmBeforeMultiConnection)
                            {
                                string caption = Application.Current.Resources[GetText(11992)].ToString();
                                string firstLine = Application.Current.Resources[GetText(32674)].ToString();
                                string secondLine = Application.Current.Resources[GetText(32750)].ToString();
                                WindowsMessageBoxWithCheckbox confirmDialog = new WindowsMessageBoxWithCheckbox(caption, string.Concat(firstLine, GetText(9974), secondLine), false);
                                SetDialogOwner(confirmDialog, GetMainWindow(_model));

                                bool? confirmed = confirmDialog.ShowDialog();
                                ConfirmBeforeMultiConnection = !IsCheckBoxChecked(confirmDialog);
                                if (confirmed == false)
                                {
                                    return;
                                }
                            }

                            if (connection.Target is RadDiagramShape)
                            {
                                RadDiagramShape targetShape = (RadDiagramShape)connection.Target;
                                RadDiagramContainerShape sourceContainer = (RadDiagramContainerShape)connection.Source;
                                List<RadDiagramShape> sourceShapes = new List<RadDiagramShape>();
                                // The items are first copied into a list of RadDiagramShape, so
                                // items of any other type are ignored.
                                foreach (object containerItem in sourceContainer.Items)
                                {
                                    if (containerItem is RadDiagramShape)
                                    {
                                        sourceShapes.Add((RadDiagramShape)containerItem);
                                    }
                                }

                                // Each shape in the source container gets its own connection to
                                // the target shape, unless its item name equals the target's. For
                                // example, a container holding A, B and C connected to shape B
                                // yields A to B and C to B.
                                foreach (RadDiagramShape sourceShape in sourceShapes)
                                {
                                    if (GetItemName(sourceShape) == GetItemName(targetShape))
                                    {
                                        continue;
                                    }

                                    RadDiagramConnection newConnection = new RadDiagramConnection();
                                    newConnection.Source = sourceShape;
                                    newConnection.Target = targetShape;
                                    ApplyConnectionStyle(newConnection, GetConnectionStyle(_model));
                                    AddNewConnectionByType(theDiagram, newConnection, GetItemName(newConnection), GetItemName(sourceShape), GetItemName(targetShape));
                                }
                            }
                        }
                        else if (connection.Target is RadDiagramContainerShape)
                        {
                            if (_confirmBeforeMultiConnection)
                            {
                                string caption = Application.Current.Resources[GetText(11992)].ToString();
                                string firstLine = Application.Current.Resources[GetText(32674)].ToString();
                                string secondLine = Application.Current.Resources[GetText(32750)].ToString();
                                WindowsMessageBoxWithCheckbox confirmDialog = new WindowsMessageBoxWithCheckbox(caption, string.Concat(firstLine, GetText(9974), secondLine), false);
                                SetDialogOwner(confirmDialog, GetMainWindow(_model));

                                bool? confirmed = confirmDialog.ShowDialog();
                                ConfirmBeforeMultiConnection = !IsCheckBoxChecked(confirmDialog);
                                if (confirmed == false)
                                {
                                    return;
                                }
                            }

                            // This mirrors the source-container case. The source shape is
                            // connected to every shape in the target container, and a shape with
                            // the same item name as the source is skipped.
                            if (connection.Source is RadDiagramShape)
                            {
                                RadDiagramShape sourceShape = (RadDiagramShape)connection.Source;
                                RadDiagramContainerShape targetContainer = (RadDiagramContainerShape)connection.Target;
                                List<RadDiagramShape> targetShapes = new List<RadDiagramShape>();
                                foreach (object containerItem in targetContainer.Items)
                                {
                                    if (containerItem is RadDiagramShape)
                                    {
                                        targetShapes.Add((RadDiagramShape)containerItem);
                                    }
                                }

                                foreach (RadDiagramShape targetShape in targetShapes)
                                {
                                    RadDiagramConnection newConnection = new RadDiagramConnection();
                                    if (GetItemName(targetShape) == GetItemName(sourceShape))
                                    {
                                        continue;
                                    }

                                    newConnection.Target = targetShape;
                                    newConnection.Source = sourceShape;
                                    // Each new connection takes the model's connection style
                                    // before it is passed to AddNewConnectionByType. Its result is
                                    // not checked here.
                                    ApplyConnectionStyle(newConnection, GetConnectionStyle(_model));
                                    AddNewConnectionByType(theDiagram, newConnection, GetItemName(newConnection), GetItemName(sourceShape), GetItemName(targetShape));
                                }
                            }
                        }
                    }
                }

                // After a connection is added, the outline is refreshed only when
                // _showConnectionsInOutline is set. The early returns above skip this refresh.
                if (_showConnectionsInOutline && _currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }

            if (commandName == GetText(32884) || commandName == GetText(32910))
            {
                // The checks below run only on a diagram of kind GetText(5926).
                if (GetDiagramKind(theDiagram) == GetText(5926))
                {
                    // The code below runs only when the action is anything other than Execute,
                    // that is, when the command is being undone or redone. It then counts the
                    // shapes with type code 202 that remain.
                    if (e.ExecuteAction != ExecuteAction.Execute)
                    {
                        int goalCount = 0;
                        foreach (IShape item in theDiagram.Shapes)
                        {
                            if (item is RadDiagramShape && GetItemTypeCode((RadDiagramShape)item) == 202)
                            {
                                goalCount++;
                            }
                        }

                        // With no type-202 shape left, GetText(5204) is written as the goal text
                        // both of the model and of the network diagram.
                        if (goalCount == 0)
                        {
                            SetGoalText(_model, GetText(5204));
                            SetDiagramGoalText(GetNetworkDiagram(_model), GetText(5204));
                        }
                        else
                        {
                            // Each network diagram whose name matches no type-202 shape by item
                            // name is marked for removal. For example, two network diagrams and
                            // one matching shape mark one diagram.
                            List<string> networksToRemove = new List<string>();
                            foreach (var networkDiagram in _model.NetworkDiagrams)
                            {
                                bool goalFound = false;
                                foreach (IShape goalItem in theDiagram.Shapes)
                                {
                                    if (goalItem is RadDiagramShape
                                        && GetItemTypeCode((RadDiagramShape)goalItem) == 202
                                        && GetItemName((RadDiagramShape)goalItem) == GetNetworkName(networkDiagram))
                                    {
                                        goalFound = true;
                                        break;
                                    }
                                }

                                if (!goalFound)
                                {
                                    networksToRemove.Add(GetNetworkName(networkDiagram));
                                }
                            }

                            // The loop walks backwards, so RemoveAt does not shift the indexes it
                            // has yet to visit. Any exception from the removal is swallowed.
                            for (int i = _model.NetworkDiagrams.Count - 1; i >= 0; i--)
                            {
                                if (networksToRemove.IndexOf(GetNetworkName(_model.NetworkDiagrams[i])) >= 0)
                                {
                                    try
                                    {
                                        _model.NetworkDiagrams.RemoveAt(i);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }

                            // When exactly one network diagram is left, it is loaded. It is also
                            // enabled when ModelType is device, network or component.
                            if (_model.NetworkDiagrams.Count == 1)
                            {
                                LoadNetwork(GetNetworkName(_model.NetworkDiagrams[0]));
                                if (ModelType == ProjectType.device || ModelType == ProjectType.network || ModelType == ProjectType.component)
                                {
                                    EnableNetworkDiagram();
                                }
                            }
                        }
                    }

                    // _goalExistedInControlLayer is read here and always reset here. When it is
                    // set, the shape held in _addedGoalShape is removed and that field is cleared.
                    // _isSelectAfterMultiGoalDelete is set before the simulated left click.
                    if (_goalExistedInControlLayer)
                    {
                        if (_addedGoalShape != null)
                        {
                            RemoveShapeFromDiagram(theDiagram, _addedGoalShape, false);
                            _addedGoalShape = null;
                            _isSelectAfterMultiGoalDelete = true;
                            SimulateMouseClick(MouseButton.Left);

                            if (_isChangeStatusText)
                            {
                                SetStatusText(_model, GetText(32932));
                                ApplyChangeToLeftTextOfStatusBar();

                                string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                                string alertMessage = Application.Current.Resources[GetText(32932)].ToString();
                                UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, Urls.DuplicateGoalPrompt, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                            }
                        }

                        _goalExistedInControlLayer = false;
                    }

                    if (_currentFocusDiagram != null)
                    {
                        UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                    }
                }

                if (GetDiagramKind(theDiagram) == GetText(5770))
                {
                    // On a diagram of kind GetText(5770), this counts shapes with type code 208
                    // and containers with type code 206.
                    int ctrlClusterCount = 0;
                    int ctrlNodeCount = 0;
                    foreach (IShape item in ((RadDiagram)GetCommandDiagram(e)).Shapes)
                    {
                        if (item is RadDiagramShape && GetItemTypeCode((RadDiagramShape)item) == 208)
                        {
                            ctrlNodeCount++;
                        }

                        if (item is RadDiagramContainerShape && GetItemTypeCode((RadDiagramContainerShape)item) == 206)
                        {
                            ctrlClusterCount++;
                        }
                    }

                    // More than one of either kind undoes the last change of the network diagram.
                    // For example, two type-206 containers give ctrlClusterCount 2, so the change
                    // is undone and the status text and alert use GetText(32974).
                    if (ctrlClusterCount > 1 || ctrlNodeCount > 1)
                    {
                        UndoDiagramChange(GetNetworkDiagram(_model));
                        SetStatusText(_model, GetText(32974));
                        ApplyChangeToLeftTextOfStatusBar();

                        string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                        string alertMessage = Application.Current.Resources[GetText(32974)].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, Urls.OneCtrlClusterOrNodeItemInNetwork, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                    }

                    // Every node (203 or 208) must sit inside a group (204 or 206). This compares
                    // how many nodes are inside groups with how many stand loose at the top level.
                    // Any loose node is undone, for example 3 nodes in groups and 1 loose node,
                    // or 0 in groups and 1 loose node. The cast to RadDiagramItem assumes every shape
                    // in the network diagram is one.
                    int nodesInClusters = 0;
                    int nodesInNetwork = 0;
                    foreach (IShape item in ((RadDiagram)GetNetworkDiagram(_model)).Shapes)
                    {
                        RadDiagramItem diagramItem = (RadDiagramItem)item;
                        if (GetItemTypeCode(diagramItem) == 204 || GetItemTypeCode(diagramItem) == 206)
                        {
                            // Only the type codes 204 and 206 lead to the cast to
                            // RadDiagramContainerShape. Each child is also cast to RadDiagramItem
                            // before its type code is read.
                            foreach (object child in ((RadDiagramContainerShape)diagramItem).Items)
                            {
                                RadDiagramItem childItem = (RadDiagramItem)child;
                                if (GetItemTypeCode(childItem) == 203 || GetItemTypeCode(childItem) == 208)
                                {
                                    nodesInClusters++;
                                }
                            }
                        }
                        else if (GetItemTypeCode(diagramItem) == 203 || GetItemTypeCode(diagramItem) == 208)
                        {
                            nodesInNetwork++;
                        }
                    }

                    // One loose node is enough to undo the change. The cursor is then moved 3
                    // units down, a left click is simulated, and the cursor is put back where it
                    // was.
                    if (nodesInNetwork > 0)
                    {
                        UndoDiagramChange(GetNetworkDiagram(_model));

                        Point cursorPosition = GetCursorPosition();
                        SetCursorPosition(new Point(cursorPosition.X, cursorPosition.Y + 3d));
                        SimulateMouseClick(MouseButton.Left);
                        SetCursorPosition(cursorPosition);

                        if (_isChangeStatusText)
                        {
                            SetStatusText(_model, GetText(33044));
                            ApplyChangeToLeftTextOfStatusBar();

                            string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                            string alertMessage = Application.Current.Resources[GetText(33044)].ToString();
                            UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, null, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                        }
                    }

                    if (_currentFocusDiagram != null)
                    {
                        UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                    }
                }
            }

            if (commandName == GetText(33088) || commandName == GetText(33110))
            {
                // This runs only on a diagram of kind GetText(5926) when the network diagram has a
                // focused goal id. The header becomes the resource text, Consts.EnterNewLineChars
                // and the text of the shape with that id. When no shape text is found, the header
                // is the resource text alone.
                if (GetDiagramKind(theDiagram) == GetText(5926) && GetFocusedGoalId(GetNetworkDiagram(_model)) != null)
                {
                    string goalText = GetShapeTextById(theDiagram, GetFocusedGoalId(GetNetworkDiagram(_model)).ToString());
                    string headerText = Application.Current.Resources[GetText(5390)].ToString();
                    if (goalText != null)
                    {
                        NetworkLayerHeaderText = string.Concat(headerText, Consts.EnterNewLineChars, goalText);
                    }
                    else
                    {
                        NetworkLayerHeaderText = headerText;
                    }
                }

                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }

            // This repeats the loose-node check for another command, but only on a diagram of kind
            // GetText(5770). Unlike the loop at 509, it counts every RadDiagramShape child of a
            // type-204 or type-206 container. Its alert links to Urls.AnpNodeMustInCluster.
            if (commandName == GetText(33142) && GetDiagramKind(theDiagram) == GetText(5770))
            {
                int nodesInClusters = 0;
                int nodesInNetwork = 0;
                foreach (IShape item in ((RadDiagram)GetNetworkDiagram(_model)).Shapes)
                {
                    RadDiagramItem diagramItem = (RadDiagramItem)item;
                    if (GetItemTypeCode(diagramItem) == 204 || GetItemTypeCode(diagramItem) == 206)
                    {
                        foreach (object child in ((RadDiagramContainerShape)diagramItem).Items)
                        {
                            if (child is RadDiagramShape)
                            {
                                nodesInClusters++;
                            }
                        }
                    }
                    else if (GetItemTypeCode(diagramItem) == 203 || GetItemTypeCode(diagramItem) == 208)
                    {
                        nodesInNetwork++;
                    }
                }

                // As at 529, a single top-level node with type code 203 or 208 undoes the network
                // diagram change and triggers the offset click.
                if (nodesInNetwork > 0)
                {
                    UndoDiagramChange(GetNetworkDiagram(_model));

                    Point cursorPosition = GetCursorPosition();
                    SetCursorPosition(new Point(cursorPosition.X, cursorPosition.Y + 3d));
                    SimulateMouseClick(MouseButton.Left);
                    SetCursorPosition(cursorPosition);

                    if (_isChangeStatusText)
                    {
                        SetStatusText(_model, GetText(33044));
                        ApplyChangeToLeftTextOfStatusBar();

                        string alertTitle = Application.Current.Resources[GetText(5452)].ToString();
                        string alertMessage = Application.Current.Resources[GetText(33044)].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertMessage, 5000, Urls.AnpNodeMustInCluster, MessageLevel.Information, true, true, (Window)GetMainWindow(_model), _popAlterInfoPosition);
                    }
                }
            }

            // These commands only refresh the outline. GetText(33110) is also matched at 556, so
            // that command refreshes the outline twice.
            if (commandName == GetText(33166)
                || commandName == GetText(33214)
                || commandName == GetText(33110)
                || commandName == GetText(33244)
                || commandName == GetText(33282)
                || commandName == GetText(33362)
                || commandName == GetText(33408)
                || commandName == GetText(33422))
            {
                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                }
            }
        }
    }
}
