using System.Configuration;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.Views;

#pragma warning disable 1591

namespace yaanp.ViewModels
{
    /// <summary>
    /// Members that the MainViewModel pieces use and no piece declares, written from their callers
    /// (issue 8). The accessors keep the style of the NoInlining helpers in yaanp/MainViewModel.cs.
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Separator between the words of a result caption (MainViewModel_workerCalc: expert text,
        /// expert name and group/decision text).
        /// </summary>
        private const string textSpace = " ";

        /// <summary>
        /// The invalidated licence file that InvalidateLicense reads and InvalidateLicenseDeleteFile
        /// removes (.71). The path is the one the 002 copy of InvalidateLicenseDeleteFile reads from
        /// the application settings.
        /// </summary>
        private readonly string _invalidLicenseFileName = ConfigurationManager.AppSettings[@"LicenseLocalFileName"];

        /// <summary>
        /// The UI dispatcher the worker threads marshal their progress texts through (.8).
        /// </summary>
        private System.Windows.Threading.Dispatcher Dispatcher => System.Windows.Application.Current?.Dispatcher;

        /// <summary>
        /// The model's project type, or null while there is no model (.14 IsAhpCriteriaButtonEnabled).
        /// </summary>
        private AnpLib.Common.ProjectType? model_NullChk()
        {
            return _model?.ModelType;
        }

        /// <summary>
        /// Id of the element that owns the judgement matrix (the model object looked up by name in .31).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetIdOfElement(object c)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).UpperElementId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNetworkIdOfElement(object c)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).NetworkId;
        }

