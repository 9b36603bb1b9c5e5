/*
 * Holds the state of the main Caliburn.Micro screen: fields for the model diagrams, calculation
 * workers and results, survey and judgment-matrix import, NPOI fonts and cell styles for Excel
 * export, theme, ribbon and pane settings, and references to controls in the view. Nearly all
 * fields here are plain backing storage with no logic; only ShowDiagramSizeButton exposes one
 * through a notifying property. The two layout methods share _gridAnpModel and the zoom of
 * _model's two diagrams. Each method collapses two of the grid's first three columns to zero
 * pixels and gives the remaining one a star width. Each also sets the two maximized flags so that
 * exactly one is true, and resets both zoom levels to 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using Telerik.Windows.Diagrams.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Common.DataStruct;
using Caliburn.Micro;
using System.Windows.Threading;
using FensaZa;
using Microsoft.WindowsAPICodePack.Taskbar;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.GroupDecision;
using yaanp.Controls;
using yaanp.Controls.ViewModels;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.Models.CalcRelated;
using NPOI.SS.UserModel;
using FontFamily = System.Windows.Media.FontFamily;


namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Properties & Fields

        #region Model & File
        /// <summary>
        /// A bool field starts at false, so the button flag is off until the property is assigned.
        /// </summary>
        private bool _showDiagramSizeButton;
        /// <summary>
        /// The setter calls NotifyOfPropertyChange on every assignment without comparing old and
        /// new values, so setting the same value again still raises PropertyChanged and bound views
        /// re-read it. The lambda form lets Caliburn.Micro take the property name from the
        /// expression, so renaming the property keeps the notification in step.
        /// </summary>
        public bool ShowDiagramSizeButton
        {
            get => _showDiagramSizeButton;
            set
            {
                _showDiagramSizeButton = value;
                NotifyOfPropertyChange(() => ShowDiagramSizeButton);
            }
        }

        #region Analyse
        /// <summary>
        /// _aggregateAlgorithm and _experts have no initializer and are null until assigned. An
        /// ObservableCollection tells a bound view about each Add or Remove, but replacing the
        /// whole collection reaches the view only if a change is raised for the property that
        /// exposes it.
        /// </summary>
        private AggregateAlgorithm _aggregateAlgorithm;
        private ObservableCollection<Expert> _experts;
        private bool _isAvgExpertWeight;
        #endregion

        #region Survey
        /// <summary>
        /// An enum field with no initializer holds the value 0 until assigned, whether or not the
        /// enum names a member with that value.
        /// </summary>
        private ScaleType _scaleTypeOfExcelData;
        /// <summary>
        /// A BackgroundWorker runs DoWork on a thread-pool thread and raises ProgressChanged and
        /// RunWorkerCompleted through the synchronization context that was current when
        /// RunWorkerAsync was called. Calling RunWorkerAsync while IsBusy is true throws
        /// InvalidOperationException, so each worker can run one job at a time; the same holds for
        /// the other workers declared below.
        /// </summary>
        private BackgroundWorker _workerSurveyImport;
        private BackgroundWorker _workerVersionCheck;
        private string[] _currentFilenames;
        private bool _isProgressDebugMode;
        private bool _isCalcCompleted;
        /// <summary>
        /// Starts at 2, unlike the other int fields in this class, which start at 0.
        /// </summary>
        private int selectedFillMethod = 2;
        private bool adjustMatrix;
        #endregion

        #region Result chart and report
        #region TaskbarManager

        /// <summary>
        /// The Windows API Code Pack TaskbarManager drives the taskbar button, for example its
        /// progress state; TaskbarManager.IsPlatformSupported reports false on Windows versions
        /// before 7.
        /// </summary>
        private TaskbarManager _taskbarManager;
        #endregion

        /// <summary>
        /// Both chart data lists are null until assigned, so any reader that runs before the first
        /// result is built has to check for null.
        /// </summary>
        private List<BaseData> _data2View;
        private List<BaseData> _data2ViewByCluster;

        
        #region Result

        /// <summary>
        /// Holds the matrices produced by the calculation. The calculation assigns this field and the
        /// other result lists anew on each run.
        /// </summary>
        private List<JudgementMatrix4Calc> finalMatrices = new List<JudgementMatrix4Calc>();

        /// <summary>
        /// These result lists start empty rather than null, so they can be counted or enumerated
        /// before any calculation has run. The two id-and-weight lists differ in their pair type:
        /// IdTextPair carries text and IdDoublePair carries a double.
        /// </summary>
        private List<IdTextPair> idAndWeightPairsOfAhpMatrices = new List<IdTextPair>();
        private List<IdDoublePair> idAndWeightPairsOfAhpMatricesDouble = new List<IdDoublePair>();
        private List<JudgementMatrix4Calc> resultMatricesOfAhp = new List<JudgementMatrix4Calc>();
        private List<AhpResultItem> finalResultsOfAhp = new List<AhpResultItem>();
        private List<AhpResultItem> finalResultsSensitiveOfAhp = new List<AhpResultItem>();
        private List<PreprocessedJudgment> matricesProcessed = new List<PreprocessedJudgment>();
        private List<RelationWeight> integratedWeights = new List<RelationWeight>();

        #endregion

        #endregion

        #region Progresses
        private int _progressValue;
        private int _progressValueSub;
        private bool _isIndeterminate;
        private bool _isBusy;
        private string _busyContentString;
        private string _subBusyContentString;
        private string _suspendOrResume;
        private bool _isSubProgressBarShow;
        private bool _isSubProgressIndeterminate;
        private bool _isCalcThreadSuspended;
        private bool _isStopButtonEnabled;
        private bool _isSuspendButtonEnabled;
        /// <summary>
        /// A ManualResetEvent stays signaled after Set and releases every waiting thread until
        /// Reset is called, unlike an AutoResetEvent, which releases one waiter and resets itself.
        /// The field is null until assigned.
        /// </summary>
        private ManualResetEvent _manualReset;
        /// <summary>
        /// Null until assigned, like the preprocess and calculation workers that follow.
        /// </summary>
        private PreprocessData _preprocessData;
        private BackgroundWorker _workerPreProcess;
        private BackgroundWorker _workerCalc;
        #endregion

        #endregion

        #region SurveyWizard

        /// <summary>
        /// _virtualGridRelations and _wjxWizardSurvey are WPF controls, and WPF controls may be
        /// touched only from the thread that created them. Code in a BackgroundWorker's DoWork
        /// therefore has to marshal to the dispatcher before it reads or writes them.
        /// </summary>
        private List<ElementRelation> _itemRelations;
        private RadVirtualGrid _virtualGridRelations;
        private RadWizard _wjxWizardSurvey;

        #region Excel

        /// <summary>
        /// All export option flags start false. The orientation flags and the diagram choice flags
        /// are separate fields, and no code in this class keeps them mutually exclusive.
        /// </summary>
        private bool _isResultExportNoDiagram;
        private bool _isResultExportOriDiagram;
        private bool _isResultExportWeightedDiagram;
        private bool _isResultExportDiagramHorizonOrientation;
        private bool _isResultExportDiagramVerticalOrientation;
        /// <summary>
        /// A Color field with no initializer has all four channels at 0, which is fully transparent
        /// black.
        /// </summary>
        private Color _resultExportDiagramBkgColor;
        private bool _isResultExportAlternatives;
        private bool _isResultExportCriteria;
        private bool _isResultExportWeightsIntegration;
        private bool _isResultExportAggregateJm;
        private bool _isResultExportJms;
        private bool _isResultExportClusterWeightedMatrix;
        private bool _isResultExportUnweightedSupermatrix;
        private bool _isResultExportWeightedSupermatrix;
        private bool _isResultExportLimitSupermatrix;
        private bool _isWeightsIntegrationEnabled;
        private List<string> _elementsInSensitiveTree;
        /// <summary>
        /// readonly fixes each list reference for the object's lifetime; the lists' contents can
        /// still be added to or cleared.
        /// </summary>
        private readonly List<JudgementMatrix4Calc> cq = new List<JudgementMatrix4Calc>();
        private readonly List<JudgementMatrix4Calc> cr = new List<JudgementMatrix4Calc>();
        private readonly List<AhpResultItem> cs = new List<AhpResultItem>();
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CalcResultDataOfNetwork> _calcResultDataOfNetworks;

        #region Jm Importing

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<string> _jmsToExcelSurvey;

        private RadGridView _gridViewExcelJmSelect;
        /// <summary>
        /// Starts as an empty list, while _wjxJudgmentMatrices further down starts as null, so code
        /// that reads both has to handle each case.
        /// </summary>
        private List<IdTextPairWithSelection> _excelJudgmentMatrices = new List<IdTextPairWithSelection>();

        #endregion

        #endregion
        #endregion

        #region Survey
        /// <summary>
        /// Survey texts are null until assigned, and code that concatenates or measures them has to
        /// allow for that.
        /// </summary>
        private bool _selectPwQuestionsInSurvey;
        private bool _isSurveyWithModelDiagram;
        private bool _isSurveyModelDiagramVertical;
        private bool _isSurveyCommentEditable;
        private bool _isAdjustLineHeightOfSurvey;
        private bool _isCustomCreateData;
        private string _surveyTitle;
        private string _surveySummarySubTitle;
        private string _surveySummaryText;
        private string _surveyDescriptSubTitle;
        private string _surveyDescript;
        private string _surveyContentSubTitle;
        private string _surveyThanksText;
        private string _surveyCustomCommentText;
        private bool _blackSurveyCustomCommentTextColor;
        private bool _graySurveyCustomCommentTextColor;
        private bool _blueSurveyCustomCommentTextColor;
        private bool _redSurveyCustomCommentTextColor;
        private ObservableCollection<CustomInfoOfSurvey> _customInfosOfSurvey;
        /// <summary>
        /// Nullable, so null means that no creation date has been set.
        /// </summary>
        private DateTime? _surveyCreateDate;
        /// <summary>
        /// The explicit false is the same value a bool field gets by default.
        /// </summary>
        private bool _surveyWriteDataSuccessed = false;
        #endregion

        #region Justment Export Excel

        /// <summary>
        /// NPOI fonts and cell styles belong to the workbook that created them, and NPOI rejects a
        /// style from another workbook. These fields stay null until they are built from a workbook
        /// and have to be built again for each new workbook. Building them once per workbook and
        /// reusing them also avoids adding a new style entry to the workbook for every cell.
        /// </summary>
        private IFont _tableTitleFont;

        private IFont _tableHeaderFont;

        private IFont _tableLeftRightHeaderFont;

        private IFont _normalFontInner;

        private IFont _scalel1Font;
        private IFont _scalel2Font;
        private IFont _scalel3Font;
        private IFont _scalel4Font;

        private IFont _scalel5Font;

        private IFont _scalel6Font;

        private IFont _scalel7Font;

        private IFont _scalel8Font;

        private IFont _scalel9Font;

        /// <summary>
        /// Cell styles for matrix tables: one title style, one header style, nine styles numbered 1
        /// to 9, two row-header styles and one no-wrap style. The workbook rule described for the
        /// fonts above applies to each of them.
        /// </summary>
        private ICellStyle _tableTitleStyleInner;

        private ICellStyle _tableHeaderStyleInner;

        private ICellStyle _tableScale9Style;

        private ICellStyle _tableScale8Style;

        private ICellStyle _tableScale7Style;

        private ICellStyle _tableScale6Style;
        private ICellStyle _tableScale5Style;

        private ICellStyle _tableScale4Style;

        private ICellStyle _tableScale3Style;

        private ICellStyle _tableScale2Style;

        private ICellStyle _tableScale1Style;

        private ICellStyle _tableRowHeaderLeftContentStyle;

        private ICellStyle _tableRowHeaderRightContentStyle;

        private ICellStyle _noWrapTextStyleInner;

        /// <summary>
        /// A second set of fonts and styles, without the Inner suffix, for titled sections and
        /// wrapped or unwrapped text. It follows the same workbook rule.
        /// </summary>
        private IFont _titleFont;

        private IFont _subTitleFont;

        private IFont _subSubTitleFont;

        private IFont _normalFont;

        private IFont _subSubSubTitleFont;

        private ICellStyle _titleStyle;

        private ICellStyle _subTitleStyle;

        private ICellStyle _subSubTitleStyle;

        private ICellStyle _subSubSubTitleStyle;

        private ICellStyle _includeTableTitleStyle;

        private ICellStyle _includeTableCommentStyle;

        private ICellStyle _wrapTextStyle;

        private ICellStyle _noWrapTextStyle;
        #endregion

        #region basic property

        private string _versionId;
        /// <summary>
        /// Null until assigned, so code that adds messages has to create the list first.
        /// </summary>
        private List<string> _errorsFromCalcThread;
        private int _importedExportNumber;
        private int _expertNumberBeforeImport;
        private int _expertNumberAfterImported;
        #endregion

        #region new & open & save

        private bool _isNewOrOpenFile;
        #endregion

        #region AnpLib
        private bool _isGroupCalc;
        private ModelParser _modelParser;
        #endregion

        #region SaveTimeButton

        /// <summary>
        /// Holds the enum's value 0 until assigned.
        /// </summary>
        private RibbonTabFlag _lastRibbionTab;
        /// <summary>
        /// Created along with the view model but not started; a new DispatcherTimer has an Interval
        /// of zero and raises Tick only after Start is called or IsEnabled is set. The
        /// parameterless constructor binds the timer to the dispatcher of the creating thread, so
        /// Tick handlers can touch controls only if the view model is built on the UI thread.
        /// </summary>
        private DispatcherTimer _saveTimer = new DispatcherTimer();
        private int _timeToLastSaveFontSize;
        private string _timeToLastSave;
        private DateTime _lastSaveDateTime;
        private int _secondToLastSave;
        #endregion

        #region Import Form Wjx.com

        /// <summary>
        /// The import lists and grids are null until assigned; only the counter and flags have
        /// usable defaults of 0 and false.
        /// </summary>
        private List<string> _errorMsgsOfImportFromWjx;
        private RadGridView _gridViewJmSelect;
        private RadGridView _gridViewQuesType;
        private bool _isWjxDefaultSetting;
        private bool _isWjsImportedValueToLevel;
        private bool _limitValueToScaleRange;
        private List<IdTextPairWithSelection> _wjxJudgmentMatrices;
        private List<IdTextPairWithQuestionType> _jmsToWjxSurvey;
        private string _wjxSurveyText;
        private int _importedExpertNumberFromWjx;
        private BackgroundWorker _workerImportWjx;

        #endregion

        #region Version, License, User Name

        bool ct;
        private string _userName;

        private DateTime _expireDate;

        private string _serial;
        private string _versionString;
        private string _windowsVersion;
        #endregion


        private Ri _ri;
        /// <summary>
        /// These public fields start false explicitly. WPF binding paths resolve properties, not
        /// fields, so these values can be read and written from code but cannot be bound.
        /// </summary>
        public bool IsFirstTimeSelectUserGallery = false;
        public bool SettingFileFounded = false;
        private AStarRouter cu;
        private bool cv;
        /// <summary>
        /// Gallery collections are null until assigned.
        /// </summary>
        private ObservableCollection<ToolboxGallery> _galleryItems;
        private ObservableCollection<GalleryDataItem> _galleryDataForBindingList;
        private ObservableCollection<string> _galleryImageFileList;
        #endregion

        #region undo&redo
        #endregion

        private bool cw;

        /// <summary>
        /// Starts as an empty list, so it can be enumerated before any font is added.
        /// </summary>
        private List<FontFamily> _fontFamilies = new List<FontFamily>();
        #region UiReference
        /// <summary>
        /// Control references are null until assigned. Methods that use them, such as
        /// MaxCtrlDiagramArea and MaxNetworkDiagramArea with _gridAnpModel, throw
        /// NullReferenceException if they run before then.
        /// </summary>
        private ResultChartCtrl _resultChartMain;
        private Grid _gridAnpModel;
        private RadVirtualGrid _matrixGrid;
        private ZQuestionnaireMatrixInput _questionMatrixInput;
        private ZNormalMatrixInput _normalMatrixInput;
        private ZDirectMatrixInput _directMatrixInput;
        private ZPairwiseSlider _normalSlider;
        private RadGridView _gridViewExpertList;
        private RadTreeView _outlineTreeMain;
        private RadTreeView _matrixTree;


        #endregion

        //  AppTheme change
        private int _appTheme;
        private bool cx;
        #region Result Properties
        // Result - Overview
        private ObservableCollection<MaxInfluencedItem> _maxInfluencedItems;
        #endregion

        #region Recent files

        /// <summary>
        /// Null until assigned. As with the other ObservableCollections, a bound list follows item
        /// changes but not a replacement of the collection.
        /// </summary>
        private ObservableCollection<RecentFileInfo> _recentFileInfos;

        #endregion

        #region Control Panes

        /// <summary>
        /// Pane header texts are null until assigned.
        /// </summary>
        private string _paneProperitiesHeader;

        private string _paneEffectHeader;

        private string _paneElementsHeader;

        private string _paneControlLayerSettingHeader;

        private string _paneMessageHeaderBase;

        private string _paneModelMessageHeader;

        private string _paneMatrixMessageHeader;

        /// <summary>
        /// MaxCtrlDiagramArea and MaxNetworkDiagramArea set this pair of flags together, and each
        /// of those methods leaves exactly one flag true. Both are false before either method has
        /// run.
        /// </summary>
        private bool _isControlLayerDiagramMaxiumed;
        private bool _isNetworkDiagramMaximumed;

        #endregion

        #region MatrixInput & Matrix List Panes

        private string _paneMatrixIntimeWeightHeader;

        private string _paneMatrixGroupPanelHeader;

        private string _paneMatrixMatrixListHeader;
        #endregion

        #region Apptheme

        /// <summary>
        /// Brushes for theme colors are null until assigned, and the Color field is transparent
        /// black until then.
        /// </summary>
        private Brush _foreColorInBackstageContent;

        private Brush _foreColorInHelpButtons;

        private Color _colorOfAccentBrush;

        private Brush _accentBrushMain;

        #endregion

        #region StatusBar
        private Brush _statusBarBkgColor;
        private string _leftMessageTextOfStatusBar;

        private string _centerMessageTextOfStatusBar;
        private string _versionMessageTextOfStatusBar;

        #endregion
        #region SettingPane

        /// <summary>
        /// Two separate language flags plus an int selection. Nothing in this class keeps them
        /// consistent with each other.
        /// </summary>
        private bool _isRadioButtonLanguageEnglishChecked;

        private bool _isRadioButtonLanguageChineseChecked;

        private int _selectedLanguage;

        private bool _confirmBeforeMultiConnection;
        #endregion

        #region pointer

        private bool _isDiagramOk;

        private bool _settingPaneStyleEnabled;

        private bool _settingPaneSizeEnabled;

        private bool _isSettingPaneEnabled;

        private bool _isCtrlMultiConnecting;

        private bool _settingPaneCommentEnabled;

        private bool _pointerToolChecked;

        private bool _panToolSelected;

        #endregion

        #region PathStyle
        private Color _pathPencileFillColor;

        private Color _pathPencileLineColor;

        private int _lineWidthOfPathAndPencil;
        #endregion

        #region Connector

        private bool _connectorUnidirectToolSelected;

        private bool _connectorBidirectToolSelected;

        private bool _connectorUndirectToolSelected;

        private bool _isConnectionPathPencilContextRibbonTabActive;
        #endregion

        #region textpathPencil

        private bool _textToolSelected;

        private bool _pathToolSelected;

        private bool _pencilToolSelected;
        #endregion

        #region DefaultDiagramShapeBrush
        private Brush _defaultShapeBackGroundBrush;

        private Brush _defaultShapeBordBrush;

        private SolidColorBrush _defaultShapeForegroundBrush;
        #endregion

        #region Main Tree View

        #region Diagram Tree Mode

        private ObservableCollection<DiagramItem> _diagramData;

        #endregion

        #region Matrx Tree Mode

        private ObservableCollection<MatrixItemOfTree> _matricesData;





        #endregion

        #endregion

        #region RibbonTab

        private bool _isReturn2PointerTool;
        private bool _canNetworkCopyImageToClipboard;
        private bool _canControlCopyImageToClipboard;
        private bool _canAnyConnect = false;

        #region diagram Tools
        private int _connectorButtonWidth;

        private bool _isShapeClosed;
        private bool _isShapeFilled;
        #endregion

        #endregion

        #region BackStage

        private bool _isBackstageOpen;

        private int _currentSelectedIndex;

        private int _infoPaneWidth;
        #endregion

        #region MainEditorSetting

        #region Setting

        #region DiagramElement

        private string _defaultFontFamily;

        private double _defaultFontSize;
        #endregion
        #region AutoArrange

        private bool _showConnectionsInOutline;

        private bool _isAutoRefreshOutline;

        /// <summary>
        /// Public fields hold shape and connection counts. Writing them raises no change
        /// notification, and they cannot be bound.
        /// </summary>
        public int _shapeNumber;

        public int _connectionNumber;

        /// <summary>
        /// Null until assigned. A WPF Image bound to a null source shows nothing.
        /// </summary>
        private ImageSource _recentFilePreview;

        private bool _isSelectedShapeCountLargeThanTwo;

        private bool _isSelectedShapeCountLargeThanOne;

        private bool _isSelectedShapeCountLargeThanZero;
        #endregion
        #region Calc
        /// <summary>
        /// _matrixAdjustAlgorithm holds the AdjustMethod value 0 until assigned.
        /// </summary>
        private bool _checkBaseConsistent;

        private AdjustMethod _matrixAdjustAlgorithm;


        #endregion
        #region Snap&Grid









        #endregion

        #region Canvas





        #endregion
        #region Export2Image



        #endregion
        #region Connection and Layout



        #region ScrollBar


        #endregion

        #region Connection Route setting



        /// <summary>
        /// Connection routing and anchor-deletion flags all start false.
        /// </summary>
        private bool _canRoutingConnection;

        #endregion

        #region Connection Anchor

        private bool _isDeletePointersOfConnectionEnabled;

        private bool _isDeleteAllPointersOfConnectionEnabled;

        #endregion
        #region Connection Bridge

        /// <summary>
        /// Three separate bridge-style flags. Nothing here makes them exclusive, and all three
        /// start false.
        /// </summary>
        private bool _isConnectionBridgeNone;

        private bool _isConnectionBridgeBow;

        private bool _isConnectionBridgeGap;

        #endregion
        #endregion

        private bool _isPathDrawing;

        private bool _isChinese; 

        #endregion
        #region Font
        private bool _fontBoldChecked;

        private bool _fontItalicChecked;

        private FontStyle _defaultFontStyle;

        private FontWeight _defaultFontWeight;

        private Color _fontColor;

        private bool _isEnableCurrentGallery;

        private SolidColorBrush _gallerySettingItemForeground;
        #endregion

        #region GalleryEditor
        private string _createUserGalleryName;

        private string _createUserGalleryAuthor;

        #endregion
        #endregion

        #region serial





        #endregion


        #region MatrixWeight Tab



        /// <summary>
        /// The enum fields _calcMethodOfLimitMatrix and _supermatrixCalcPreciseOfCalc hold the
        /// value 0 until assigned, and the two int selections start at 0.
        /// </summary>
        private bool _isScaleInverse;

        private int _selectedAggregateMethod;

        private int _selectedAverageMethod;

        private LimitMatrixCalcMethod _calcMethodOfLimitMatrix;

        private SupermatrixCalcPrecise _supermatrixCalcPreciseOfCalc;

        private bool _normalizeAllColumnPostCalculus;
        #endregion

        #region ChartViewSetting

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private ObservableCollection<BaseData> _resultWeightsData;

        #region Data Source Possible Values
        #endregion

        #region Check Tree
        /// <summary>
        /// Both check flags are initialized to false, the same as the default.
        /// </summary>
        private bool _checkHierarchyEnabled = false;

        private bool _checkNetworkEnabled = false;
        #endregion

        #region ModelSetting & ChartViewSetting

        #region Tab Visibility

        private bool _showModelSettingTab;

        private bool _canChartViewSettings;

        #endregion

        #endregion

        #endregion

        #region Result_SensitiviyAnalysis

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string _textOfResultTab;
        #endregion

        #region SortIndex

        private bool _isDiagramCheckAndConnToolEnabled;

        private bool _isNetworkSortIndexButtonEnabled;

        private bool _isElementInfluenceModeEnabled;

        private bool _isCtrlSortIndexButtonEnabled;






        #endregion

        #region Relaiton Checking






        private string _contextMenuCheckCtrlModelText;
        #endregion

        #region Matrix AutoAdjust, ReCalc, Aggregation Methods, Calc Method for Limit Matrix

        #region Matrix 
        /// <summary>
        /// Power, sum and root method flags and the adjust flags are independent fields, so more
        /// than one can be true at once unless the code that sets them prevents it.
        /// </summary>
        private bool _isMatrixCalcPowerMethodChecked;

        private bool _isMatrixCalcSumMethodChecked;

        private bool _isMatrixCalcRootMethodChecked;

        private bool _isMatrixAdjustAutoChecked;

        private bool _isMatrixAdjustMinChangeChecked;

        private bool _isMatrixAdjustMaxChangeDirectionChecked;

        private bool _isMatrixAdjustPreciseHighChecked;

        private bool _isMatrixAdjustPreciseMediumChecked;

        private bool _isMatrixAdjustPreciseLowChecked;

        // Matrix - Overview
        private string _newModelTemplateCommentText;

        private ImageSource _modelTypePreview;

        /// <summary>
        /// A double, so it starts at 0.0 until a row limit is assigned.
        /// </summary>
        private double _maxSpreadsheetRowToShow;

        private bool _isBusyIndicatorTopBusy;

        private bool _isBusyIndicatorBottomBusy;

        private bool _isOutlineEnabled;
        #endregion

        #region AppTheme
        private bool _isOceanTheme;

        private bool _isBlueTheme;
        private bool _isGreenTheme;
        private bool _isPurpleTheme;
        private bool _isRedTheme;
        #endregion

        #region Result - SensitiveAnalysis
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private ObservableCollection<RiItem4SettingGrid> _randomIndexes;

        /// <summary>
        /// The four scale flags are independent bools that all start false, and
        /// _currentScaleTypeText is null until assigned.
        /// </summary>
        private bool _scale19Checked;
        private bool _scale15Checked;
        private bool _scale13Checked;
        private bool _scale12Checked;

        private string _currentScaleTypeText;

        private bool _sensitiveAnalysisWithAlternatives;

        private bool _dontUpdateOutline;
        private bool _isSetFontBySelectedDiagramItem;
        private RadDiagramConnection _addedConnection;
        /// <summary>
        /// Follows the same rules as _saveTimer: it is created unstarted with a zero Interval and
        /// is bound to the dispatcher of the thread that builds the view model.
        /// </summary>
        private DispatcherTimer _updateOutlineTimer = new DispatcherTimer();
        private List<RadDiagramConnection> _ctrlMultiTempConnections;
        #endregion

        #region
        /// <summary>
        /// Another timer created unstarted on the constructing thread's dispatcher.
        /// </summary>
        private DispatcherTimer _dispatcherTimer = new DispatcherTimer();
        #endregion

        #region UpdateNow & Version

        /// <summary>
        /// A public field, so it can be set from code but cannot be bound.
        /// </summary>
        public string lang;
        private string _setupFilename;
        private string _setupFileMd5Expected;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private WindowProgress _wndDownloadProgress;
        #endregion

        #region Control Layer Diagram Data & Properties

        /// <summary>
        /// The three review-mode lists are null until assigned.
        /// </summary>
        private List<RadDiagramShape> _sortIndexShapes;
        private List<ItemStrokeProps> _bidirectConnectionsInDiagramReviewMode;
        private List<ItemStrokeProps> _relatedShapesInDiagramReviewMode;

        #endregion

        #region Control Network Diagram Data & Properties

        private bool _onlyShowDefaultNetwork;

        #region Navigation Pane Properties
        private string _networkLayerHeaderText;
        #endregion

        #region Others
        private bool _goalExistedInControlLayer;

        private bool _isSelectAfterMultiGoalDelete;

        /// <summary>
        /// Both added-shape references are null until assigned.
        /// </summary>
        private RadDiagramShape _addedGoalShape;

        private RadDiagramShape _addedNetworkNodeShape;
        #endregion
        #endregion

        #region Shape Gallery
        private ObservableCollection<ShapeGalleryItem> _anpNetworkShapeModels;
        private ObservableCollection<ShapeGalleryItem> _anpControlShapeModels;
        #endregion
        #endregion

        #region DataGrid
        #endregion

        #region Check Properties

        /// <summary>
        /// The error collections are null until assigned.
        /// </summary>
        private ObservableCollection<CheckErrorOfModel> _modelCheckErrors;

        private ObservableCollection<CheckErrorOfMatrix> _matrixCheckErrors;
        #endregion

        #region Control Element Properties
        /// <summary>
        /// Size fields start at 0.0 and the cluster background Color starts transparent, so shapes
        /// that read them before assignment would have no size and no fill.
        /// </summary>
        private double _clusterShapeWidth;

        private double _clusterShapeHeight;

        private double _anpShapeWidth;

        private double _anpShapeHeight;

        private Color _anpClusterBackGround;

        private int _currentTypeNumber;

        /// <summary>
        /// The explicit false is the same value as the default.
        /// </summary>
        private bool _canChangeConnectionType = false;
        #endregion

        #region RibbonTab Tools

        /// <summary>
        /// All ribbon tool flags start false, so the tools report disabled until code enables them.
        /// </summary>
        private bool _ctrlShapeToolEnabled;

        private bool _ctrlOtherToolEnabled;

        private bool _networkLayerNavigationPaneEnabled;

        private bool _networkShapeToolEnabled;

        private bool _networkOtherToolEnabled;
        #endregion

        private bool _gridSplitterEnabled;

        private bool _isModelMessageActived;

        private bool _isMatrixMessageActived;

        private bool _isMultiConnectEnabled;

        /// <summary>
        /// Both weight flags start false.
        /// </summary>
        private bool _isNormalWeight;
        private bool _isIdealWeight;

        #region Current Matrix Properties

        /// <summary>
        /// The consistency value starts at 0.0, and the text fields are null until assigned.
        /// </summary>
        private string _currentMatrixConsistentString;

        private double _currentMatrixConsistentValue;

        private string _currentSelectedMatrixUpperElementText;

        private string _pairwiseComparisonsWithRespectToText;

        private string _currentSelectedMatrixMatrixPromotMsgFull;

        private string _currentSelectedMatrixQuestionaryPromotMsgFull;

        private string _currentSelectedMatrixDirectPromotMsgFull;
        #endregion

        #region MatrixStates

        /// <summary>
        /// Both flags start false.
        /// </summary>
        private bool _isMatrixInputEnabled;

        private bool _isMatrixTreeEnabled;
        #endregion

        #region Quick WEight Input
        /// <summary>
        /// _currentMatrix and _currentJudgementMatrix are null until assigned.
        /// </summary>
        private ObservableCollection<JudgementMatrixRowBase> _currentMatrix;

        /// <summary>
        /// A public field, so it cannot be bound. Any code can replace it without the view model
        /// being told.
        /// </summary>
        public QuickWeightViewModel _quickWeightVm;

        private JudgementMatrix _currentJudgementMatrix;

        private string _currentConsistentOfJudgementMatrix;

        private bool _dataInconsistentNeedRestart;

        private RowColumn _currentRowColumn;
        private int _maxInfluencedItemsCount;
        private AlertScreenPosition _popAlterInfoPosition;

        #endregion

        #region Pop-up info message properties
        #endregion

        /// <summary>
        /// Gives the control-layer diagram the full width of _gridAnpModel. Column 0 gets a star
        /// width and columns 1 and 2 get zero pixels. For a grid that is 1200 pixels wide, column 0
        /// gets a MaxWidth of 1200 and takes all 1200 pixels. The grid needs at least three column
        /// definitions; with fewer, the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private void MaxCtrlDiagramArea()
        {
            // Caps column 0 at the grid's current rendered width. ActualWidth is 0 before the
            // first layout pass, so calling this earlier would cap the column at 0 and hide it.
            // MaxNetworkDiagramArea does not reset this MaxWidth, so the cap stays in place after
            // switching.
            _gridAnpModel.ColumnDefinitions[0].MaxWidth = _gridAnpModel.ActualWidth;
            _gridAnpModel.ColumnDefinitions[0].Width = new GridLength(1d, GridUnitType.Star);
            // Zero-pixel widths collapse the other two columns, while their definitions stay in
            // the grid.
            _gridAnpModel.ColumnDefinitions[1].Width = new GridLength(0d, GridUnitType.Pixel);
            _gridAnpModel.ColumnDefinitions[2].Width = new GridLength(0d, GridUnitType.Pixel);
            // Sets the pair of flags so that only the control-layer flag is true.
            IsNetworkDiagramMaximumed = false;
            IsControlLayerDiagramMaxiumed = true;
            // Resets both diagrams to a zoom of 1, including the one that is now collapsed.
            _model.DiagramMain.Zoom = 1d;
            _model.DiagramControlLayer.Zoom = 1d;
        }

        /// <summary>
        /// Gives the network diagram the full width of _gridAnpModel, the reverse of
        /// MaxCtrlDiagramArea. Column 2 takes all star space and columns 0 and 1 get zero pixels,
        /// so in a 1200-pixel grid column 2 gets all 1200 pixels. It needs the same three column
        /// definitions.
        /// </summary>
        private void MaxNetworkDiagramArea()
        {
            // WPF keeps a column's width between its MinWidth and MaxWidth. Any MinWidth above 0
            // on column 0 would outweigh the 0-pixel width set next, so clearing it first lets the
            // column collapse completely.
            _gridAnpModel.ColumnDefinitions[0].MinWidth = 0d;
            _gridAnpModel.ColumnDefinitions[0].Width = new GridLength(0d, GridUnitType.Pixel);
            _gridAnpModel.ColumnDefinitions[1].Width = new GridLength(0d, GridUnitType.Pixel);
            // A star width with the other columns at zero gives column 2 all of the grid's width.
            // Column 2's MinWidth and MaxWidth are left unchanged.
            _gridAnpModel.ColumnDefinitions[2].Width = new GridLength(1d, GridUnitType.Star);
            // Sets the pair of flags so that only the network flag is true, the mirror of
            // MaxCtrlDiagramArea.
            IsNetworkDiagramMaximumed = true;
            IsControlLayerDiagramMaxiumed = false;
            // Both diagrams return to a zoom of 1, the same as after MaxCtrlDiagramArea.
            _model.DiagramMain.Zoom = 1d;
            _model.DiagramControlLayer.Zoom = 1d;
        }
    }
}
