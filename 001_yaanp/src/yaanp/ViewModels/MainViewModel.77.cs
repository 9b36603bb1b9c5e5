/*
 * Validates the diagrams the user has drawn: one method checks the control layer and turns its
 * shapes into ordered layers of CtrlNodeInfo, and the other checks the network diagrams attached
 * to one criterion. Both methods collect CheckErrorOfModel entries rather than throwing, and look
 * up each message by key in Application.Current.Resources. They return that list, so an empty list
 * means the check passed. The control-layer check also writes _model.ControlLayers, keeping its
 * layer list only when it found no error and storing null otherwise. It takes its shape counts
 * from GetControlLayerShapeCount and uses GetChildren and IsConnectedToLayerItem to walk and tidy
 * the layers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Controls.Diagrams;
using Common.Anp;
using AnpLib.DataStructure;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Check
        /// <summary>
        /// Check control layer in VIEW COMPONENT
        /// </summary>
        /// <returns></returns>
        private List<CheckErrorOfModel> CheckControlLayerUsingDiagram()
        {
            // Errors accumulate here. Every branch adds to this list instead of returning early,
            // so the assignment of _model.ControlLayers at the end always runs.
            var errorOfControlLayer = new List<CheckErrorOfModel>();
            // Each inner list is one layer of nodes. Index 0 is the top layer, and later indexes
            // are appended in order as the diagram is walked.
            var criteriaOrderList = new List<List<CtrlNodeInfo>>();

            // These two counts alone decide which branch below runs, choosing between zero, one
            // and several of each.
            GetControlLayerShapeCount(out var goalNumber, out var shellNumber);

            // With goalNumber 0 and shellNumber 0, no branch adds a layer or an error, so the
            // result is an empty error list and ControlLayers receives an empty list.
            if (goalNumber == 0)
            {
                if (shellNumber != 0)
                {
                    // With one shape counted and no goal, the first shape with TypeNumber 202
                    // becomes the only layer, and the loop stops at it.
                    if (shellNumber == 1)
                    {
                        foreach (var shape in _model.DiagramControlLayer.Shapes)
                        {
                            var diagramItem = (RadDiagramItem)shape;
                            if (diagramItem.TypeNumber == 202)
                            {
                                var goal = new CtrlNodeInfo(diagramItem.Id, diagramItem.Content.ToString());
                                var goalLayer = new List<CtrlNodeInfo> { goal };
                                criteriaOrderList.Add(goalLayer);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With several shapes and goalNumber 0, a null Connections collection adds
                        // neither a layer nor an error.
                        if (_model.DiagramControlLayer.Connections != null)
                        {
                            // Any connection at all is rejected in this case; only fully
                            // unconnected shapes are accepted.
                            if (_model.DiagramControlLayer.Connections.Count > 0)
                            {
                                var strMessage = Application.Current.Resources["UiStrAddTypeGoal2ThenConnect2ShellMessage"].ToString();
                                var error = new CheckErrorOfModel(null, "", strMessage, ErrorType.Error);
                                errorOfControlLayer.Add(error);
                            }
                            else
                            {
                                // All type 202 shapes go into one shared layer, in the order the
                                // diagram's Shapes collection yields them.
                                var shells = new List<CtrlNodeInfo>();
                                foreach (var shape in _model.DiagramControlLayer.Shapes)
                                {
                                    var diagramItem = (RadDiagramItem)shape;
                                    if (diagramItem.TypeNumber == 202)
                                    {
                                        var goal = new CtrlNodeInfo(diagramItem.Id, diagramItem.Content.ToString());
                                        shells.Add(goal);
                                    }
                                }

                                criteriaOrderList.Add(shells);
                            }
                        }
                    }
                }
            }
            else if (goalNumber == 1)
            {
                // With one goal and no shells, the first type 201 shape becomes the single layer.
                if (shellNumber == 0)
                {
                    foreach (var shape in _model.DiagramControlLayer.Shapes)
                    {
                        var diagramItem = (RadDiagramItem)shape;
                        if (diagramItem.TypeNumber == 201)
                        {
                            var goal = new CtrlNodeInfo(diagramItem.Id, diagramItem.Content.ToString());
                            var goalLayer = new List<CtrlNodeInfo> { goal };
                            criteriaOrderList.Add(goalLayer);
                            break;
                        }
                    }
                }
                else if (shellNumber == 1)
                {
                    // Exactly one connection is accepted here. A null collection, no connection or
                    // more than one connection all fall to the error further below.
                    if (_model.DiagramControlLayer.Connections != null &&
                        _model.DiagramControlLayer.Connections.Count == 1)
                    {
                        // Both ends must be RadDiagramShape instances. A null end or another kind
                        // of item sends the connection to the bad-connection error.
                        if (_model.DiagramControlLayer.Connections[0].Source is RadDiagramShape
                            && _model.DiagramControlLayer.Connections[0].Target is RadDiagramShape)
                        {
                            var goal = (RadDiagramShape)_model.DiagramControlLayer.Connections[0].Source;
                            var shell = (RadDiagramShape)_model.DiagramControlLayer.Connections[0].Target;
                            // Either direction is accepted, so a link drawn from the 202 shape to
                            // the 201 shape is as valid as the reverse. The local names goal and
                            // shell do not imply direction.
                            if ((goal.TypeNumber == 201 && shell.TypeNumber == 202)
                                || (goal.TypeNumber == 202 && shell.TypeNumber == 201))
                            {
                                // Two single-node layers are built: the first type 201 shape on
                                // top, then the first type 202 shape below it, whichever end of
                                // the connection each one was.
                                foreach (var shape in _model.DiagramControlLayer.Shapes)
                                {
                                    var diagramItem = (RadDiagramItem)shape;
                                    if (diagramItem.TypeNumber == 201)
                                    {
                                        var goal2 = new CtrlNodeInfo(diagramItem.Id, diagramItem.Content.ToString());
                                        var goalLayer = new List<CtrlNodeInfo> { goal2 };
                                        criteriaOrderList.Add(goalLayer);
                                        break;
                                    }
                                }

                                foreach (var shape in _model.DiagramControlLayer.Shapes)
                                {
                                    var diagramItem = (RadDiagramItem)shape;
                                    if (diagramItem.TypeNumber == 202)
                                    {
                                        var goal2 = new CtrlNodeInfo(diagramItem.Id, diagramItem.Content.ToString());
                                        var goalLayer = new List<CtrlNodeInfo> { goal2 };
                                        criteriaOrderList.Add(goalLayer);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Both ends are shapes, but their types are not one 201 and one
                                // 202; two 202 shapes linked together is one example.
                                var strMessage = Application.Current.Resources["UiStrBadConnectionMessage"].ToString();
                                var error = new CheckErrorOfModel(_model.DiagramControlLayer.Connections[0].Id,
                                    _model.DiagramControlLayer.Connections[0].Content?.ToString(),
                                    strMessage, ErrorType.Error);
                                errorOfControlLayer.Add(error);
                            }
                        }
                        else
                        {
                            var strMessage = Application.Current.Resources["UiStrBadConnectionMessage"].ToString();
                            var error = new CheckErrorOfModel(_model.DiagramControlLayer.Connections[0].Id,
                                _model.DiagramControlLayer.Connections[0].Content?.ToString(),
                                strMessage, ErrorType.Error);
                            errorOfControlLayer.Add(error);
                        }
                    }
                    else
                    {
                        // Reached when Connections is null or does not hold exactly one
                        // connection.
                        var strMessage = Application.Current.Resources["UiStrAddGoalAndConnect2ShellMessage"].ToString();
                        var error = new CheckErrorOfModel(null, "", strMessage, ErrorType.Error);
                        errorOfControlLayer.Add(error);
                    }
                }
                else if (shellNumber > 1)
                {
                    // With several shells under one goal, the first type 201 shape found serves as
                    // the root of the layering.
                    RadDiagramShape goalShape = null;
                    foreach (var shape in _model.DiagramControlLayer.Shapes)
                    {
                        var diagramItem = (RadDiagramItem)shape;
                        if (diagramItem.TypeNumber == 201)
                        {
                            goalShape = (RadDiagramShape)diagramItem;
                            break;
                        }
                    }
                    //goal Layer
                    var flagHaveConnectionWithGoal = false;
                    if (goalShape != null)
                    {
                        //to see if there is a connection between goal and other shells
                        foreach (var conn in _model.DiagramControlLayer.Connections)
                        {
                            // A connection counts only when the goal is one end and a type 202
                            // item is the other. Either direction is accepted, and null ends are
                            // skipped.
                            if (conn.Source != null)
                            {
                                if (conn.Source.Id.Equals(goalShape.Id))
                                {
                                    if (conn.Target != null && ((RadDiagramItem)conn.Target).TypeNumber == 202)
                                    {
                                        flagHaveConnectionWithGoal = true;
                                        break;
                                    }
                                }
                            }

                            if (conn.Target != null)
                            {
                                if (conn.Target.Id.Equals(goalShape.Id))
                                {
                                    if (conn.Source != null && ((RadDiagramItem)conn.Source).TypeNumber == 202)
                                    {
                                        flagHaveConnectionWithGoal = true;
                                        break;
                                    }
                                }
                            }
                        }
                        //if not
                        if (!flagHaveConnectionWithGoal)
                        {
                            // The goal exists but touches no type 202 item, so the error is
                            // reported against the goal's own id and text.
                            var strMessage = Application.Current.Resources["UiStrGoalNotConnect2ShellMessage"].ToString();
                            var error = new CheckErrorOfModel(goalShape.Id, goalShape.Content.ToString(),
                                strMessage, ErrorType.Error);
                            errorOfControlLayer.Add(error);
                        }
                    }
                    else
                    {
                        //error
                        var strMessage = Application.Current.Resources["UiStrHaveNoGoalErrorMessage"].ToString();
                        // No type 201 shape was found even though goalNumber is 1. A null id marks
                        // an error that is not tied to one shape.
                        var error = new CheckErrorOfModel(null, "", strMessage, ErrorType.Error);
                        errorOfControlLayer.Add(error);
                    }

                    //shell Layer
                    RadDiagramShape shellShape;
                    bool flagAllShellHaveConnec;
                    // The shell checks and the walk run only when the goal is linked to a shell.
                    // Otherwise the goal error above is the only one reported.
                    if (flagHaveConnectionWithGoal)
                    {
                        var flagHaveNoConnectionWithShell = false;
                        // Every type 202 shape must have at least one connection whose other end
                        // is type 201 or 202. Each shape that fails gets its own error, so several
                        // shells can be reported in one pass.
                        foreach (var shape in _model.DiagramControlLayer.Shapes)
                        {
                            var diagramItem = (RadDiagramItem)shape;
                            if (diagramItem.TypeNumber == 202)
                            {
                                shellShape = (RadDiagramShape)diagramItem;
                                var flagHaveConnectionWithShell = false;
                                foreach (var conn in _model.DiagramControlLayer.Connections)
                                {
                                    if (conn.Source != null)
                                    {
                                        if (conn.Source.Id.Equals(shellShape.Id))
                                        {
                                            if (conn.Target != null && ((((RadDiagramItem)conn.Target).TypeNumber == 202)
                                            || (((RadDiagramItem)conn.Target).TypeNumber == 201)))
                                            {
                                                flagHaveConnectionWithShell = true;
                                                break;
                                            }

                                        }
                                    }

                                    if (conn.Target != null)
                                    {
                                        if (conn.Target.Id.Equals(shellShape.Id))
                                        {
                                            if (conn.Source != null && ((((RadDiagramItem)conn.Source).TypeNumber == 202)
                                                || (((RadDiagramItem)conn.Source).TypeNumber == 201)))
                                            {
                                                flagHaveConnectionWithShell = true;
                                                break;
                                            }

                                        }
                                    }
                                }

                                // One unconnected shell is enough to skip the walk below, but the
                                // loop keeps going so that every such shell is listed.
                                if (!flagHaveConnectionWithShell)
                                {
                                    flagHaveNoConnectionWithShell = true;
                                    var strMessage = Application.Current.Resources["UiStrShellNotConnect2GoalOrShellMessage"].ToString();
                                    var error = new CheckErrorOfModel(shellShape.Id, shellShape.Content.ToString(),
                                        strMessage, ErrorType.Error);
                                    errorOfControlLayer.Add(error);
                                }
                            }
                        }

                        if (!flagHaveNoConnectionWithShell)//if all shell connect with goal or shell
                        {
                            // The goal alone forms layer 0, and it also seeds the walk's frontier
                            // and visited set.
                            var firstLayer = new List<CtrlNodeInfo>();
                            //first layer
                            firstLayer.Add(new CtrlNodeInfo(goalShape.Id, goalShape.Content.ToString()));
                            criteriaOrderList.Add(firstLayer);
                            //later layers
                            var lastSearch = new List<string>();
                            // lastSearch is only read in this method, where its items are compared
                            // with connection ids, so GetChildren is expected to fill it with the
                            // ids of connections it has followed. currentSearch is the frontier
                            // passed to GetChildren, and haveSearch is the set of nodes reached so
                            // far.
                            var currentSearch = new List<CtrlNodeInfo>();
                            var haveSearch = new List<CtrlNodeInfo>();
                            //To use in loop, to see if there is a ring
                            foreach (var ctrlNodeInfo in firstLayer)
                            {
                                haveSearch.Add(ctrlNodeInfo);
                                currentSearch.Add(ctrlNodeInfo);
                            }
                            //current層 -> lastLayer
                            while (currentSearch.Count > 0)
                            {
                                // GetChildren builds the next layer from the current frontier. A
                                // null result is treated as a ring, and errorCriterionId names the
                                // node to report.
                                var currentLayer = GetChildren(currentSearch, lastSearch, out var errorCriterionId);
                                if (currentLayer == null)
                                {
                                    //Present that have a ring in chart.
                                    var strMessage = Application.Current.Resources["UiStrHaveRingErrorMessage"].ToString();
                                    // The text is empty because GetChildren supplies only an id.
                                    // The walk stops at the first ring found.
                                    var error = new CheckErrorOfModel(errorCriterionId, "", strMessage, ErrorType.Error);
                                    errorOfControlLayer.Add(error);
                                    break;
                                }

                                // An empty layer means nothing more is reachable, so the walk ends
                                // in the else branch.
                                if (currentLayer.Count > 0)
                                {
                                    criteriaOrderList.Add(currentLayer);
                                    // The frontier is replaced, not extended, so the next call to
                                    // GetChildren starts only from the nodes of this new layer.
                                    currentSearch.Clear();

                                    foreach (var ctrlNodeInfo in currentLayer)
                                    {
                                        // haveSearch keeps each id once, while currentSearch
                                        // receives every node of the layer, including nodes
                                        // already visited in an earlier layer.
                                        var flagAmIVisited = false;
                                        foreach (var criterionNode in haveSearch)
                                        {
                                            if (criterionNode.Id.Equals(ctrlNodeInfo.Id))
                                            {
                                                flagAmIVisited = true;
                                                break;
                                            }
                                        }

                                        if (!flagAmIVisited)
                                            haveSearch.Add(ctrlNodeInfo);

                                        currentSearch.Add(ctrlNodeInfo);
                                    }

                                    // The walk also stops early once every connection whose two
                                    // ends are both type 201 or 202 appears in lastSearch.
                                    // Connections that touch other item types, or that have a null
                                    // end, are ignored by this test.
                                    flagAllShellHaveConnec = true;
                                    //see if all if search over
                                    foreach (var conn in _model.DiagramControlLayer.Connections)
                                    {
                                        var shape1 = (RadDiagramItem)(conn.Source);
                                        var shape2 = (RadDiagramItem)(conn.Target);
                                        if (shape1 != null && (shape1.TypeNumber == 202 || shape1.TypeNumber == 201))
                                        {
                                            if (shape2 != null && (shape2.TypeNumber == 202 || shape2.TypeNumber == 201))
                                            {
                                                var flagIsNotOverAndNext = false;

                                                foreach (var item in lastSearch)
                                                {
                                                    if (item.Equals(conn.Id))
                                                    {
                                                        flagIsNotOverAndNext = true;
                                                        break;
                                                    }
                                                }

                                                // A single such connection not yet followed is
                                                // enough to go on to another layer.
                                                if (!flagIsNotOverAndNext)
                                                {
                                                    flagAllShellHaveConnec = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (flagAllShellHaveConnec)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Every shell must have been reached from the goal by the walk.
                            if (errorOfControlLayer.Count == 0)
                            {
                                // This runs only when the walk raised no ring error. Each type 202
                                // shape missing from haveSearch gets the same message as an
                                // unconnected shell.
                                foreach (var shape in _model.DiagramControlLayer.Shapes)
                                {
                                    var diagramItem = (RadDiagramItem)shape;
                                    if (diagramItem.TypeNumber != 202)
                                        continue;
                                    var flagReached = false;
                                    foreach (var criterionNode in haveSearch)
                                    {
                                        if (criterionNode.Id.Equals(diagramItem.Id))
                                        {
                                            flagReached = true;
                                            break;
                                        }
                                    }
                                    if (!flagReached)
                                    {
                                        var strMessage = Application.Current.Resources["UiStrShellNotConnect2GoalOrShellMessage"].ToString();
                                        var error = new CheckErrorOfModel(diagramItem.Id, diagramItem.Content?.ToString(),
                                            strMessage, ErrorType.Error);
                                        errorOfControlLayer.Add(error);
                                    }
                                }
                            }

                            // The two passes below only reshape the layers, and they run only when
                            // every check above has passed.
                            if (errorOfControlLayer.Count == 0)
                            {
                                //sort
                                for (var i = 1; i < criteriaOrderList.Count - 1; i++)
                                {
                                    // First pass: for each middle layer, meaning every index
                                    // except 0 and the last, any node that also appears in the
                                    // last layer is removed, so that node keeps only its bottom
                                    // position. Iterating j backwards stops RemoveAt from shifting
                                    // items that have not been visited yet.
                                    var lowerLayer = criteriaOrderList[i];
                                    foreach (var ctrlNodeInfo in criteriaOrderList[criteriaOrderList.Count - 1])
                                    {
                                        for (var j = lowerLayer.Count - 1; j >= 0; j--)
                                        {
                                            if (lowerLayer[j].Id.Equals(ctrlNodeInfo.Id))
                                            {
                                                lowerLayer.RemoveAt(j);
                                            }
                                        }
                                    }
                                }

                                // Second pass: a middle-layer node that IsConnectedToLayerItem
                                // finds unconnected to the next layer is moved to the end of the
                                // last layer. Example: [[G],[A,B],[C,B]] becomes [[G],[A],[C,B]]
                                // after the first pass, and if A links to neither C nor B, it then
                                // becomes [[G],[],[C,B,A]]. With fewer than three layers, neither
                                // pass changes anything.
                                var layerList = criteriaOrderList[criteriaOrderList.Count - 1];
                                for (var i = 1; i < criteriaOrderList.Count - 1; i++)
                                {
                                    var currentLayer = criteriaOrderList[i];
                                    var lowerLayer = criteriaOrderList[i + 1];
                                    // Going backwards lets RemoveAt run safely. A node appended to
                                    // the last layer is not revisited, because this pass never
                                    // treats the last layer as the current one.
                                    for (var j = currentLayer.Count - 1; j >= 0; j--)
                                    {
                                        if (!IsConnectedToLayerItem(currentLayer[j], lowerLayer))
                                        {
                                            var goal = new CtrlNodeInfo(currentLayer[j].Id, currentLayer[j].Text);
                                            layerList.Add(goal);
                                            currentLayer.RemoveAt(j);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Only a negative shellNumber reaches this branch, since counts of 0, 1 and
                    // more are handled above.
                    var strMessage = Application.Current.Resources["UiStrHaveNoGoalErrorMessage"].ToString();
                    var error = new CheckErrorOfModel(null, "", strMessage, ErrorType.Error);
                    errorOfControlLayer.Add(error);
                }
            }
            else
            {
                // Any goalNumber other than 0 or 1 lands here, including a negative count.
                var strMessage = Application.Current.Resources["UiStrMoreThanOneGoalExceptionMessage"].ToString();
                var error = new CheckErrorOfModel(null, "", strMessage, ErrorType.Error);
                errorOfControlLayer.Add(error);
            }

            // ControlLayers holds a layering only when the whole check produced no errors.
            // Otherwise it is set to null, so a layering from an earlier call is not left in
            // place.
            if (errorOfControlLayer.Count == 0)
            {
                _model.ControlLayers = criteriaOrderList;
            }
            else
            {
                _model.ControlLayers = null;
            }
            return errorOfControlLayer;
        }

        /// <summary>
        /// Check network layer using VIEW COMPONENT
        /// </summary>
        /// <param name="criterionId"></param>
        /// <returns></returns>
        private List<CheckErrorOfModel> CheckNetworkLayerUsingDiagram(string criterionId)
        {
            // Every network diagram whose CriterionId matches is checked. The loop does not stop
            // at the first match, so several matching diagrams each add their own errors.
            var errorOfNetworkLayer = new List<CheckErrorOfModel>();

            //read elements
            foreach (var diagram in _model.NetworkDiagrams)
            {
                if (diagram.CriterionId.Equals(criterionId))
                {
                    // A diagram with no Network object gets one error and none of the finer
                    // checks.
                    if (diagram.Network != null)
                    {
                        // When there are no connections at all, the error is labelled with the
                        // text of the control-layer shape whose id equals the criterion. It falls
                        // back to an empty string when there is no control layer or no such shape.
                        if (diagram.Network.Connections.Count < 1)
                        {
                            var strMessage = Application.Current.Resources["UiStrDiagramHaveNoConnectionErrorMessage"].ToString();
                            var content = "";
                            if (_model.DiagramControlLayer != null)
                            {
                                foreach (var shape in _model.DiagramControlLayer.Shapes)
                                {
                                    var diagramitem = (RadDiagramItem)shape;
                                    if (diagramitem.Id.Equals(diagram.CriterionId))
                                    {
                                        content = diagramitem.Content?.ToString();
                                        break;
                                    }
                                }
                            }

                            var error = new CheckErrorOfModel(diagram.CriterionId, content, strMessage, ErrorType.Error);
                            errorOfNetworkLayer.Add(error);
                        }

                        // This check is independent of the connection check above, so one diagram
                        // can report both no connections and no elements.
                        if (diagram.Network.Clusters.Count < 1)
                        {
                            var strMessage = Application.Current.Resources["UiStrDiagramHaveNoElementErrorMessage"].ToString();
                            var content = "";
                            if (_model.DiagramControlLayer != null)
                            {
                                foreach (var shape in _model.DiagramControlLayer.Shapes)
                                {
                                    var diagram2 = (RadDiagramItem)shape;
                                    if (diagram2.Id.Equals(diagram.CriterionId))
                                    {
                                        content = diagram2.Content?.ToString();
                                        break;
                                    }
                                }
                            }
                            {
                                var error = new CheckErrorOfModel(diagram.CriterionId, content, strMessage, ErrorType.Error);
                                errorOfNetworkLayer.Add(error);
                            }
                        }
                        else
                        {
                            // Each cluster must hold at least one element, and each element must
                            // be the source or target of some connection in the same network. With
                            // no connections at all, every element of every cluster is reported
                            // here as well as by the error above.
                            foreach (var cluster in diagram.Network.Clusters)
                            {
                                if (cluster.ElementsOfCluster == null || cluster.ElementsOfCluster.Count < 1)
                                {
                                    var strMessage = Application.Current.Resources["UiStrHaveEmptyClusterErrorMessage"].ToString();
                                    var error = new CheckErrorOfModel(cluster.Id, cluster.MainText?.ToString(), strMessage, ErrorType.Error);
                                    errorOfNetworkLayer.Add(error);
                                }
                                else
                                {
                                    foreach (var element in cluster.ElementsOfCluster)
                                    {
                                        var flagHaveConnectionWithCluster = false;
                                        foreach (var conn in diagram.Network.Connections)
                                        {
                                            // Matching is by element id at either end of the
                                            // connection; what lies at the other end is not
                                            // checked.
                                            if (conn.SourceElementId.Equals(element.Id))
                                            {
                                                flagHaveConnectionWithCluster = true;
                                                break;
                                            }
                                            if (conn.TargetElementId.Equals(element.Id))
                                            {
                                                flagHaveConnectionWithCluster = true;
                                                break;
                                            }
                                        }
                                        if (!flagHaveConnectionWithCluster)
                                        {
                                            var strMessage = Application.Current.Resources["UiStrHaveElementUnconnectedErrorMessage"].ToString();
                                            var error = new CheckErrorOfModel(element.Id, element.MainText?.ToString(), strMessage, ErrorType.Error);
                                            errorOfNetworkLayer.Add(error);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // No shape lookup is done in this case, so the error carries an empty
                        // text.
                        var strMessage = Application.Current.Resources["UiStrDiagramHaveNoSomethingErrorMessage"].ToString();
                        var error = new CheckErrorOfModel(diagram.CriterionId, "", strMessage, ErrorType.Error);
                        errorOfNetworkLayer.Add(error);
                    }
                }
            }
            // An empty list means every matching diagram passed. A criterionId that matches no
            // diagram also gives an empty list.
            return errorOfNetworkLayer;
        }
        #endregion
    }
}