        /// <summary>
        /// The cluster of the compared (lower) elements, the other cluster than the owner element's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTheOtherClusterId(object c)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).OwnerClusterId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLeftElementIdForRelativeValue(object c)
        {
            return ((AnpLib.JudgementMatrix.RelativeValue)(c)).Element1Id;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRightElementIdForRelativeValue(object c)
        {
            return ((AnpLib.JudgementMatrix.RelativeValue)(c)).Element2Id;
        }

        #region The view hands its controls over (called by MainView in RadRibbonWindow_DataContextChanged)

        // Each Init* sets the same-named property, as the dorsarix view helpers (SetDiagramMain,
        // SetMatrixTree, SetRibbonViewMain, ...) do for the same controls.

        public void InitMainView(MainView view)
        {
            MainViewWindow = view;
            AppWindowMain = view;
        }

        public void InitDiagram(YaanpDiagram diagram) { DiagramMain = diagram; }

        public void InitDiagramControlLayer(YaanpDiagram diagram) { DiagramControlLayer = diagram; }

        public void InitDiagram4ExportSurvey(RadDiagram diagram) { Diagram4SurveyExport = diagram; }

        public void InitResultDisplayCtrl(ResultChartCtrl chart) { ResultChartMain = chart; }

        public void InitGridViewForAnpTree(Grid grid) { GridAnpModel = grid; }

        public void InitDiagramRouter(AStarRouter router) { Router = router; }

        public void InitOutlineTree(RadTreeView tree) { OutlineTreeMain = tree; }

        public void InitMatrixTree(RadTreeView tree) { MatrixTree = tree; }

        public void InitRibbonView(RadRibbonView ribbon) { RibbonViewMain = ribbon; }

        public void InitNormalMatrixInput(ZNormalMatrixInput input) { NormalMatrixInput = input; }

        public void InitZQuestionnaireMatrixInput(ZQuestionnaireMatrixInput input) { QuestionMatrixInput = input; }

        public void InitDirectMatrixInput(ZDirectMatrixInput input) { DirectMatrixInput = input; }

        public void InitPairwiseSliderInput(ZPairwiseSlider slider) { NormalSlider = slider; }

        public void InitExpertsInfoGrid(RadGridView grid) { GridViewExpertList = grid; }

        public void InitVirtualGridViewRelations(RadVirtualGrid grid) { VirtualGridRelations = grid; }

        public void InitSurveyAnalysis(RadWizard wizard) { WjxWizardSurvey = wizard; }

        public void InitJmSelectorGridView(RadGridView grid) { GridViewJmSelect = grid; }

        public void InitResultDataExportToExcelGridView(RadGridView grid) { GridViewExcelJmSelect = grid; }

        public void InitQuesTypeGridView(RadGridView grid) { GridViewQuesType = grid; }

        /// <summary>
        /// The recent-file list is read from its store on every get (RecentFileInfos), so a change
        /// notice is all the backstage list needs.
        /// </summary>
        public void UpdateRecentFiles(MainView view)
        {
            NotifyOfPropertyChange(() => RecentFileInfos);
            NotifyOfPropertyChange(() => RecentFileListHeight);
        }

        public void InitStatusBar()
        {
            ApplyChangeToLeftTextOfStatusBar();
            ApplyChangeToVersionTextOfStatusBar();
        }

        /// <summary>
        /// The window title: Caliburn's window manager shows the screen's DisplayName.
        /// </summary>
        public void SetTitle(string title)
        {
            DisplayName = title;
        }

        public void SetStatusInfo(string text)
        {
            SetStatusText(text);
        }

        /// <summary>
        /// The control layer is locked while its shape tools are switched off (sort-index and review
        /// modes switch them off together with the diagram's editing, .65).
        /// </summary>
        public bool IsControlLayerLocked => !CtrlShapeToolEnabled;

        /// <summary>
        /// The network diagram is locked while its shape tools are switched off (.65).
        /// </summary>
        public bool IsSystemLocked => !NetworkShapeToolEnabled;

        #endregion

        #region Called by MainView's code-behind (start's request), written from those callers

        /// <summary>
        /// Esc cancels the running background job, the same way the stop button does.
        /// </summary>
        public bool CanCancelOperation => IsBusy && IsStopButtonEnabled;

        public void CancelOperation()
        {
            CalcThreadStopClick();
        }

        /// <summary>
        /// Whether some expert of the current model already holds judgement matrices; the view then
        /// refuses a new connection tool, as the connections shape those matrices.
        /// </summary>
        public bool CheckCurrentJmsIsExists()
        {
            if (_model == null || _model.Experts == null)
                return false;
            foreach (AnpLib.DataStructure.Expert expert in _model.Experts)
            {
                var matrices = expert.Matrices;
                if (matrices == null)
                    continue;
                if ((matrices.ControlMatrices != null && matrices.ControlMatrices.Count > 0)
                    || (matrices.NetworkClusterMatrices != null && matrices.NetworkClusterMatrices.Count > 0)
                    || (matrices.NetworkNodeMatrices != null && matrices.NetworkNodeMatrices.Count > 0))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Connecting is forbidden while the network's connector tools are switched off (sort-index
        /// and review modes, .65 and .67).
        /// </summary>
        public bool CheckUnidirectConnectForbidden()
        {
            return !NetworkOtherToolEnabled;
        }

        /// <summary>
        /// Set false by the view when it refuses a connection tool (MainView.2).
        /// </summary>
        public bool CreateCurModelJmDefaultValue { get; set; } = true;

        public bool CreateCurModelBidirectDefaultValue { get; set; } = true;

        #endregion

        #region View state the view sets and reads back (MainView.4/.5/.6)

        private bool _isAllRowCollapsed;
        public bool IsAllRowCollapsed
        {
            get => _isAllRowCollapsed;
            set { _isAllRowCollapsed = value; NotifyOfPropertyChange(() => IsAllRowCollapsed); }
        }

        private bool _isDiagramRowCollapsed;
        public bool IsDiagramRowCollapsed
        {
            get => _isDiagramRowCollapsed;
            set { _isDiagramRowCollapsed = value; NotifyOfPropertyChange(() => IsDiagramRowCollapsed); }
        }

        private bool _isAlignPaneVisible;
        public bool IsAlignPaneVisible
        {
            get => _isAlignPaneVisible;
            set { _isAlignPaneVisible = value; NotifyOfPropertyChange(() => IsAlignPaneVisible); }
        }

        private bool _isSearchPaneVisible;
        public bool IsSearchPaneVisible
        {
            get => _isSearchPaneVisible;
            set { _isSearchPaneVisible = value; NotifyOfPropertyChange(() => IsSearchPaneVisible); }
        }

        private bool _isFlowDesignPaneVisible;
        public bool IsFlowDesignPaneVisible
        {
            get => _isFlowDesignPaneVisible;
            set { _isFlowDesignPaneVisible = value; NotifyOfPropertyChange(() => IsFlowDesignPaneVisible); }
        }

        private double _horizontalOffset;
        public double HorizontalOffset
        {
            get => _horizontalOffset;
            set { _horizontalOffset = value; NotifyOfPropertyChange(() => HorizontalOffset); }
        }

        private double _verticalOffset;
        public double VerticalOffset
        {
            get => _verticalOffset;
            set { _verticalOffset = value; NotifyOfPropertyChange(() => VerticalOffset); }
        }

        private double _mainWindowWidth;
        public double MainWindowWidth
        {
            get => _mainWindowWidth;
            set { _mainWindowWidth = value; NotifyOfPropertyChange(() => MainWindowWidth); }
        }

        private double _mainWindowHeight;
        public double MainWindowHeight
        {
            get => _mainWindowHeight;
            set { _mainWindowHeight = value; NotifyOfPropertyChange(() => MainWindowHeight); }
        }

        private double _ribbonWidth;
        public double RibbonWidth
        {
            get => _ribbonWidth;
            set { _ribbonWidth = value; NotifyOfPropertyChange(() => RibbonWidth); }
        }

        /// <summary>
        /// Names the view uses for state MainViewModel keeps under other names.
        /// </summary>
        public bool IsControlLayerMax
        {
            get => IsControlLayerDiagramMaxiumed;
            set => IsControlLayerDiagramMaxiumed = value;
        }

        public bool IsNetworkLayerMax
        {
            get => IsNetworkDiagramMaximumed;
            set => IsNetworkDiagramMaximumed = value;
        }

        public bool IsTextToolChecked
        {
            get => TextToolSelected;
            set => TextToolSelected = value;
        }

        /// <summary>
        /// Any of the three connector tools; clearing it clears all three.
        /// </summary>
        public bool IsConnectorToolChecked
        {
            get => ConnectorUnidirectToolSelected || ConnectorBidirectToolSelected || ConnectorUndirectToolSelected;
            set
            {
                if (value) return;
                ConnectorUnidirectToolSelected = false;
                ConnectorBidirectToolSelected = false;
                ConnectorUndirectToolSelected = false;
            }
        }

        /// <summary>
        /// The Ctrl+C / Ctrl+S shortcuts wait while a background job runs.
        /// </summary>
        public bool CanCopy => !IsBusy;

        public bool CanSave => !IsBusy;

        #endregion
    }
}
