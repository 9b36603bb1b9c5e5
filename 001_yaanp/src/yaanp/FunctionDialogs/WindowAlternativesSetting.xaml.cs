/*
 * Lets the user pick which clusters of an ANP model act as alternatives, then shows a grid of
 * where each element name appears across the model's networks. The constructor seeds the view
 * model with alternative clusters, either from the caller's list or by matching cluster titles
 * against three marker texts. It also builds one tile group per control criterion and one tile per
 * cluster. Moving to or back from page index 1 rebuilds the selection from the tiles' IsSelected
 * flags. Moving forward also rebuilds the relation rows that the virtual grid reads through its
 * value callbacks from _itemRelations. Completing the wizard copies the final selection into
 * AlternativeClusters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AnpLib.DataStructure;
using yaanp.DataStructures;
using yaanp.ViewModels;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    ///     WindowAlternativesSetting.xaml 的交互逻辑
    /// </summary>
    public partial class WindowAlternativesSetting
    {
        /// <summary>
        /// Holds the chosen alternative clusters. WizardCompleted replaces it with a copy of the
        /// view model's selection just before the window closes with DialogResult true.
        /// </summary>
        private List<AlternativeCluster> _alternativeClusters;
        /// <summary>
        /// Row data for the relation grid. It stays null until InitRelationGrid runs on the first
        /// forward move to page 1, which is why every grid callback checks it for null first.
        /// </summary>
        private List<ElementRelation> _itemRelations;

        public List<AlternativeCluster> AlternativeClusters
        {
            get => _alternativeClusters;
            set => _alternativeClusters = value;
        }

        public WindowAlternativesSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use this overload with a model; the parameterless constructor sets no DataContext, so
        /// the event handlers here return early. A null or empty alternativeClusters means the
        /// alternatives are detected from cluster titles.
        /// </summary>
        public WindowAlternativesSetting(AnpModel model, List<AlternativeCluster> alternativeClusters)
        {
            // The model is added as a window resource before InitializeComponent, so it is already
            // present when the markup loads.
            Resources.Add(TextData.AnpModel, model);
            // These are static Telerik diagram settings, so the values apply process-wide and not
            // only to this window.
            DiagramConstants.RoutingGridSize = 40d;
            DiagramConstants.ContainerMargin = 0d;
            InitializeComponent();
            var vm = new WindowAlternativesSettingViewModel();
            DataContext = vm;
            vm.AnpModel = model;

            // Auto-detection keeps a cluster when its lowercased title contains any of the three
            // marker texts. Each match stores the cluster id, its title, the network's control
            // criterion id and the ids of all its elements.
            if (alternativeClusters == null || alternativeClusters.Count == 0)
            {
                vm.AlternativeClusters = new ObservableCollection<AlternativeCluster>();
                foreach (var network in model.Networks)
                {
                    if (network.Clusters.Count <= 0) continue;
                    foreach (var cluster in network.Clusters)
                    {
                        // Only the title is lowercased, so a marker containing upper-case letters
                        // could never match.
                        var makeAlternative = cluster.MainText.ToLower();
                        if (makeAlternative.IndexOf(TextData.SystemAlternativeC) >= 0 ||
                            makeAlternative.IndexOf(TextData.SystemAlternativeA) >= 0 ||
                            makeAlternative.IndexOf(TextData.SystemAlternativeF) >= 0)
                        {
                            var clusterItemIds = new List<string>();
                            foreach (var item in cluster.ElementsOfCluster)
                            {
                                clusterItemIds.Add(item.Id);
                            }
                            var alternativeCluster = new AlternativeCluster(cluster.Id, cluster.MainText, network.CtrlCriterionId, clusterItemIds);
                            vm.AlternativeClusters.Add(alternativeCluster);
                        }
                    }
                }
            }
            else
            {
                // The caller's list is copied into a new collection, so later edits in the dialog
                // do not add to or remove from that list.
                vm.AlternativeClusters = new ObservableCollection<AlternativeCluster>(alternativeClusters);
            }

            // ClusterList数据初始化.
            var groupInfos = new List<IdNameGroupIndex4AlternativeSetting>();
            // Running group index, assigned in order of first appearance of each control criterion
            // id. For networks with criteria A, B, A, the groups are A=0 and B=1, and the third
            // network's clusters join group 0.
            var i = 0;
            var clusters = new List<ClusterInfo4Settings>();
            foreach (var network in vm.AnpModel.Networks)
            {
                if (network.Clusters.Count <= 0) continue;
                // Several networks may share a control criterion, so a group is only created for a
                // criterion id not yet seen.
                bool isHaveGroup = false;
                foreach (var group in groupInfos)
                {
                    if (! group.NetworkId.Equals(network.CtrlCriterionId)) continue;
                    isHaveGroup = true;
                    break;
                }
                if (! isHaveGroup)
                {
                    // The group title is the criterion element's MainText, or null when the model
                    // has no element with that id.
                    var groupInfo = new IdNameGroupIndex4AlternativeSetting(network.CtrlCriterionId, model.GetElementById(network.CtrlCriterionId)?.MainText, i);
                    i++;
                    groupInfos.Add(groupInfo);
                }
                foreach (var cluster in network.Clusters)
                {
                    // Every cluster becomes a tile, not only the alternatives. Whether a tile
                    // starts selected is decided later in RadTileListOnAutoGeneratingTile.
                    var clusterInfo = new ClusterInfo4Settings(network.CtrlCriterionId, cluster.Id, cluster.MainText, cluster.ElementsOfCluster);
                    clusters.Add(clusterInfo);
                }
            }
            vm.GroupInfos = new ObservableCollection<IdNameGroupIndex4AlternativeSetting>(groupInfos);
            vm.Clusters = new ObservableCollection<ClusterInfo4Settings>(clusters);
        }

        #region 事件响应

        private void WizardHelp(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
            if (DataContext == null) return;
            if (!(DataContext is WindowAlternativesSettingViewModel vm)) return;
        }

        private void WizardCompleted(object sender, Telerik.Windows.Controls.Wizard.WizardCompletedEventArgs e)
        {
            // If DialogResult has already been set to false, the handler exits without touching
            // AlternativeClusters.
            if (DialogResult == false) return;
            if (DataContext == null || !(DataContext is WindowAlternativesSettingViewModel vm))
            {
                MessageBox.Show("DataContext is not WindowAlternativesSettingViewModel!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                DialogResult = false;
                Close();
                return;
            }
            // A new list is built so that the caller's result does not share the view model's
            // collection.
            AlternativeClusters = new List<AlternativeCluster>(vm.AlternativeClusters);
            DialogResult = true;
            Close();
        }

        private void WizardNext(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
            if (DataContext == null) return;
            if (!(DataContext is WindowAlternativesSettingViewModel vm)) return;
            // Only page index 1 triggers any work. The selection is rebuilt from the tiles, and
            // then the relation grid is rebuilt so each row's alternative flag reflects that
            // selection.
            var selectPage = e.SelectedPageIndex;
            switch (selectPage)
            {
                case 1:
                    var alternativeClusters = new List<AlternativeCluster>();
                    // Only items that are ClusterInfo4Settings with IsSelected set are kept, in
                    // tile list order. The view model collection is replaced as a whole rather
                    // than edited.
                    foreach (var item in RadTileList.Items)
                    {
                        if (item is ClusterInfo4Settings info)
                        {
                            if (info.IsSelected)
                            {
                                List<string> clusterItemIds = new List<string>();
                                foreach (var itemId in info.Elements)
                                {
                                    clusterItemIds.Add(itemId.Id);
                                }
                                var alternativeCluster = new AlternativeCluster(info.ClusterId, info.ClusterText, info.NetworkId, clusterItemIds);
                                alternativeClusters.Add(alternativeCluster);
                            }
                        }
                    }
                    vm.AlternativeClusters = new ObservableCollection<AlternativeCluster>(alternativeClusters);
                    InitRelationGrid();
                    break;
            }
        }

        private void WizardPrevious(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
            if (DataContext == null) return;
            if (!(DataContext is WindowAlternativesSettingViewModel vm)) return;
            // This handler does the same selection rebuild as WizardNext for page index 1 but
            // leaves the relation grid as it was.
            var selectPage = e.SelectedPageIndex;
            switch (selectPage)
            {
                case 1:
                    var alternativeClusters = new List<AlternativeCluster>();
                    foreach (var item in RadTileList.Items)
                    {
                        if (item is ClusterInfo4Settings info)
                        {
                            if (info.IsSelected)
                            {
                                List<string> clusterItemIds = new List<string>();
                                foreach (var itemId in info.Elements)
                                {
                                    clusterItemIds.Add(itemId.Id);
                                }
                                var alternativeCluster = new AlternativeCluster(info.ClusterId, info.ClusterText, info.NetworkId, clusterItemIds);
                                alternativeClusters.Add(alternativeCluster);
                            }
                        }
                    }
                    vm.AlternativeClusters = new ObservableCollection<AlternativeCluster>(alternativeClusters);
                    break;
            }
        }

        private void WizardCancel(object sender, Telerik.Windows.Controls.NavigationButtonsEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Runs once per generated tile. It places the tile in the group of its network and colours
        /// it by group. It then marks the tile selected when its cluster id is already among the
        /// view model's alternatives, so the initial selection shows on the tiles.
        /// </summary>
        private void RadTileListOnAutoGeneratingTile(object sender, Telerik.Windows.Controls.AutoGeneratingTileEventArgs e)
        {
            if (DataContext == null) return;
            if (!(DataContext is WindowAlternativesSettingViewModel vm)) return;
            if (!(e.Tile.DataContext is ClusterInfo4Settings info)) return;
            foreach (var groupInfo in vm.GroupInfos)
            {
                if (info.NetworkId.Equals(groupInfo.NetworkId))
                {
                    e.Tile.Group.DisplayIndex = groupInfo.GroupIndex;
                    // The palette is indexed modulo 8. For example, group index 9 uses entry 1 and
                    // gets the same colour as group 1.
                    var index = groupInfo.GroupIndex%8;
                    var groupColor = ChartPalettes.Office2016.GlobalEntries[index];
                    e.Tile.Background = groupColor.Fill;
                    break;
                }
            }

            e.Tile.TileType = Telerik.Windows.Controls.TileType.Double;

            var isSelected = false;
            foreach (var info1 in vm.AlternativeClusters)
            {
                if (info1.ClusterId.Equals(info.ClusterId))
                {
                    isSelected = true;
                    break;
                }
            }
            e.Tile.IsSelected = isSelected;
            // The data object's flag is set as well, because WizardNext and WizardPrevious read
            // IsSelected from the data items, not from the tiles.
            info.IsSelected = isSelected;
        }

        /// <summary>
        /// Added and removed items may arrive either as data objects or as Tile containers. Data
        /// objects get their flag set directly; for tiles, the tile's own IsSelected state is
        /// copied to its data object.
        /// </summary>
        private void RadTileListOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.AddedItems)
            {
                if (item is ClusterInfo4Settings addedInfo) addedInfo.IsSelected = true;
                if (item is Telerik.Windows.Controls.Tile tile)
                {
                    if (tile.DataContext is ClusterInfo4Settings info1)
                    {
                        info1.IsSelected = tile.IsSelected;
                    }
                }
            }
            foreach (var item in e.RemovedItems)
            {
                if (item is ClusterInfo4Settings removedInfo) removedInfo.IsSelected = false;
                if (item is Telerik.Windows.Controls.Tile tile)
                {
                    if (tile.DataContext is ClusterInfo4Settings info1)
                    {
                        info1.IsSelected = tile.IsSelected;
                    }
                }
            }
        }
        #endregion

        #region 事件响应
        /// <summary>
        /// Builds the grid rows in two passes. The first pass makes one ElementRelation per
        /// distinct element MainText across all networks. The second pass gives each row one entry
        /// per network that has clusters, filled from the element with that name in that network.
        /// </summary>
        private void InitRelationGrid()
        {
            if (DataContext == null) { MessageBox.Show("DataContext == null!", "Error", MessageBoxButton.OK, MessageBoxImage.Error); return; }
            if (!(DataContext is WindowAlternativesSettingViewModel vm)) { MessageBox.Show("DataContext == null!", "Error", MessageBoxButton.OK, MessageBoxImage.Error); return; }
            List<ElementRelation> itemRelations = new List<ElementRelation>();
            if (vm.AnpModel != null)
            {
                if (vm.AnpModel.Networks != null)
                {
                    foreach (var network in vm.AnpModel.Networks)
                    {
                        if (network.Clusters != null && network.Clusters.Count > 0)
                        {
                            foreach (var cluster in network.Clusters)
                            {
                                if (cluster.ElementsOfCluster != null && cluster.ElementsOfCluster.Count > 0)
                                {
                                    foreach (var item in cluster.ElementsOfCluster)
                                    {
                                        bool isHave = false;
                                        // Names are compared with string.Equals, which is
                                        // case-sensitive and ordinal. Elements with the same text
                                        // in different clusters or networks therefore collapse
                                        // into one row.
                                        foreach (var text in itemRelations)
                                        {
                                            if (text.Text.Equals(item.MainText))
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                        if (! isHave)
                                        {
                                            bool isAlternative = false;
                                            if (vm.AlternativeClusters != null)
                                            {
                                                // The cluster text and alternative flag come from
                                                // the first occurrence of the name. The flag is set
                                                // when that element's id appears in any selected
                                                // cluster's NodeIds.
                                                isAlternative = IsAlternative(item.Id, vm.AlternativeClusters);
                                            }
                                            var elementRelation = new ElementRelation(item.MainText, item.MainText,
                                                cluster.MainText, isAlternative, null);
                                            itemRelations.Add(elementRelation);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (var itemRelation in itemRelations)
                    {
                        itemRelation.RelationItemsOfNetwork = new List<RelationItemOfNetwork>();
                        foreach (var network in vm.AnpModel.Networks)
                        {
                            if (network.Clusters != null && network.Clusters.Count > 0)
                            {
                                // The entry starts with empty strings and is added even when no
                                // element of this network matches. Such an entry later renders as
                                // a blank cell. This keeps every row at the same length, one entry
                                // per non-empty network.
                                var relationItem = new RelationItemOfNetwork("", "", "", "", "", "");
                                foreach (var cluster in network.Clusters)
                                {
                                    if (cluster.ElementsOfCluster == null) continue;
                                    foreach (var item in cluster.ElementsOfCluster)
                                    {
                                        if (! item.MainText.Equals(itemRelation.Text)) continue;
                                        relationItem.NetworkId = network.CtrlCriterionId;
                                        relationItem.NetworkText = vm.AnpModel.GetElementById(relationItem.NetworkId).MainText;
                                        relationItem.ClusterId = cluster.Id;
                                        relationItem.ClusterText = cluster.MainText;
                                        relationItem.ItemId = item.Id;
                                        relationItem.ItemText = item.MainText;
                                        // This break leaves only the element loop, so later
                                        // clusters of the same network are still searched and a
                                        // later match overwrites these fields.
                                        break;
                                    }
                                }
                                itemRelation.RelationItemsOfNetwork.Add(relationItem);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("AnpModel.Networks == null !", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            else
            {
                MessageBox.Show("AnpModel == null !", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The grid size is taken from the first row, which the second pass makes the same
            // length as every other row. For example, 3 non-empty networks and 10 distinct names
            // give 4 columns (including the name column) and 10 rows.
            if (itemRelations.Count > 0)
            {
                if (itemRelations[0].RelationItemsOfNetwork != null)
                {
                    if (itemRelations[0].RelationItemsOfNetwork.Count > 0)
                    {
                        // 计算列对应的矩阵列数.
                        GridViewRelations.InitialColumnCount = itemRelations[0].RelationItemsOfNetwork.Count+1;
                        // 计算行对应的矩阵行数.
                        GridViewRelations.InitialRowCount = itemRelations.Count;
                    }
                }
            }

            // Column 0 holds the element name and is pinned so it stays visible during horizontal
            // scrolling. The field is assigned last, and the grid callbacks read it.
            GridViewRelations.PinColumnLeft(0);
            _itemRelations = itemRelations;
           }

        /// <summary>
        /// Linear scan over every node id of every selected cluster. It returns true on the first
        /// id equal to itemId, and false for a null or empty collection.
        /// </summary>
        private bool IsAlternative(string itemId, ObservableCollection<AlternativeCluster> alternativeClusters)
        {
            if (alternativeClusters == null || alternativeClusters.Count <= 0) return false;
            foreach (var cluster in alternativeClusters)
            {
                foreach (var nodeId in cluster.NodeIds)
                {
                    if (itemId.Equals(nodeId)) return true;
                }
            }
            return false;
        }

        private void GridViewRelationsOnCellValueNeeded(object sender, CellValueEventArgs e)
        {
            // Rows beyond the data, or a grid without data, show an empty string.
            if (_itemRelations == null || _itemRelations.Count <= 0) { e.Value = ""; return; }
            if (e.RowIndex >= _itemRelations.Count) { e.Value = ""; return; }
            if (e.ColumnIndex == 0) { e.Value = _itemRelations[e.RowIndex].Text; return; }
            // Grid column c maps to network entry c-1, because column 0 is the name. For example,
            // row "Price" at column 2 reads entry 1 and shows "ItemText_ClusterText".
            var col = e.ColumnIndex - 1;
            if (col >= _itemRelations[e.RowIndex].RelationItemsOfNetwork.Count) { e.Value = ""; return; }
            // Placeholder entries with a blank ItemText leave e.Value unset instead of showing a
            // lone underscore.
            if (_itemRelations[e.RowIndex].RelationItemsOfNetwork[col].ItemText.Trim().Length <= 0) return;
            e.Value = $"{_itemRelations[e.RowIndex].RelationItemsOfNetwork[col].ItemText}_{_itemRelations[e.RowIndex].RelationItemsOfNetwork[col].ClusterText}";
        }

        private void GridViewRelationsOnHeaderValueNeeded(object sender, HeaderValueEventArgs e)
        {
            // Column headers come from application resources. Column 0 shows the TextWorkSpace
            // text. Every other column shows the network text from the first row plus "_" and the
            // TextNetworkName text, which is valid because all rows list the networks in the same
            // order.
            if (e.HeaderOrientation == VirtualGridOrientation.Horizontal) {//this is a column header, columns
                if (_itemRelations == null) return;
                if (e.Index == 0) {
                    var resources = System.Windows.Application.Current.Resources;
                    var textWorkSpace = resources["TextWorkSpace"].ToString();
                    resources["TextItemText"].ToString();
                    e.Value = textWorkSpace;
                    return;
                } else {
                    if (_itemRelations.Count <= 0) { e.Value = string.Empty; return; }
                    if (_itemRelations[0].RelationItemsOfNetwork == null || _itemRelations[0].RelationItemsOfNetwork.Count <= 0) { e.Value = string.Empty; return; }
                    var col = e.Index - 1;
                    if (col >= _itemRelations[0].RelationItemsOfNetwork.Count) { e.Value = string.Empty; return; }
                    var resources = System.Windows.Application.Current.Resources;
                    var textNetworkName = resources["TextNetworkName"].ToString();
                    e.Value = $"{_itemRelations[0].RelationItemsOfNetwork[col].NetworkText}_{textNetworkName}";
                    return;
                }
            } else if (e.HeaderOrientation == VirtualGridOrientation.Vertical) {//this is a row header, rows
                // Row headers are 1-based row numbers.
                e.Value = e.Index + 1;
                return;
            }
        }

        private void GridViewRelationsOnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_itemRelations == null) return;
            if (_itemRelations.Count <= 0) return;
            if (_itemRelations[0].RelationItemsOfNetwork == null) return;
            if (_itemRelations[0].RelationItemsOfNetwork.Count <= 0) return;
            // Includes the pinned name column. For example, 3 network entries give 4 columns to
            // fit.
            var columnCount = _itemRelations[0].RelationItemsOfNetwork.Count + 1;
            for (int i = 0; i < columnCount; i++)
            {
                GridViewRelations.FitColumnWidthToContent(i);
            }
        }

        private void GridViewRelationsOnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            // Two overlay brushes, matching the alternating row colours used in
            // GridViewRelationsOnCellDecorationsNeeded.
            e.Brushes.Add(System.Windows.Media.Brushes.White);
            e.Brushes.Add(System.Windows.Media.Brushes.Cornsilk);
        }

        private void GridViewRelationsOnCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            // Rows alternate by index: even rows (0, 2, …) are white and odd rows are cornsilk.
            if (e.RowIndex%2 == 0) { e.Background = System.Windows.Media.Brushes.White; return; }
            else { e.Background = System.Windows.Media.Brushes.Cornsilk; return; }
        }
        #endregion
    }
}
