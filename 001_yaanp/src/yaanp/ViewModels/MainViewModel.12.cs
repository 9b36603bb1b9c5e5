/*
 * Builds and styles the relations grid of the influence-analysis view and keeps the result chart
 * in step with the export options. InitRelationGrid flattens every network's clusters into one
 * ElementRelation per distinct element/cluster name pair, each holding one RelationItemOfNetwork
 * per network, and stores the list in _itemRelations. The grid is then sized from that list: one
 * row per relation, and one column per network item plus one more. The grid event handlers size
 * columns from the same shape and shade rows. The diagram-choice and orientation properties
 * forward their value to _resultChartMain and raise change notifications for bound views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using AnpLib.DataStructure;
using AnpLib.Common;
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Uses the same column formula as InitRelationGrid: with three networks that have
        /// clusters, each relation holds three items, so columns 0 to 3 are fitted. If
        /// _itemRelations is null or empty, nothing is resized.
        /// </summary>
        public void GridViewRelationsOnLoaded(object sender, RoutedEventArgs e)
        {
            if (_itemRelations != null && _itemRelations.Count > 0)
            {
                if (_itemRelations[0].RelationItemsOfNetwork != null && _itemRelations[0].RelationItemsOfNetwork.Count > 0)
                {
                    int totalColumnCount = _itemRelations[0].RelationItemsOfNetwork.Count + 1;
                    for (int j = 0; j < totalColumnCount; j++)
                    {
                        // The sender check sits inside the loop, so a sender that is not a
                        // RadVirtualGrid just runs through the count with no effect.
                        if (sender is RadVirtualGrid)
                        {
                            ((RadVirtualGrid)sender).FitColumnWidthToContent(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when itemId equals, by ordinal case-sensitive string comparison, any node
        /// id in any of the given alternative clusters. A null or empty cluster list gives false.
        /// </summary>
        private bool IsAlternative(string itemId, List<AlternativeCluster> alternativeClusters)
        {
            if (alternativeClusters == null || alternativeClusters.Count <= 0)
                return false;
            foreach (AlternativeCluster alternative in alternativeClusters)
            {
                foreach (string value in alternative.NodeIds)
                {
                    if (itemId.Equals(value)) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Label chosen by project type: Membership models read one resource string and every other
        /// type reads the other. Application.Current.Resources must contain both keys, or ToString
        /// is called on null.
        /// </summary>
        public string ResultExportCriteriaOrCtrlLayerText
        {
            get
            {
                string ret;
                if (_model.ModelType == ProjectType.Membership)
                {
                    ret = Application.Current.Resources["控制准则"].ToString();
                }
                else
                {
                    ret = Application.Current.Resources["控制层"].ToString();
                }
                return ret;
            }
        }
        /// <summary>
        /// Tooltip chosen by the same Membership test as the label above, from two other resource
        /// keys.
        /// </summary>
        public string ResultExportCriteriaOrCtrlLayerTooltip
        {
            get
            {
                string ret;
                if (_model.ModelType == ProjectType.Membership)
                {
                    ret = Application.Current.Resources["选中以按控制层导出影响相对重要度"].ToString();
                }
                else
                {
                    ret = Application.Current.Resources["选中以按控制准则导出影响相对重要度"].ToString();
                }
                return ret;
            }
        }


        /// <summary>
        /// Registers the two brushes that GridViewRelationsOnCellDecorationsNeeded assigns to
        /// cells.
        /// </summary>
        public void GridViewRelationsOnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            e.Brushes.Add(CellBackgroundColorOfQuestionItem);
            e.Brushes.Add(CellBackgroundColorOfAlternativeItemOfQuestion);
        }

        /// <summary>
        /// Shading depends only on row parity, not on whether the relation is an alternative: rows
        /// 0, 2, 4 get the question-item brush and rows 1, 3 get the alternative-item brush.
        /// </summary>
        public void GridViewRelationsOnCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            if (e.RowIndex % 2 == 0)
            {
                SetCellBrushOfRelationGridView(e, CellBackgroundColorOfQuestionItem);
                return;
            }
            SetCellBrushOfRelationGridView(e, CellBackgroundColorOfAlternativeItemOfQuestion);
        }

        /// <summary>
        /// 初始化影响分析界面（主界面）数据表格的显示。
        /// </summary>
        private void InitRelationGrid()
        {
            // On a missing model or network list, an error box is shown and the method returns
            // before _itemRelations or the grid is touched, so both keep their previous state.
            if (_model.AnpModel == null)
            {
                MessageBox.Show("数据初始化失败！", "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (_model.AnpModel.Networks == null)
            {
                MessageBox.Show("数据初始化失败！", "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // First pass: collect distinct relations. The key is the element name joined to the
            // cluster name by the prefix and suffix constants, so the same pair found in several
            // networks yields one relation.
            List<ElementRelation> itemRelations = new List<ElementRelation>();
            foreach (AnpNetwork network in _model.AnpModel.Networks)
            {
                if (network.Clusters != null && network.Clusters.Count > 0)
                {
                    foreach (ModelElement cluster in network.Clusters)
                    {
                        if (cluster.ElementsOfCluster != null && cluster.ElementsOfCluster.Count > 0)
                        {
                            foreach (ModelElement element in cluster.ElementsOfCluster)
                            {
                                // Check if the relation is already stored in the list. 检测此两元素是否已经存储为关系。
                                bool isRelationAlreadyIn = false;
                                // Linear scan over the relations collected so far, so the pass is
                                // quadratic in the number of elements. The key is rebuilt on every
                                // iteration even though it does not change inside this loop.
                                foreach (ElementRelation relation in itemRelations)
                                {
                                    string relationID = element.Name + Const.PrefixStringOfElementAndCluster + cluster.Name + Const.SuffixStringOfElementAndCluster;
                                    if (relation.RelationName.Equals(relationID))
                                    {
                                        isRelationAlreadyIn = true;
                                        break;
                                    }
                                }
                                if (!isRelationAlreadyIn)
                                {
                                    // The alternative flag is taken from the element id, although
                                    // de-duplication went by names.
                                    bool isAlternative = false;
                                    if (_model.AlternativeClusters != null)
                                    {
                                        isAlternative = IsAlternative(element.Id, _model.AlternativeClusters);
                                    }
                                    ElementRelation relation = new ElementRelation(element.Name + Const.PrefixStringOfElementAndCluster + cluster.Name + Const.SuffixStringOfElementAndCluster, element.Name, cluster.Name, isAlternative, null);
                                    itemRelations.Add(relation);
                                }
                            }
                        }
                    }
                }
            }
            // Second pass: give each relation one item per network that has clusters, in network
            // order. These items become the grid columns after the first one.
            foreach (ElementRelation relation in itemRelations)
            {
                relation.RelationItemsOfNetwork = new List<RelationItemOfNetwork>();
                foreach (AnpNetwork network in _model.AnpModel.Networks)
                {
                    if (network.Clusters != null && network.Clusters.Count > 0)
                    {
                        // The item is added even when no element of this network matches, so every
                        // relation has the same number of items and the grid columns stay aligned
                        // across rows.
                        RelationItemOfNetwork item = new RelationItemOfNetwork("", "", "", "", "", "");
                        foreach (ModelElement cluster in network.Clusters)
                        {
                            // As in the first pass, a cluster with a null element list is
                            // skipped.
                            if (cluster.ElementsOfCluster == null) continue;
                            foreach (ModelElement allEle in cluster.ElementsOfCluster)
                            {
                                // The break below only leaves the element loop. Later clusters of
                                // the same network are still scanned, so if a later cluster
                                // matches the same key, its data overwrites this item.
                                string thisRelationID = allEle.Name + Const.PrefixStringOfElementAndCluster + cluster.Name + Const.SuffixStringOfElementAndCluster;
                                if (thisRelationID.Equals(relation.RelationName))
                                {
                                    item.NetworkName = network.NameAndSupermatrix;
                                    // GetControlCriterion may throw for this network name. Any
                                    // exception falls back to the localized default criterion
                                    // instead of aborting the grid build.
                                    try
                                    {
                                        item.ControlCriterion = _model.AnpModel.GetControlCriterion(item.NetworkName).Name;
                                    }
                                    catch (Exception)
                                    {
                                        string defaultControlCriterion = Application.Current.Resources["DefaultControlCriterion"].ToString();
                                        item.ControlCriterion = defaultControlCriterion;
                                    }
                                    item.QuestionId = cluster.Id;
                                    item.Question = cluster.Name;
                                    item.HierarchyId = allEle.Id;
                                    item.Hierarchies = allEle.Name;
                                    break;
                                }
                            }
                        }
                        relation.RelationItemsOfNetwork.Add(item);
                    }
                }
            }

            if (VirtualGridRelations != null)
            {
                // The grid is sized from the first relation only, which relies on the equal item
                // counts guaranteed above. If there are no relations, the previous counts stay in
                // place, but Reset still runs.
                if (itemRelations.Count > 0 && itemRelations[0].RelationItemsOfNetwork != null && itemRelations[0].RelationItemsOfNetwork.Count > 0)
                {
                    VirtualGridRelations.InitialColumnCount = itemRelations[0].RelationItemsOfNetwork.Count + 1;
                    VirtualGridRelations.InitialRowCount = itemRelations.Count;
                }
                VirtualGridRelations.Reset();
                VirtualGridRelations.FrozenColumnCount = 0;
            }
            // The field is replaced only after the list is fully built, so the Loaded handler
            // never sees a half-filled list.
            _itemRelations = itemRelations;
        }

        /// <summary>
        /// 获取或设置是否按无关系图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportNoDiagram
        {
            get { return _isResultExportNoDiagram; }
            set
            {
                // Setting the same value returns early, so no chart update or notification
                // happens.
                if (_isResultExportNoDiagram == value) return;
                _isResultExportNoDiagram = value;
                if (_isResultExportNoDiagram)
                {
                    // Turning the no-diagram option on hides the diagram and redraws. Turning it
                    // off shows the diagram again without a redraw.
                    _resultChartMain.DiagramVisibility = false;
                    _resultChartMain.RefreshDrawingCanvas();
                }else
                {
                    _resultChartMain.DiagramVisibility = true;
                }
                NotifyOfPropertyChange(() => IsResultExportNoDiagram);
                // IsModelDiagramOrientationEnabled is notified as well so that bindings to it
                // re-read its value whenever the diagram choice changes. The other two diagram
                // setters do the same.
                NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            }
        }

        /// <summary>
        /// 获取或设置是否按原始超矩阵图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportOriDiagram
        {
            get { return _isResultExportOriDiagram; }
            set
            {
                if (_isResultExportOriDiagram == value) return;
                _isResultExportOriDiagram = value;
                if (_isResultExportOriDiagram)
                {
                    // Choosing the original-supermatrix diagram makes it visible, passes false to
                    // SetDiagramType and redraws. Clearing it passes true without a redraw.
                    _resultChartMain.DiagramVisibility = true;
                    _resultChartMain.SetDiagramType(false);
                    _resultChartMain.RefreshDrawingCanvas();
                }else
                {
                    _resultChartMain.SetDiagramType(true);
                }
                NotifyOfPropertyChange(() => IsResultExportOriDiagram);
                NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            }
        }

        /// <summary>
        /// 获取或设置是否按加权超矩阵图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportWeightedDiagram
        {
            get { return _isResultExportWeightedDiagram; }
            set
            {
                if (_isResultExportWeightedDiagram == value) return;
                _isResultExportWeightedDiagram = value;
                if (_isResultExportWeightedDiagram)
                {
                    // Mirror of the original-diagram setter: selecting passes true to
                    // SetDiagramType and redraws, and clearing passes false.
                    _resultChartMain.DiagramVisibility = true;
                    _resultChartMain.SetDiagramType(true);
                    _resultChartMain.RefreshDrawingCanvas();
                }
                else
                {
                    _resultChartMain.SetDiagramType(false);
                }
                NotifyOfPropertyChange(() => IsResultExportWeightedDiagram);
                NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            }
        }

        /// <summary>
        /// 获取或设置是否将导出的图像方向设为水平。如果为假，则设为垂直。
        /// </summary>
        public bool IsResultExportDiagramHorizonOrientation
        {
            get { return _isResultExportDiagramHorizonOrientation; }
            set
            {
                // Only switching to horizontal triggers a redraw. Switching to vertical just
                // stores the flag on the chart.
                if (_isResultExportDiagramHorizonOrientation == value) return;
                _isResultExportDiagramHorizonOrientation = value;
                if (_isResultExportDiagramHorizonOrientation)
                {
                    _resultChartMain.IsDiagramOrientationHorizon = true;
                    _resultChartMain.RefreshDrawingCanvas();
                } else
                {
                    _resultChartMain.IsDiagramOrientationHorizon = false;
                }
                NotifyOfPropertyChange(() => IsResultExportDiagramHorizonOrientation);
            }
        }
    }
}
