/*
 * Shows a saved Telerik diagram with a weight label added to each shape and, when container shapes
 * (clusters) exist, can reduce it to summary links between clusters. Assigning DiagramData clears
 * the diagram, loads the serialized string, and labels each shape with text looked up in
 * IdAndWeightPairs by the shape's Id. When a container is present and OnlyConnectionBetweenCluster
 * is on, it then adds cluster-level connections and hides the rest. The two toolbar toggles set
 * IsWeightNormalizedByCluster and OnlyConnectionBetweenCluster, and their setters reassign the
 * stored string so the whole diagram is rebuilt. The diagram control is also handed to the view
 * model in DataContext and to the export window for saving.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnpLib.Common;
using Common.Utilities;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls.ViewModels;
using yaanp.FunctionDialogs;

namespace yaanp.Controls
{
    /// <summary>
    /// WeightDistributionDiagramCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class WeightDistributionDiagramCtrl : UserControl
    {
        public WeightDistributionDiagramCtrl()
        {
            InitializeComponent();

            // Both palettes of the weight text color picker come from Telerik's built-in color
            // presets.
            ColorPickerWeightText.MainPalette = ColorPreset.Flow;
            ColorPickerWeightText.StandardPalette = ColorPreset.Concourse;
        }

        /// <summary>
        /// 将想要的Text添加到shape中去。
        /// </summary>
        /// <param name="shapeItem"></param>
        /// <param name="weightString"></param>
        /// <returns></returns>
        private void InsertWeightTextToShape(RadDiagramItem shapeItem, string weightString)
        {
            // A plain shape has its content replaced by a two-row grid holding the weight and the
            // former content. A container shape only gets its collapsed content from the
            // application resource, and weightString is not used for it. Any other item type is
            // left unchanged.
            if (shapeItem is RadDiagramShape)
            {
                //实例化控件
                var tempShape = (RadDiagramShape)shapeItem;
                var grid = new Grid();
                // Row 0 sizes to its text and row 1 takes the remaining height.
                var rowDefinition1 = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
                var rowDefinition2 = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
                grid.RowDefinitions.Add(rowDefinition1);
                grid.RowDefinitions.Add(rowDefinition2);
                // The existing content is turned into text before it is replaced, so only its
                // string form survives in the new grid.
                string idDataString = tempShape.Content.ToString();
                var idTextBlock = new TextBlock { Text = idDataString, TextAlignment = TextAlignment.Center };
                var weightTextBlock = new TextBlock();
                weightTextBlock.Text = weightString;
                weightTextBlock.Foreground = new SolidColorBrush(_weightTextForeground);
                weightTextBlock.FontSize = 12;
                weightTextBlock.FontWeight = FontWeight.FromOpenTypeWeight(369);
                weightTextBlock.TextAlignment = TextAlignment.Center;
                // The tag string tells the weight block apart from the id block, which has no tag.
                weightTextBlock.Tag = "weightTextBlock";

                //控件添加到grid中去
                grid.Children.Add(idTextBlock);
                grid.Children.Add(weightTextBlock);
                // The weight block is added second, but Grid.SetRow puts it in the top row, so it
                // sits above the id text.
                Grid.SetRow(weightTextBlock,0);
                Grid.SetRow(idTextBlock,1);

                //修改shape的content
                tempShape.Content = grid;
            }
            else if (shapeItem is RadDiagramContainerShape)
            {
                ((RadDiagramContainerShape) shapeItem).CollapsedContent =
                    (Application.Current.Resources["DiagramContainerMinimizedContent"]).ToString();
            }
        }


        #region DiagramMain

        private void ButtonFitToView_OnClick(object sender, RoutedEventArgs e)
        {
            DiagramMain.AutoFit();
        }

        private void WeightDistributionDiagramCtrl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // DataContext is cast without a type check, so any non-null context must be a
            // WeightDistributionDiagramCtrlViewModel. The view model then holds a direct reference
            // to this control's diagram.
            if (DataContext != null)
                ((WeightDistributionDiagramCtrlViewModel) DataContext).DiagramMain = DiagramMain;
        }

        private void WeightDistributionDiagramCtrl_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The diagram is assigned only if the view model does not hold one yet, so a reference
            // already set by the DataContext handler is kept.
            if (DataContext != null && ((WeightDistributionDiagramCtrlViewModel) DataContext).DiagramMain == null)
                ((WeightDistributionDiagramCtrlViewModel) DataContext).DiagramMain = DiagramMain;
        }

        private void ButtonSavePng_OnClick(object sender, RoutedEventArgs e)
        {
            var windowDiagramExportSetting = new WindowDiagramExportSetting();
            windowDiagramExportSetting.DiagramType2Export = DiagramType.Control;

            // The export type follows IsNetworkDiagram alone: network diagram or control diagram.
            if (_isNetworkDiagram)
                windowDiagramExportSetting.DiagramType2Export = DiagramType.WeightDistributionNetwork;
            else
                windowDiagramExportSetting.DiagramType2Export = DiagramType.WeightDistributionControl;

            // The owner is set only when MainWnd was provided. ShowDialog blocks until the export
            // window closes.
            if (MainWnd != null) windowDiagramExportSetting.Owner = MainWnd;
            windowDiagramExportSetting.CurrentDocumentName = CurrentDocumentName;
            windowDiagramExportSetting.NetworkName = NetworkName;
            windowDiagramExportSetting.Diagram = DiagramMain;
            windowDiagramExportSetting.HighDpi = HighDpi;

            windowDiagramExportSetting.ShowDialog();
        }

        private void ButtonShowConnBetweenCluster_OnClick(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so the indeterminate state (null) counts as unchecked.
            // Assigning the property rebuilds the diagram through its setter.
            if (ButtonShowConnBetweenCluster.IsChecked != true)
            {
                OnlyConnectionBetweenCluster = false;
            }
            else
            {
                OnlyConnectionBetweenCluster = true;
            }
        }

        private void ButtonWeightNormalizedByCluster_OnClick(object sender, RoutedEventArgs e)
        {
            // Same null handling as the cluster-connection toggle; the assignment reloads the
            // diagram with the other label lookup.
            if (ButtonWeightNormalizedByCluster.IsChecked != true)
            {
                IsWeightNormalizedByCluster = false;
            }
            else
            {
                IsWeightNormalizedByCluster = true;
            }
        }

        #endregion


        #region DiagramData

        public Window MainWnd { get; set; }
        public string CurrentDocumentName { get; set; }
        public string NetworkName { get; set; }
        public string NetworkId { get; set; }

        /// <summary>
        /// Used only to pass the value on to the export window in ButtonSavePng_OnClick.
        /// </summary>
        public bool HighDpi
        {
            get { return _highDpi; }
            set { _highDpi = value; }
        }

        /// <summary>
        /// 权重文本颜色
        /// </summary>
        public Color WeightTextForeground
        {
            set
            {
            }
            // InsertWeightTextToShape builds the weight text brush from this field, which starts
            // as blue.
            get { return _weightTextForeground; }
        }

        /// <summary>
        /// 权重分配图是否是网络
        /// </summary>
        public bool IsNetworkDiagram {
            // Affects only the diagram type passed to the export window; loading and labeling
            // ignore it.
            get { return _isNetworkDiagram; }
            set { _isNetworkDiagram = value; }
        }

        /// <summary>
        /// 权重是否以集合为单位进行归一化
        /// </summary>
        public bool IsWeightNormalizedByCluster
        {
            get { return _isWeightNormalizedByCluster; }
            set
            {
                // Reassigning the stored string reruns the DiagramData setter, so the diagram is
                // cleared and reloaded with the other lookup. If no data has been set yet, only
                // the flag is stored.
                _isWeightNormalizedByCluster = value;
                DiagramData = _diagramData;
            }
        }

        /// <summary>
        /// idAndWeight集合
        /// </summary>
        public List<IdTextPair> IdAndWeightPairs
        {
            // The setter only stores the list. Labels change the next time DiagramData is
            // assigned, so set this before the data.
            get { return _idAndWeightPairs; }
            set { _idAndWeightPairs = value; }
        }

        /// <summary>
        /// 集合之间连线是否单独显示
        /// </summary>
        public bool OnlyConnectionBetweenCluster
        {
            get { return _onlyConnectionBetweenCluster; }
            set
            {
                // Turning this off rebuilds the diagram from the string. That drops the added
                // cluster connections, which are not part of the string, and
                // ShowOrHideC2CConnections is not called.
                _onlyConnectionBetweenCluster = value;
                DiagramData = _diagramData;
            }
        }

        /// <summary>
        /// 图数据
        /// </summary>
        public string DiagramData
        {
            get { return _diagramData; }
            set
            {
                // The value is stored even when it is null. A null value leaves the current
                // diagram untouched.
                _diagramData = value;
                if (_diagramData == null)
                    return;

                //加载图数据
                try
                {
                    // The diagram is cleared before Load, so a failed load leaves it empty. The
                    // error box is then shown, and no labels or cluster connections are added.
                    DiagramMain.DeselectAll();
                    DiagramMain.Items.Clear();
                    DiagramMain.Load(_diagramData);
                }
                catch (Exception)
                {
                    MessageBox.Show("图数据无效", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // 设定权重文本
                foreach (var shape in DiagramMain.Shapes)
                {
                    if (shape is RadDiagramItem)
                    {
                        // The Id is cast to string, so the shape Ids in the loaded data must be
                        // strings.
                        string idString = (string) ((IDiagramItem) shape).Id; ////独立节点的id的格式如1_1
                        string weightString = null;
                        // With normalization on, the label comes from GetPrefixById; otherwise it
                        // comes from GetTextById. Whenever the lookup returns null, the shape
                        // keeps its content.
                        if (_isWeightNormalizedByCluster)
                        {
                            weightString = SearchHelper.GetPrefixById(_idAndWeightPairs, idString);
                        }
                        else
                        {
                            weightString = SearchHelper.GetTextById(_idAndWeightPairs, idString);
                        }
                        if (weightString != null)
                        {
                            InsertWeightTextToShape((RadDiagramItem) shape, weightString);
                        }
                    }
                }

                //检查是否有集合
                bool hasCluster = false;
                // Only container shapes count as clusters, and one is enough to enable the
                // cluster-connection step.
                foreach (IShape shape in DiagramMain.Shapes)
                {
                    if (shape is RadDiagramContainerShape)
                    {
                        hasCluster = true;
                    }
                }

                // Cluster connections are built after labeling, and only when a container exists
                // and the toggle is on. With no containers, every loaded connection stays as
                // loaded even when the toggle is on.
                if (hasCluster && _onlyConnectionBetweenCluster)
                {
                    //添加集合之间连接的数据
                    AddConnectionsBetweenClusters();

                    //只显示集合之间的连接
                    ShowOrHideC2CConnections(true, true);
                }
            }
        }

        /// <summary>
        /// 判断shape再cluster中
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="shape"></param>
        private bool IsShapeInCluster(RadDiagramContainerShape cluster, RadDiagramShape shape)
        {
            bool isShapeInCluster = false;
            // Compares Ids and looks only at the cluster's direct items. A shape inside a nested
            // container is not matched, and non-shape items are skipped.
            foreach (object item in cluster.Items)
            {
                if (item is RadDiagramShape)
                {
                    if (((RadDiagramShape) item).Id.Equals(shape.Id))
                    {
                        isShapeInCluster = true;
                        break;
                    }
                }
            }
            return isShapeInCluster;
        }

        /// <summary>
        /// 判断几个shape中是否都在这个cluster中
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="shapes"></param>
        private bool IsShapesInACluster(RadDiagramContainerShape cluster, List<RadDiagramShape> shapes)
        {
            // Starts true, so an empty list returns true. The first shape not found ends the check
            // with false.
            bool isShapesInCluster = true;

            foreach (var shape in shapes)
            {
                bool isShapeInCluster = false;
                foreach (object item in cluster.Items)
                {
                    if (item is RadDiagramShape)
                    {
                        if (((RadDiagramShape) item).Id.Equals(shape.Id))
                        {
                            isShapeInCluster = true;
                            break;
                        }
                    }
                }
                if (!isShapeInCluster)
                {
                    isShapesInCluster = false;
                    break;
                }
            }

            return isShapesInCluster;
        }

        /// <summary>
        /// 判断连接是否在集合之中
        /// </summary>
        /// <returns></returns>
        private bool HasConnectionInCluster(RadDiagramContainerShape cluster)
        {
            // Any connection, whatever its TypeNumber, counts when both of its ends are plain
            // shapes inside the cluster. Connections ending on a container are ignored.
            foreach (var connection in DiagramMain.Connections)
            {
                if (connection.Source is RadDiagramShape && connection.Target is RadDiagramShape)
                {
                    var shapes = new List<RadDiagramShape>();
                    shapes.Add((RadDiagramShape)connection.Source);
                    shapes.Add((RadDiagramShape)connection.Target);
                    if(IsShapesInACluster(cluster, shapes))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 添加连线--集合
        /// </summary>
        private void AddConnectionsBetweenClusters()
        {
            ////得到集合
            List<RadDiagramContainerShape> clusterList = new List<RadDiagramContainerShape>();
            // Clusters keep the order of DiagramMain.Shapes. That order decides which cluster is
            // index i in the pair loop, and so the direction of the arrows added below.
            foreach (var shape in DiagramMain.Shapes)
            {
                if (shape is RadDiagramContainerShape)
                {
                    clusterList.Add((RadDiagramContainerShape)shape);
                }
            }

            //集合内部有连接时，添加指向集合自身的连线
            foreach (var cluster in clusterList)
            {
                // A cluster gets one self-loop only when some connection runs between two of its
                // own members. Every connection added in this method gets TypeNumber 910, which is
                // the value ShowOrHideC2CConnections shows while hiding the rest.
                if (!HasConnectionInCluster(cluster))
                    continue;

                var selfConnection = new RadDiagramConnection();
                selfConnection.TypeNumber = 910;
                selfConnection.Source = cluster;
                selfConnection.Target = cluster;
                selfConnection.SourceConnectorPosition = ConnectorPosition.Auto;
                selfConnection.TargetConnectorPosition = ConnectorPosition.Auto;
                selfConnection.Background = new SolidColorBrush(Colors.DimGray);
                selfConnection.SourceCapType = CapType.Arrow1Filled;
                selfConnection.TargetCapType = CapType.None;
                selfConnection.ConnectionType = ConnectionType.Spline;
                DiagramMain.AddConnection(selfConnection, false);
            }

            // With fewer than two clusters there are no pairs; any self-loops above have still
            // been added.
            if (clusterList.Count <= 1)
                return;

            ////开始添加集合之间的连接
            for (int i = 0; i < clusterList.Count - 1; i++)
            {
                // Each unordered pair is visited once. For three clusters the pairs are (0,1),
                // (0,2) and (1,2).
                for (int j = i + 1; j < clusterList.Count; j++)
                {
                    //两个集合之间的节点连线
                    var connectionsBetween = new List<RadDiagramConnection>();
                    foreach (var connection in DiagramMain.Connections)
                    {
                        if (!(connection is RadDiagramConnection))
                            continue;

                        var diagramConnection = (RadDiagramConnection) connection;
                        // Only types 901 and 902 are gathered. This also keeps the 910 connections
                        // added earlier in this method out of the count.
                        if (diagramConnection.TypeNumber != 902 && diagramConnection.TypeNumber != 901)
                            continue;
                        if (!(diagramConnection.Source is RadDiagramShape) || !(diagramConnection.Target is RadDiagramShape))
                            continue;

                        var source = (RadDiagramShape) diagramConnection.Source;
                        var target = (RadDiagramShape) diagramConnection.Target;
                        // Either orientation counts, so a link from a member of cluster j to a
                        // member of cluster i is collected too.
                        if ((IsShapeInCluster(clusterList[i], source) && IsShapeInCluster(clusterList[j], target))
                            || (IsShapeInCluster(clusterList[i], target) && IsShapeInCluster(clusterList[j], source)))
                        {
                            connectionsBetween.Add(diagramConnection);
                        }
                    }

                    // A pair with no linking connection gets no cluster connection.
                    if (connectionsBetween.Count <= 0)
                        continue;

                    //记录每条连线的方向，1表示从前一个集合指向后一个集合
                    bool hasBidirectConnection = false;
                    // directions[k] is 1 when connection k starts in cluster i and 0 when it
                    // starts in cluster j. One type 902 connection stops the scan and makes the
                    // pair two-way, whatever the others are.
                    var directions = new int[connectionsBetween.Count];
                    for (int k = 0; k < connectionsBetween.Count; k++)
                    {
                        if (connectionsBetween[k].TypeNumber == 902)
                        {
                            hasBidirectConnection = true;
                            break;
                        }
                        if (connectionsBetween[k].TypeNumber == 901)
                        {
                            if (IsShapeInCluster(clusterList[i], (RadDiagramShape) connectionsBetween[k].Source))
                                directions[k] = 1;
                            else
                                directions[k] = 0;
                        }
                    }

                    // A two-way pair gets arrowheads at both ends in
                    // Const.ReviewBidirectConnectionColor, and continue skips the direction check.
                    if (hasBidirectConnection)
                    {
                        //存在双向连接
                        var bidirectConnection = new RadDiagramConnection();
                        bidirectConnection.TypeNumber = 910;
                        bidirectConnection.Source = clusterList[i];
                        bidirectConnection.Target = clusterList[j];
                        bidirectConnection.Background = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        bidirectConnection.SourceCapType = CapType.Arrow1Filled;
                        bidirectConnection.TargetCapType = CapType.Arrow1Filled;
                        bidirectConnection.Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        bidirectConnection.Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        DiagramMain.AddConnection(bidirectConnection, false);
                        continue;
                    }

                    // Example: directions [1,1,0] differ, so the pair gets a double-headed
                    // connection. [1,1] gives one arrow from i to j, and [0] gives one arrow from
                    // j to i.
                    bool isSameDirection = true;
                    // directions has at least one entry here, because pairs with no connections
                    // were skipped above.
                    int firstDirection = directions[0];
                    for (int k = 0; k < directions.Length; k++)
                    {
                        if (directions[k] != firstDirection)
                        {
                            isSameDirection = false;
                            break;
                        }
                    }

                    if (!isSameDirection)
                    {
                        //方向不一致，按双向连接处理
                        var mixedConnection = new RadDiagramConnection();
                        mixedConnection.TypeNumber = 910;
                        mixedConnection.Source = clusterList[i];
                        mixedConnection.Target = clusterList[j];
                        mixedConnection.Background = new SolidColorBrush(Colors.DimGray);
                        mixedConnection.SourceCapType = CapType.Arrow1Filled;
                        mixedConnection.TargetCapType = CapType.Arrow1Filled;
                        mixedConnection.Stroke = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        mixedConnection.Foreground = new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        DiagramMain.AddConnection(mixedConnection, false);
                    }
                    else if (firstDirection == 1)
                    {
                        //从前一个集合指向后一个集合
                        var forwardConnection = new RadDiagramConnection();
                        forwardConnection.TypeNumber = 910;
                        forwardConnection.Source = clusterList[i];
                        forwardConnection.Target = clusterList[j];
                        forwardConnection.Background = new SolidColorBrush(Colors.DimGray);
                        forwardConnection.SourceCapType = CapType.None;
                        forwardConnection.TargetCapType = CapType.Arrow1Filled;
                        DiagramMain.AddConnection(forwardConnection, false);
                    }
                    else
                    {
                        //从后一个集合指向前一个集合
                        var backwardConnection = new RadDiagramConnection();
                        // Source and target are swapped rather than the caps, so the arrowhead
                        // still sits at the target end, which is cluster i.
                        backwardConnection.TypeNumber = 910;
                        backwardConnection.Source = clusterList[j];
                        backwardConnection.Target = clusterList[i];
                        backwardConnection.Background = new SolidColorBrush(Colors.DimGray);
                        backwardConnection.SourceCapType = CapType.None;
                        backwardConnection.TargetCapType = CapType.Arrow1Filled;
                        DiagramMain.AddConnection(backwardConnection, false);
                    }
                }
            }
        }

        /// <summary>
        /// Only RadDiagramConnection items are changed. Those with TypeNumber 910 follow isShow,
        /// and all others follow isHideNormalConnection. DiagramData calls this with (true, true),
        /// so only the cluster connections stay visible.
        /// </summary>
        private void ShowOrHideC2CConnections(bool isShow, bool isHideNormalConnection)
        {
            foreach (var connection in DiagramMain.Connections)
            {
                if (connection is RadDiagramConnection)
                {
                    if (((RadDiagramConnection) connection).TypeNumber == 910)
                    {
                        if(isShow)
                            connection.Visibility = Visibility.Visible;
                        else
                            connection.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        if(isHideNormalConnection)
                            connection.Visibility = Visibility.Hidden;
                        else
                            connection.Visibility = Visibility.Visible;

                    }
                }
            }
        }


        private string _diagramData;
        private bool _highDpi;
        /// <summary>
        /// Read when each weight text block is created, so a new color reaches the labels only on
        /// the next load.
        /// </summary>
        private Color _weightTextForeground = Colors.Blue;
        private bool _isNetworkDiagram;
        /// <summary>
        /// Both flags start true, so the first DiagramData assignment uses GetPrefixById and builds
        /// cluster connections when containers exist.
        /// </summary>
        private bool _isWeightNormalizedByCluster = true;
        /// <summary>
        /// Null until set; it is passed as-is to SearchHelper for every shape on each load.
        /// </summary>
        private List<IdTextPair> _idAndWeightPairs;
        private bool _onlyConnectionBetweenCluster = true;

        #endregion

    }
}
