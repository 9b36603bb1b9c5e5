/*
 * Loads a serialized diagram into a diagram control, writes each node's weight text onto its
 * shape, and, when the diagram holds clusters, can replace node-to-node links with links drawn
 * between whole clusters. The DiagramData setter drives everything: it reloads the diagram, runs
 * InsertWeightTextToShape for each shape whose id has an entry in IdAndWeightPairs, and then, if
 * any container shape exists and OnlyConnectionBetweenCluster is on, calls
 * AddConnectionsBetweenClusters and ShowOrHideC2CConnections. The normalization and cluster-link
 * flags re-run that setter on the stored string, so IdAndWeightPairs must be set before
 * DiagramData for weights to appear. The control also hands its diagram to the view model and
 * opens an export dialog for it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls.ViewModels;
using yaanp.FunctionDialogs;
using yaanp.Common.DataStruct;
using yaanp.Common.Utilities;

namespace yaanp.Controls
{
    /// <summary>
    /// WeightDistributionDiagramCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class WeightDistributionDiagramCtrl : UserControl
    {
        /// <summary>
        /// Connections tagged 901 or 902 are the node-to-node links that cluster links are derived
        /// from; 902 marks a link that makes the cluster link two-headed; 910 tags every connection
        /// this class generates between or within clusters.
        /// </summary>
        private const int NodeConnectionTypeNumber = 901;
        private const int NodeBidirectConnectionTypeNumber = 902;
        private const int ClusterConnectionTypeNumber = 910;

        /// <summary>
        /// Fallback color for weight text, used only when the control has no DataContext.
        /// </summary>
        private Color _weightTextForeground;
        private bool _isNetworkDiagram;
        /// <summary>
        /// Chooses which lookup turns a node id into weight text: prefix lookup when true, text
        /// lookup when false.
        /// </summary>
        private bool _isWeightNormalizedByCluster;
        private List<IdTextPair> _idAndWeightPairs;
        /// <summary>
        /// Starts as true, so a diagram with clusters shows cluster links and hides node links by
        /// default.
        /// </summary>
        private bool _onlyConnectionBetweenCluster;
        /// <summary>
        /// Serialized diagram kept so flag setters can rebuild the diagram from it.
        /// </summary>
        private string _diagramData;

        public WeightDistributionDiagramCtrl()
        {
            // The palettes are set after InitializeComponent because ColorPickerWeightText is
            // created there.
            InitializeComponent();
            ColorPickerWeightText.MainPalette = (ColorPreset)6;
            _weightTextForeground = System.Windows.Media.Colors.Blue;
            ColorPickerWeightText.StandardPalette = (ColorPreset)4;
            // Assigned to the field rather than the property so that the constructor does not
            // trigger a reload.
            _onlyConnectionBetweenCluster = true;
        }

        #region Public Properties

        /// <summary>
        /// When set, the export dialog opened by ButtonSavePng_OnClick is owned by this window.
        /// </summary>
        public Window MainWnd { get; set; }

        /// <summary>
        /// Passed to the export dialog together with NetworkName and HighDpi.
        /// </summary>
        public string CurrentDocumentName { get; set; }

        public string NetworkName { get; set; }

        public string NetworkId { get; set; }

        public bool HighDpi { get; set; }

        public Color WeightTextForeground
        {
            get { return _weightTextForeground; }
            set
            {
            }
        }

        /// <summary>
        /// Decides whether export uses the network or the control diagram type.
        /// </summary>
        public bool IsNetworkDiagram
        {
            get { return _isNetworkDiagram; }
            set { _isNetworkDiagram = value; }
        }

        /// <summary>
        /// Setting this reloads the diagram from the stored data, so the weight text switches at
        /// once between the two lookups; with no data stored, nothing happens.
        /// </summary>
        public bool IsWeightNormalizedByCluster
        {
            get { return _isWeightNormalizedByCluster; }
            set
            {
                _isWeightNormalizedByCluster = value;
                DiagramData = _diagramData;
            }
        }

        /// <summary>
        /// Setting the list does not reload the diagram; the lookup runs only inside the
        /// DiagramData setter, so the list must be set first.
        /// </summary>
        public List<IdTextPair> IdAndWeightPairs
        {
            get { return _idAndWeightPairs; }
            set { _idAndWeightPairs = value; }
        }

        /// <summary>
        /// Setting this rebuilds the diagram from the stored data. With false, the reload leaves
        /// out the generated cluster links, and node links keep their visibility as loaded.
        /// </summary>
        public bool OnlyConnectionBetweenCluster
        {
            get { return _onlyConnectionBetweenCluster; }
            set
            {
                _onlyConnectionBetweenCluster = value;
                DiagramData = _diagramData;
            }
        }

        /// <summary>
        /// Getting returns the raw string; setting rebuilds the whole diagram from it and adds
        /// weights and cluster links on top.
        /// </summary>
        public string DiagramData
        {
            get { return _diagramData; }
            set
            {
                _diagramData = value;
                // A null value is stored but leaves the diagram that is currently shown untouched.
                if (_diagramData == null)
                {
                    return;
                }
                try
                {
                    // Selection is cleared before the items are cleared, so that no removed item
                    // stays selected; Load then fills the empty diagram.
                    DiagramMain.DeselectAll();
                    DiagramMain.Items.Clear();
                    DiagramMain.Load(_diagramData);
                }
                catch (Exception)
                {
                    // On a load failure an error box is shown and the rest is skipped, so the
                    // diagram stays cleared or partly loaded, with no weights and no cluster
                    // links.
                    MessageBox.Show("系统未能正常加载模型，可"
                    + "能是模型文件损坏！"
                    , "非常抱歉啊……"
                    , MessageBoxButton.OK
                    , MessageBoxImage.Error);
                    return;
                }
                // First pass: each shape's content, read as a string, is taken as its node id and
                // looked up in IdAndWeightPairs.
                IEnumerator<IShape> shapeEnumerator = DiagramMain.Shapes.GetEnumerator();
                string idString, weightString;
                while (shapeEnumerator.MoveNext())
                {
                    var shape = shapeEnumerator.Current;
                    if (shape is RadDiagramItem)
                    {
                        // The id comes from Content before InsertWeightTextToShape replaces
                        // Content with a Grid; the reload always starts from fresh shapes, so this
                        // read always sees the loaded content.
                        idString = shape.Content.ToString();
                        // Both lookups search the same list; only the part of the entry that is
                        // returned differs.
                        if (_isWeightNormalizedByCluster)
                        {
                            weightString = SearchHelper.GetPrefixById(_idAndWeightPairs, idString);
                        }
                        else
                        {
                            weightString = SearchHelper.GetTextById(_idAndWeightPairs, idString);
                        }
                        // A node with no entry gets no weight text and keeps its original content.
                        if (weightString != null)
                        {
                            InsertWeightTextToShape((RadDiagramItem) shape, weightString);
                        }
                    }
                }
                // Second pass over a new enumerator: the check for clusters runs after all weights
                // are written, and cluster links are built only if at least one container shape
                // exists.
                bool isContainClusters = false;
                shapeEnumerator = DiagramMain.Shapes.GetEnumerator();
                while (shapeEnumerator.MoveNext())
                {
                    if (shapeEnumerator.Current is RadDiagramContainerShape)
                    {
                        isContainClusters = true;
                    }
                }
                // Generated links are shown and all other connections are hidden, so only
                // cluster-level links stay visible.
                if (isContainClusters && _onlyConnectionBetweenCluster)
                {
                    AddConnectionsBetweenClusters();
                    ShowOrHideC2CConnections(true, true);
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds cluster-level links from the node links now in the diagram. It adds one self-loop
        /// for each cluster that has a link inside it, then one link for each pair of clusters that
        /// node links join, with arrowheads that follow the direction of those node links.
        /// </summary>
        private void AddConnectionsBetweenClusters()
        {
            List<RadDiagramContainerShape> clusterList = new List<RadDiagramContainerShape>();
            IEnumerator<IShape> shapeEnumerator = DiagramMain.Shapes.GetEnumerator();
            while (shapeEnumerator.MoveNext())
            {
                if (shapeEnumerator.Current is RadDiagramContainerShape)
                {
                    clusterList.Add((RadDiagramContainerShape)shapeEnumerator.Current);
                }
            }
            // A cluster gets a self-loop when at least one connection has both ends among its
            // direct items; the loop's arrow marks traffic inside the cluster.
            foreach (var connectionCluster in clusterList)
            {
                if (HasConnectionInCluster(connectionCluster))
                {
                    // Source and target are the same cluster, and TopAndBottom connector positions
                    // let the spline leave from one edge and come back to the other.
                    RadDiagramConnection innerCon = new RadDiagramConnection();
                    innerCon.TypeNumber = ClusterConnectionTypeNumber;
                    innerCon.Source = connectionCluster;
                    innerCon.Target = connectionCluster;
                    innerCon.SourceConnectorPosition = "TopAndBottom";
                    innerCon.TargetConnectorPosition = "TopAndBottom";
                    innerCon.Background = new SolidColorBrush(System.Windows.Media.Colors.DimGray);
                    innerCon.SourceCapType = CapType.Arrow1Filled;
                    innerCon.TargetCapType = CapType.None;
                    innerCon.ConnectionType = ConnectionType.Spline;
                    DiagramMain.AddConnection(innerCon, false);
                }
            }
            // With zero or one cluster there are no pairs, so only the self-loops are added.
            if (clusterList.Count <= 1)
            {
                return;
            }
            // Each unordered pair (i, j) with i < j is visited once, so two clusters get at most
            // one link between them.
            for (int i = 0; i < clusterList.Count - 1; i++)
            {
                for (int j = i + 1; j < clusterList.Count; j++)
                {
                    // Connections are enumerated again for each pair; links added for earlier
                    // pairs and the self-loops carry type 910 and are dropped by the type filter
                    // below.
                    List<RadDiagramConnection> connectionList = new List<RadDiagramConnection>();
                    IEnumerator<IConnection> connectionEnumerator =
                        DiagramMain.Connections.GetEnumerator();
                    while (connectionEnumerator.MoveNext())
                    {
                        RadDiagramConnection connection = connectionEnumerator.Current as RadDiagramConnection;
                        if (connection == null)
                        {
                            continue;
                        }
                        // Only 901 and 902 node links count; other connections, including
                        // generated ones, are skipped.
                        if (connection.TypeNumber != NodeBidirectConnectionTypeNumber
                            && connection.TypeNumber != NodeConnectionTypeNumber)
                        {
                            continue;
                        }
                        if (!(connection.Source is RadDiagramShape) || !(connection.Target is RadDiagramShape))
                        {
                            continue;
                        }
                        RadDiagramShape source = (RadDiagramShape)connection.Source;
                        RadDiagramShape target = (RadDiagramShape)connection.Target;
                        // A link is collected when its two ends lie in the two clusters in either
                        // order; links with both ends in one cluster are not collected.
                        if ((IsShapeInCluster(clusterList[i], source) && IsShapeInCluster(clusterList[j], target))
                            || (IsShapeInCluster(clusterList[i], target) && IsShapeInCluster(clusterList[j], source)))
                        {
                            connectionList.Add(connection);
                        }
                    }

                    if (connectionList.Count <= 0)
                    {
                        continue;
                    }

                    // Three outcomes follow: any 902 link gives a two-headed link; 901 links that
                    // all point the same way give a one-way arrow; 901 links that point both ways
                    // give a two-headed link in a different style.
                    bool hasBidirectConnection = false;
                    //1：从第一个簇指向第二个簇；0：反向
                    int[] directions = new int[connectionList.Count];
                    // The loop stops at the first 902 link, because one such link settles the
                    // outcome and the direction values are not read in that case.
                    for (int k = 0; k < connectionList.Count; k++)
                    {
                        if (connectionList[k].TypeNumber == NodeBidirectConnectionTypeNumber)
                        {
                            hasBidirectConnection = true;
                            break;
                        }
                        if (connectionList[k].TypeNumber == NodeConnectionTypeNumber)
                        {
                            // Direction is 1 when the source lies in cluster i, else 0. Example:
                            // a1→b1 and b2→a2 between clusters A (i) and B (j) give [1, 0].
                            directions[k] = IsShapeInCluster(clusterList[i],
                                (RadDiagramShape)connectionList[k].Source) ? 1 : 0;
                        }
                    }

                    // The two-headed link uses ReviewBidirectConnectionColor for background,
                    // stroke and foreground; continue skips the direction check.
                    if (hasBidirectConnection)
                    {
                        RadDiagramConnection bidirectCon = new RadDiagramConnection();
                        bidirectCon.TypeNumber = ClusterConnectionTypeNumber;
                        bidirectCon.Source = clusterList[i];
                        bidirectCon.Target = clusterList[j];
                        bidirectCon.Background =
                            new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        bidirectCon.SourceCapType = CapType.Arrow1Filled;
                        bidirectCon.TargetCapType = CapType.Arrow1Filled;
                        bidirectCon.Stroke =
                            new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        bidirectCon.Foreground =
                            new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        DiagramMain.AddConnection(bidirectCon, false);
                        continue;
                    }

                    // One-way means every entry equals the first. [1, 1] is one-way from i to j,
                    // [0, 0] is one-way from j to i, and [1, 0] is not one-way.
                    bool isOneWay = true;
                    for (int k = 0; k < directions.Length; k++)
                    {
                        if (directions[k] != directions[0])
                        {
                            isOneWay = false;
                            break;
                        }
                    }

                    // Node links that run both ways give a two-headed link with a DimGray
                    // background and the review color for stroke and foreground.
                    if (!isOneWay)
                    {
                        RadDiagramConnection biConn = new RadDiagramConnection();
                        biConn.TypeNumber = ClusterConnectionTypeNumber;
                        biConn.Source = clusterList[i];
                        biConn.Target = clusterList[j];
                        biConn.Background = new SolidColorBrush(System.Windows.Media.Colors.DimGray);
                        biConn.SourceCapType = CapType.Arrow1Filled;
                        biConn.TargetCapType = CapType.Arrow1Filled;
                        biConn.Stroke =
                            new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        biConn.Foreground =
                            new SolidColorBrush(Const.ReviewBidirectConnectionColor);
                        DiagramMain.AddConnection(biConn, false);
                    }
                    else if (directions[0] == 1)
                    {
                        // Every node link goes from cluster i to cluster j, so the arrow points at
                        // j.
                        RadDiagramConnection forwardCon = new RadDiagramConnection();
                        forwardCon.TypeNumber = ClusterConnectionTypeNumber;
                        forwardCon.Source = clusterList[i];
                        forwardCon.Target = clusterList[j];
                        forwardCon.Background = new SolidColorBrush(System.Windows.Media.Colors.DimGray);
                        forwardCon.SourceCapType = CapType.None;
                        forwardCon.TargetCapType = CapType.Arrow1Filled;
                        DiagramMain.AddConnection(forwardCon, false);
                    }
                    else
                    {
                        // Every node link goes from j to i, so source and target are swapped to
                        // keep the arrowhead on the target end.
                        RadDiagramConnection backwardCon = new RadDiagramConnection();
                        backwardCon.TypeNumber = ClusterConnectionTypeNumber;
                        backwardCon.Source = clusterList[j];
                        backwardCon.Target = clusterList[i];
                        backwardCon.Background = new SolidColorBrush(System.Windows.Media.Colors.DimGray);
                        backwardCon.SourceCapType = CapType.None;
                        backwardCon.TargetCapType = CapType.Arrow1Filled;
                        DiagramMain.AddConnection(backwardCon, false);
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as one connection of any type has both ends as RadDiagramShape among this
        /// cluster's direct items; false if none does, or if there are no connections.
        /// </summary>
        private bool HasConnectionInCluster(RadDiagramContainerShape cluster)
        {
            IEnumerator<IConnection> connectionEnumerator =
                DiagramMain.Connections.GetEnumerator();
            while (connectionEnumerator.MoveNext())
            {
                if (connectionEnumerator.Current.Source is RadDiagramShape)
                {
                    if (connectionEnumerator.Current.Target is RadDiagramShape)
                    {
                        List<RadDiagramShape> shapesList =
                            new List<RadDiagramShape>();
                        shapesList.Add((RadDiagramShape)connectionEnumerator.Current.Source);
                        shapesList.Add((RadDiagramShape)connectionEnumerator.Current.Target);
                        if (IsShapesInACluster(cluster, shapesList))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when every given shape matches, by Id, a RadDiagramShape directly in cluster.Items.
        /// The first miss ends the search, an empty list gives true, and shapes inside nested
        /// containers are not searched.
        /// </summary>
        private bool IsShapesInACluster(RadDiagramContainerShape cluster,
            List<RadDiagramShape> shapes)
        {
            bool isShapesInACluster = true;
            foreach (RadDiagramShape shape in shapes)
            {
                bool isShapeFound = false;
                foreach (var item in cluster.Items)
                {
                    if (item is RadDiagramShape)
                    {
                        if (
                            ((RadDiagramShape)item).Id.Equals(shape.Id)
                            )
                        {
                            isShapeFound = true;
                            break;
                        }
                    }
                }
                if (!isShapeFound)
                {
                    isShapesInACluster = false;
                    break;
                }
            }
            return isShapesInACluster;
        }

        /// <summary>
        /// Single-shape form of IsShapesInACluster: matches by Id, not by reference, and looks only
        /// at the cluster's direct items.
        /// </summary>
        private bool IsShapeInCluster(RadDiagramContainerShape cluster,
            RadDiagramShape shape)
        {
            bool isShapeInCluster = false;
            foreach (var item in cluster.Items)
            {
                if (item is RadDiagramShape)
                {
                    if (((RadDiagramShape)item).Id.Equals(shape.Id))
                    {
                        isShapeInCluster = true;
                        break;
                    }
                }
            }
            return isShapeInCluster;
        }

        /// <summary>
        /// The first flag controls 910 generated links and the second controls all other
        /// RadDiagramConnections. Example: (true, true) shows only cluster links, and (false,
        /// false) shows only node links.
        /// </summary>
        private void ShowOrHideC2CConnections(bool isShow, bool isHideNormalConnection)
        {
            IEnumerator<IConnection> connectionEnumerator =
                DiagramMain.Connections.GetEnumerator();
            while (connectionEnumerator.MoveNext())
            {
                if (connectionEnumerator.Current is RadDiagramConnection)
                {
                    if (((RadDiagramConnection)connectionEnumerator.Current).TypeNumber
                        ==
                        ClusterConnectionTypeNumber
                        )
                    {
                        // Hidden is used rather than removing the connection, so the link stays in
                        // the diagram and can be shown again.
                        if (isShow)
                        {
                            connectionEnumerator.Current.Visibility =
                                System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            connectionEnumerator.Current.Visibility =
                                System.Windows.Visibility.Hidden;
                        }
                    }
                    else
                    {
                        // Node links are hidden rather than removed, so they stay in Connections
                        // and a later reload sees them as loaded.
                        if (isHideNormalConnection)
                        {
                            connectionEnumerator.Current.Visibility =
                                System.Windows.Visibility.Hidden;
                        }
                        else
                        {
                            connectionEnumerator.Current.Visibility =
                                System.Windows.Visibility.Visible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives a plain shape a two-row Grid with the weight above the id. For a cluster,
        /// weightString is not used and its collapsed content is set from the "cluster" application
        /// resource instead.
        /// </summary>
        private void InsertWeightTextToShape(RadDiagramItem shapeItem, string weightString)
        {
            if (shapeItem is RadDiagramShape)
            {
                RadDiagramShape shape = (RadDiagramShape)shapeItem;
                // Row 0 is auto-sized to the weight text and row 1 takes the remaining height for
                // the id.
                Grid weightGrid = new Grid();
                
                RowDefinition weightTextRow = new RowDefinition();
                weightTextRow.Height = new GridLength(1, GridUnitType.Auto);
                RowDefinition contentRow = new RowDefinition();
                contentRow.Height = new GridLength(1, GridUnitType.Star);
                weightGrid.RowDefinitions.Add(weightTextRow);
                weightGrid.RowDefinitions.Add(contentRow);

                //插入节点文本
                string idString = (shape.Content).ToString();
                // The id is rebuilt as a TextBlock because the Grid replaces the shape's content.
                TextBlock shapeTextBlock = new TextBlock();
                shapeTextBlock.Text = idString;
                shapeTextBlock.TextAlignment = System.Windows.TextAlignment.Center;

                //插入权重文本
                TextBlock weightTextBlock = new TextBlock();
                weightTextBlock.Text = weightString;
                // The view model's color wins when a DataContext exists; this cast requires the
                // DataContext to be a WeightDistributionDiagramCtrlViewModel.
                if (DataContext != null)
                {
                    weightTextBlock.Foreground = new SolidColorBrush(((WeightDistributionDiagramCtrlViewModel)DataContext).WeightForegroundColor);
                }
                else
                {
                    weightTextBlock.Foreground = new SolidColorBrush(_weightTextForeground);
                }
                weightTextBlock.FontSize = 12d;
                weightTextBlock.FontWeight = FontWeight.FromOpenTypeWeight(369);
                weightTextBlock.TextAlignment = System.Windows.TextAlignment.Center;
                // The tag sets the weight TextBlock apart from the id TextBlock in the same Grid.
                weightTextBlock.Tag = "weightText";

                weightGrid.Children.Add(shapeTextBlock);
                weightGrid.Children.Add(weightTextBlock);
                // Rows are set after the blocks are added, so the order of the children does not
                // decide the layout.
                Grid.SetRow(weightTextBlock, 0);
                Grid.SetRow(shapeTextBlock, 1);
                
                // After this, Content is a Grid, so reading Content as an id works only on freshly
                // loaded shapes.
                shape.Content = weightGrid;
            }
            else if (shapeItem is RadDiagramContainerShape)
            {
                // A cluster keeps its items and shows only the resource text when collapsed.
                RadDiagramContainerShape shape = (RadDiagramContainerShape)shapeItem;
                shape.CollapsedContent = Application.Current.Resources["cluster"].ToString();
            }
        }

        /// <summary>
        /// Scales and pans the diagram so all items fit in view.
        /// </summary>
        private void ButtonFitToView_OnClick(object sender, RoutedEventArgs e)
        {
            DiagramMain.AutoFit();
        }

        /// <summary>
        /// Gives the view model a reference to this control's diagram each time a non-null
        /// DataContext arrives.
        /// </summary>
        private void WeightDistributionDiagramCtrl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
            {
                ((WeightDistributionDiagramCtrlViewModel) DataContext).DiagramMain = DiagramMain;
            }
        }

        /// <summary>
        /// On load, fills in the view model's diagram reference only if it is still null, so a
        /// reference that is already set is kept.
        /// </summary>
        private void WeightDistributionDiagramCtrl_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                if (((WeightDistributionDiagramCtrlViewModel)DataContext).DiagramMain == null)
                {
                    ((WeightDistributionDiagramCtrlViewModel) DataContext).DiagramMain = DiagramMain;
                }
            }
        }

        /// <summary>
        /// Opens the export settings dialog modally for the live diagram; the call blocks until the
        /// dialog closes.
        /// </summary>
        private void ButtonSavePng_OnClick(object sender, RoutedEventArgs e)
        {
            WindowDiagramExportSetting window = new WindowDiagramExportSetting();
            if (MainWnd != null)
            {
                window.Owner = MainWnd;
            }
            window.CurrentDocumentName = CurrentDocumentName;
            window.NetworkName = NetworkName;
            // The diagram type passed to the export dialog follows IsNetworkDiagram.
            if (_isNetworkDiagram)
            {
                window.DiagramType2Export = DiagramType.WeightDistributionNetwork;
            }
            else
            {
                window.DiagramType2Export = DiagramType.WeightDistributionControl;
            }
            window.Diagram = DiagramMain;
            window.HighDpi = HighDpi;
            // The dialog receives the diagram object itself, not a copy of DiagramData, so it sees
            // the weights and link visibility currently shown.
            window.ShowDialog();
        }
    }
}
