/*
 * Sets up the main view model's starting state. The constructor first gives defaults to
 * calculation options, result-export switches, diagram styles and colours, survey texts and UI
 * toggles, and creates empty collections. It then calls InitializeViewModel, points the
 * consistency calculations at the RI table file, loads the remaining run settings, and applies the
 * saved theme number, falling back to theme 1 when the setting can't be read. After loading the
 * gallery shapes and starting the save timer, it checks for the license file and the license
 * status. When either check fails it shows a message and deletes the file named by EXEName.
 */
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using LicenseHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public MainViewModel()
        {
            _isRefreshOriDataGridView = true;
            _isRefreshLevelValueGridView = true;
            _isRefreshWeightsGridView = true;
            _filetypeExportReport = 1;
            MaxRowCount = 5000;
            _isProgressIndicatorTextShow = true;
            _errors = new System.Collections.Generic.List<string>();
            _isFirstGenFceCalcData = true;
            adjustMatrix = true;
            _progressValueSub = 66;
            // Both the main and the sub busy texts start from the same decrypted entry, so they
            // show the same content until one of them is reassigned.
            _busyContentString = DecryptString(18074);
            _subBusyContentString = DecryptString(18074);
            _isSubProgressBarShow = true;
            _isStopButtonEnabled = true;
            _isSuspendButtonEnabled = true;
            // The event is created signaled, so any thread that waits on it passes straight
            // through. A later Reset makes waiters block until Set is called again.
            _manualReset = new ManualResetEvent(true);
            IsFree = true;
            withYaanp = true;
            IsFirstTimeSelectUserGallery = true;
            SettingFileFounded = true;
            _appTheme = 1;
            _colorOfAccentBrush = Const.AccentColorOcean;

            // button style
            _accentBrushMain = new SolidColorBrush(Const.AccentColorOcean);

            _defaultFontSize = 14d;
            _defaultFontStyle = FontStyles.Normal;
            _defaultFontWeight = FontWeights.Normal;
            _fontColor = Colors.Black;
            _isShowLicenseButton = true;

            // clear
            _serialHidText = GetHardwareId();
            _serialNumberText = string.Empty;
            _serialUserNameText = string.Empty;
            _addtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
            _isOutlineEnabled = true;
            _isBlueTheme = true;

            this._testeeFilterText = string.Empty;
            this._testeeFilterTextResult = string.Empty;
            this._expertFilterText = string.Empty;
            this._oriDataCurrentSelectedTestee = string.Empty;
            this._oriDataCurrentSelectedExpert = string.Empty;
            _isCentesimalGrade = true;
            _oriDataDigitalNumber = 4;
            _isReadyToCalc = true;
            this._selectedTesteeOfResult = string.Empty;
            this._selectedTesteeMaxMembershipOfResult = string.Empty;
            this._resultSelectedTabIndex = 1;
            // The algorithm enum and its matching boolean are set together, so the two agree when
            // the view first binds.
            _currentFceFuzzyIntegrationAlgoruthm = FceFuzzyIntegrationAlgoruthm.WeightedMean;
            _isFceFuzzyIntegrationWeightedMean = true;

            this._showResultWeightVector = true;
            this._showResultLevelScore = true;
            this._showResultMembership = true;
            this._showResultScoreDistribution = true;
            this._showResultScoreList = true;
            this._showResultObjectiveSettings = true;
            this._showResultFuzzyVector = true;
            this._showResultFuzzyMatrix = true;

            _isResultHasDiagram = true;
            _isResultHasMembership = true;
            _isResultHasObjectiveCriteria = true;
            _bkgroundOfDiagram = Colors.White;
            this.lang = "en-US";
            _lineWidthOfPathAndPencil = 2;
            _currentConsistentOfJudgementMatrix = "";

            // The save button's font size, foreground, background and shadow opacity all start in
            // their first stage here, before any save has happened.
            _timeToLastSaveFontSize = Const.SavePromptTimerStageWhiteFontsize;

            _timeToLastSaveButtonForeground = new SolidColorBrush(GetSaveButtonForegroundColor());
            _timeToLastSaveButtonBackground = new SolidColorBrush(Const.AccentColorOcean);
            _timeToLastSaveButtonShadowOpacity = 1;

            _isShowGrid = true;

            _diagramData = new ObservableCollection<DiagramItem>();
            _galleryImageFileList = new ObservableCollection<string>();
            _matricesData = new ObservableCollection<MatrixItemOfTree>();
            _customInfosOfSurvey = new ObservableCollection<CustomInfoOfSurvey>();

            _canExport2Image = true;
            _isNormalWeight = true; //baseWeighted
            _isGroupCalc = true;
            _minimumChangeAdjustPrecise = MinimumChangePrecise.Float;
            _matrixCalcMethod = EmMethod.EigenValue;

            _isScaleDirect = true;

            // The survey creation date is the local clock reading at construction, not the time a
            // survey is later saved.
            _surveyCreateDate = DateTime.Now;

            #region  other user setting------------------------------

            _isResultExportWeightedSupermatrix = true;
            _isResultExportLimitSupermatrix = true;
            _supermatrixCalcPreciseOfCalc = SupermatrixCalcPrecise.Float;

            _defaultShapeForegroundBrush = new SolidColorBrush(GetDefaultFontColor());

            // The same two RGB values serve as the shape border and the pencil line colour (103,
            // 124, 147), and as the shape background and the pencil fill colour (160, 194, 231).
            // New shapes and pencil paths therefore start with matching colours.
            _defaultShapeBordBrush = new SolidColorBrush(Color.FromRgb(103, 124, 147));
            _defaultShapeBackGroundBrush = new SolidColorBrush(Color.FromRgb(160, 194, 231));
            _pathPencileLineColor = Color.FromRgb(103, 124, 147);
            _pathPencileFillColor = Color.FromRgb(160, 194, 231);

            // Network element shapes (99 by 39) are much smaller than cluster shapes (269 by 169),
            // which gives a cluster room to hold element shapes.
            _anpShapeWidth = 99;
            _anpShapeHeight = 39;
            _clusterShapeWidth = 269;
            _clusterShapeHeight = 169;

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

            _isNetworkReviewButtonEnabled = true;

            _showModelSettingTab = true;

            _isWjsImportedValueToLevel = true;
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

            // Sort index numbering for network shapes and control shapes both begins at 1, and the
            // two counters are kept separately.
            _nextNetworkSortIndexNumber = 1;
            _nextCtrlSortIndexNumber = 1;

            _confirmBeforeMultiConnection = true;

            _avoidShapes = true;
            _avoidConnectionOverlap = true;
            _isSnap2Item = true;
            _isSnap2Grid = true;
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

            _maxInfluencedItemsCount = 3;

            _isResultExportWeightedDiagram = true;
            // Image export starts at 72 DPI. The upper limit comes from Const.MaxDpiofExportImage
            // rather than being fixed here.
            _export2ImageDpiValue = 72;
            _maxDpiNumber = Const.MaxDpiofExportImage;
            _resultExportDiagramBkgColor = GetLightColor();

            _sensitiveAnalysisWithAlternatives = true;

            _isWjxDefaultSetting = true;

            // The scale label text comes from the resource table, and it is set together with the
            // 1-9 scale option checked below it.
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

            // InitializeViewModel runs only after every field above has a default, so whatever it
            // reads already has a value. The steps after it can still overwrite some of these
            // defaults, such as the theme.
            InitializeViewModel(this);

            // The consistency ratios read the RI table from its file in the application-data folder.
            SetRiConfigFile((string)GetRiConfigFilePathname());

            // SettingFileFounded was set to true earlier; here it takes whatever SetOtherRunEnv
            // returns instead.
            SettingFileFounded = SetOtherRunEnv();

            try
            {
                // Any exception from the setting lookup or from Convert.ToInt32 is caught, and the
                // theme falls back to 1. For example, non-numeric text throws a FormatException,
                // so theme 1 is used. A null string converts to 0 without throwing, and 0 then
                // reaches the default branch of the switch below.
                string themeSetting = GetSettingValue(GetSettingEntry(DecryptString(18112)));
                _appTheme = Convert.ToInt32(themeSetting);
            }
            catch (Exception)
            {
                _appTheme = 1;
            }

            // theme
            switch (_appTheme)
            {
                // Values 1 to 5 select the ocean, blue, green, purple and red themes, in that
                // order. Any other number, such as 0 or 7, uses ocean, the same result as case 1.
                case 1:
                    SetThemeOffice2016Ocean();
                    IsOceanTheme = true;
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
                case 5:
                    SetThemeOffice2016Red();
                    IsRedTheme = true;
                    break;
                default:
                    IsOceanTheme = true;
                    SetThemeOffice2016Ocean();
                    break;
            }

            // The network and control gallery shapes are loaded only after the theme has been
            // applied.
            AnpNetworkShapeModels = GetAnpNetworkGalleryShapes();
            AnpControlShapeModels = GetAnpControlGalleryShapes();

            // The last-save time is reset before the save timer is created, so the timer starts
            // counting from this moment.
            ResetLastSaveDateTime();
            NewSaveTimer();

            // The license checks run last, after all of the view model's state has been built. A
            // failure therefore does not leave the fields above uninitialised.
            String licFile = LicenseConsts.LicenseFilePathname;
            if (File.Exists(licFile) == false)
            {
                // When the license file is absent, the constructor shows a prompt, deletes the
                // file at EXEName and returns early. That return skips the status check and leaves
                // DisplayNetName unchanged.
                MessageBox.Show("没有注册", "提示", MessageBoxButton.OK);
                File.Delete(EXEName);
                return;
            }

            // This check is reached only when the license file exists. On an unlicensed status,
            // the license file is deleted before the message is shown, and then the file at
            // EXEName is deleted as well. Only a licensed status clears
            // MainModel.Instance.DisplayNetName.
            if (!License.Status.Licensed)
            {
                File.Delete(licFile);
                MessageBox.Show("注册码不对，程序即将退出。如果不能退出请重新启动", "提示", MessageBoxButton.OK);
                File.Delete(EXEName);
            }
            else
                MainModel.Instance.DisplayNetName = "";
        }
    }
}
