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
        public void GridViewRelationsOnLoaded(object sender, RoutedEventArgs e)
        {
            if (_itemRelations != null && _itemRelations.Count > 0)
            {
                if (_itemRelations[0].RelationItemsOfNetwork != null && _itemRelations[0].RelationItemsOfNetwork.Count > 0)
                {
                    // Matches the column count set when the grid was built: one per network plus
                    // one extra, e.g. 3 networks give columns 0 to 3.
                    int totalColumnCount = _itemRelations[0].RelationItemsOfNetwork.Count + 1;
                    for (int j = 0; j < totalColumnCount; j++)
                    {
                        // The handler can be attached to other senders; only a RadVirtualGrid is
                        // resized, otherwise the loop does nothing.
                        if (sender is RadVirtualGrid)
                        {
                            ((RadVirtualGrid)sender).FitColumnWidthToContent(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if the id appears in the node list of any alternative cluster; an empty or
        /// null list gives false.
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
        public string ResultExportCriteriaOrCtrlLayerText
        {
            get
            {
                string ret;
                // Membership projects show the control-criterion label, all others the
                // control-layer label.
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
        public string ResultExportCriteriaOrCtrlLayerTooltip
        {
            get
            {
                string ret;
                // The tooltip picks the opposite resource key to the label text for each project
                // type.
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
        /// 获取或设置是否按无关系图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportNoDiagram
        {
            get { return _isResultExportNoDiagram; }
            set
            {
                // Setting the same value returns early, so no redraw and no change notifications
                // happen.
                if (_isResultExportNoDiagram == value) return;
                _isResultExportNoDiagram = value;
                if (_isResultExportNoDiagram)
                {
                    // Hiding the diagram redraws the canvas immediately, while showing it again
                    // only flips visibility and leaves the redraw to another path.
                    _resultChartMain.IsExportWithDiagram = false;
                    _resultChartMain.ReGenFullDataView();
                }else
                {
                    _resultChartMain.IsExportWithDiagram = true;
                }
                NotifyOfPropertyChange(() => IsResultExportNoDiagram);
                // Diagram orientation availability depends on this choice, so its binding is
                // refreshed too.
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
                    _resultChartMain.IsExportWithDiagram = true;
                    // The original diagram uses type false and the weighted one type true;
                    // clearing either flag switches to the other type without a redraw.
                    _resultChartMain.UsingWeightedDiagram = false;
                    _resultChartMain.ReGenFullDataView();
                }else
                {
                    _resultChartMain.UsingWeightedDiagram = true;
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
                    _resultChartMain.IsExportWithDiagram = true;
                    _resultChartMain.UsingWeightedDiagram = true;
                    _resultChartMain.ReGenFullDataView();
                }
                else
                {
                    _resultChartMain.UsingWeightedDiagram = false;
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
                if (_isResultExportDiagramHorizonOrientation == value) return;
                _isResultExportDiagramHorizonOrientation = value;
                // Only switching to horizontal redraws the canvas; switching to vertical just sets
                // the flag.
                if (_isResultExportDiagramHorizonOrientation)
                {
                    _resultChartMain.IsDiagramHorizonInReport = true;
                    _resultChartMain.ReGenFullDataView();
                } else
                {
                    _resultChartMain.IsDiagramHorizonInReport = false;
                }
                NotifyOfPropertyChange(() => IsResultExportDiagramHorizonOrientation);
            }
        }
    }
}
