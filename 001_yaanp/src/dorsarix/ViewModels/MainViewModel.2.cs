using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.Survey;
using AnpLib.Util;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Diagrams.Core;
using dorsarix.Commands;
using dorsarix.DataStructures;
using dorsarix.GeneralDialogs;
using dorsarix.Models;
using dorsarix.MyUtil;
using dorsarix.ViewModels.Calc;
using dorsarix.ViewModels.ContentPane;
using dorsarix.Views;
using dorsarix.Views.ContentPane;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace dorsarix.ViewModels
{
    /// <summary>
    ///  main view model
    /// 
    /// </summary>
    public partial class MainViewModel : Screen
    {

        /// <summary>
        /// Sets every default before the saved theme is read, so a missing or unreadable setting
        /// still leaves a complete, usable state. The galleries and the save reminder are started
        /// last.
        /// </summary>
        public MainViewModel()
        {
            _lineWidthOfPathAndPencil = 2;
            _serialNumberText = string.Empty;
            _serialUserNameText = string.Empty;
            _currentConsistentOfJudgementMatrix = "";

            // The save prompt starts at its first, white-font stage size.
            _timeToLastSaveFontSize = Const.SavePromptTimerStageWhiteFontsize;

            // The save button starts with Ocean colours, which match the theme used when no other
            // theme is restored.
            _timeToLastSaveButtonForeground = new SolidColorBrush(GetSaveButtonForegroundColor());
            _timeToLastSaveButtonBackground = new SolidColorBrush(Const.AccentColorOcean);
            _timeToLastSaveButtonShadowOpacity = 1;

            _isShowGrid = true;
            _appTheme = 1;
            // This is only the initial flag value. The switch below sets the flag for the theme
            // that is actually restored.
            _isBlueTheme = true;

            lang = GetResourceString(26664);

            _progressValueSub = 66;
            _busyContentString = GetResourceString(26630);
            _subBusyContentString = GetResourceString(26630);
            _isSubProgressBarShow = true;

            _diagramData = new ObservableCollection<DiagramItem>();
            _galleryImageFileList = new ObservableCollection<string>();
            _matricesData = new ObservableCollection<MatrixItemOfTree>();
            _customInfosOfSurvey = new ObservableCollection<CustomInfoOfSurvey>();

            _isStopButtonEnabled = true;
            _isSuspendButtonEnabled = true;
            // The event starts signalled, so anything waiting on it runs until it is reset. This
            // pairs with the suspend and stop buttons enabled just above.
            _manualReset = new ManualResetEvent(true);

            _canExport2Image = true;
            _isNormalWeight = true; //baseWeighted
            _isGroupCalc = true;
            // Adjustment and supermatrix calculation both default to float precision, and
            // judgement matrices are weighted by the eigenvalue method.
            _minimumChangeAdjustPrecise = MinimumChangePrecise.Float;
            _matrixCalcMethod = EmMethod.EigenValue;
            adjustMatrix = true;

            _isScaleDirect = true;

            _surveyCreateDate = DateTime.Now;


            #region  other user setting------------------------------

            _isResultExportWeightedSupermatrix = true;
            _isResultExportLimitSupermatrix = true;
            _supermatrixCalcPreciseOfCalc = SupermatrixCalcPrecise.Float;

            _colorOfAccentBrush = Const.AccentColorOcean;
            _accentBrushMain = new SolidColorBrush(Const.AccentColorOcean);

            // Font style, weight and colour come from helpers. Only the size is fixed here, at 14.
            _defaultFontStyle = GetDefaultFontStyle();
            _defaultFontWeight = GetDefaultFontWeight();
            _defaultFontSize = 14.0;
            _fontColor = GetDefaultFontColor();
            _defaultShapeForegroundBrush = new SolidColorBrush(GetDefaultFontColor());

            _defaultShapeBordBrush = new SolidColorBrush(Color.FromRgb(103, 124, 147));
            _defaultShapeBackGroundBrush = new SolidColorBrush(Color.FromRgb(160, 194, 231));
            // The pencil and path colours are the same as the default shape border (103,124,147)
            // and fill (160,194,231), so drawn paths match new shapes.
            _pathPencileLineColor = Color.FromRgb(103, 124, 147);
            _pathPencileFillColor = Color.FromRgb(160, 194, 231);

            // Default sizes in device-independent units. A network shape is 99 x 39, and a cluster
            // is 269 x 169, large enough to hold several shapes.
            _anpShapeWidth = 99;
            _anpShapeHeight = 39;
            _clusterShapeWidth = 269;
            _clusterShapeHeight = 169;

            _addtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            _connectorButtonWidth = 60;

            _gridSplitterEnabled = true;
            _isAdjustLineHeightOfSurvey = true;
            _isShowOutline = true;

            _showDiagramSizeButton = true;
            _isShowScrollBar = true;

            _isChinese = true;
            _networkLayerNavigationPaneEnabled = true;

            _anpClusterBackGround = Color.FromRgb(248, 249, 249);

            _isResultExportWeightsIntegration = true;
            _isWeightsIntegrationEnabled = true;
            _isAvgExpertWeight = true;

            _canvasGridLineColor = Color.FromRgb(242, 242, 242);

            #endregion

            _createUserGalleryDate = DateTime.Now;
            _isEnableCurrentGallery = true;

            IsFirstTimeSelectUserGallery = true;
            SettingFileFounded = true;

            _isNetworkReviewButtonEnabled = true;

            _showModelSettingTab = true;

            _isWjsImportedValueToLevel = true;
            ct = true;
            _isNewOrOpenFile = true;
            _settingPaneSizeEnabled = true;
            _isMatrixTreeEnabled = true;
            _onlyShowDefaultNetwork = true;
            _isElementInfluenceModeEnabled = true;
            _isNetworkDiagramReviewC2CMode = true;

            _surveyTitle = "";
            _surveyDescript = "";
            _surveyDescriptSubTitle = "";
            _surveyContentSubTitle = "";
            _surveyThanksText = "";
            _surveyCustomCommentText = "";
            _surveySummaryText = "";
            _surveySummarySubTitle = "";

            _blackSurveyCustomCommentTextColor = true;

            _relatedShapesInDiagramReviewMode = new List<ItemStrokeProps>();
            _bidirectConnectionsInDiagramReviewMode = new List<ItemStrokeProps>();
            _sortIndexShapes = new List<RadDiagramShape>();
            _ctrlMultiTempConnections = new List<RadDiagramConnection>();

            // Sort index numbering for network and control shapes starts at 1. The lists above
            // collect the shapes and the temporary connections used while numbering.
            _nextNetworkSortIndexNumber = 1;
            _nextCtrlSortIndexNumber = 1;

            _confirmBeforeMultiConnection = true;

            _avoidShapes = true;
            _avoidConnectionOverlap = true;
            _isSnap2Item = true;
            _isSnap2Grid = true;
            _isShowLicenseButton = true;
            _isOutlineEnabled = true;
            _isAutoRefreshOutline = true;


            _checkNetworkEnabled = true;
            _checkHierarchyEnabled = true;
     

            _isResultExportAlternatives = true;
            _isResultExportCriteria = true;
            _isResultExportClusterWeightedMatrix = true;
            _isResultExportUnweightedSupermatrix = true;

            _isResultExportJms = true;

            _isResultExportAggregateJm = true;

            _isResultExportDiagramVerticalOrientation = true;


            // At most three influenced items are the default.
            _maxInfluencedItemsCount = 3;

            _isResultExportWeightedDiagram = true;
            // Export starts at 72 dpi, the WPF screen baseline. The upper limit comes from
            // Const.MaxDpiofExportImage.
            _export2ImageDpiValue = 72;
            _maxDpiNumber = Const.MaxDpiofExportImage;
            _resultExportDiagramBkgColor = GetLightColor();

            _sensitiveAnalysisWithAlternatives = true;

            // The hard-disk serial is read once, during construction.
            _serialHidText = GetHardDiskSerialNo();

            _isWjxDefaultSetting = true;


            _currentScaleTypeText = GetResourceString(26654);

            _pointerToolChecked = true;
            _scale19Checked = true;

            _isDiagramCheckAndConnToolEnabled = true;
            _isCtrlSortIndexButtonEnabled = true;
            _isNetworkSortIndexButtonEnabled = true;

            _isConnectionBridgeBow = true;

            _isSurveyModelDiagramVertical = true;

            _ctrlShapeToolEnabled = true;
            _networkOtherToolEnabled = true;
            _ctrlOtherToolEnabled = true;
            _networkShapeToolEnabled = true;

            _surveyWriteDataSuccessed = true;

            _isSurveyWithModelDiagram = true;

            // This replaces the earlier true with the result of SetOtherRunEnv. The first
            // assignment only holds until this call returns.
            SettingFileFounded = SetOtherRunEnv();

            // Any failure while reading or parsing the theme setting falls back to theme 1, so a
            // missing or corrupt entry never stops construction.
            try
            {
                var bFromString = ReadSettingValue(GetResourceString(26678));
                string bString = (string)SettingValueToString(bFromString);
                _appTheme = ParseAppTheme(bString);
            }
            catch (Exception)
            {
                _appTheme = 1;
            }

            // Theme codes are 1 Ocean, 2 Blue, 3 Green, 4 Purple and 5 Red. Any other value,
            // including the fallback, gets Ocean. Each branch applies the theme and then raises
            // its matching flag.
            switch (_appTheme)
            {
                case 5:
                    SetThemeOffice2016Red();
                    IsRedTheme = true;
                    break;
                case 2:
                    SetThemeOffice2016Blue();
                    IsBlueTheme = true;
                    break;
                case 3:
                    SetThemeOffice2016Green();
                    IsGreenTheme = true;
                    break;
                case 4:
                    SetThemeOffice2016Purple();
                    IsPurpleTheme = true;
                    break;
                case 1:
                    SetThemeOffice2016Ocean();
                    IsOceanTheme = true;
                    break;
                default:
                    IsOceanTheme = true;
                    SetThemeOffice2016Ocean();
                    break;
            }

            AnpNetworkShapeModels = GetAnpNetworkGalleryShapes();
            AnpControlShapeModels = GetAnpControlGalleryShapes();

            // The last-save time is reset before the timer is created, so the first reminder
            // counts from start-up and not from an older value.
            ResetLastSaveDateTime();
            NewSaveTimer();
        }

        /// <summary>
        ///  Set The Office 2016 Blue Theme
        /// </summary>
        public void SetThemeOffice2016Blue()
        {
            // Each theme method follows the same order. It applies Office2016, writes the four
            // accent states into the palette, refreshes the extra button brush, picks the non-dark
            // variant, and records the theme on the model.
            ApplyApplicationTheme(new Telerik.Windows.Controls.Office2016Theme());
            SetAccentColor(GetThemePalette(), Const.AccentColorBlue);
            SetAccentMouseOverColor(GetThemePalette(), Const.AccentMouseOverColorBlue);
            SetAccentPressedColor(GetThemePalette(), Const.AccentPressedColorBlue);
            SetAccentFocusedColor(GetThemePalette(), Const.AccentFocusedColorBlue);
            // A new brush is created on every theme switch, so the setter runs and bound controls
            // pick up the change.
            AddtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            SetThemeVariant(false);
            // The model stores the chosen theme so it follows the document rather than only the
            // window.
            SetModelTheme(_model, UiTheme.Office2016Blue);
        }

        /// <summary>
        /// Set The Office 2016 Ocean Theme
        /// </summary>
        public void SetThemeOffice2016Ocean()
        {
            ApplyApplicationTheme(new Telerik.Windows.Controls.Office2016Theme());
            SetAccentColor(GetThemePalette(), Const.AccentColorOcean);
            SetAccentMouseOverColor(GetThemePalette(), Const.AccentMouseOverColorOcean);
            SetAccentPressedColor(GetThemePalette(), Const.AccentPressedColorOcean);
            SetAccentFocusedColor(GetThemePalette(), Const.AccentFocusedColorOcean);
            AddtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            // Same order as the Blue theme. Only the Ocean accent constants and the model theme
            // differ.
            SetThemeVariant(false);
            SetModelTheme(_model, UiTheme.Office2016Ocean);
        }

        /// <summary>
        /// Set The Office 2016 Green Theme
        /// </summary>
        public void SetThemeOffice2016Green()
        {
            ApplyApplicationTheme(new Telerik.Windows.Controls.Office2016Theme());
            SetAccentColor(GetThemePalette(), Const.AccentColorGreen);
            SetAccentMouseOverColor(GetThemePalette(), Const.AccentMouseOverColorGreen);
            SetAccentPressedColor(GetThemePalette(), Const.AccentPressedColorGreen);
            SetAccentFocusedColor(GetThemePalette(), Const.AccentFocusedColorGreen);
            AddtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            // The light foreground and non-dark variant are shared by every theme here. Only the
            // accent colours change.
            SetThemeVariant(false);
            SetModelTheme(_model, UiTheme.Office2016Green);
        }
    }
}
