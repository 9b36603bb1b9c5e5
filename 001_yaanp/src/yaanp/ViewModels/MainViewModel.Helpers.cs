using System.Configuration;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.Views;
using Caliburn.Micro;
using System.Linq;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Members that the MainViewModel pieces use.
    /// The accessors keep the style of the NoInlining helpers in yaanp/MainViewModel.cs.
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
        /// removes (.71): the path in the application settings.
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
        }

        /// <summary>
        /// The program's title: the window's title shows it after the document name (MainView.xaml).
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

        #region Called by MainView's code-behind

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

        /// <summary>
        /// 导入专家数据时的错误代码（MainViewModel.22 writes the number of the code into the import error message）
        /// </summary>
        private enum ErrorCode
        {
            UnknownError,
            NoSurvey,
            BadDataFormat,
            LackNameSurvey,
            NoMatrix,
            ImportGetPaiWDataError
        }

        /// <summary>
        /// Switches the current judgement matrix between direct and inverse order (.43 IsScaleDirect /
        /// IsScaleInverse); the matrix regenerates its relative values when the order changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeCurrentJudgementMatrixInitDirectOrInverse(bool isInverse)
        {
            _currentJudgementMatrix.IsInversely = isInverse;
        }

        /// <summary>
        /// Ctrl+Shift+C in the main window (MainView.4, guarded by CanCopy): copies the selection of the
        /// diagram that has the focus.
        /// </summary>
        public void Copy()
        {
            _currentFocusDiagram?.Copy();
        }

        /// <summary>
        /// Keys and values of the connection-bridge choice (.42), as LoadSettings reads them back: one
        /// key per style, "True" for the chosen one.
        /// </summary>
        private const string ConnectionBridgeNoneSettingKey = "AnpConnectionBridge";
        private const string ConnectionBridgeBowSettingKey = "AnpConnectionBridgeBow";
        private const string ConnectionBridgeGapSettingKey = "AnpConnectionBridgeGap";
        private const string CheckedSettingValue = "True";
        private const string UncheckedSettingValue = "False";

        /// <summary>
        /// The program's settings file (.42 writes the bridge choice there).
        /// </summary>
        private static string GetSettingsFilePath()
        {
            return Const.ConfigFilePathname;
        }

        /// <summary>
        /// Same size / width / height / angle of the ribbon (.55): the selected shapes of the focused
        /// diagram take the width, height or rotation of the first selected shape.
        /// </summary>
        private void SameSize(bool withWidth, bool withHeight, bool withAngle)
        {
            if (_currentFocusDiagram == null) return;
            var shapes = _currentFocusDiagram.SelectedItems.OfType<IShape>().ToList();
            if (shapes.Count < 2) return;

            var first = shapes[0];
            foreach (var shape in shapes.Skip(1))
            {
                if (withWidth) shape.Width = first.Width;
                if (withHeight) shape.Height = first.Height;
                if (withAngle && shape is ISupportRotation rotated && first is ISupportRotation firstRotated)
                    rotated.RotationAngle = firstRotated.RotationAngle;
            }

            Dirty = true;
        }

        /// <summary>
        /// Whether the full FCE report is being generated (002 .11 IsGenFullReport; set by the report and
        /// import workers of .11, .12, .15, .16, cleared by .13).
        /// </summary>
        private bool _isGenFullReport;

        /// <summary>
        /// The brushes of the maximum-membership grid (002 .7: overlay brushes, and the cell decorations:
        /// light blue for a normal cell, green with orange text for the level of maximum membership, light grey
        /// with red text for the second header row).
        /// </summary>
        private static System.Windows.Media.Brush MaxMemLightBlueBrushIns() => System.Windows.Media.Brushes.LightBlue;

        private static System.Windows.Media.Brush MaxMemGreenBrushIns() => System.Windows.Media.Brushes.Green;

        private static System.Windows.Media.Brush MaxMemOrangeBrushIns() => System.Windows.Media.Brushes.Orange;

        private static System.Windows.Media.Brush MaxMemLightGreyBrushIns() => System.Windows.Media.Brushes.LightGray;

        private static System.Windows.Media.Brush MaxMemRedBrushIns() => System.Windows.Media.Brushes.Red;

        /// <summary>
        /// The UI-string lookup (rm.GetString(key)): the program's UI-language resources.
        /// </summary>
        private static System.Resources.ResourceManager rm => UiLanguageResourceManager.ResourceManager;

        /// <summary>
        /// Number of the cluster's shapes that are in the visual tree (dorsarix .4: a cluster without any gets no
        /// outline entry; the shapes counted are the ones its outline entry lists).
        /// </summary>
        private static int GetVisibleDiagramItemCountOfCluster(Telerik.Windows.Controls.RadDiagramContainerShape cluster)
        {
            int count = 0;
            foreach (var item in cluster.Items)
            {
                if (item is Telerik.Windows.Controls.Diagrams.RadDiagramShapeBase shape && shape.IsInVisualTree)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// The caption of the calculation's error message (EndOfCalcNormally).
        /// </summary>
        private string MsgInformation => System.Windows.Application.Current.Resources["MsgInformation"] as string;
        public bool IsResultExportWeightedMatrix => IsSupermatrixEnabled;
        public bool IsResultExportUnweightedMatrix => IsSupermatrixEnabled;


        /// <summary>
        /// The hidden string of the number id, under the name ViewModels/MainView.xaml.cs reads it by.
        /// </summary>
        private static string GetText(int id) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);


        /// <summary>
        /// A text of the current UI culture by its key, as the survey workbook (MainViewModel.AHP.Pub) reads it.
        /// </summary>
        private static string AppResourceString(string key) => AppHelper.AppResourceString(key);

        /// <summary>
        /// The row limit of the data grids; the constructor sets it.
        /// </summary>
        public int MaxRowCount { get; set; }

        /// <summary>
        /// The constructor's first step after the defaults: the defaults above and SetOtherRunEnv after it set the
        /// whole starting state, so no other step is left for it (the callers show none).
        /// </summary>
        private static void InitializeViewModel(MainViewModel viewModel)
        {
        }

        /// <summary>
        /// The hidden strings of the numbers n, under the names the constructor reads them by.
        /// </summary>
        private static string DecryptString(int n)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(n);
        }

        private static string GetResourceString(int n)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(n);
        }

        /// <summary>
        /// The save button's first-stage colour, as ResetLastSaveDateTime sets it.
        /// </summary>
        private static System.Windows.Media.Color GetSaveButtonForegroundColor()
        {
            return Const.SavePromptTimerStageWhiteColor;
        }

        /// <summary>
        /// The default font colour and the light button foreground of the Office 2016 themes.
        /// </summary>
        private static System.Windows.Media.Color GetDefaultFontColor()
        {
            return System.Windows.Media.Colors.Black;
        }

        private static System.Windows.Media.Color GetLightColor()
        {
            return System.Windows.Media.Colors.White;
        }

        /// <summary>
        /// This machine's hardware id shown for the licence request: the hex of the key LicenseCrypto makes from the
        /// machine's processor, base board and BIOS.
        /// </summary>
        private static string GetHardwareId()
        {
            return new global::Licensing.LicenseCrypto().GetKeyHex();
        }

        /// <summary>
        /// A setting of the program's settings file by its key, and its text.
        /// </summary>
        private static object GetSettingEntry(string key)
        {
            return new Common.Settings.Settings(Const.ConfigFilePathname).GetValueByKey(key);
        }

        private static string GetSettingValue(object entry)
        {
            return (string)entry;
        }

        /// <summary>
        /// The hidden string of the number n, under the name 002 MainViewModel.cs (RemoveTestee) reads it by.
        /// </summary>
        private static string GetString(int n) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(n);

        /// <summary>
        /// The hidden string of the number id, under the name MainViewModel.52 (New) reads it by.
        /// </summary>
        private static string GetProtectedString(int id)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
        }

        /// <summary>
        /// TesteeSelectionChanged (002 .3) calls it before it lists the selected testee's experts: nothing in the
        /// program reads a list of the experts over all testees, so it keeps none.
        /// </summary>
        private void PopulateExpertNamesAverage()
        {
        }

        private BackupMng _backupMng;

        /// <summary>
        /// Takes the backup before a save or an AHP import (MainViewModel.54).
        /// </summary>
        private BackupMng BackupMngInstance => _backupMng ?? (_backupMng = new BackupMng(_model));

        /// <summary>
        /// Before the FCE data is written and after it is read (002 .27): the parts of the FCE data that a file may
        /// lack are restored as empty, so that the data and its views find them.
        /// </summary>
        private void FileRestorer()
        {
            if (_model.ObjectiveCriterionSettings == null)
                _model.ObjectiveCriterionSettings = new System.Collections.Generic.List<yaanp.DataStructures.ObjectiveCriterionSetting>();
        }

        /// <summary>
        /// MainViewModel.85's names: the main window's view model is this one, its view is the main view and the
        /// diagram it works on is the network diagram; the model is pushed after each new and open; a block of the
        /// supermatrix is the MD diagram after the first; the AHP graph is none.
        /// </summary>
        private MainViewModel MainWindowViewModel => this;

        private MainViewModel Instance => this;

        private MainView _windowMainView => _mainViewWindow as MainView;

        private YaanpDiagram src => _model.DiagramMain;

        private readonly System.Collections.Generic.Stack<yaanp.Models.MainModel> _viewModelstack =
            new System.Collections.Generic.Stack<yaanp.Models.MainModel>();

        private object graph = null;

        internal object mdUserControlDiagramViewModel { get; set; }

        internal object mdUserControlMatrixViewModel { get; set; }

        internal IMdUserControl CurrentMdUserControl { get; set; }

        internal ContentControl UserControlWithExpandDiagram { get; } = new ContentControl();

        internal void EnableUiControlByCintent() => Refresh();

        private void DeleteTheMdCriterion(int index) => _model.MdDiagramList.RemoveAt(index);

        private void RemoveBlockMatrix(int blockIndex) => DeleteTheMdCriterion(blockIndex + 1);

        private void Diagram_LayoutUpdated(object sender, System.EventArgs e)
        {
            (sender as RadDiagram)?.RefreshGraphics();
        }

        /// <summary>
        /// A copy of the weight with its value over the sum of the current weights (002 MainViewModel.OpenInner), as
        /// NormalizeCurrentWeightsAndCalcTotalWeightForEachModel (.10) normalizes; the weight itself is left as it is.
        /// </summary>
        private FuzzyComprehensiveEvaluation.Model.WeightVector LinearNormalize(FuzzyComprehensiveEvaluation.Model.WeightVector weight)
        {
            var normalized = weight.Clone();
            normalized.Value = weight.Value / _currentWeightVectors.Sum(w => w.Value);
            return normalized;
        }

        /// <summary>
        /// Adds a link drawn or made between two items of a diagram, of the kind of the connection tool in use (the
        /// view's connect command and MainViewModel.59 EndCtrlMultiConn): a link without a kind gets the tool's, the
        /// link takes its name, and a link not yet in the diagram is added. No link is refused (false).
        /// </summary>
        internal bool AddNewConnectionByType(YaanpDiagram diagram, Telerik.Windows.Controls.RadDiagramConnection connection,
            string connectionName, string sourceName, string targetName)
        {
            if (connection.GetItemType() == 0)
                connection.SetItemType(_model.CurrentConnTool);
            connection.Content = connectionName;
            if (!diagram.Items.Contains(connection))
                diagram.AddConnection(connection);
            return false;
        }
    

        /// <summary>
        /// The two alternating row colours of the relation grid (MainViewModel.12): rows of a question (cluster) and
        /// rows of an alternative of it.
        /// </summary>
        private System.Windows.Media.Brush CellBackgroundColorOfQuestionItem => System.Windows.Media.Brushes.White;

        private System.Windows.Media.Brush CellBackgroundColorOfAlternativeItemOfQuestion => System.Windows.Media.Brushes.WhiteSmoke;

        private static void SetCellBrushOfRelationGridView(Telerik.Windows.Controls.VirtualGrid.CellDecorationEventArgs e, System.Windows.Media.Brush brush)
        {
            e.Background = brush;
        }
    

        /// <summary>
        /// The smallest and largest cell values of the model's decision matrix (MainViewModel.72), zero when it has none.
        /// </summary>
        private void CalculateOrfhMatrixmaxMinCellValues()
        {
            var values = _model.OrfhMatrix.Values.SelectMany(row => row.Values).ToList();
            _model.OrfhMinCellValue = values.Count > 0 ? values.Min() : 0;
            _model.OrfhMaxCellValue = values.Count > 0 ? values.Max() : 0;
        }

        /// <summary>
        /// Saves the model to its file, as the ribbon's save does (MainViewModel.72).
        /// </summary>
        private void SaveModelToDisk()
        {
            Save();
        }
    

        /// <summary>
        /// Number of the group's items that are shown (MainViewModel.62: a group without any gets no outline entry).
        /// </summary>
        private static int GetVisibleDiagramItemCount(IGroup group)
        {
            return group.Items.OfType<System.Windows.UIElement>().Count(item => item.IsVisible);
        }


        /// <summary>
        /// The sign-in OnViewLoaded (MainViewModel.34) starts: the program has no sign-in service, so it signs nobody in
        /// and the program runs as SetOtherRunEnv set it (licensed or free).
        /// </summary>
        private static void tryShowLogin(MainViewModel viewModel)
        {
        }

        /// <summary>
        /// The control layer's mode as the view loads (OnViewLoaded passes false): whether its sort indexes are
        /// being edited. Off, the control layer is drawn with its shape tools.
        /// </summary>
        private void ChangeControlMode(bool isCtrlSortIndexEditMode)
        {
            IsCtrlSortIndexEditMode = isCtrlSortIndexEditMode;
        }

        /// <summary>
        /// The window's layout (the panes of the model and matrix tabs) as SaveMainViewMenuLayout left it; at the
        /// first start no layout is saved yet and the view keeps its own.
        /// </summary>
        private void ResetMainViewMenuLayout(MainView view)
        {
            if (System.IO.File.Exists(Const.LayoutModelFilePathname) && System.IO.File.Exists(Const.LayoutMatrixFilePathname))
                LoadMainViewLayout(view);
        }

        /// <summary>
        /// Keeps the window's layout for the next start (OnDeactivateAsync, when the window closes).
        /// </summary>
        private void SaveMainViewMenuLayout(MainView view)
        {
            SaveMainViewLayout(view);
        }

        /// <summary>
        /// The setup page CurrentSelectedIndex 6 shows (MainViewModel.39): the backstage, where the program's settings are.
        /// </summary>
        private void ShowSetupView()
        {
            if (_ribbonViewMain != null)
                _ribbonViewMain.IsBackstageOpen = true;
        }

        /// <summary>
        /// The folder of the bundled example models (MainViewModel.4's Examples*): "Inner" under the program's folder.
        /// </summary>
        private static string InnerFolderUri => System.AppDomain.CurrentDomain.BaseDirectory + "Inner";

        /// <summary>
        /// Same horizontal / vertical spacing of the ribbon (MainViewModel.56): the selected shapes of the focused diagram,
        /// in their order along that axis, keep the first and last in place and get equal gaps between them.
        /// </summary>
        private void SameSeparation(bool horizontal)
        {
            if (_currentFocusDiagram == null) return;
            var shapes = _currentFocusDiagram.SelectedItems.OfType<IShape>()
                .OrderBy(s => horizontal ? s.Position.X : s.Position.Y).ToList();
            if (shapes.Count < 3) return;

            var first = shapes[0];
            var last = shapes[shapes.Count - 1];
            double span = horizontal ? last.Position.X + last.Width - first.Position.X : last.Position.Y + last.Height - first.Position.Y;
            double sizes = shapes.Sum(s => horizontal ? s.Width : s.Height);
            double gap = (span - sizes) / (shapes.Count - 1);

            double next = horizontal ? first.Position.X + first.Width + gap : first.Position.Y + first.Height + gap;
            foreach (var shape in shapes.Skip(1).Take(shapes.Count - 2))
            {
                shape.Position = horizontal ? new System.Windows.Point(next, shape.Position.Y) : new System.Windows.Point(shape.Position.X, next);
                next += (horizontal ? shape.Width : shape.Height) + gap;
            }

            Dirty = true;
        }

        /// <summary>
        /// The import of Ctrl+I (MainView.4): the data import of the File tab (ImportDataFromExcel).
        /// </summary>
        public void Import()
        {
            ImportDataFromExcel();
        }

        /// <summary>
        /// Marks whether the calculation takes the matrix adjusted to consistency (the preprocessing dialog's choice
        /// for the matrices it reported inconsistent); the calculation reads it as NeedConsistentMatrix.
        /// </summary>
        private void CheckJudgementMatrix(AnpLib.JudgementMatrix.JudgementMatrix matrix, bool isAdjust)
        {
            matrix.IsAdjustMatrix = isAdjust;
        }

        /// <summary>
        /// Calculates the weights of the matrix taken for the calculation and keeps it as the judgement matrix's
        /// result, which the later steps read (JudgeMatrix).
        /// </summary>
        private void PreprocessMatrixForCalcMatrixToItem(AnpLib.JudgementMatrix.JudgementMatrix matrix,
            AnpLib.JudgementMatrix.JudgementMatrix4Calc matrix4Calc)
        {
            matrix4Calc.CalWeightiness(matrix.MatrixEmMethod, matrix.EmPrecise);
            matrix.CalcResultMatrix = matrix4Calc;
        }

        /// <summary>
        /// A message of the survey workbook's checks (MainViewModel.20): the message, then which file it is about and,
        /// for an unexpected failure, the failure's own message.
        /// </summary>
        private string GetFileMessage(string filename, string seeFile, string message, System.Exception e = null)
        {
            string text = message + " " + seeFile + ": " + filename;
            return e == null ? text : text + " (" + e.Message + ")";
        }

        /// <summary>
        /// The hidden string of the number id, under the name MainViewModel.17 (the survey export) reads it by.
        /// </summary>
        private static object DecodeString(int id)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
        }

        /// <summary>
        /// Takes the link from source to target of the analysed network back to where it was before it was moved
        /// (MainViewModel.87): the move is undone on its diagram.
        /// </summary>
        private void ResetItem(string source, string target)
        {
            if (!MainModel.RadDiagramConnectionPath.TryGetValue(MainModel.NetWorkModel.NetWorkName ?? string.Empty, out var connections))
                return;
            foreach (var connection in connections)
            {
                if (connection.Source?.DataContext as string == source && connection.Target?.DataContext as string == target)
                {
                    (connection as RadDiagramConnection)?.Diagram?.Undo();
                    return;
                }
            }
        }
    

        /// <summary>
        /// The main tabs change (TabMain's selection): before the judgement tab (1) or the survey tab (3) shows, the
        /// drawn model is checked (CheckModelBeforeSwitchTab, which reports its errors in the model message pane) and,
        /// when it parses without errors, its matrices are generated and the earlier judgements carried over
        /// (GenMatrixAndCopyData).
        /// Selection changes of the tabs inside the main tabs are left alone.
        /// </summary>
        public void TabMainSelectionChanged(object source, System.Windows.RoutedEventArgs e)
        {
            var index = ((System.Windows.Controls.Primitives.Selector)source).SelectedIndex;
            if (e.OriginalSource != source || index != 1 && index != 3)
                return;
            var errors = CheckModelBeforeSwitchTab(_model.DiagramMain?.Tag?.ToString(), out AnpLib.Algorithm.ModelParser parser);
            if (parser == null || errors.Count > 0)
                return;
            _modelParser = parser;
            GenMatrixAndCopyData();
        }

        /// <summary>
        /// Set while the main window pastes into a diagram (MainView.3): the paste flag that DiagramItemsChanged
        /// reads, so pasted items keep their own content, type and index.
        /// </summary>
        public bool IsExecuting
        {
            get => IsPasteItems;
            set => IsPasteItems = value;
        }

        /// <summary>
        /// The scale the start wizard chose (MainView.6): Saaty's 1-9 and its fundamental scale are the 1-9 scale, Saaty's
        /// 1-5 the 1-5 scale; the 1-9 decimal scale, which the wizard does not offer, has no choice of its own here.
        /// </summary>
        public bool IsScaleSatt9
        {
            get => Scale19Checked;
            set => Scale19Checked = value;
        }

        public bool IsScaleSatt5
        {
            get => Scale15Checked;
            set => Scale15Checked = value;
        }

        public bool IsScaleSaatyFundamental
        {
            get => Scale19Checked;
            set => Scale19Checked = value;
        }

        public bool IsScaleD1_9 { get; set; }

        /// <summary>
        /// The delete of the dorsarix MainView asks these: the drawing-design flags of the diagrams and the common-symbol
        /// lock. This program has no drawing design and no common symbols: they stay off, and the submit flag is set only
        /// while a delete runs.
        /// </summary>
        public bool DrawingDesignSubmitFlag { get; private set; }

        public bool DrawingDesignFlag { get; set; }

        public bool IsCommonSymbolFlag { get; set; }

        public void SetDrawingDesignSubmit(bool isSubmit)
        {
            DrawingDesignSubmitFlag = isSubmit;
        }

        /// <summary>
        /// What the follow-up of the diagram commands (ViewModels/MainView.xaml.cs, DiagramCommandExecuted) reads and
        /// does: the diagram a command ran in, the kind (name) of a diagram, the focused diagram, the
        /// model's structure (control layer) and network diagrams, an item's name (its content), type number and text,
        /// removing and undoing on a diagram, the new connection's style, the goal texts, the status key, the dialog
        /// owner and check box, and the mouse cursor.
        /// </summary>
        private static object GetCommandDiagram(Telerik.Windows.Controls.Diagrams.CommandRoutedEventArgs e)
        {
            return e.OriginalSource ?? e.Source;
        }

        private static string GetDiagramKind(RadDiagram diagram)
        {
            return diagram?.Name;
        }

        private void SetFocusedNetworkDiagram(yaanp.Models.MainModel model, YaanpDiagram diagram)
        {
            _currentFocusDiagram = diagram;
        }

        private void SetFocusedDiagram(yaanp.Models.MainModel model, YaanpDiagram diagram)
        {
            _currentFocusDiagram = diagram;
        }

        private static object GetStructureDiagram(yaanp.Models.MainModel model)
        {
            return model.DiagramControlLayer;
        }

        private static YaanpDiagram GetNetworkDiagram(yaanp.Models.MainModel model)
        {
            return model.DiagramMain;
        }

        private static object GetMainWindow(yaanp.Models.MainModel model)
        {
            return model.AppWindowMain;
        }

        private static string GetItemName(object item)
        {
            return (item as System.Windows.Controls.ContentControl)?.Content?.ToString();
        }

        private static string GetShapeText(IShape shape)
        {
            return shape?.Content?.ToString();
        }

        private static int GetItemTypeCode(Telerik.Windows.Controls.Diagrams.RadDiagramItem item)
        {
            return item.TypeNumber;
        }

        private static string GetNetworkName(Common.Anp.AnpNetworkDiagram networkDiagram)
        {
            return networkDiagram.CriterionId;
        }

        /// <summary>
        /// Bring forward / to front move the selected items one layer up, send backward / to back one layer down.
        /// </summary>
        private static void ReCalculateZorder(System.Collections.IEnumerable selectedItems, bool toBack)
        {
            foreach (var item in selectedItems.OfType<Telerik.Windows.Controls.Diagrams.RadDiagramItem>())
                item.ZIndex += toBack ? -1 : 1;
        }

        private static void RefreshContainerGenerator(GenericContainerGenerator<Telerik.Windows.Controls.Diagrams.RadDiagramItem> generator)
        {
            generator.Refresh();
        }

        private static void RemoveConnectionFromDiagram(RadDiagram diagram, IConnection connection, bool isUndoable)
        {
            diagram.RemoveConnection(connection, isUndoable);
        }

        private static void RemoveShapeFromDiagram(RadDiagram diagram, IShape shape, bool isUndoable)
        {
            diagram.RemoveShape(shape, isUndoable);
        }

        private static void UndoDiagramChange(RadDiagram diagram)
        {
            diagram?.Undo();
        }

        private static System.Windows.Style GetConnectionStyle(yaanp.Models.MainModel model)
        {
            return System.Windows.Application.Current.TryFindResource(typeof(RadDiagramConnection)) as System.Windows.Style;
        }

        private static void ApplyConnectionStyle(RadDiagramConnection connection, System.Windows.Style style)
        {
            if (style != null)
                connection.Style = style;
        }

        /// <summary>
        /// The goal: its text on the model, on the goal shapes (type 202) of a diagram, and the goal shape selected there.
        /// </summary>
        private static void SetGoalText(yaanp.Models.MainModel model, string text)
        {
            model.GoalText = text;
        }

        private static void SetDiagramGoalText(RadDiagram diagram, string text)
        {
            if (diagram == null) return;
            foreach (var shape in diagram.Shapes.OfType<RadDiagramShape>().Where(s => s.TypeNumber == 202))
                shape.Content = text;
        }

        private static object GetFocusedGoalId(RadDiagram diagram)
        {
            return diagram?.SelectedItems.OfType<RadDiagramShape>().FirstOrDefault(s => s.TypeNumber == 202)?.Content;
        }

        private static void SetStatusText(yaanp.Models.MainModel model, string textKey)
        {
            model.SetCurrentStatusText(textKey);
        }

        private static void SetDialogOwner(System.Windows.Window dialog, object owner)
        {
            dialog.Owner = owner as System.Windows.Window;
        }

        private static bool IsCheckBoxChecked(yaanp.FunctionDialogs.WindowsMessageBoxWithCheckbox dialog)
        {
            return dialog.NeverShowConfirm;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetCursorPos(out CursorPoint point);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern void mouse_event(uint flags, uint dx, uint dy, uint data, System.UIntPtr extraInfo);

        private struct CursorPoint
        {
            public int X;
            public int Y;
        }

        private static System.Windows.Point GetCursorPosition()
        {
            GetCursorPos(out CursorPoint point);
            return new System.Windows.Point(point.X, point.Y);
        }

        private static void SetCursorPosition(System.Windows.Point point)
        {
            SetCursorPos((int)point.X, (int)point.Y);
        }

        /// <summary>
        /// A click of the button at the cursor (down and up).
        /// </summary>
        private static void SimulateMouseClick(System.Windows.Input.MouseButton button)
        {
            uint down = button == System.Windows.Input.MouseButton.Right ? 0x0008u : 0x0002u;
            mouse_event(down, 0, 0, 0, System.UIntPtr.Zero);
            mouse_event(down << 1, 0, 0, 0, System.UIntPtr.Zero);
        }

        /// <summary>
        /// The steps of the dorsarix theme setters (dorsarix MainViewModel.2): the application theme, the accent colours
        /// of the Office 2016 palette, the theme's variant (touch or not) and the theme kept on the model.
        /// </summary>
        private static void ApplyApplicationTheme(Telerik.Windows.Controls.Theme theme)
        {
            StyleManager.ApplicationTheme = theme;
        }

        private static Office2016Palette GetThemePalette()
        {
            return Office2016Palette.Palette;
        }

        private static void SetAccentColor(Office2016Palette palette, System.Windows.Media.Color color)
        {
            palette.AccentColor = color;
        }

        private static void SetAccentMouseOverColor(Office2016Palette palette, System.Windows.Media.Color color)
        {
            palette.AccentMouseOverColor = color;
        }

        private static void SetAccentPressedColor(Office2016Palette palette, System.Windows.Media.Color color)
        {
            palette.AccentPressedColor = color;
        }

        private static void SetAccentFocusedColor(Office2016Palette palette, System.Windows.Media.Color color)
        {
            palette.AccentFocusedColor = color;
        }

        /// <summary>
        /// Picks the variant of the Office 2016 theme; the theme setters (dorsarix .2) ask for the plain one (false),
        /// the Office2016Theme they have just applied.
        /// </summary>
        private void SetThemeVariant(bool isTouch)
        {
        }

        private static void SetModelTheme(yaanp.Models.MainModel model, yaanp.Models.UiTheme theme)
        {
            model.CurrentUiTheme = theme;
        }
    }
}
