/*
 * Summarises the shapes of a Telerik RadDiagram as a tree of DiagramItem entries and refills
 * _diagramData with them. Each non-empty container shape becomes a parent entry whose children are
 * its visible shapes, and the remaining visible top-level items follow as flat entries. Colours,
 * text and position are copied from each shape's brushes and content. Three helpers return the
 * highest ZIndex among a group's shapes, a container's shapes, or all items and connections of a
 * diagram, falling back to -999999 when nothing qualifies.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using System.Runtime.CompilerServices;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Does nothing unless _isShowOutline is set and either forceRefresh or
        /// _isAutoRefreshOutline is true. A null diagram also returns early, so in all three cases
        /// _diagramData keeps its previous entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDiagramOutlineByCluster(RadDiagram diagram, bool forceRefresh = false)
        {
            // FromArgb(255, 0, 0, 0) is opaque black. Below, any item whose text colour comes out
            // as white gets this colour instead.
            Color highLightItemsBrush = Color.FromArgb(255, 0, 0, 0);

            if (!_isShowOutline)
                return;
            if (!forceRefresh && !_isAutoRefreshOutline)
                return;
            if (diagram == null)
                return;

            #region 刷新当前图绘指示数、图形指示数

            // Runs only after the early-return checks pass, and before any list is built, so the
            // counts refresh even when the diagram yields no entries.
            RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

            #endregion

            // diagramItemList holds the top-level entries in display order, container entries
            // first and loose items after them. diagramItemOfAllClusterList gathers every child
            // entry so the second pass can skip shapes already listed under a container, matched
            // by Tag.
            List<DiagramItem> diagramItemList = new List<DiagramItem>();
            List<DiagramItem> diagramItemOfAllClusterList = new List<DiagramItem>();
            List<RadDiagramContainerShape> clusterList = new List<RadDiagramContainerShape>();

            foreach (object item in diagram.Items)
            {
                if (item is RadDiagramContainerShape)
                    clusterList.Add(item as RadDiagramContainerShape);
            }

            if (clusterList.Count > 0)
            {
                foreach (RadDiagramContainerShape cluster in clusterList)
                {
                    // A container with no items, or with no visible ones by
                    // GetVisibleDiagramItemCountOfCluster, gets no entry here. Because it has
                    // items, the second pass skips it too.
                    int clusterVisibleDiagramItemCount = GetVisibleDiagramItemCountOfCluster(cluster);
                    if (cluster.Items.Count == 0 || clusterVisibleDiagramItemCount == 0) continue;
                    DiagramItem clusterDiagramItem = new DiagramItem();
                    clusterDiagramItem.Position = cluster.Position;
                    clusterDiagramItem.TextColor = Colors.Black;
                    // A hard cast: a Tag that is not a string throws InvalidCastException, while a
                    // null Tag passes through as null.
                    string clusterTag = (string)cluster.Tag;
                    // Counts only child shapes that pass the IsInVisualTree check below, so the
                    // number in the label can be lower than cluster.Items.Count.
                    var clusterItemCountInCluster = 0;
                    ObservableCollection<DiagramItem> shapeOfClusterList = new ObservableCollection<DiagramItem>();
                    foreach (var shapeOfItem in cluster.Items)
                    {
                        // Holds at most one entry per child. A child that is not a
                        // RadDiagramShapeBase leaves it empty and so contributes nothing.
                        var shapeOfClusterItemListInOfficialMasterDCS = new List<DiagramItem>();
                        if (shapeOfItem is RadDiagramShapeBase)
                        {
                            RadDiagramShapeBase radDiagramShapeBase = shapeOfItem as RadDiagramShapeBase;
                            // A child outside the visual tree is not counted, not listed and not
                            // added to diagramItemOfAllClusterList.
                            if (!radDiagramShapeBase.IsInVisualTree) continue;
                            clusterItemCountInCluster++;
                            DiagramItem diagramItem = new DiagramItem();
                            string diagramTitle = radDiagramShapeBase.Content?.ToString();
                            // Content ending in "IMAGE" is shown as the ShapeImageTitleText
                            // resource instead of its raw text.
                            if (diagramTitle != null && diagramTitle.EndsWith("IMAGE"))
                            {
                                diagramTitle = System.Windows.Application.Current.Resources[Const.ShapeImageTitleText].ToString();
                            }
                            // With a null or empty title, an IShape gets the quoted
                            // ShapeDefaultText resource and anything else gets the literal "空白". A
                            // non-empty title on an IShape is quoted and cut by SafeSubstring to
                            // OutlineShapeTextMaxLength. A non-empty title on a non-IShape leaves
                            // Text unset.
                            if (diagramTitle == null || diagramTitle.Length <= 0)
                            {
                                if (radDiagramShapeBase is IShape)
                                {
                                    string shapeDefaultText = System.Windows.Application.Current.Resources[Const.ShapeDefaultText].ToString();
                                    diagramItem.Text = "\"" + shapeDefaultText + "\"";
                                }
                                else
                                {
                                    diagramItem.Text = "空白";
                                }
                            }
                            else if (radDiagramShapeBase is IShape)
                            {
                                diagramItem.Text = "\"" + diagramTitle.SafeSubstring(Const.OutlineShapeTextMaxLength) + "\"";
                            }
                            // A solid brush gives its colour and a gradient gives its first stop's
                            // colour, or no colour if it has no stops. Any other brush, including
                            // a null Background, falls to White.
                            if (radDiagramShapeBase.Background is SolidColorBrush)
                            {
                                diagramItem.BkgColor = (radDiagramShapeBase.Background as SolidColorBrush).Color;
                            }
                            else if (radDiagramShapeBase.Background is GradientBrush)
                            {
                                if ((radDiagramShapeBase.Background as GradientBrush).GradientStops.Count >= 1)
                                {
                                    diagramItem.BkgColor = (radDiagramShapeBase.Background as GradientBrush).GradientStops[0].Color;
                                }
                            }
                            else
                            {
                                diagramItem.BkgColor = Colors.White;
                            }
                            // Expects a SolidColorBrush foreground, since the cast throws for any
                            // other brush type. White text is swapped for black, and a null
                            // foreground gives black.
                            if (radDiagramShapeBase.Foreground != null)
                            {
                                if (((SolidColorBrush)radDiagramShapeBase.Foreground).Color == Colors.White)
                                {
                                    diagramItem.TextColor = highLightItemsBrush;
                                }
                                else
                                {
                                    diagramItem.TextColor = ((SolidColorBrush)radDiagramShapeBase.Foreground).Color;
                                }
                            }
                            else
                            {
                                diagramItem.TextColor = Colors.Black;
                            }
                            // A null border falls back to the fixed RGB colour below; a non-null
                            // border must be a SolidColorBrush.
                            if (radDiagramShapeBase.BorderBrush != null)
                            {
                                diagramItem.BorderColor = ((SolidColorBrush)radDiagramShapeBase.BorderBrush).Color;
                            }
                            else
                            {
                                diagramItem.BorderColor = Color.FromRgb(103, 124, 147);
                            }
                            // The Tag copied here is what the second pass compares against to
                            // avoid listing a contained shape twice.
                            diagramItem.Tag = radDiagramShapeBase.Tag;
                            diagramItem.Position = radDiagramShapeBase.Position;
                            shapeOfClusterItemListInOfficialMasterDCS.Add(diagramItem);
                            diagramItemOfAllClusterList.Add(diagramItem);
                        }

                        NullPointerHelper.CheckList_NPE(shapeOfClusterItemListInOfficialMasterDCS);
                        foreach (var shapeDiagramItem in shapeOfClusterItemListInOfficialMasterDCS)
                        {
                            shapeOfClusterList.Add(shapeDiagramItem);
                        }
                    }
                    // Calls ToString on Content directly, so a container reaching this point needs
                    // non-null Content.
                    string modelPageNumber = cluster.Content.ToString();
                    // For example, Content "A" with two visible child shapes gives the label "A
                    // (2)".
                    clusterDiagramItem.Text = string.Concat(modelPageNumber, " (", clusterItemCountInCluster.ToString(), ")");
                    clusterDiagramItem.Tag = clusterTag;
                    clusterDiagramItem.Children = shapeOfClusterList;
                    diagramItemList.Add(clusterDiagramItem);
                }
            }

            // The second pass skips shapes with ZIndex 301, connections, containers that have
            // items (handled or rejected above), items outside the visual tree, and items whose
            // Tag matches a container child. Empty containers are not skipped and get a flat entry
            // here.
            foreach (RadDiagramItem radDiagramItem in diagram.Items)
            {
                if (radDiagramItem is RadDiagramShape && (radDiagramItem as RadDiagramShape).ZIndex == 301)
                    continue;
                if (radDiagramItem is IConnection)
                    continue;
                if (radDiagramItem is RadDiagramContainerShape)
                {
                    if ((radDiagramItem as RadDiagramContainerShape).Items.Count > 0)
                    {
                        continue;
                    }
                }
                if (radDiagramItem.IsInVisualTree)
                {
                    //不在Cluster内的才会进入if
                    bool checkIsItemNotInCluster = false;
                    // A linear scan over all container children for each item. The static Equals
                    // treats two null Tags as equal, so an untagged item is dropped whenever any
                    // listed container child is also untagged.
                    foreach (var clusterItem in diagramItemOfAllClusterList)
                    {
                        if (Equals(clusterItem.Tag, radDiagramItem.Tag))
                        {
                            checkIsItemNotInCluster = true;
                            break;
                        }
                    }
                    if (checkIsItemNotInCluster == false)
                    {
                        DiagramItem diagramItem = new DiagramItem();
                        string diagramTitle = radDiagramItem.Content?.ToString();
                        if (diagramTitle != null)
                        {
                            // Unlike the container pass, a "快捷方式" suffix is also replaced with the
                            // image title resource here.
                            if (diagramTitle.EndsWith("IMAGE") || diagramTitle.EndsWith("快捷方式"))
                            {
                                diagramTitle = System.Windows.Application.Current.Resources[Const.ShapeImageTitleText].ToString();
                            }
                        }
                        if (diagramTitle == null || diagramTitle.Length <= 0)
                        {
                            if ((radDiagramItem as IShape) != null)
                            {
                                string shapeDefaultText = System.Windows.Application.Current.Resources[Const.ShapeDefaultText].ToString();
                                diagramItem.Text = "\"" + shapeDefaultText + "\"";
                            }
                            else
                            {
                                diagramItem.Text = "空白";
                            }
                        }
                        else
                        {
                            // A container's title opens with a quote and ends with "..." instead
                            // of a closing quote. A non-empty title on an item that is neither a
                            // container nor an IShape leaves Text unset.
                            if (radDiagramItem is RadDiagramContainerShape)
                            {
                                diagramItem.Text = "\"" + diagramTitle.SafeSubstring(Const.OutlineShapeTextMaxLength) + "...";
                            }
                            else if (radDiagramItem is IShape)
                            {
                                diagramItem.Text = "\"" + diagramTitle.SafeSubstring(Const.OutlineShapeTextMaxLength) + "\"";
                            }
                        }
                        // Unlike the container pass, a null Background uses
                        // _defaultShapeBackGroundBrush rather than White. For a gradient default
                        // it reads GradientStops[0] without a count check.
                        if (radDiagramItem.Background == null)
                        {
                            if (_defaultShapeBackGroundBrush is SolidColorBrush)
                            {
                                diagramItem.BkgColor = (_defaultShapeBackGroundBrush as SolidColorBrush).Color;
                            }
                            else if (_defaultShapeBackGroundBrush is GradientBrush)
                            {
                                diagramItem.BkgColor = (_defaultShapeBackGroundBrush as GradientBrush).GradientStops[0].Color;
                            }
                        }
                        else if (radDiagramItem.Background is SolidColorBrush)
                        {
                            diagramItem.BkgColor = (radDiagramItem.Background as SolidColorBrush).Color;
                        }
                        else if (radDiagramItem.Background is GradientBrush)
                        {
                            if ((radDiagramItem.Background as GradientBrush).GradientStops.Count >= 1)
                            {
                                diagramItem.BkgColor = (radDiagramItem.Background as GradientBrush).GradientStops[0].Color;
                            }
                        }
                        else
                        {
                            diagramItem.BkgColor = Colors.White;
                        }
                        // The white-to-black swap runs after this choice, so a white default
                        // foreground also ends up black.
                        if (radDiagramItem.Foreground == null)
                        {
                            diagramItem.TextColor = _defaultShapeForegroundBrush.Color;
                        }
                        else
                        {
                            diagramItem.TextColor = ((SolidColorBrush)radDiagramItem.Foreground).Color;
                        }
                        //高亮出大纲项
                        if (diagramItem.TextColor == Colors.White)
                        {
                            diagramItem.TextColor = highLightItemsBrush;
                        }

                        // The default border brush is cast to SolidColorBrush, as is any explicit
                        // BorderBrush.
                        if (radDiagramItem.BorderBrush == null)
                        {
                            diagramItem.BorderColor = ((SolidColorBrush)_defaultShapeBordBrush).Color;
                        }
                        else
                        {
                            diagramItem.BorderColor = ((SolidColorBrush)radDiagramItem.BorderBrush).Color;
                        }
                        diagramItem.Tag = radDiagramItem.Tag;
                        diagramItem.Position = radDiagramItem.Position;
                        diagramItemList.Add(diagramItem);
                    }
                }
            }

            NullPointerHelper.CheckList_NPE(diagramItemList);

            // The same _diagramData instance is cleared and refilled rather than replaced, so
            // anything holding a reference to it sees the new entries.
            _diagramData.Clear();
            foreach (var item in diagramItemList)
            {
                _diagramData.Add(item);
            }
        }

        /// <summary>
        /// Non-IShape members are ignored. If the group has no IShape members the result stays
        /// -999999, and callers must treat that value as "none found". The (object) cast makes the
        /// null test a plain reference comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetMaxZorderOfGroup(IGroup group)
        {
            int maxZorder = -999999;
            foreach (IGroupable item in group.Items)
            {
                IShape groupShape = item as IShape;
                if ((object)groupShape != null)
                {
                    if (groupShape.ZIndex > maxZorder)
                    {
                        maxZorder = groupShape.ZIndex;
                    }
                }
            }

            return maxZorder;
        }

        /// <summary>
        /// Works like GetMaxZorderOfGroup but over a container's Items, so a container holding no
        /// IShape yields -999999.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetMaxZorderOfCluster(RadDiagramContainerShape cluster)
        {
            int maxZorder = -999999;
            foreach (var item in cluster.Items)
            {
                IShape groupShape = item as IShape;
                if ((object)groupShape != null)
                {
                    if (groupShape.ZIndex > maxZorder)
                    {
                        maxZorder = groupShape.ZIndex;
                    }
                }
            }

            return maxZorder;
        }

        /// <summary>
        /// Returns -999999 when the diagram or its Shapes collection is null or Shapes is empty,
        /// even if connections exist. Otherwise it takes the highest ZIndex across Items and then
        /// Connections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetMaxZorderOfAllDiagramItems(RadDiagram diagram)
        {
            //先计算所有形状的最大Z值
            int maxZorder = -999999;
            if (diagram == null || diagram.Shapes == null)
            {
                return maxZorder;
            }
            if (diagram.Shapes.Count == 0)
            {
                return maxZorder;
            }
            // Each entry of diagram.Items is cast to IDiagramItem by the foreach. The test keeps
            // the current maximum whenever an item's ZIndex is not higher.
            foreach (IDiagramItem item in diagram.Items)
            {
                if (item.ZIndex <= maxZorder)
                    continue;
                maxZorder = item.ZIndex;
            }
            foreach (IConnection conn in diagram.Connections)
            {
                if (conn.ZIndex > maxZorder)
                {
                    maxZorder = conn.ZIndex;
                }
            }

            return maxZorder;
        }
    }
}
