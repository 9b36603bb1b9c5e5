/*
 * Builds and toggles summary links between the container shapes of a Telerik RadDiagram, and every
 * summary link carries tag 910. AddConnectionsBetweenClusters first adds a self-loop to each
 * container that HasConnectionInCluster reports as having internal links. It then checks every
 * pair of containers for 901- and 902-tagged shape connections that cross between them. For each
 * such pair it adds one container-to-container link whose arrows and colors depend on those tags
 * and directions. ShowOrHideC2CConnections then switches visibility between the 910 links and all
 * other connections, so it is meant to run after the summary links exist.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.ViewModels;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        #region Method
        #region 两个子分组之间的连接线

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddConnectionsBetweenClusters(RadDiagram diagramMain)
        {
            // Only container shapes are collected, and their order in diagramMain.Shapes fixes
            // which member of a pair is i and which is j, which later decides the Source and
            // Target of the added link.
            var children = new List<RadDiagramContainerShape>();
            foreach (var child in diagramMain.Shapes)
            {
                if (child is RadDiagramContainerShape)
                {
                    children.Add((RadDiagramContainerShape)child);
                }
            }

            // 分组内部有连接时，添加指向自身的连接线
            foreach (var child in children)
            {
                // A container gets a self-loop only if it has internal links.
                if (!HasConnectionInCluster(diagramMain, child))
                {
                    continue;
                }

                // The self-loop uses the container as both ends, is drawn as a spline and has an
                // arrow only at the source cap.
                var selfConnection = new RadDiagramConnection
                {
                    Tag = 910,
                    Source = child,
                    Target = child,
                    SourceConnectorPosition = "",
                    TargetConnectorPosition = "",
                    Stroke = new SolidColorBrush(Colors.Black),
                    SourceCapType = CapType.Arrow1Filled,
                    TargetCapType = CapType.None,
                    ConnectionType = Telerik.Windows.Diagrams.Core.ConnectionType.Spline
                };
                diagramMain.AddConnection(selfConnection, false);
            }

            // With zero or one container there is no pair to link, so only self-loops are added.
            if (children.Count <= 1)
            {
                return;
            }

            // Each unordered pair is visited once (i < j), so at most one link is added per pair.
            for (var i = 0; i < children.Count - 1; i++)
            {
                for (var j = i + 1; j < children.Count; j++)
                {
                    // 两个分组之间的连接
                    var radDiagramConnections = new List<RadDiagramConnection>();

                    // This scans the live connection collection, which already holds the 910
                    // self-loops added above, and the tag filter below keeps them and any other
                    // tags out of the count.
                    foreach (var connectionBase in diagramMain.Connections)
                    {
                        if (!(connectionBase is RadDiagramConnection))
                        {
                            continue;
                        }
                        var connection = (RadDiagramConnection)connectionBase;
                        // The unboxing cast assumes every RadDiagramConnection carries a boxed int
                        // Tag, and a null or other type throws here.
                        var tag = (int)connection.Tag;
                        if (tag != 902 && tag != 901)
                        {
                            continue;
                        }
                        if (!(connection.Source is RadDiagramShape) || !(connection.Target is RadDiagramShape))
                        {
                            continue;
                        }

                        var source = (RadDiagramShape)connection.Source;
                        var target = (RadDiagramShape)connection.Target;

                        // A connection qualifies when its two ends fall in the two containers in
                        // either order, so connections inside a single container are ignored.
                        if ((IsShapeInCluster(children[i], source) && IsShapeInCluster(children[j], target))
                            || (IsShapeInCluster(children[i], target) && IsShapeInCluster(children[j], source)))
                        {
                            radDiagramConnections.Add(connection);
                        }
                    }

                    // A pair with no crossing 901 or 902 connections gets no link.
                    if (radDiagramConnections.Count <= 0)
                    {
                        continue;
                    }

                    var hasBidirectConnection = false;
                    // For each collected connection, ints holds 1 when its source lies in
                    // container i and 0 otherwise. Entries after a 902 stay unset because the loop
                    // breaks, but the 902 branch never reads ints.
                    var ints = new int[radDiagramConnections.Count];

                    for (var k = 0; k < radDiagramConnections.Count; k++)
                    {
                        var tag = (int)radDiagramConnections[k].Tag;
                        // One 902 connection is enough to decide the pair, so scanning stops at
                        // once.
                        if (tag == 902)
                        {
                            hasBidirectConnection = true;
                            ints[k] = -1;
                            break;
                        }
                        if (tag == 901)
                        {
                            // 1：起点在第一个分组内
                            ints[k] = IsShapeInCluster(children[i], (RadDiagramShape)radDiagramConnections[k].Source) ? 1 : 0;
                        }
                    }

                    // This link has arrows at both ends and uses
                    // Const.ReviewBidirectConnectionColor for its stroke, background and
                    // foreground.
                    if (hasBidirectConnection)
                    {
                        var bidirectConnection = new RadDiagramConnection
                        {
                            Tag = 910,
                            Source = children[i],
                            Target = children[j],
                            Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor),
                            SourceCapType = CapType.Arrow1Filled,
                            TargetCapType = CapType.Arrow1Filled,
                            Background = new SolidColorBrush(Const.ReviewBidirectConnectionColor),
                            Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor)
                        };
                        diagramMain.AddConnection(bidirectConnection, false);
                        continue;
                    }

                    // 所有连接方向是否一致
                    var isSameDirection = true;
                    // Example: sources in i, i, j give ints {1,1,0}, so first is 1 and the third
                    // entry differs, which sets isSameDirection to false.
                    var first = ints[0];
                    for (var k = 0; k < ints.Length; k++)
                    {
                        if (ints[k] != first)
                        {
                            isSameDirection = false;
                            break;
                        }
                    }

                    // 901 connections running both ways produce a link with arrows at both ends,
                    // told apart from the 902 case by its black stroke.
                    if (!isSameDirection)
                    {
                        var c1 = new RadDiagramConnection
                        {
                            Tag = 910,
                            Source = children[i],
                            Target = children[j],
                            Stroke = new SolidColorBrush(Colors.Black),
                            SourceCapType = CapType.Arrow1Filled,
                            TargetCapType = CapType.Arrow1Filled,
                            Background = new SolidColorBrush(Const.ReviewBidirectConnectionColor),
                            Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor)
                        };
                        diagramMain.AddConnection(c1, false);
                        continue;
                    }

                    RadDiagramConnection c2;
                    // When every crossing connection starts in container i, the link runs from i
                    // to j. When all start in j (all zeros), it is flipped to run from j to i, so
                    // the single arrow always sits at the target end.
                    if (first == 1)
                    {
                        c2 = new RadDiagramConnection
                        {
                            Tag = 910,
                            Source = children[i],
                            Target = children[j],
                            Stroke = new SolidColorBrush(Colors.Black),
                            SourceCapType = CapType.None,
                            TargetCapType = CapType.Arrow1Filled
                        };
                    }
                    else
                    {
                        c2 = new RadDiagramConnection
                        {
                            Tag = 910,
                            Source = children[j],
                            Target = children[i],
                            Stroke = new SolidColorBrush(Colors.Black),
                            SourceCapType = CapType.None,
                            TargetCapType = CapType.Arrow1Filled
                        };
                    }
                    // Like the self-loops, every summary link is tagged 910, which is the tag
                    // ShowOrHideC2CConnections keys on.
                    diagramMain.AddConnection(c2, false);
                }
            }
        }

        #endregion

        /// <summary>
        /// 隐藏或显示
        /// </summary>
        /// <param name="diagramMain">C2C分组（子级）所在的diagram</param>
        /// <param name="isShow"></param>
        /// <param name="isHideNormalConnection"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowOrHideC2CConnections(RadDiagram diagramMain, bool isShow, bool isHideNormalConnection)
        {
            // Only RadDiagramConnection instances are touched, and any other connection type keeps
            // its current visibility.
            foreach (var connectionBase in diagramMain.Connections)
            {
                if (!(connectionBase is RadDiagramConnection))
                {
                    continue;
                }

                // The 910 links built by AddConnectionsBetweenClusters follow isShow alone,
                // regardless of isHideNormalConnection.
                if ((int)((RadDiagramConnection)connectionBase).Tag == 910)
                {
                    if (!isShow)
                    {
                        connectionBase.Visibility = System.Windows.Visibility.Hidden;
                        continue;
                    }
                    connectionBase.Visibility = System.Windows.Visibility.Visible;
                    continue;
                }

                // All other connections follow isHideNormalConnection. The two flags are
                // independent, so both sets can end up visible, or both hidden, at the same time.
                if (!isHideNormalConnection)
                {
                    connectionBase.Visibility = System.Windows.Visibility.Visible;
                    continue;
                }
                connectionBase.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        #endregion
    }

}
