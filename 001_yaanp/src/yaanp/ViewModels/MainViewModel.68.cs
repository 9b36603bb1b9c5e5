/*
 * Builds cluster-level connections on the main diagram from the shape-to-shape connections already
 * on it. It collects the container shapes and gives each a self-loop labelled "Cluster" when
 * HasConnectionInCluster finds a connection it accepts for that cluster. Then, for every pair of
 * clusters, it gathers the connections with ZIndex 901 or 902 that join a shape in one cluster to
 * a shape in the other. It replaces them with a single ZIndex 910 connection whose arrows and
 * colours summarise their directions. Cluster membership is decided by IsShapeInCluster and
 * IsShapesInACluster.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddConnectionsBetweenClusters()
        {
            // Only container shapes are kept, and their order in this list decides which cluster
            // of a pair is y and which is an, and so the direction of the arrows drawn below.
            var clItems = new List<RadDiagramContainerShape>();
            foreach (IShape s in _model.DiagramMain.Shapes)
            {
                if (s is RadDiagramContainerShape)
                    clItems.Add(s as RadDiagramContainerShape);
            }
            var e = clItems.GetEnumerator();
            while (e.MoveNext())
            {
                var cluster = e.Current;

                // The self-loop has a filled arrow only at its source end and no arrow at its
                // target end.
                if (HasConnectionInCluster(cluster))
                {
                    var clusterText = "Cluster";
                    RadDiagramConnection c = new RadDiagramConnection();
                    c.ZIndex = 910;
                    c.Source = cluster;
                    c.Target = cluster;
                    c.Content = clusterText;
                    c.ToolTip = clusterText;
                    c.Stroke = new SolidColorBrush(Const.GetConnectionColor());
                    c.SourceCapType = CapType.Arrow1Filled;
                    c.TargetCapType = CapType.None;
                    _model.DiagramMain.AddConnection(c, false);
                }
            }

            // With zero or one cluster there is no pair to compare, so only the self-loops are
            // added.
            if (clItems.Count <= 1)
                return;

            // Each unordered pair is visited exactly once; with three clusters the pairs are
            // (0,1), (0,2) and (1,2).
            for (int y = 0; y < clItems.Count - 1; y++)
            {
                for (int an = y + 1; an < clItems.Count; an++)
                {
                    List<RadDiagramConnection> con = new List<RadDiagramConnection>();

                    // The ZIndex filter keeps only 901 and 902 connections, so the 910 self-loops
                    // just added are not counted as links between clusters.
                    foreach (IConnection ic in _model.DiagramMain.Connections)
                    {
                        var conn = ic as RadDiagramConnection;
                        if (conn == null)
                            continue;
                        if (conn.ZIndex != 902 && conn.ZIndex != 901)
                            continue;
                        if (!(conn.Source is RadDiagramShape) || !(conn.Target is RadDiagramShape))
                            continue;

                        // A connection is collected whichever way it runs between the two
                        // clusters; its direction is recorded in arr afterwards.
                        if (IsShapeInCluster(clItems[y], conn.Source as RadDiagramShape) &&
                            IsShapeInCluster(clItems[an], conn.Target as RadDiagramShape))
                        {
                            con.Add(conn);
                        }
                        else if (IsShapeInCluster(clItems[y], conn.Target as RadDiagramShape) &&
                                 IsShapeInCluster(clItems[an], conn.Source as RadDiagramShape))
                        {
                            con.Add(conn);
                        }
                    }

                    if (con.Count <= 0)
                        continue;

                    bool hasRoot = false;
                    // For a 901 connection, arr[i] becomes 1 when its source lies in cluster y and
                    // 0 otherwise, meaning it starts in cluster an.
                    int[] arr = new int[con.Count];

                    for (int i = 0; i < con.Count; i++)
                    {
                        // A single 902 connection is enough to choose the two-way style, so the
                        // scan stops at the first one and the rest of arr is not used.
                        if (con[i].ZIndex == 902)
                        {
                            hasRoot = true;
                            break;
                        }
                        if (con[i].ZIndex == 901)
                        {
                            if (IsShapeInCluster(clItems[y], con[i].Source as RadDiagramShape))
                                arr[i] = 1;
                            else
                                arr[i] = 0;
                        }
                    }

                    // The two-way link is drawn with ReviewBidirectConnectionColor for stroke,
                    // background and foreground, with arrows at both ends.
                    if (hasRoot)
                    {
                        RadDiagramConnection c = new RadDiagramConnection();
                        c.ZIndex = 910;
                        c.Source = clItems[y];
                        c.Target = clItems[an];
                        c.Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        c.SourceCapType = CapType.Arrow1Filled;
                        c.TargetCapType = CapType.Arrow1Filled;
                        c.Background = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        c.Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        _model.DiagramMain.AddConnection(c, false);
                        continue;
                    }

                    // Example: arr {1,1} gives one arrow from y to an, {0,0} gives one arrow from
                    // an to y, and {1,0} gives a connection with arrows at both ends.
                    bool sameDirection = true;
                    int first = arr[0];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (arr[i] != first)
                        {
                            sameDirection = false;
                            break;
                        }
                    }

                    if (!sameDirection)
                    {
                        // The directions are mixed, so both ends get arrows; the stroke uses the
                        // ordinary connection colour while the background and foreground use the
                        // review colour.
                        RadDiagramConnection c = new RadDiagramConnection();
                        c.ZIndex = 910;
                        c.Source = clItems[y];
                        c.Target = clItems[an];
                        c.Stroke = new SolidColorBrush(Const.GetConnectionColor());
                        c.SourceCapType = CapType.Arrow1Filled;
                        c.TargetCapType = CapType.Arrow1Filled;
                        c.Background = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        c.Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        _model.DiagramMain.AddConnection(c, false);
                    }
                    else if (first == 1)
                    {
                        // Every collected connection runs from cluster y to cluster an, so only
                        // the target end at an gets an arrow.
                        RadDiagramConnection c = new RadDiagramConnection();
                        c.ZIndex = 910;
                        c.Source = clItems[y];
                        c.Target = clItems[an];
                        c.Stroke = new SolidColorBrush(Const.GetConnectionColor());
                        c.SourceCapType = CapType.None;
                        c.TargetCapType = CapType.Arrow1Filled;
                        _model.DiagramMain.AddConnection(c, false);
                    }
                    else
                    {
                        // Every collected connection runs from cluster an to cluster y, so source
                        // and target are swapped to point the arrow at y.
                        RadDiagramConnection c = new RadDiagramConnection();
                        c.ZIndex = 910;
                        c.Source = clItems[an];
                        c.Target = clItems[y];
                        c.Stroke = new SolidColorBrush(Const.GetConnectionColor());
                        c.SourceCapType = CapType.None;
                        c.TargetCapType = CapType.Arrow1Filled;
                        _model.DiagramMain.AddConnection(c, false);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasConnectionInCluster(RadDiagramContainerShape cluster)
        {
            List<RadDiagramShape> shsInCluster;
            // Returns true at the first connection between two RadDiagramShape ends that
            // IsShapesInACluster accepts for this cluster; returns false when none qualifies,
            // including when there are no connections.
            foreach (IConnection c in _model.DiagramMain.Connections)
            {
                if (c.Source is RadDiagramShape && c.Target is RadDiagramShape)
                {
                    // A new two-item list of the connection's source and target is built for each
                    // candidate and passed as the set of shapes to check.
                    shsInCluster = new List<RadDiagramShape>();
                    shsInCluster.Add(c.Source as RadDiagramShape);
                    shsInCluster.Add(c.Target as RadDiagramShape);
                    if (IsShapesInACluster(cluster, shsInCluster))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
