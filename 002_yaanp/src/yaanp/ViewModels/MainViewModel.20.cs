using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region pseudo properties

        public bool IsFree { get; set; }

        public Telerik.Windows.Diagrams.Core.AStarRouter Router { get; set; }

        public bool IsPasteItems { get; set; }


        public yaanp.Models.MainModel Model { get => _model;  }

        /// <summary>
        /// Write-only view references are handed in by the view after it loads, so they are empty
        /// during construction and must not be used there.
        /// </summary>
        public System.Windows.Window MainViewWindow { set => _mainViewWindow = value; }

        public Telerik.Windows.Controls.RadRibbonView RibbonViewMain { set => _ribbonViewMain = value; }











        /// <summary>
        /// Passes through to the model, so the window is stored once and shared with code that
        /// reads it there.
        /// </summary>
        public System.Windows.Window AppWindowMain { 
            get => _model.AppWindowMain as Window; 
            set => _model.AppWindowMain = value; 
        }







        #endregion

        public MainViewModel()
        {
            _isRefreshOriDataGridView = true;
            _isRefreshLevelValueGridView = true;
            _isRefreshWeightsGridView = true;
            _filetypeExportReport = 1;
            // Upper limit of rows, set before InitializeViewModel so it can use the value.
            MaxRowCount = 5000;
            _isProgressIndicatorTextShow = true;
            _errors = new System.Collections.Generic.List<string>();
            _isFirstGenFceCalcData = true;
            adjustMatrix = true;
            _progressValueSub = 66;
            _busyContentString = DecryptString(18074);
            _subBusyContentString = DecryptString(18074);
            _isSubProgressBarShow = true;
            _isStopButtonEnabled = true;
            _isSuspendButtonEnabled = true;
            // Created signalled so a calculation starts running; suspend and resume only toggle
            // this event and never recreate it.
            _manualReset = new ManualResetEvent(true);
            IsFree = true;
            withYaanp = true;
            IsFirstTimeSelectUserGallery = true;
            SettingFileFounded = true;
            // 1 selects the Ocean theme in the switch below, so it stays the default if nothing
            // else is loaded.
            _appTheme = 1;
            // Ocean is the starting accent until the saved theme is applied below; these fields
            // match theme 1 for that reason.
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
            // Runs after all defaults are assigned, so initialisation sees these values rather
            // than the type defaults.
            InitializeViewModel(this);

            // Called after InitializeViewModel and before the theme is read, so the setting lookup
            // below depends on the environment it prepares.
            SettingFileFounded = SetOtherRunEnv();

            // A missing, empty or non-numeric theme setting makes Convert.ToInt32 throw; the catch
            // falls back to theme 1 instead of failing construction.
            try
            {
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
                // Any number outside 1 to 5 also falls back to the Ocean theme, the same as 1.
                default:
                    IsOceanTheme = true;
                    SetThemeOffice2016Ocean();
                    break;
            }
        }

        /// <summary>
        /// Stop and suspend are always enabled or disabled together.
        /// </summary>
        private void EnableStopAndSuspendButton(bool isEnabled)
        {
            this.IsStopButtonEnabled = isEnabled;
            this.IsSuspendButtonEnabled = isEnabled;
        }

        /// <summary>
        /// 计算线程挂起或继续
        /// </summary>
        public void CalcThreadSuspendOrResumeClick()
        {
            // Toggles on _isCalcThreadSuspended, which this method never changes, so whatever
            // flips it must run between clicks or every click takes the same branch.
            if (_isCalcThreadSuspended) // is suspending, clicked, going to resume the running thread
            {
                // With an indeterminate sub-progress bar the bar is hidden while running and shown
                // while paused; the show check avoids redundant property change notifications.
                if (this.IsSubProgressIndeterminate && this.IsSubProgressBarShow)
                {
                    this.IsSubProgressBarShow = false;
                }
                // Set leaves the event signalled, so every thread waiting on it runs on until the
                // next Reset; resuming releases the worker and does not restart it.
                _manualReset.Set(); // resume calc thread
            }
            else // is runnning, going to suspend it when clicked
            {
                if (this.IsSubProgressIndeterminate && !this.IsSubProgressBarShow)
                {
                    this.IsSubProgressBarShow = true;
                }
                // Reset does not stop the worker by itself; it only blocks at its next wait on
                // this event. Work between wait points still finishes before the pause takes
                // effect.
                _manualReset.Reset(); // suspend calc thread
            }
        }

        /// <summary>
        /// 关闭计算线程
        /// </summary>
        public void CalcThreadStopClick()
        {
            string hint = Application.Current.Resources[DecryptString(8658)].ToString();

            // Anything but Yes, including closing the box, leaves the calculation running.
            if (MessageBox.Show(Application.Current.Resources[DecryptString(15122)].ToString(), hint, MessageBoxButton.YesNo,
                MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            // Checked after the confirmation, so with no running worker the user is still asked
            // and then nothing happens.
            if (this._currentBkWorker == null)
                return;

            // CancelAsync only requests cancellation; the worker must poll CancellationPending and
            // end itself, and a worker paused on _manualReset cannot see the request until it is
            // resumed.
            this._currentBkWorker.CancelAsync();
        }

        public void SetStatusText(string text)
        {
            // The model holds the text; the following call pushes it to the bound status bar, so
            // both steps are needed for the label to change.
            this._model.ChangeLeftTextOfStatusBar(text);
            this.ApplyChangeToLeftTextOfStatusBar();
        }



    }
}
