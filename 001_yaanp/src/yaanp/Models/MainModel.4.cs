/*
 * Moves ANP network diagrams between the main diagram and the NetworkDiagrams list, using the
 * criterion id kept in DiagramMain.Tag as the key. LoadNetwork clears the main diagram, loads a
 * criterion's stored data and sets Tag to that criterion's id. SaveNetwork writes the serialized
 * diagram back into the item whose CriterionId matches Tag, so a load must come before a save.
 * GenNetworkData loads the criterion's diagram if it is not already shown. It then builds an
 * AnpNetwork of clusters, nodes and links from the shapes and connections and stores it on the
 * item. InitCtrlGoalOfNetwork adds a locked control-goal container to a loaded diagram at most
 * once.
 */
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
    public partial class MainModel
    {
        /// <summary>
        /// 清空网络图内容
        /// </summary>
        private void CleanDiagram()
        {
            // The control layer and its undo history are cleared together, so undo cannot bring
            // back removed items; the main diagram is then reset the same way.
            DiagramControlLayer.Clear();//把控制层清空
            DiagramControlLayer.UndoRedoService.Clear();
            this.DiagramMain.Clear();//把主图清空
            this.DiagramMain.UndoRedoService.Clear();
        }



        /// <summary>
        /// 保存当前网络图
        /// </summary>
        public void SaveNetwork()
        {
            // found records whether any NetworkDiagrams item matched Tag, so a save that matches
            // nothing throws after the loop.
            bool found = false;
            string data = null;

            //如果当前diagram为空
            if (DiagramMain == null)
            {
                throw new NullDiagramException("");
            }

            //如果当前主图的标签为空
            if (DiagramMain.Tag == null)
            {
                throw new NullDiagramTagException("");
            }

            // Tag holds the criterion id set by LoadNetwork, so matching on it writes the diagram
            // back into the entry it was loaded from.
            string curTag = DiagramMain.Tag.ToString();
            foreach (var item in NetworkDiagrams)
            {
                if (item.CriterionId == curTag)
                {
                    //获取到当前diagram的数据
                    data = DiagramMain.Save();

                    //将当前diagram的数据存入该项的networkData里
                    item.DiagramData = data;

                    //保存时改变found为true , 表明已经找到了对应的值
                    found = true;
                    // Only the first item with this CriterionId receives the data; any later item
                    // with the same id keeps its old DiagramData.
                    break;
                }
            }

            //判断是否之前有调用过LoadNetwork
            if (found == false)
            {
                // No match means Tag does not name any item in NetworkDiagrams, so nothing is
                // written.
                throw new NoCorrespondingDataFoundException("请调用LoadNetwork函数");
            }
        }
        /// <summary>
        /// 根据正确的准则链接Id加载当前的网络图
        /// </summary>
        /// <param name="ctrlCriterionId"> 准则链接ID </param>
        public void LoadNetwork(string ctrlCriterionId)
        {
            //如果传入的id和原先未保存的是一个，就跳出
            if (DiagramMain.Tag != null && DiagramMain.Tag.ToString() == ctrlCriterionId)
            {
                // Returning early skips the reload, so unsaved edits already shown for the same id
                // stay in place.
                return;
            }
            bool found = false;//遍历是否找到对应id
            foreach (var item in NetworkDiagrams)
            {
                if (item.CriterionId == ctrlCriterionId)
                {
                    try
                    {
                        // The flag stays raised for the whole clear-and-load and is lowered in
                        // finally, so it is false again whether loading succeeds or throws.
                        this.IsOpenOrLoadOrImportFile = true;
                        //先清空主图
                        this.DiagramMain.Clear();
                        // Clearing the undo history keeps undo from reaching back into the
                        // previous criterion's diagram.
                        this.DiagramMain.UndoRedoService.Clear();
                        //直接加载主图
                        this.DiagramMain.Load(item.DiagramData);
                        // Tag is set only after Load has returned, and it is the value SaveNetwork
                        // later matches against.
                        this.DiagramMain.Tag = ctrlCriterionId;//赋值tag
                        found = true;
                    }
                    catch (Exception)
                    {

                        // Any failure while clearing or loading is rethrown as
                        // LoadDiagramException; the original exception is not kept. The cleared
                        // diagram then shows no criterion's network, so no save writes it over one.
                        this.DiagramMain.Tag = null;
                        throw new LoadDiagramException("");
                    }
                    finally
                    {
                        this.IsOpenOrLoadOrImportFile = false;
                    }
                    // The loop stops at the first match, so an item further on with the same id is
                    // never loaded.
                    break;
                }
            }

            //如果当前传入的id没有对应的集合
            if (found == false)
            {
                // This is reached only when no item has the id; a failed load has already thrown
                // LoadDiagramException.
                throw new NoCorrespondingDataFoundException("当前没有对应的数据可提供");
            }
        }

        /// <summary>
        /// 初始化当前主图
        /// </summary>
        /// <param name="ctrlAlternativeShapeText"> 当前哪个备选方案 </param>
        public void InitCtrlGoalOfNetwork(string ctrlAlternativeShapeText)
        {
            //主图没有标签时直接return
            if (this.DiagramMain.Tag == null)
            {
                // Without a Tag no criterion diagram is loaded, so no control goal is added.
                return;
            }

            //遍历看是否有冲突的ID(如果有就直接return)
            bool isFind = false;
            // The scan stops at the first item whose Id equals the control target Id. Calling this
            // twice on one loaded diagram therefore adds the container only once.
            using (IEnumerator<Telerik.Windows.Diagrams.Core.IShape> enumerator = DiagramMain.Shapes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (((RadDiagramItem)enumerator.Current).Id == ControlLayerTag.ControlTargetShape)
                    {
                        isFind = true;
                        break;
                    }
                }
            }
            if (isFind) return;

            // The container holds one alternative shape. Both get fixed sizes, and both are placed
            // at (10,10).
            RadDiagramContainerShape ctrlGoalNetwork = new RadDiagramContainerShape();
            //创建ShapeBox
            RadDiagramShape ctrlAlternativeShape = new RadDiagramShape();

            ctrlAlternativeShape.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
            ctrlAlternativeShape.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 245, 213, 212));
            ctrlAlternativeShape.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 182, 177, 177));
            ctrlAlternativeShape.Height = 39;
            ctrlAlternativeShape.Width = 99;
            //给ShapeBox赋值Id
            ctrlAlternativeShape.Content = ctrlAlternativeShapeText;
            ctrlAlternativeShape.Id = ControlLayerTag.ControlAlternativeShape;
            ctrlAlternativeShape.Position = new System.Windows.Point(10, 10);

            //创建Container
            ctrlGoalNetwork.Height = 56;
            ctrlGoalNetwork.FontSize = 16;
            ctrlGoalNetwork.FontWeight = FontWeights.Bold;
            ctrlGoalNetwork.Width = 123;
            ctrlGoalNetwork.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 233, 249, 233));
            ctrlGoalNetwork.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 98, 0));
            //当前选择指标的内容和来自哪个准则
            string whichCrtierion = System.Windows.Application.Current.Properties[ControlLayerText.WhichCriterion].ToString();
            ctrlGoalNetwork.Tag = System.Windows.Application.Current.Properties[ControlLayerText.WhichCriterionId].ToString();
            // Example: with alternative text "A", the label is "A" followed by the Influence text,
            // a newline, then the criterion name followed by the Runder text.
            ctrlGoalNetwork.Content = ctrlAlternativeShapeText + ControlLayerText.Influence + "\n" +
                                      whichCrtierion + ControlLayerText.Runder;
            ctrlGoalNetwork.Items.Add(ctrlAlternativeShape);
            ctrlGoalNetwork.Position = new System.Windows.Point(10, 10);
            ctrlGoalNetwork.Locked = true;//将整个图锁死，并且不可调整大小
            // This Id is what the scan at the top of the method looks for, which keeps the
            // container unique in the diagram.
            ctrlGoalNetwork.Id = ControlLayerTag.ControlTargetShape;// 给ctrlGoalNetwork的ID
            // 添加主目标到主Diagram中
            this.DiagramMain.AddShape(ctrlGoalNetwork, new System.Windows.Point(10, 10), false);

            //让视图立马聚焦到图
            this.DiagramMain.BringIntoView(new Rect(-6, -39, DiagramMain.Viewport.Width, DiagramMain.Viewport.Height), false);
        }

        /// <summary>
        /// 根据准则Id生成diagram对应的网络数据
        /// </summary>
        public void GenNetworkData(string criterionId)
        {
            // The loop does not break, so if several items share criterionId, the last one is the
            // one updated.
            AnpNetworkDiagram tempNetwork = null;
            if (criterionId != null)
            {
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
                // A null id, or an id with no item, leaves every item's Network unchanged.
                return;
            }

            //如果当前主图不是该准则对应的图,先加载
            if (this.DiagramMain.Tag == null || criterionId != this.DiagramMain.Tag.ToString())
            {
                try
                {
                    // If loading throws, the item's Network is set to null, so an earlier result
                    // is not left in place as if it were current.
                    this.LoadNetwork(criterionId);
                }
                catch (Exception)
                {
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
                // A null DiagramMain yields null rather than an empty network.
                return curAnpNetwork;
            }
            // The network is named by the criterionId passed in, not by Tag, so the caller must
            // already have that criterion's diagram loaded, as GenNetworkData ensures.
            curAnpNetwork = new AnpLib.DataStructure.AnpNetwork(criterionId);

            using (IEnumerator<Telerik.Windows.Diagrams.Core.IShape> diagramContent = this.DiagramMain.Shapes.GetEnumerator())
            {
                while (diagramContent.MoveNext())//集群
                {
                    // The cast assumes every shape in Shapes is a RadDiagramItem.
                    RadDiagramItem ele = (RadDiagramItem)diagramContent.Current;//这个Shape可以是ContainerShape，也可以是shape
                    if (ele is RadDiagramContainerShape)//如果是
                    {

                        // Only cluster containers (the gallery's type numbers, as GenSerialData reads
                        // them) become clusters; any other container is skipped, though its child
                        // shapes are still read below if they sit directly in Shapes.
                        if (ele.TypeNumber == NodeType.AnpCluster || ele.TypeNumber == NodeType.CtrlGoalClusterOfAnpNetwork)
                        {
                            // A cluster records its id, its type number as text, its content text
                            // (null when there is no content), its position and its size. Member
                            // nodes are copied the same way into ElementsOfCluster.
                            AnpLib.DataStructure.ModelElement mc = new AnpLib.DataStructure.ModelElement();
                            mc.ElementId = ele.Id;
                            mc.ElementType = ele.TypeNumber.ToString();
                            mc.ElementContent = ele.Content?.ToString();
                            mc.Position = ele.Position;
                            mc.Width = ele.Width;
                            mc.Height = ele.Height;

                            using (var containerShapeEnumerator = ((RadDiagramContainerShape)ele).Items.GetEnumerator())
                            {
                                while (containerShapeEnumerator.MoveNext())
                                {
                                    RadDiagramItem inContainerShape = (RadDiagramItem)containerShapeEnumerator.Current;
                                    // Items inside a container that are not RadDiagramShape, such
                                    // as connections, are skipped.
                                    if (!(inContainerShape is RadDiagramShape))
                                    {
                                        continue;
                                    }
                                    //包含的目标和准则
                                    if (inContainerShape.TypeNumber == NodeType.AnpNode || inContainerShape.TypeNumber == NodeType.CtrlGoalNodeOfAnpNetwork)
                                    {
                                        AnpLib.DataStructure.ModelElement mt = new AnpLib.DataStructure.ModelElement();
                                        mt.ElementId = inContainerShape.Id;
                                        mt.ElementType = inContainerShape.TypeNumber.ToString();
                                        mt.ElementContent = inContainerShape.Content?.ToString();
                                        mt.Position = inContainerShape.Position;
                                        mt.Width = inContainerShape.Width;
                                        mt.Height = inContainerShape.Height;
                                        mc.ElementsOfCluster.Add(mt);
                                    }
                                }
                            }
                            // A cluster is added even if none of its items are nodes, in which
                            // case ElementsOfCluster stays empty.
                            curAnpNetwork.Clusters.Add(mc);
                        }
                    }
                    // This check runs for every item, containers included, so a shape of a node
                    // type becomes a node whether or not it also lies inside a cluster.
                    if (ele.TypeNumber == NodeType.AnpNode || ele.TypeNumber == NodeType.CtrlGoalNodeOfAnpNetwork)//如果是数据准则层
                    {
                        AnpLib.DataStructure.ModelElement mn = new AnpLib.DataStructure.ModelElement();
                        mn.ElementId = ele.Id;
                        mn.ElementType = ele.TypeNumber.ToString();
                        mn.ElementContent = ele.Content?.ToString();
                        mn.Position = ele.Position;
                        mn.Width = ele.Width;
                        mn.Height = ele.Height;

                        // The order of Nodes follows the enumeration order of Shapes, with a
                        // container's own entry handled before the shapes that come after it.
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

                    // Links carrying this reserved Id are left out of the network entirely.
                    if (curCon.Id == ControlLayerTag.NotLinkMainTarget)
                    {
                        continue;
                    }

                    // The is-check is false for a missing end as well as for a non-shape end, so
                    // either case drops the link.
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
                    // Both ends must be node shapes, so every kept link joins two items that were
                    // also recorded as nodes.
                    if (curSource.TypeNumber != NodeType.AnpNode && curSource.TypeNumber != NodeType.CtrlGoalNodeOfAnpNetwork)
                    {
                        continue;
                    }
                    if (curTarget.TypeNumber != NodeType.AnpNode && curTarget.TypeNumber != NodeType.CtrlGoalNodeOfAnpNetwork)
                    {
                        continue;
                    }

                    // The connection's Tag, not its Content, supplies ConnectionContent, which is
                    // null when Tag is null; the type number is stored as text.
                    AnpLib.DataStructure.ModelConnection MCon = new AnpLib.DataStructure.ModelConnection();
                    MCon.ConnectionId = curCon.Id;
                    MCon.ConnectionType = curCon.TypeNumber.ToString();
                    MCon.ConnectionContent = curCon.Tag?.ToString();
                    // Link ends are identified by shape Id, the same value used as ElementId for
                    // nodes, so the two lists can be joined on it.
                    MCon.SourceElementId = curSource.Id;
                    MCon.TargetElementId = curTarget.Id;

                    curAnpNetwork.Connections.Add(MCon);
                }
            }

            // Clusters, Nodes and Connections keep the diagram's enumeration order, and each list
            // may be empty if the diagram holds nothing of that kind.
            return curAnpNetwork;
        }

    }
}
