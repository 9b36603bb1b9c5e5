/*
 * Holds bindable state for the main ANP model editor: node shape sizes and colour, toolbar enable
 * flags, panel states, the network-layer header and the matrix error list. Setters store the value
 * and raise Caliburn's NotifyOfPropertyChange so bound views refresh. Some getters are computed
 * from the diagrams held in _model: CurrentTypeNumber reads the single selected item of the main
 * diagram, and IsMultiConnectEnabled inspects the control-layer selection. CanChangeConnectionType
 * is forced false during sort-index editing or network review, and setting CtrlOtherToolEnabled
 * also re-announces IsMultiConnectEnabled because that getter depends on it.
 */
using AnpLib.DataStructure;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using yaanp.Views;
using yaanp.Helper;
using Newtonsoft.Json;
using System.Windows.Threading;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Anp模型编辑主界面
    /// </summary>
    public partial class MainViewModel : Screen
    {


        /// <summary>
        /// 元素和排序矩阵的错误检查数据
        /// </summary>
        public ObservableCollection<CheckErrorOfMatrix> MatrixCheckErrors
        {
            get { return _matrixCheckErrors; }
            // Only replacing the whole collection notifies here; adds and removes inside the
            // collection reach the view through ObservableCollection's own change events.
            set { _matrixCheckErrors = value; NotifyOfPropertyChange(() => MatrixCheckErrors); }
        }

        /// <summary>
        /// 簇节点图元的宽度
        /// </summary>
        public double ClusterShapeWidth
        {
            get { return _clusterShapeWidth; }
            set { _clusterShapeWidth = value; NotifyOfPropertyChange(() => ClusterShapeWidth); }
        }
        /// <summary>
        /// 簇节点图元的高度
        /// </summary>
        public double ClusterShapeHeight
        {
            get { return _clusterShapeHeight; }
            set { _clusterShapeHeight = value; NotifyOfPropertyChange(() => ClusterShapeHeight); }
        }

        /// <summary>
        /// 普通节点的图元宽度
        /// </summary>
        public double AnpShapeWidth
        {
            get { return _anpShapeWidth; }
            set { _anpShapeWidth = value; NotifyOfPropertyChange(() => AnpShapeWidth); }
        }
        /// <summary>
        /// 普通节点的图元高度
        /// </summary>
        public double AnpShapeHeight
        {
            get { return _anpShapeHeight; }
            set { _anpShapeHeight = value; NotifyOfPropertyChange(() => AnpShapeHeight); }
        }

        /// <summary>
        /// 普通节点的背景色
        /// </summary>
        public Color AnpClusterBackGround
        {
            get { return _anpClusterBackGround; }
            set { _anpClusterBackGround = value; NotifyOfPropertyChange(() => AnpClusterBackGround); }
        }
        /// <summary>
        /// 当前元素节点的类型数字
        /// </summary>
        public int CurrentTypeNumber
        {
            get
            {
                // Stays 0 unless there is a model with a main diagram whose selection holds
                // exactly one item that is a RadDiagramItem; for example, selecting two shapes, or
                // nothing, yields 0.
                int currentTypeNumber = 0;
                if (_model != null)
                {
                    if (_model.DiagramMain != null)
                    {
                        if (_model.DiagramMain.SelectedItems.Any())
                        {
                            if (_model.DiagramMain.SelectedItems.Count() == 1)
                            {
                                if (_model.DiagramMain.SelectedItem is RadDiagramItem)
                                {
                                    var diagramItem = _model.DiagramMain.SelectedItem as RadDiagramItem;
                                    // The type number comes from the selected item through
                                    // GetTypeNumber; this getter has no setter and raises no
                                    // notification, so a view sees a new value only when
                                    // CurrentTypeNumber is announced.
                                    currentTypeNumber = diagramItem.GetTypeNumber();
                                }
                            }
                        }
                    }
                }
                return currentTypeNumber;
            }
        }
        /// <summary>
        /// 连线指向是否可修改
        /// </summary>
        public bool CanChangeConnectionType
        {
            get
            {
                // Any of the three mode flags overrides the stored flag without changing it, so
                // once all three are off the getter again returns whatever was last set.
                if (IsCtrlSortIndexEditMode || IsNetworkSortIndexEditMode || IsNetworkDiagramReview) return false;
                return _canChangeConnectionType;
            }
            set { _canChangeConnectionType = value; NotifyOfPropertyChange(() => CanChangeConnectionType); }
        }

        /// <summary>
        /// 控制层节点工具栏是否可编辑的
        /// </summary>
        public bool CtrlShapeToolEnabled
        {
            get { return _ctrlShapeToolEnabled; }
            set { _ctrlShapeToolEnabled = value; NotifyOfPropertyChange(() => CtrlShapeToolEnabled); }
        }

        /// <summary>
        /// 控制层其他工具栏控制
        /// </summary>
        public bool CtrlOtherToolEnabled
        {
            get
            {
                return _ctrlOtherToolEnabled;
            }
            set
            {
                _ctrlOtherToolEnabled = value;
                NotifyOfPropertyChange(() => CtrlOtherToolEnabled);
                // IsMultiConnectEnabled's getter returns false whenever this flag is false, so it
                // is re-announced here; otherwise controls bound to it would keep showing the old
                // state.
                NotifyOfPropertyChange(() => IsMultiConnectEnabled);
            }
        }

        /// <summary>
        /// 网络层导航工具栏是否可用
        /// </summary>
        public bool NetworkLayerNavigationPaneEnabled
        {
            get { return _networkLayerNavigationPaneEnabled; }
            set { _networkLayerNavigationPaneEnabled = value; NotifyOfPropertyChange(() => NetworkLayerNavigationPaneEnabled); }
        }

        /// <summary>
        /// 网络层节点工具是否可用
        /// </summary>
        public bool NetworkShapeToolEnabled
        {
            get { return _networkShapeToolEnabled; }
            set { _networkShapeToolEnabled = value; NotifyOfPropertyChange(() => NetworkShapeToolEnabled); }
        }

        /// <summary>
        /// 网络层其他工具是否可用
        /// </summary>
        public bool NetworkOtherToolEnabled
        {
            get { return _networkOtherToolEnabled; }
            set { _networkOtherToolEnabled = value; NotifyOfPropertyChange(() => NetworkOtherToolEnabled); }
        }

        /// <summary>
        /// 网络层标题
        /// </summary>
        public string NetworkLayerHeaderText
        {
            get { return _networkLayerHeaderText; }
            set { _networkLayerHeaderText = value; NotifyOfPropertyChange(() => NetworkLayerHeaderText); }
        }

        /// <summary>
        /// 视图考评拖动划块是否可用
        /// </summary>
        public bool GridSplitterEnabled
        {
            get { return _gridSplitterEnabled; }
            set { _gridSplitterEnabled = value; NotifyOfPropertyChange(() => GridSplitterEnabled); }
        }

        /// <summary>
        /// 模型信息状态
        /// </summary>
        public bool IsModelMessageActived
        {
            get { return _isModelMessageActived; }
            set { _isModelMessageActived = value; NotifyOfPropertyChange(() => IsModelMessageActived); }
        }

        /// <summary>
        /// 判断信息状态
        /// </summary>
        public bool IsMatrixMessageActived
        {
            get { return _isMatrixMessageActived; }
            set { _isMatrixMessageActived = value; NotifyOfPropertyChange(() => IsMatrixMessageActived); }
        }

        /// <summary>
        /// 控制层是否可以绘制复线
        /// </summary>
        public bool IsMultiConnectEnabled
        {
            get
            {
                // Checked first, so a disabled control-layer toolbar wins over any selection.
                if (!CtrlOtherToolEnabled) return false;
                if (_model.DiagramControlLayer != null
                    && _model.DiagramControlLayer.SelectedItems != null
                    && _model.DiagramControlLayer.SelectedItems.Count() > 0)
                {
                    // Only RadDiagramShape items are counted; connections and other selected items
                    // are skipped and cannot block or enable multi-connect.
                    var count = 0;
                    var hasSpecialShape = false;
                    foreach (var item in _model.DiagramControlLayer.SelectedItems)
                    {
                        var selectedShape = item as RadDiagramShape;
                        if (selectedShape == null) continue;
                        var typeNumber = selectedShape.GetTypeNumber();
                        // Shapes whose type number is 100 or 201 veto multi-connect. For example,
                        // selecting shapes of type 5 and 7 gives count 2 with no veto, so true;
                        // adding a type-100 shape makes it false.
                        if (typeNumber == 100 || typeNumber == 201)
                            hasSpecialShape = true;
                        count++;
                    }
                    // When the selection holds only non-shape items, count stays 0 and the result
                    // is false even though the selection is not empty.
                    if (count >= 1)
                        _isMultiConnectEnabled = !hasSpecialShape;
                    else
                        _isMultiConnectEnabled = false;
                }
                else
                {
                    _isMultiConnectEnabled = false;
                }
                // The computed value is written into the backing field without notification, so a
                // value assigned through the setter lasts only until the next read recomputes it.
                return _isMultiConnectEnabled;
            }
            set { _isMultiConnectEnabled = value; NotifyOfPropertyChange(() => IsMultiConnectEnabled); }
        }
    }
}
