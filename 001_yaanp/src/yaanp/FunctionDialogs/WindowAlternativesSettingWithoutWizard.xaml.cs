/*
 * Lets the user choose which clusters of an ANP model count as alternative clusters, and returns
 * the choice as a list. The constructor seeds a preselection, either from the list it is given or
 * from clusters whose names match. It then builds one colour group per distinct control criterion
 * and one tile item per cluster. When the tile list generates a tile, the tile is placed in its
 * group, coloured and marked selected if it was preselected. Selection changes are copied onto
 * each item's IsSelected flag. OK reads those flags, rebuilds AlternativeClusters from the model,
 * exposes them and closes with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AnpLib.DataStructure;
using yaanp.DataStructures;
using yaanp.ViewModels;

namespace yaanp.FunctionDialogs
{
    public partial class WindowAlternativesSettingWithoutWizard : Window
    {
        /// <summary>
        /// Kept so the OK handler can look up clusters by id in the model when it rebuilds the
        /// selection.
        /// </summary>
        private AnpModel _model;
        public WindowAlternativesSettingWithoutWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by the caller after the dialog returns true; only the OK handler assigns it.
        /// </summary>
        public List<AlternativeCluster> AlternativeClusters { get; set; }
        public WindowAlternativesSettingWithoutWizard(AnpModel model, List<AlternativeCluster> alternativeClusters)
        {
            _model = model;
            // Added before InitializeComponent so markup that refers to the "AnpModel" key can
            // find it while loading.
            Resources.Add("AnpModel", model);
            // These are static Telerik settings, so they apply to every diagram in the process,
            // not just this window.
            Telerik.Windows.Diagrams.Core.DiagramConstants.RoutingGridSize = 40;
            Telerik.Windows.Diagrams.Core.DiagramConstants.ContainerMargin = 0;
            InitializeComponent();
            WindowAlternativesSettingWithoutWizardViewModel vm = new WindowAlternativesSettingWithoutWizardViewModel();
            this.DataContext = vm;

            vm.AnpModel = model;
            // A null or empty list triggers a guess based on cluster names; otherwise the caller's
            // list is used as the preselection.
            if (alternativeClusters == null || alternativeClusters.Count == 0)
            {
                vm.AlternativeClusters = new System.Collections.ObjectModel.ObservableCollection<AlternativeCluster>();
                foreach (AnpNetwork networkCluster in model.Networks)
                {
                    if (networkCluster.Clusters.Count > 0)
                    {

                        foreach (ModelElement cluster in networkCluster.Clusters)
                        {
                            // Lower-casing makes the Latin marker case-insensitive: a cluster
                            // named "Alternative Plans" becomes "alternative plans", contains
                            // "alternat" and is preselected.
                            string cname = cluster.MainText.ToLower();
                            if (cname.IndexOf("選手") >= 0 || cname.IndexOf("alternat") >= 0 || cname.IndexOf("上班") >= 0)
                            {
                                List<string> clusterList = new List<string>();
                                foreach (ModelElement me in cluster.ElementsOfCluster)
                                {
                                    clusterList.Add(me.Id);
                                }

                                // Stores element ids rather than elements, together with the
                                // control criterion id of the network the cluster was found in.
                                AlternativeCluster ac = new AlternativeCluster(cluster.Id, cluster.MainText, networkCluster.CtrlCriterionId, clusterList);
                                vm.AlternativeClusters.Add(ac);
                            }
                        }
                    }
                }
            }
            else
            {
                vm.AlternativeClusters = new System.Collections.ObjectModel.ObservableCollection<AlternativeCluster>(alternativeClusters);
            }


            // 將AnpModel中的Criteria項目，轉成IdNameGroupIndex4AlternativeSetting class格式，呈現給頁面的RadTileList控制項做為GroupInfo
            List<IdNameGroupIndex4AlternativeSetting> gilist = new List<IdNameGroupIndex4AlternativeSetting>();
            // Groups are numbered in order of first appearance of each control criterion: networks
            // with criteria A, B, A give A=0 and B=1, and the third network reuses group 0.
            int groupIndex = 0;
            // 及準備整理 Clusters 到 Tile 中
            List<ClusterInfo4Settings> clusters = new List<ClusterInfo4Settings>();
            foreach (AnpNetwork ann in vm.AnpModel.Networks)
            {
                if (ann.Clusters.Count > 0)
                {
                    bool isExisted = false;
                    foreach (IdNameGroupIndex4AlternativeSetting item in gilist)
                    {
                        if (item.NetworkId.Equals(ann.CtrlCriterionId))
                        {
                            isExisted = true;
                            break;
                        }
                    }

                    if (!isExisted)
                    {
                        // The null-conditional yields a null group name when the criterion id is
                        // not found in the model.
                        IdNameGroupIndex4AlternativeSetting ig4s = new IdNameGroupIndex4AlternativeSetting(ann.CtrlCriterionId, model.GetElementById(ann.CtrlCriterionId)?.MainText, groupIndex);
                        groupIndex++;
                        gilist.Add(ig4s);
                    }


                    // A tile item is made for every cluster, preselected or not, so the user can
                    // pick any of them.
                    foreach (ModelElement cluster in ann.Clusters)
                    {
                        ClusterInfo4Settings ci4s = new ClusterInfo4Settings(ann.CtrlCriterionId, cluster.Id, cluster.MainText, cluster.ElementsOfCluster);
                        clusters.Add(ci4s);
                    }
                }
            }

            // GroupInfos must be filled before tiles are generated, because
            // RadTileListOnAutoGeneratingTile looks up each tile's group here.
            vm.GroupInfos = new System.Collections.ObjectModel.ObservableCollection<IdNameGroupIndex4AlternativeSetting>(gilist);
            vm.Clusters = new System.Collections.ObjectModel.ObservableCollection<ClusterInfo4Settings>(clusters);
        }

        private void RadTileListOnAutoGeneratingTile(object sender, Telerik.Windows.Controls.AutoGeneratingTileEventArgs e)
        {
            // Only tiles bound to cluster items are styled; any other tile is left as generated.
            if (DataContext is WindowAlternativesSettingWithoutWizardViewModel vm && e.Tile.DataContext is ClusterInfo4Settings)
            {
                ClusterInfo4Settings clusterItem = (ClusterInfo4Settings) e.Tile.DataContext;
                foreach (IdNameGroupIndex4AlternativeSetting info in vm.GroupInfos)
                {
                    if (clusterItem.NetworkId.Equals(info.NetworkId))
                    {
                        e.Tile.Group.DisplayIndex = info.GroupIndex;
                        // Cycles through the first eight palette entries: group index 9 gives
                        // theme 1, the same colour as group 1.
                        int theme = info.GroupIndex % 8;
                        e.Tile.Background = Telerik.Windows.Controls.ChartView.ChartPalettes.Office2016.GlobalEntries[theme].Fill;
                        break;
                    }
                }
                e.Tile.TileType = Telerik.Windows.Controls.TileType.Double;

                // Preselection matches on cluster id alone, so every tile carrying a preselected
                // cluster id starts selected, whatever its network.
                bool isSelected = false;
                foreach (AlternativeCluster clusterTemp in vm.AlternativeClusters)
                {
                    if (clusterTemp.ClusterId.Equals(clusterItem.ClusterId))
                    {
                        isSelected = true;
                        break;
                    }
                }
                e.Tile.IsSelected = isSelected;
                // Keeps the item's flag in step with the tile, because OK reads the flag rather
                // than the tile state.
                clusterItem.IsSelected = isSelected;

            }
        }

        private void RadTileListOnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Added items may arrive as data items or as Tile containers, so both are handled. For
            // tiles, the flag is copied from the tile's own IsSelected rather than forced to true.
            foreach (var item in e.AddedItems)
            {
                if (item is ClusterInfo4Settings) ((ClusterInfo4Settings) item).IsSelected = true;
                if (item is Telerik.Windows.Controls.Tile)
                {
                    Telerik.Windows.Controls.Tile tile = (Telerik.Windows.Controls.Tile) item;
                    if (tile.DataContext is ClusterInfo4Settings)
                    {
                        ((ClusterInfo4Settings) tile.DataContext).IsSelected = tile.IsSelected;
                    }
                }
            }
            // Mirrors the added-items loop: data items are cleared, and tiles copy their current
            // IsSelected state.
            foreach (var item in e.RemovedItems)
            {
                if (item is ClusterInfo4Settings) ((ClusterInfo4Settings) item).IsSelected = false;
                if (item is Telerik.Windows.Controls.Tile)
                {
                    Telerik.Windows.Controls.Tile tile = (Telerik.Windows.Controls.Tile)item;
                    if (tile.DataContext is ClusterInfo4Settings)
                    {
                        ((ClusterInfo4Settings)tile.DataContext).IsSelected = tile.IsSelected;
                    }
                }
            }
        }

        private void RadButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            var id = Application.Current.Resources["TutFeatureId"].ToString();

            // When an owner exists, the help window is parented to it rather than to this dialog.
            if (this.Owner == null)
            {
                PdfHelpWndHelper.ShowHelpWnd(this, id, Const.DocumentsFolderPath + Urls.HelpFilenameOfAlternatives, Urls.HelpPageOfAlternatives);
            }
            else
            {
                PdfHelpWndHelper.ShowHelpWnd((Window)this.Owner, id, Const.DocumentsFolderPath + Urls.HelpFilenameOfAlternatives, Urls.HelpPageOfAlternatives);
            }
        }

        private void RadButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowAlternativesSettingWithoutWizardViewModel vm)
            {
                // Starts from an empty list, so the preselection is discarded and only the tiles
                // selected now count.
                vm.AlternativeClusters = new System.Collections.ObjectModel.ObservableCollection<AlternativeCluster>();

                foreach (ClusterInfo4Settings ci4s in vm.Clusters)
                {
                    if (ci4s.IsSelected)
                    {
                        // Each selected cluster id is searched in every network. If the same id
                        // occurs in several networks, one AlternativeCluster is added per
                        // occurrence, each carrying that network's criterion id.
                        foreach (AnpNetwork networkCluster in _model.Networks)
                        {
                            if (networkCluster.Clusters.Count > 0)
                            {
                                foreach (ModelElement cluster in networkCluster.Clusters)
                                {
                                    string text = cluster.MainText.ToLower();
                                    if (cluster.Id.Equals(ci4s.ClusterId))
                                    {
                                        List<string> clusterList = new List<string>();
                                        foreach (ModelElement me in cluster.ElementsOfCluster)
                                        {
                                            clusterList.Add(me.Id);
                                        }

                                        AlternativeCluster ac = new AlternativeCluster(cluster.Id, cluster.MainText, networkCluster.CtrlCriterionId, clusterList);
                                        vm.AlternativeClusters.Add(ac);
                                    }
                                }
                            }
                        }
                    }
                }
                // Copied into a plain list so the caller does not depend on the view model's
                // collection.
                this.AlternativeClusters = new List<AlternativeCluster>(vm.AlternativeClusters);

                this.DialogResult = true;
                this.Close();
            }
            else
            {
                // Reached when DataContext is not this dialog's view model; an error message is
                // shown and the dialog closes with false.
                MessageBox.Show("谢谢您的使用，但您不能使用这个功能。", "尊敬的用户:", MessageBoxButton.OK, MessageBoxImage.Error);
                this.DialogResult = false;
                this.Close();
            }
        }
        private void RadButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves AlternativeClusters untouched, so the caller sees whatever it held
            // before.
            this.DialogResult = false;
            this.Close();
        }
    }
}
