/*
 * Exposes part of the main view model's state to WPF bindings through Caliburn.Micro change
 * notifications, and builds display lists from the loaded ANP model. Plain flags keep a backing
 * field and raise PropertyChanged on every set, even when the value is unchanged. Several enable
 * flags are computed on read from the sort-index edit modes and the diagram review mode, so they
 * have no setters. The IsNetworkSortIndexEditMode setter switches the diagram mode and then
 * re-notifies those dependent properties so bindings re-read them. The list properties build a new
 * list on each read from the formula info, alternative clusters and element lookups, and fall back
 * to raw ids or empty text when a lookup fails.
 */
namespace yaanp.ViewModels
{
    using AnpLib.Common;
    using AnpLib.DataStructure;
    using AnpLib.DataStructures;
    using Caliburn.Micro;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using yaanp.Models;

    public partial class MainViewModel : Screen {
        /// <summary>
        /// Any of the three edit or review modes forces false, but the stored value is kept, so the
        /// earlier setting shows again once all three modes are off.
        /// </summary>
        public bool CheckNetworkEnabled {
            get {
                if (this.IsNetworkDiagramReview ||
                    this.IsNetworkSortIndexEditMode ||
                    this.IsCtrlSortIndexEditMode) {
                    return false;
                }
                else {
                    return this._checkNetworkEnabled;
                }
            }
            set {
                this._checkNetworkEnabled = value;
                this.NotifyOfPropertyChange(() => this.CheckNetworkEnabled);
            }
        }

        public bool ShowModelSettingTab {
            get {
                return this._showModelSettingTab;
            }
            set {
                this._showModelSettingTab = value;
                this.NotifyOfPropertyChange(() => this.ShowModelSettingTab);
            }
        }

        /// <summary>
        /// Each read builds a new list, and returns an empty one when no criteria formula is
        /// loaded.
        /// </summary>
        public List<IdTextPair> VariablesOfFormula {
            get {
                if (this._model.CtrlCriteriaFormulaInfo == null) {
                    return new List<IdTextPair>();
                }

                var result = new List<IdTextPair>();

                // Pairs each formula variable with the visible text of its diagram element, giving
                // (element id, diagram text, name in formula).
                foreach (var varInfo in this._model.CtrlCriteriaFormulaInfo.VariableNames) {
                    string nameInDiagram = "";

                    // With no model data, or an id with no matching element, the diagram text
                    // stays empty and the variable is still listed.
                    if (this._model.AnpModelData != null) {
                        var el = this._model.AnpModelData.GetElementById(varInfo.ElementId);

                        if (el != null) {
                            nameInDiagram = el.MainText;
                        }
                        else {
                            nameInDiagram = "";
                        }
                    }

                    var data = new IdTextPair(varInfo.ElementId, nameInDiagram, varInfo.NameInFormula);

                    result.Add(data);
                }

                return result;
            }
        }

        /// <summary>
        /// Same lookup as VariablesOfFormula, except the formula names are rewritten to the
        /// alternative-variable prefix.
        /// </summary>
        public List<IdTextPair> VariablesOfNetworkAlternative {
            get {
                if (this._model.CtrlCriteriaFormulaInfo == null) {
                    return new List<IdTextPair>();
                }

                var result = new List<IdTextPair>();

                foreach (var varInfo in this._model.CtrlCriteriaFormulaInfo.VariableNames) {
                    string nameInDiagram = "";

                    if (this._model.AnpModelData != null) {
                        var el = this._model.AnpModelData.GetElementById(varInfo.ElementId);

                        if (el != null) {
                            nameInDiagram = el.MainText;
                        }
                        else {
                            nameInDiagram = "";
                        }
                    }

                    // Replace rewrites every occurrence of the control criterion prefix char in
                    // the name, not only a leading one.
                    string nameInFormula = varInfo.NameInFormula.Replace(Const.PrefixCharOfCtrlCriterionVar, Const.PrefixCharOfAlternativeVar);

                    var data = new IdTextPair(varInfo.ElementId, nameInDiagram, nameInFormula);

                    result.Add(data);
                }

                return result;
            }
        }

        /// <summary>
        /// With model data loaded, returns the full criteria formula, or null when there is no
        /// formula info. Without model data, every path ends by returning the ANP_DETECTDEP003
        /// resource text.
        /// </summary>
        public string IntegerFormula {
            get {
                if (this._model.AnpModelData != null) {
                    return this._model.CtrlCriteriaFormulaInfo?.FullFormula;
                }

                var resultString = Application.Current.Resources["ANP_DETECTDEP003"].ToString();

                List<IdTextPair> itls = new List<IdTextPair>();

                if (this.ModelType != ProjectType.Anp && this.ModelType != ProjectType.Matrix) {
                    return Application.Current.Resources["ANP_DETECTDEP003"].ToString();
                }

                if (this._model.AnpModelData == null ||
                    this._model.AnpModelData.ControlLayers == null ||
                    this._model.AnpModelData.ControlLayers.Count < 1) {
                    return Application.Current.Resources["ANP_DETECTDEP003"].ToString();
                }

                foreach (var ctrl in this._model.AnpModelData.ControlLayers[this._model.AnpModelData.ControlLayers.Count - 1]) {
                    var itl = new IdTextPair(ctrl.Id, ctrl.Text, "");

                    itls.Add(itl);
                }

                if (itls.Count > 1) {
                    return resultString;
                }

                return Application.Current.Resources["ANP_DETECTDEP003"].ToString();
            }
        }

