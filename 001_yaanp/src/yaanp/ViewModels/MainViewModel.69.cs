/*
 * Drives how the main diagram looks in review mode: it highlights the connections tied to the
 * selected shapes, switches groups of connections on or off by their TypeNumber, tests whether
 * shapes belong to a cluster, and sends cluster realignment to a horizontal, vertical or gridded
 * routine. Highlighting recolours the end shapes of each shown connection and first records their
 * old stroke, border brush and thickness in _relatedShapesInDiagramReviewMode. That list is the
 * state the methods share. The highlight method and both show/hide methods call
 * RestoreShapesStyleOnReview before changing anything, so a previous highlight is undone and the
 * list emptied before the next one.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using Newtonsoft.Json;
using FensaZa;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using yaanp.DataStructures;
using yaanp.Views;

#endregion


namespace yaanp.ViewModels
{
    /// <summary>
    ///     main viewmodel
    /// </summary>
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// restore shapes style on review
        /// </summary>
        private void RestoreShapesStyleOnReview()
        {
            // With no diagram loaded there are no shapes to restore, so the method leaves the
            // saved list untouched.
            if (_model.DiagramMain == null)
                return;

            // An empty list means no highlight is active, so the scan over all shapes is skipped.
            if (_relatedShapesInDiagramReviewMode.Count <= 0)
                return;

            // Every shape in the diagram is visited, and each RadDiagramShape is matched by Id
            // against the saved entries; shapes of other kinds are ignored.
            var allShapes = ((ReadOnlyCollection<IShape>)_model.DiagramMain.Shapes);
            foreach (var shape in allShapes)
            {
                if (shape is RadDiagramShape)
                {
                    var rShape = (RadDiagramShape)shape;

                    // A shape touched by several highlighted connections is saved once per
                    // connection. Only the first entry holds its real original style, because
                    // later entries were recorded after it was recoloured; the break below keeps
                    // that first entry.
                    foreach (ItemStrokeProps props in _relatedShapesInDiagramReviewMode)
                    {
                        if (rShape.Id.Equals(props.ItemId))
                        {
                            rShape.Stroke = props.StrokeBrush;
                            rShape.BorderBrush = props.BorderBrush;
                            rShape.StrokeThickness = props.StrokeThickness;
                            // Stopping at the first match matters: a later duplicate entry would
                            // put back the highlight colours instead of the original ones.
                            break;
                        }
                    }
                }
            }

            // Clearing the list after restoring means the same styles can never be applied twice,
            // and the next highlight starts from an empty record.
            _relatedShapesInDiagramReviewMode.Clear();
        }

        /// <summary>
        /// show connections of a selected node
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
        ShowConnectionsOfSelectedNodesOfReview(bool isSource)
        {
            List<RadDiagramShape> nodes;

            // The previous highlight must be undone before new styles are saved; otherwise the
            // recorded "original" style of a shape could be a highlight colour.
            RestoreShapesStyleOnReview();

            // When SelectedItems is null nothing further happens, so connection visibility stays
            // as it was, although old highlights have already been removed.
            if (((RadDiagram)_model.DiagramMain).SelectedItems != null)
            {
                nodes = new List<RadDiagramShape>();

                foreach (var item in ((RadDiagram)_model.DiagramMain).SelectedItems)
                {
                    if (!(item is RadDiagramShape))
                        continue;

                    nodes.Add((RadDiagramShape)item);
                }

                // Only RadDiagramShape items from the selection are passed on; an empty list still
                // goes through and ends up hiding every connection.
                ShowConnectionsOfSelectedNodes(nodes, isSource);
            }

        }

        /// <summary>
        /// show connections of selected nodes
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
        ShowConnectionsOfSelectedNodes(List<RadDiagramShape> nodes, bool isSource)
        {
            // Every connection in the diagram gets a visibility here. Types 901 and 902 are shown
            // only when linked to a selected node, and all other connections, including ones that
            // are not RadDiagramConnection, are hidden.
            var allConnections = ((ReadOnlyCollection<IConnection>)_model.DiagramMain.Connections);

            foreach (var connection in allConnections)
            {
                if (connection is RadDiagramConnection)
                {
                    var conn = (RadDiagramConnection)connection;
                    // Only these two type numbers can be shown; the relatedness rule differs
                    // between them.
                    if (conn.TypeNumber == 902
                    || conn.TypeNumber == 901)
                    {
                        bool isRelated = false;

                        // A connection counts as related as soon as one selected node satisfies
                        // the rule for its type.
                        foreach (var node in nodes)
                        {
                            if (conn.Source.Id.Equals(node.Id) || conn.Target.Id.Equals(node.Id))
                            {
                                // Type 902 is related when either end is a selected node, whatever
                                // the direction asked for by isSource.
                                if (conn.TypeNumber == 902)
                                {
                                    isRelated = true;
                                    break;
                                }

                                // For type 901 with isSource set, only the source end counts. If
                                // the match was on the target, continue moves to the next selected
                                // node instead of marking the connection.
                                if (isSource)
                                {
                                    // Example: a 901 connection A→B with B selected and isSource
                                    // true matches B only as target, so it stays unrelated and is
                                    // hidden.
                                    if (!conn.Source.Id.Equals(node.Id))
                                        continue;
                                    isRelated = true;
                                    break;
                                }

                                // For type 901 with isSource false, only a selected target end
                                // makes the connection related.
                                if (conn.Target.Id.Equals(node.Id))
                                {
                                    isRelated = true;
                                    break;
                                }
                            }
                        }

                        // A related connection is made visible; an unrelated 901/902 connection is
                        // hidden in the else branch below.
                        if (isRelated)
                        {
                            conn.Visibility = Visibility.Visible;

                            // A connection with a text shape at either end is hidden even though
                            // related. No style is saved or changed for its ends.
                            if (conn.Source is RadDiagramTextShape || conn.Target is RadDiagramTextShape)
                            {
                                conn.Visibility = Visibility.Hidden;
                                continue;
                            }


                            // Both ends are cast to RadDiagramShape so their stroke and border can
                            // be read and recoloured.
                            var source = (RadDiagramShape)conn.Source;
                            var target = (RadDiagramShape)conn.Target;

                            // The current style of each end is captured before recolouring so
                            // RestoreShapesStyleOnReview can put it back.
                            var sourceProps = new ItemStrokeProps(source.Id, source.Stroke, source.BorderBrush,
                                null, source.StrokeThickness);
                            var targetProps = new ItemStrokeProps(target.Id, target.Stroke, target.BorderBrush,
                                null, target.StrokeThickness);

                            // Both ends are recorded even when they are not selected, because both
                            // get recoloured below.
                            _relatedShapesInDiagramReviewMode.Add(sourceProps);
                            _relatedShapesInDiagramReviewMode.Add(targetProps);

                            // For 902 the colours follow which end is selected. The selected end
                            // gets the source colour when isSource is true and the target colour
                            // when it is false; the other end gets the opposite colour.
                            if (conn.TypeNumber == 902)
                            {
                                // When both ends are selected, the source end is treated as the
                                // selected one, because this check looks only at the source.
                                bool isReferencedShapeIsASelectedNode = false;

                                foreach (var node in nodes)
                                {
                                    if (source.Id.Equals(node.Id))
                                    {
                                        isReferencedShapeIsASelectedNode = true;
                                        break;
                                    }
                                }

                                // Example: 902 connection A→B with A selected and isSource false
                                // gives A the target colour and B the source colour.
                                if (isReferencedShapeIsASelectedNode)
                                {
                                    if (isSource)
                                    {
                                        source.BorderBrush =
                                            new SolidColorBrush(
                                                Const.ReviewConnectionSourceNodeBorderColor);
                                        source.Stroke = new SolidColorBrush(
                                            Const.ReviewConnectionSourceNodeBorderColor);

                                        target.BorderBrush =
                                            new SolidColorBrush(
                                                Const.ReviewConnectionTargetNodeBorderColor);
                                        target.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionTargetNodeBorderColor);
                                    }
                                    else
                                    {
                                        target.BorderBrush =
                                            new SolidColorBrush(Const
                                                .ReviewConnectionSourceNodeBorderColor);
                                        target.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionSourceNodeBorderColor);
                                        source.BorderBrush =
                                            new SolidColorBrush(Const
                                                .ReviewConnectionTargetNodeBorderColor);
                                        source.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionTargetNodeBorderColor);
                                    }
                                }
                                else
                                {
                                    // Here the selected end is the target, so the colour
                                    // assignment is mirrored compared with the branch above.
                                    if (isSource)
                                    {
                                        target.BorderBrush =
                                            new SolidColorBrush(Const
                                                .ReviewConnectionSourceNodeBorderColor);
                                        target.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionSourceNodeBorderColor);
                                        source.BorderBrush =
                                            new SolidColorBrush(Const
                                                .ReviewConnectionTargetNodeBorderColor);
                                        source.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionTargetNodeBorderColor);
                                    }
                                    else
                                    {
                                        source.BorderBrush =
                                            new SolidColorBrush(Const
                                                .ReviewConnectionSourceNodeBorderColor);
                                        source.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionSourceNodeBorderColor);
                                        target.BorderBrush =
                                            new SolidColorBrush(Const
                                                .ReviewConnectionTargetNodeBorderColor);
                                        target.Stroke = new SolidColorBrush(Const
                                            .ReviewConnectionTargetNodeBorderColor);
                                    }
                                }
                            }
                            else
                            {
                                // For 901 the source end always takes the source colour and the
                                // target end the target colour, since relatedness already reflects
                                // the isSource direction.
                                source.BorderBrush =
                                    new SolidColorBrush(Const.ReviewConnectionSourceNodeBorderColor);
                                source.Stroke = new SolidColorBrush(Const
                                    .ReviewConnectionSourceNodeBorderColor);
                                target.BorderBrush =
                                    new SolidColorBrush(Const.ReviewConnectionTargetNodeBorderColor);
                                target.Stroke = new SolidColorBrush(Const
                                    .ReviewConnectionTargetNodeBorderColor);
                            }

                            // Both ends of every related, non-text connection get the thicker
                            // outline; the old thickness is already saved in the list.
                            source.StrokeThickness = 3.9;
                            target.StrokeThickness = 3.9;
                        }
                        else
                        {
                            // Unrelated 901/902 connections are hidden, so only the connections
                            // tied to the selection stay on screen.
                            conn.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        // Connections of any other type are hidden during this highlight.
                        conn.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    // Connections that are not RadDiagramConnection are hidden too, so they cannot
                    // stay visible next to the highlighted ones.
                    connection.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// show hide C2C connection
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="isHideNormalConnection"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
            ShowOrHideC2CConnections(bool isShow, bool isHideNormalConnection)
        {
            // restore shapes style
            RestoreShapesStyleOnReview();
            // Connections split into type 910, controlled by isShow, and all others, controlled by
            // isHideNormalConnection. Connections that are not RadDiagramConnection are left as
            // they are.
            var allConnections = ((ReadOnlyCollection<IConnection>)_model.DiagramMain.Connections);
            foreach (var connection in allConnections)
            {
                if (connection is RadDiagramConnection)
                {
                    // Every type other than 910 is handled as a normal connection here, including
                    // 901 and 902.
                    if (((RadDiagramConnection)connection).TypeNumber
                        != 910)
                    {
                        if (isHideNormalConnection)
                            connection.Visibility = Visibility.Hidden;
                        else
                            connection.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // For type 910, isShow alone decides visibility, whatever
                        // isHideNormalConnection is.
                        if (isShow)
                            connection.Visibility = Visibility.Visible;
                        else
                            connection.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// show or hide normal connections
        /// </summary>
        /// <param name="isShow"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
        ShowOrHideNormalConnections(bool isShow)
        {
            // restore shapes style
            RestoreShapesStyleOnReview();
            // Only connections whose type is not 910 change visibility here; type 910 connections
            // keep their current state.
            var allConnections = ((ReadOnlyCollection<IConnection>)_model.DiagramMain.Connections);
            foreach (var connection in allConnections)
            {
                // Non-RadDiagramConnection items carry no TypeNumber and are skipped.
                if (!(connection is RadDiagramConnection))
                    continue;

                // The 910 test is the same one ShowOrHideC2CConnections uses, so the two methods
                // split connections into the same two groups.
                if (((RadDiagramConnection)connection).TypeNumber
                    != 910)
                {
                    if (isShow)
                        connection.Visibility = Visibility.Visible;
                    else
                        connection.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// is shape in cluster
        /// </summary>
        /// <param name="cluster"></param>
		/// <param name="shape"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private bool
        IsShapeInCluster(RadDiagramContainerShape cluster, RadDiagramShape shape)
        {
            // Membership is decided by matching the shape's Id against the cluster's direct Items;
            // items that are not RadDiagramShape cannot match.
            bool res = false;

            // The scan stops at the first match; with no match, or an empty cluster, the result
            // stays false.
            foreach (object item in cluster.Items)
            {
                if (!(item is RadDiagramShape))
                {
                    continue;
                }

                if (((RadDiagramShape)item).Id.Equals(shape.Id))
                {
                    res = true;
                    break;
                }
            }

            return res;
        }


        /// <summary>
        /// check a shape is in a cluster
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="shapes"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private bool
        IsShapesInACluster(RadDiagramContainerShape cluster, List<RadDiagramShape> shapes)
        {
            // Starts true so that an empty shapes list returns true; any shape whose Id is missing
            // from the cluster turns it false.
            bool res = true;

            // Each shape needs its own scan of cluster.Items, so the cost grows with the shape
            // count times the item count.
            foreach (RadDiagramShape shape in shapes)
            {
                bool isExisting = false;

                foreach (var item in cluster.Items)
                {
                    if (item is RadDiagramShape && ((RadDiagramShape)item).Id.Equals(shape.Id))
                    {
                        isExisting = true;
                        break;
                    }
                }

                // One missing shape is enough to decide the answer, so the outer loop stops here.
                if (!isExisting)
                {
                    res = false;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// realign nodes of cluster
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
        RealignNodesOfCluster(AlignmentTypeOfNodesInCluster alignment)
        {
            // Realignment needs a loaded diagram with a non-empty selection; otherwise nothing is
            // dispatched.
            if (_model.DiagramMain == null)
                return;

            if (((RadDiagram)_model.DiagramMain).SelectedItems == null)
                return;

            if (((RadDiagram)_model.DiagramMain).SelectedItems.Count() <= 0)
                return;

            // Only selected container shapes are treated as clusters; other selected items are
            // ignored, so the list can be empty even with a non-empty selection.
            var clusters = new List<RadDiagramContainerShape>();
            foreach (var item in ((RadDiagram)_model.DiagramMain).SelectedItems)
            {
                if (!(item is RadDiagramContainerShape))
                    continue;

                clusters.Add((RadDiagramContainerShape)item);
            }

            // The alignment value picks which routine lays out the nodes of every selected
            // cluster.
            switch (alignment)
            {
                case AlignmentTypeOfNodesInCluster.Horizontal:
                    RealignNodesOfClustersHorizontally(clusters);
                    break;

                case AlignmentTypeOfNodesInCluster.Vertical:
                    RealignNodesOfClustersVertically(clusters);
                    break;

                // Gridded is also the fallback for any other enum value, so an unknown alignment
                // still leads to a layout.
                case AlignmentTypeOfNodesInCluster.Gridded:
                default:
                    RealignNodesOfClustersGridded(clusters);
                    break;
            }
        }

        /// <summary>
        /// realign node of clusters vertically
        /// </summary>
        /// <param name="clusters"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
            RealignNodesOfClustersVertically(List<RadDiagramContainerShape> clusters)
        {
            // A null or empty list makes this a no-op; otherwise each cluster is realigned on its
            // own, in selection order.
            if (clusters == null || clusters.Count <= 0)
                return;

            foreach (var cluster in clusters)
            {
                RealignNodesOfClusterVertically(cluster);
            }
        }

        /// <summary>
        /// realign node of clusters horizontally
        /// </summary>
        /// <param name="clusters"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void
        RealignNodesOfClustersHorizontally(List<RadDiagramContainerShape> clusters)
        {
            // Same guard as the vertical routine, so an empty cluster selection changes nothing.
            if (clusters == null || clusters.Count <= 0)
                return;

            foreach (var cluster in clusters)
            {
                RealignNodesOfClusterHorizontally(cluster);
            }
        }
    }
}
