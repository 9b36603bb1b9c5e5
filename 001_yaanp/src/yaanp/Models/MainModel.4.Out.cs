using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using System.Windows.Media;
using System.Windows;
using Telerik.Windows.Controls;
using Common.Anp;
using Common;
using AnpLib.DataStructure;
using AnpLib;
using AnpLib.Exceptions;

namespace yaanp.Models
{
    /// <summary>
    /// Members moved unchanged out of MainModel.4.cs; this piece stays out of the build: they fill an AnpLib ModelElement /
    /// ModelConnection through members that exist nowhere (ElementId, ElementType, ElementContent, Position, Width, Height,
    /// ConnectionId, ConnectionType, ConnectionContent; AnpLib has Id, TypeNumber, MainText, Text).
    /// </summary>
    public partial class MainModel
    {
        /// <summary>
        /// 根据准则Id生成diagram对应的网络数据
        /// </summary>
        public void GenNetworkData(string criterionId)
        {
            AnpNetworkDiagram tempNetwork = null;
            if (criterionId != null)
            {
                // No break here, so when several entries share the tag the last match wins.
                foreach (var item in NetworkDiagrams)//确认一下是否networkDiagrams内包含
                {
                    if (item.CriterionId == criterionId)
                    {
                        tempNetwork = item;
                    }
                }
            }
            if (tempNetwork == null)
            {
                return;
            }

            //如果当前主图不是该准则对应的图,先加载
            if (this.DiagramMain.Tag == null || criterionId != this.DiagramMain.Tag.ToString())
            {
                try
                {
                    // LoadNetwork must run before reading shapes, because
                    // GetNetworkDataByCriterionId reads whatever DiagramMain currently shows;
                    // without it the data of a different criterion would be stored under this id.
                    this.LoadNetwork(criterionId);
                }
                catch (Exception)
                {
                    // If the diagram for this criterion cannot be loaded, any earlier network data
                    // is dropped rather than left stale, so callers see null instead of a model
                    // built from another diagram.
                    tempNetwork.Network = null;
                    return;
                }
            }

            //记录在源AnpNetworkDiagram
            tempNetwork.Network = GetNetworkDataByCriterionId(criterionId);
        }