        /// <summary>
        /// Flattens all alternative clusters into one row per node id, so a cluster with two node
        /// ids gives two rows that share its cluster name.
        /// </summary>
        public List<IdTextPair> AlternativesOfModel {
            get {
                if (this._model.AlternativeClusters == null || this._model.AlternativeClusters.Count == 0) {
                    return new List<IdTextPair>();
                }

                var result = new List<IdTextPair>();

                foreach (var cluster in this._model.AlternativeClusters) {
                    // Clusters with a null or empty node list add no rows.
                    if (cluster.NodeIds == null || cluster.NodeIds.Count == 0) {
                        continue;
                    }

                    foreach (var id in cluster.NodeIds) {
                        // The network element is looked up again for each node, and every node of
                        // a cluster gets the same network name.
                        var networkInfo = this._model.AnpModelData.GetElementById(cluster.NetworkId);
                        var clusterInfo = this._model.AnpModelData.GetElementById(id);

                        string clusterName = "";
                        string networkName = "";

                        if (networkInfo != null) {
                            networkName = networkInfo.MainText;
                        }
                        else {
                            // When the network element is not found, the raw network id is shown.
                            // The reserved unknown-network id is replaced by the localized
                            // AlternativeViewPaneUnknownNetworkName text.
                            networkName = cluster.NetworkId;

                            if (networkName.Equals(Const.UnknownNetworkId)) {
                                networkName = Application.Current.Resources["AlternativeViewPaneUnknownNetworkName"].ToString();
                            }
                        }

                        if (clusterInfo != null) {
                            clusterName = clusterInfo.MainText;
                        }
                        else {
                            // A node id with no matching element is shown as the id itself.
                            clusterName = id;
                        }

                        // The pair holds the node text first, then the cluster name, then the
                        // network name, which is a different order from the variable lists above.
                        var item = new IdTextPair(clusterName, cluster.ClusterName, networkName);

                        result.Add(item);
                    }
                }

                return result;
            }
        }

        public bool CanChartViewSettings {
            get {
                return this._canChartViewSettings;
            }
            set {
                this._canChartViewSettings = value;
                this.NotifyOfPropertyChange(() => this.CanChartViewSettings);
            }
        }

        public string TextOfResultTab {
            get {
                return this._textOfResultTab;
            }
            set {
                this._textOfResultTab = value;
                this.NotifyOfPropertyChange(() => this.TextOfResultTab);
            }
        }

        /// <summary>
        /// Computed from the backing fields and has no setter, so its binding updates only when
        /// another setter, such as IsNetworkSortIndexEditMode, raises a notification for it.
        /// </summary>
        public bool IsDiagramCheckAndConnToolEnabled {
            get {
                if (
                    this._isCtrlSortIndexEditMode ||
                    this._isNetworkDiagramReview ||
                    this._isNetworkSortIndexEditMode) {
                    return false;
                }

                return true;
            }
        }

        public bool IsNetworkSortIndexButtonEnabled {
            get {
                return this._isNetworkSortIndexButtonEnabled;
            }
            set {
                this._isNetworkSortIndexButtonEnabled = value;
                this.NotifyOfPropertyChange(() => this.IsNetworkSortIndexButtonEnabled);
            }
        }

        public bool IsElementInfluenceModeEnabled {
            get {
                return this._isElementInfluenceModeEnabled;
            }
            set {
                this._isElementInfluenceModeEnabled = value;
                this.NotifyOfPropertyChange(() => this.IsElementInfluenceModeEnabled);
            }
        }

        public bool IsCtrlSortIndexButtonEnabled {
            get {
                return this._isCtrlSortIndexButtonEnabled;
            }
            set {
                this._isCtrlSortIndexButtonEnabled = value;
                this.NotifyOfPropertyChange(() => this.IsCtrlSortIndexButtonEnabled);
            }
        }

        /// <summary>
        /// Entering or leaving network sort-index edit mode changes the diagram and every enable
        /// flag that depends on the mode.
        /// </summary>
        public bool IsNetworkSortIndexEditMode {
            get {
                return this._isNetworkSortIndexEditMode;
            }
            set {
                // The field is stored before the switch and before the notifications, so
                // CheckNetworkEnabled and IsDiagramCheckAndConnToolEnabled read the new mode when
                // bindings query them.
                this._isNetworkSortIndexEditMode = value;

                // The new mode value is passed in explicitly, and the diagram is switched before
                // any binding is told to refresh.
                this.SwitchNetworkDiagramSortIndexEditMode(this._isNetworkSortIndexEditMode);

                this.NotifyOfPropertyChange(() => this.IsNetworkSortIndexEditMode);
                // These computed properties have no notifications of their own for this flag, so
                // each must be raised here. Dropping one would leave its bound control showing the
                // state from the previous mode.
                this.NotifyOfPropertyChange(() => this.SortIndexModeIcon);
                this.NotifyOfPropertyChange(() => this.CanChangeConnectionType);
                this.NotifyOfPropertyChange(() => this.NetworkDiagramHeaderBrush);
                this.NotifyOfPropertyChange(() => this.SettingPaneStyleEnabled);
                this.NotifyOfPropertyChange(() => this.IsSettingPaneEnabled);
                this.NotifyOfPropertyChange(() => this.SettingPaneSizeEnabled);
                this.NotifyOfPropertyChange(() => this.SettingPaneCommentEnabled);
                this.NotifyOfPropertyChange(() => this.CheckNetworkEnabled);
                this.NotifyOfPropertyChange(() => this.IsNetworkDiagramSettingPaneVisibility);
                this.NotifyOfPropertyChange(() => this.IsDiagramCheckAndConnToolEnabled);
            }
        }
    }
}
