/*
 * Loads the main view model's display, snapping, diagram-connection and matrix-calculation options
 * from the application settings, and turns localized resource strings into pane headers and status
 * bar text. LoadSettings reads each entry inside its own try block, so a missing, mistyped or
 * unparsable entry resets only that option to its hard-coded default and the rest still load. The
 * language methods share one rule: a lookup that returns its own key is shown as an empty string.
 * Any exception they hit is reported in a localized error dialog owned by _mainViewWindow. The
 * left status text is temporary: ApplyChangeToLeftTextOfStatusBar starts a DispatcherTimer whose
 * single tick restores the text through the model.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

using Caliburn.Micro;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Documents.Spreadsheet.Model;

using yaanp.Models;
using yaanp.Properties;

using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;

namespace yaanp.ViewModels
{
    /// <summary>
    /// MainView的ViewModel
    /// </summary>
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 从设置文件中读取配置 如果失败则用默认值代替
        /// </summary>
        public void LoadSettings()
        {
            // Each value is cast to string, so an entry stored with another type throws
            // InvalidCastException and lands in the catch just like a missing key or a parse
            // failure; bool.Parse accepts only "True" or "False" in any letter case, with
            // surrounding white space allowed.
            try
            {
                var value = (string)Settings.Default["AnpShowGrid"];
                IsShowGrid = bool.Parse(value);
            }
            catch (Exception)
            {
                IsShowGrid = true;
            }

            try
            {
                var value = (string)Settings.Default["AnpSnap2Grid"];
                IsSnap2Grid = bool.Parse(value);
            }
            catch (Exception)
            {
                IsSnap2Grid = true;
            }

            try
            {
                var value = (string)Settings.Default["AnpSnap2Item"];
                IsSnap2Item = bool.Parse(value);
            }
            catch (Exception)
            {
                IsSnap2Item = true;
            }

            try
            {
                // Some entries are read through GetSettingEntry and others through
                // Settings.Default directly; both results go through the same cast and parse, and
                // any failure gives the default set in the catch.
                var value = (string)GetSettingEntry("AnpShowScrollBar");
                IsShowScrollBar = bool.Parse(value);
            }
            catch (Exception)
            {
                // Unlike most display flags in this method, the scroll bar defaults to hidden.
                IsShowScrollBar = false;
            }

            try
            {
                var value = (string)Settings.Default["AnpShowGallery"];
                IsShowGallery = bool.Parse(value);
            }
            catch (Exception)
            {
                IsShowGallery = true;
            }

            try
            {
                var value = (string)Settings.Default["AnpShowNavigation"];
                IsShowNavigation = bool.Parse(value);
            }
            catch (Exception)
            {
                IsShowNavigation = true;
            }

            try
            {
                var value = (string)GetSettingEntry("AnpShowOutline");
                IsShowOutline = bool.Parse(value);
            }
            catch (Exception)
            {
                IsShowOutline = true;
            }

            try
            {
                var value = (string)GetSettingEntry("AnpShowHorizontalRuler");
                IsShowHorizontalRuler = bool.Parse(value);
            }
            catch (Exception)
            {
                IsShowHorizontalRuler = true;
            }

            try
            {
                var value = (string)GetSettingEntry("AnpShowVerticalRuler");
                IsShowVerticalRuler = bool.Parse(value);
            }
            catch (Exception)
            {
                IsShowVerticalRuler = true;
            }

            try
            {
                // The colour is expected as "#AARRGGBB": the first character is skipped without
                // being checked, and the next four two-digit hex pairs become alpha, red, green
                // and blue in FromArgb order. For "#FF102030" that gives A=255, R=16, G=32, B=48.
                // A string shorter than nine characters makes Substring throw and falls back to
                // white; characters after the ninth are ignored.
                var value = (string)GetSettingEntry("AnpCanvasBackColor");
                CanvasBackgroundColor = System.Windows.Media.Color.FromArgb(
                    byte.Parse(value.Substring(1, 2), NumberStyles.AllowHexSpecifier),
                    byte.Parse(value.Substring(3, 2), NumberStyles.AllowHexSpecifier),
                    byte.Parse(value.Substring(5, 2), NumberStyles.AllowHexSpecifier),
                    byte.Parse(value.Substring(7, 2), NumberStyles.AllowHexSpecifier));
            }
            catch (Exception)
            {
                CanvasBackgroundColor = Colors.White;
            }

            try
            {
                var value = (string)GetSettingEntry("AnpCanvasGridLineColor");
                CanvasGridLineColor = System.Windows.Media.Color.FromArgb(
                    byte.Parse(value.Substring(1, 2), NumberStyles.AllowHexSpecifier),
                    byte.Parse(value.Substring(3, 2), NumberStyles.AllowHexSpecifier),
                    byte.Parse(value.Substring(5, 2), NumberStyles.AllowHexSpecifier),
                    byte.Parse(value.Substring(7, 2), NumberStyles.AllowHexSpecifier));
            }
            catch (Exception)
            {
                // The fallback is fully opaque, with red, green and blue each 225.
                CanvasGridLineColor = System.Windows.Media.Color.FromArgb(255, 225, 225, 225);
            }

            try
            {
                // Consistency checking is switched on whenever this entry cannot be read or
                // parsed.
                var value = (string)Settings.Default["AnpCheckBaseConsistent"];
                CheckBaseConsistent = bool.Parse(value);
            }
            catch (Exception)
            {
                CheckBaseConsistent = true;
            }

            try
            {
                string value = (string)Settings.Default["AnpMatrixAdjustAlgorithm"];
                // Stored codes 0 and 1 both map to NoneAdjust and 2 maps to MinimumChange; any
                // other number, or text that is not an integer, also gives NoneAdjust.
                switch (int.Parse(value))
                {
                    case 0:
                    case 1:
                        MatrixAdjustAlgorithm = AdjustMethod.NoneAdjust;
                        break;
                    case 2:
                        MatrixAdjustAlgorithm = AdjustMethod.MinimumChange;
                        break;
                    default:
                        MatrixAdjustAlgorithm = AdjustMethod.NoneAdjust;
                        break;
                }
            }
            catch (Exception)
            {
                MatrixAdjustAlgorithm = AdjustMethod.NoneAdjust;
            }

            try
            {
                string value = (string)Settings.Default["AnpMatrixCalcMethod"];
                // Codes 0 and 1 give Dsum and code 2 gives Nrmcol, but out-of-range numbers and
                // parse failures fall to Nrmcol rather than Dsum, so stored values "7" and "1"
                // select different methods.
                switch (int.Parse(value))
                {
                    case 0:
                    case 1:
                        MatrixCalcMethod = EmMethod.Dsum;
                        break;
                    case 2:
                        MatrixCalcMethod = EmMethod.Nrmcol;
                        break;
                    default:
                        MatrixCalcMethod = EmMethod.Nrmcol;
                        break;
                }
            }
            catch (Exception)
            {
                MatrixCalcMethod = EmMethod.Nrmcol;
            }

            try
            {
                string value = (string)Settings.Default["AnpMinimumChangeAdjustPrecise"];
                // The mapping has the same shape as the two above: 0 or 1 is Rough, 2 is Fine, and
                // any other number or a failed parse is Rough.
                switch (int.Parse(value))
                {
                    case 0:
                    case 1:
                         MinimumChangeAdjustPrecise= MinimumChangePrecise.Rough;
                        break;
                    case 2:
                        MinimumChangeAdjustPrecise = MinimumChangePrecise.Fine;
                        break;
                    default:
                        MinimumChangeAdjustPrecise = MinimumChangePrecise.Rough;
                        break;
                }
            }
            catch (Exception)
            {
                MinimumChangeAdjustPrecise = MinimumChangePrecise.Rough;
            }

            try
            {
                var value = (string)GetSettingEntry("AnpConfirmBeforeMultiConnection");
                // This flag is assigned straight to the backing field rather than through a
                // property, so no setter logic runs for it here.
                _confirmBeforeMultiConnection = bool.Parse(value);
            }
            catch (Exception)
            {
                _confirmBeforeMultiConnection = true;
            }

            // The calculation and the RI settings share the matrices' RI table (its file set at start); if that file
            // cannot be read, _ri is left null. Code that uses it has to handle the null case.
            try
            {
                _ri = AnpLib.Common.RiUtil.RiList;
            }
            catch (Exception)
            {
                _ri = null;
            }

            try
            {
                var value = (string)GetSettingEntry("AnpConnectionRoundedConner");
                IsConnectionRoundedConner = bool.Parse(value);
            }
            catch (Exception)
            {
                IsConnectionRoundedConner = false;
            }

            try
            {
                // All three bridge flags are read before any is applied, so a failure reading any
                // one of them, even the last, discards the others and selects None in the catch.
                // When several are true, the first in None, Bow, Gap order wins; for example
                // None=false, Bow=true, Gap=true selects Bow. If all three parse as false, no
                // branch runs and the three properties keep the values they already had.
                string value = (string)GetSettingEntry(ConnectionBridgeNoneSettingKey);
                var showNone = bool.Parse(value);
                value = (string)GetSettingEntry(ConnectionBridgeBowSettingKey);
                var showBow = bool.Parse(value);
                value = (string)GetSettingEntry(ConnectionBridgeGapSettingKey);
                var showGap = bool.Parse(value);
                if (showNone)
                {
                    IsConnectionBridgeNone = true;
                    IsConnectionBridgeBow = false;
                    IsConnectionBridgeGap = false;
                }
                else if (showBow)
                {
                    IsConnectionBridgeNone = false;
                    IsConnectionBridgeBow = true;
                    IsConnectionBridgeGap = false;
                }
                else if (showGap)
                {
                    IsConnectionBridgeNone = false;
                    IsConnectionBridgeBow = false;
                    IsConnectionBridgeGap = true;
                }
            }
            catch(Exception)
            {
                IsConnectionBridgeNone = true;
                IsConnectionBridgeBow = false ;
                IsConnectionBridgeGap = false;
            }
            try
            {
                string value = (string)Settings.Default["AnpMaxRowsToShow"];
                // Double.Parse uses the current culture, so the decimal and group separators
                // accepted in the stored text follow the user's locale; on any failure 5000 rows
                // are used.
                MaxSpreadsheetRowToShow = Double.Parse(value);
            }
            catch (Exception)
            {
                MaxSpreadsheetRowToShow = 5000;
            }
        }
      
       
        /// <summary>
        /// 应用泊靠窗口标题字符串中Model无关的那部分
        /// </summary>
        private void ApplyDockingPaneHeaderLangString()
        {
            try
            {
                // Each header looks up its key and compares the result with the key itself; a
                // match is shown as an empty header instead of the raw key. If a lookup returns
                // null, Equals throws, the catch shows the error dialog, and every header after
                // the failing one keeps its previous value.
                PaneProperitiesHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneProperities").Equals("PaneProperities") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneProperities");
                PaneElementsHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneElements").Equals("PaneElements") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneElements");
                PaneEffectHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneEffect").Equals("PaneEffect") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneEffect");
                PaneControlLayerSettingHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneControlLayerSetting").Equals("PaneControlLayerSetting") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneControlLayerSetting");
                // The message text is kept in _paneMessageHeaderBase and both message panes start
                // from it, so the model and matrix message headers are identical until something
                // else changes them.
                _paneMessageHeaderBase = UiLanguageResourceManager.ResourceManager.GetString("PaneMessage").Equals("PaneMessage") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneMessage");
                PaneModelMessageHeader = _paneMessageHeaderBase;
                PaneMatrixMessageHeader = _paneMessageHeaderBase;
                PaneMatrixIntimeWeightHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneMatrixIntimeWeight").Equals("PaneMatrixIntimeWeight") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneMatrixIntimeWeight");
                PaneMatrixGroupPanelHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneMatrixGroupPanel").Equals("PaneMatrixGroupPanel") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneMatrixGroupPanel");
                PaneMatrixMatrixListHeader = UiLanguageResourceManager.ResourceManager.GetString("PaneMatrixList").Equals("PaneMatrixList") ? "" : UiLanguageResourceManager.ResourceManager.GetString("PaneMatrixList");
            }
            catch (Exception ex)
            {
                // The dialog text joins the localized "IntervalError" message, a line break, the
                // exception message and the exception's hash code in brackets, under the localized
                // "ErrorDialogTitle" caption; the methods below report errors in the same format.
                MessageBox.Show(_mainViewWindow, UiLanguageResourceManager.ResourceManager.GetString("IntervalError") + Environment.NewLine + ex.Message + "-[" + ex.GetHashCode() + "]", UiLanguageResourceManager.ResourceManager.GetString("ErrorDialogTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// 应用状态栏文字
        /// </summary>
        private void ApplyNoneUiLangString()
        {
            try
            {
                // The three status texts take their resource keys from the model, so the model
                // decides what is shown and this method only translates those keys.
                LeftMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusLeftText).Equals(_model.StatusLeftText) ? "" : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusLeftText);
                CenterMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusCenterText).Equals(_model.StatusCenterText) ? "" : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusCenterText);
                // The version number is appended inside the false branch of the conditional, so
                // when the key has no distinct translation the whole version text, number
                // included, is empty.
                VersionMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusVersionText).Equals(_model.StatusVersionText) ? "" : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusVersionText) + Utility.GetProductVersion();
            }
            catch (Exception ex)
            {
                MessageBox.Show(_mainViewWindow, UiLanguageResourceManager.ResourceManager.GetString("IntervalError") + Environment.NewLine + ex.Message + "-[" + ex.GetHashCode() + "]", UiLanguageResourceManager.ResourceManager.GetString("ErrorDialogTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
     
        /// <summary>
        /// 应用触发改变状态栏左侧文本的操作
        /// </summary>
        public void ApplyChangeToLeftTextOfStatusBar()
        {
            try
            {
                // Shows the new left text, then stops any running timer and starts a fresh one, so
                // each call restarts the countdown and the text stays for the full interval after
                // the latest change rather than the first.
                LeftMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusLeftText).Equals(_model.StatusLeftText) ? "" : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusLeftText);
                if (_dispatcherTimer != null)
                    _dispatcherTimer.Stop();
                _dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
                _dispatcherTimer.Tick += StatusBarTimer_Tick;
                // The TimeSpan constructor takes hours, minutes and seconds, so the interval is
                // Const.StatusTextDispearSecond whole seconds.
                _dispatcherTimer.Interval = new TimeSpan(0, 0, Const.StatusTextDispearSecond); 
                _dispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(_mainViewWindow, UiLanguageResourceManager.ResourceManager.GetString("IntervalError") + Environment.NewLine + ex.Message + "-[" + ex.GetHashCode() + "]", UiLanguageResourceManager.ResourceManager.GetString("ErrorDialogTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// 状态栏文本计时器
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void StatusBarTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The model is switched to its restore text first, because the next line reads
                // _model.StatusLeftText and would otherwise show the temporary text again.
                _model.SetCurrentStatusText("RestoreStatusTextLangString");
                LeftMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusLeftText).Equals(_model.StatusLeftText) ? "" : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusLeftText);
                // Stopping the timer here makes it fire only once per
                // ApplyChangeToLeftTextOfStatusBar call; the null-conditional operator skips the
                // call if the field is null.
                _dispatcherTimer?.Stop();
            }
            catch (Exception ex)
            {
                MessageBox.Show(_mainViewWindow, UiLanguageResourceManager.ResourceManager.GetString("IntervalError") + Environment.NewLine + ex.Message + "-[" + ex.GetHashCode() + "]", UiLanguageResourceManager.ResourceManager.GetString("ErrorDialogTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 应用改变状态栏中间文字的操作
        /// </summary>
        private void ApplyChangeToCenterTextOfStatusBar()
        {
            try
            {
                // Only the center text is refreshed here, and unlike the left text it has no
                // timer, so it stays until the next change.
                CenterMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusCenterText).Equals(_model.StatusCenterText) ? "" : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusCenterText);
            }
            catch (Exception ex)
            {
                MessageBox.Show(_mainViewWindow, UiLanguageResourceManager.ResourceManager.GetString("IntervalError") + Environment.NewLine + ex.Message + "-[" + ex.GetHashCode() + "]", UiLanguageResourceManager.ResourceManager.GetString("ErrorDialogTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