        /// <summary>
        /// 根据准则Id获取网络图
        /// </summary>
        /// <param name="criterionId"></param>
        private AnpLib.DataStructure.AnpNetwork GetNetworkDataByCriterionId(string criterionId)
        {
            AnpLib.DataStructure.AnpNetwork curAnpNetwork = null;
            if (this.DiagramMain == null)
            {
                return curAnpNetwork;
            }
            // The network is created even when the diagram has no shapes; it then comes back with
            // empty clusters, nodes and connections.
            curAnpNetwork = new AnpLib.DataStructure.AnpNetwork(criterionId);

            using (IEnumerator<Telerik.Windows.Diagrams.Core.IShape> diagramContent = this.DiagramMain.Shapes.GetEnumerator())
            {
                while (diagramContent.MoveNext())//集群
                {
                    RadDiagramItem ele = (RadDiagramItem)diagramContent.Current;//这个Shape可以是ContainerShape，也可以是shape
                    if (ele is RadDiagramContainerShape)//如果是
                    {

                        // Only the main target and control target containers become clusters; any
                        // other container is skipped, though its child shapes are still read below
                        // if they sit directly in Shapes.
                        if (ele.Id == ControlLayerTag.MainTargetShape || ele.Id == ControlLayerTag.ControlTargetShape)
                        {
                            AnpLib.DataStructure.ModelElement mc = new AnpLib.DataStructure.ModelElement();
                            mc.ElementId = ele.Content;
                            mc.ElementType = ele.Id;
                            mc.ElementContent = ele.Tag?.ToString();
                            mc.Position = ele.Position;
                            mc.Width = ele.Width;
                            mc.Height = ele.Height;

                            using (var containerShapeEnumerator = ((RadDiagramContainerShape)ele).Items.GetEnumerator())
                            {
                                while (containerShapeEnumerator.MoveNext())
                                {
                                    RadDiagramItem inContainerShape = (RadDiagramItem)containerShapeEnumerator.Current;
                                    // Non-shape items inside a container, such as nested
                                    // containers, are ignored.
                                    if (!(inContainerShape is RadDiagramShape))
                                    {
                                        continue;
                                    }
                                    //包含的目标和准则
                                    if (inContainerShape.Id == ControlLayerTag.ControlCriterionShape || inContainerShape.Id == ControlLayerTag.ControlAlternativeShape)
                                    {
                                        AnpLib.DataStructure.ModelElement mt = new AnpLib.DataStructure.ModelElement();
                                        mt.ElementId = inContainerShape.Content;
                                        mt.ElementType = inContainerShape.Id;
                                        mt.ElementContent = inContainerShape.Tag?.ToString();
                                        mt.Position = inContainerShape.Position;
                                        mt.Width = inContainerShape.Width;
                                        mt.Height = inContainerShape.Height;
                                        mc.ElementsOfCluster.Add(mt);
                                    }
                                }
                            }
                            curAnpNetwork.Clusters.Add(mc);
                        }
                    }
                    // This check runs for every item, containers included, so a shape with a
                    // criterion or alternative id becomes a node whether or not it also lies
                    // inside a cluster.
                    if (ele.Id == ControlLayerTag.ControlCriterionShape || ele.Id == ControlLayerTag.ControlAlternativeShape)//如果是数据准则层
                    {
                        AnpLib.DataStructure.ModelElement mn = new AnpLib.DataStructure.ModelElement();
                        mn.ElementId = ele.Content;
                        mn.ElementType = ele.Id;
                        mn.ElementContent = ele.Tag?.ToString();
                        mn.Position = ele.Position;
                        mn.Width = ele.Width;
                        mn.Height = ele.Height;

                        curAnpNetwork.Nodes.Add(mn);
                    }
                }
            }
            //网络图
            using (IEnumerator<Telerik.Windows.Diagrams.Core.IConnection> diagramConnections = this.DiagramMain.Connections.GetEnumerator())
            {
                while (diagramConnections.MoveNext())
                {
                    //获取Connection，然后针对不同情况目标-准则/准则-准则进行解析
                    //忽略掉连回主目标的通路
                    RadDiagramConnection curCon = (RadDiagramConnection)diagramConnections.Current;

                    // Links marked as leading back to the main target are not part of the network
                    // and are left out.
                    if (curCon.Id == ControlLayerTag.NotLinkMainTarget)
                    {
                        continue;
                    }

                    // A connection may end at a container, a connector point or nothing; only
                    // shape-to-shape links are kept.
                    if (!(curCon.Source is RadDiagramShape))
                    {//有可能这条线连的地方不是shape
                        continue;
                    }
                    if (!(curCon.Target is RadDiagramShape))
                    {
                        continue;
                    }
                    var curSource = (RadDiagramShape)curCon.Source;
                    var curTarget = (RadDiagramShape)curCon.Target;
                    // Both ends must be criterion or alternative shapes, so every kept link joins
                    // two items that were also recorded as nodes.
                    if (curSource.Id != ControlLayerTag.ControlCriterionShape && curSource.Id != ControlLayerTag.ControlAlternativeShape)
                    {
                        continue;
                    }
                    if (curTarget.Id != ControlLayerTag.ControlCriterionShape && curTarget.Id != ControlLayerTag.ControlAlternativeShape)
                    {
                        continue;
                    }

                    AnpLib.DataStructure.ModelConnection MCon = new AnpLib.DataStructure.ModelConnection();
                    MCon.ConnectionId = curCon.Content;
                    MCon.ConnectionType = curCon.Id;
                    MCon.ConnectionContent = curCon.Tag?.ToString();
                    // Link ends are identified by shape Content, the same value used as ElementId
                    // for nodes, so the two lists can be joined on it.
                    MCon.SourceElementId = (curCon.Source as RadDiagramShape)?.Content;
                    MCon.TargetElementId = (curCon.Target as RadDiagramShape)?.Content;

                    curAnpNetwork.Connections.Add(MCon);
                }
            }

            return curAnpNetwork;
        }

    }
}
