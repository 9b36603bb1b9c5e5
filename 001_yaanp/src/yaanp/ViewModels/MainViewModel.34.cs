/*
 * Part of the main view model that sets up the runtime environment, switches UI themes and handles
 * the main ribbon view's lifecycle. SetOtherRunEnv builds a fresh MainModel, loads language
 * settings, fills the user and window fields according to the license check, and picks a default
 * font and Telerik localization manager from the thread culture. Each theme setter writes
 * StyleManager.ApplicationTheme and records the choice on that model, so SetOtherRunEnv must run
 * before any of them. OnViewLoaded captures the ribbon into _ribbonViewMain and restores the menu
 * layout; ButtonShortcutsHelp depends on that field. OnDeactivateAsync captures the ribbon again
 * and saves the layout when closing.
 */
using LicenseHelper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Caliburn.Micro;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.Views;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 系统当前可以使用的字体集合.
        /// </summary>
        public List<System.Windows.Media.FontFamily> FontFamilies
        {
            get
            {
                // The list is loaded lazily on first read. If loading throws, the field stays null
                // and the getter returns null, so the next read tries again. SetOtherRunEnv fills
                // the same field up front, so after it runs this check is normally skipped.
                if (_fontFamilies == null)
                {
                    try
                    {
                        _fontFamilies = UiUtilities.UiUtilities.GetSystemFontFamilies();
                    }
                    catch (Exception)
                    {
                        _fontFamilies = null;
                    }
                }
                return _fontFamilies;
            }
        }

        /// <summary>
        /// set office2016 red theme.
        /// </summary>        
        public void SetThemeOffice2016Red()
        {
            // Every theme setter follows the same order: application theme, then palette, then
            // button foreground, then disabling the Windows theme, and last recording the choice
            // on the model (CurrentUiTheme).
            StyleManager.ApplicationTheme = new Office2016Theme();

            // for red toolbar theme
            Office2016Palette.Palette.AccentColor = Const.AccentColorRed;
            // Only the accent colours are changed. The purple setter writes the same four palette
            // properties, so switching between the two Office2016 variants replaces every accent
            // set here.
            Office2016Palette.Palette.AccentMouseOverColor = Const.AccentMouseOverColorRed;
            Office2016Palette.Palette.AccentPressedColor = Const.AccentPressedColorRed;
            Office2016Palette.Palette.AccentFocusedColor = Const.AccentFocusedColorRed;
            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.Office2016Red;
        }

        /// <summary>
        /// set office2016 purple theme
        /// </summary>
        public void SetThemeOffice2016Purple()
        {
            StyleManager.ApplicationTheme = new Office2016Theme();

            Office2016Palette.Palette.AccentColor = Const.AccentColorPurple;
            Office2016Palette.Palette.AccentMouseOverColor = Const.AccentMouseOverColorPurple;
            Office2016Palette.Palette.AccentPressedColor = Const.AccentPressedColorPurple;
            Office2016Palette.Palette.AccentFocusedColor = Const.AccentFocusedColorPurple;
            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.Office2016Purple;
        }

        /// <summary>
        /// Set material theme
        /// </summary>
        public void SetThemeMaterial()
        {
            // Material sets no palette. Only the theme object and the button foreground change.
            StyleManager.ApplicationTheme = new MaterialTheme();

            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.Material;
        }

        /// <summary>
        /// Set Fluent theme.
        /// </summary>
        public void SetThemeFluentLight()
        {
            StyleManager.ApplicationTheme = new FluentTheme();
            // The preset is loaded after the theme object is assigned. FluentLight and GreenLight
            // pair a light preset with a black button foreground, while the dark variants use
            // white.
            FluentPalette.LoadPreset(FluentPalette.ColorVariation.Light);

            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.FluentLight;
        }

        /// <summary>
        /// set fluent dark
        /// </summary>
        public void SetThemeFluentDark()
        {
            StyleManager.ApplicationTheme = new FluentTheme();
            FluentPalette.LoadPreset(FluentPalette.ColorVariation.Dark);

            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.FluentDark;
        }

        /// <summary>
        /// Set green light theme.
        /// </summary>
        public void SetThemeGreenLight()
        {
            StyleManager.ApplicationTheme = new Telerik.Windows.Controls.GreenTheme();
            Telerik.Windows.Controls.GreenPalette.LoadPreset(Telerik.Windows.Controls.GreenPalette.ColorVariation.Light);

            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.GreenLight;
        }

        /// <summary>
        /// Set green dark theme.
        /// </summary>
        public void SetThemeGreenDark()
        {
            StyleManager.ApplicationTheme = new Telerik.Windows.Controls.GreenTheme();
            Telerik.Windows.Controls.GreenPalette.LoadPreset(Telerik.Windows.Controls.GreenPalette.ColorVariation.Dark);

            AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);

            RadRibbonWindow.IsWindowsThemeEnabled = false;

            _model.CurrentUiTheme = UiTheme.GreenDark;
        }

        /// <summary>
        /// set theme default
        /// </summary>
        public void SetTheme(bool advTheme)
        {
            if (advTheme)
            {
                // With advTheme true, the OS version decides between Office2016 and Windows7.
                // Version.CompareTo compares major, minor and build in turn: a system reporting
                // 6.1.7601 compares lower than 10.0.14393 and falls to the Windows7 branch, while
                // 10.0.19045 compares higher and gets Office2016 with accent colours left
                // unchanged.
                Version currentWindowsVersion = Environment.OSVersion.Version;

                Version windows10Version = new Version("10.0.14393");

                // _windowsVersion is cleared on every advanced call, before either branch runs.
                _windowsVersion = null;

                if (currentWindowsVersion.CompareTo(windows10Version) >= 0)
                {
                    StyleManager.ApplicationTheme = new Office2016Theme();
                    AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
                    RadRibbonWindow.IsWindowsThemeEnabled = false;
                    _model.CurrentUiTheme = UiTheme.Office2016Blue;
                }
                else
                {
                    StyleManager.ApplicationTheme = new Windows7Theme();
                    AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);
                    RadRibbonWindow.IsWindowsThemeEnabled = false;
                    _model.CurrentUiTheme = UiTheme.Windows7;

                    // Only in this fallback branch are two localized resource strings read and
                    // shown as an information desktop alert. This tells the user that the
                    // requested Office2016 look was replaced by Windows7.
                    string message1 = Application.Current.Resources["故障恢复"].ToString();
                    string message2 = Application.Current.Resources["故障恢复1"].ToString();

                    UiUtilities.UiUtilities.ShowDesktopAlert(message1, message2, 9000,
                        (string)Application.Current.FindResource("InformationMessageTitle"),
                        MessageLevel.Information, true, true, null, _popAlterInfoPosition);
                }
            }
            else
            {
                // With advTheme false, the result is the same Windows7 setup as the fallback
                // above, but no alert is shown.
                StyleManager.ApplicationTheme = new Windows7Theme();
                AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);
                RadRibbonWindow.IsWindowsThemeEnabled = false;
                _model.CurrentUiTheme = UiTheme.Windows7;
            }
        }

        /// <summary>
        /// 设置当前语言和样式
        /// </summary>
        /// <returns>设置是否成功.</returns>
        public bool SetOtherRunEnv()
        {
            // The flag is kept false while the license branch rewrites the user and window fields,
            // and is set back to true before the font work starts.
            _isChangeStatusText = false;

            // A new model is built on every call, so theme and window values held by the previous
            // instance are dropped. The theme setters record the theme on this instance.
            _model = new MainModel();

            // The value returned by LoadLangSettings is the method's only result. The license,
            // font and culture steps after it never change what is returned.
            var result = LoadLangSettings();

            ApplyNoneUiLangString();

            string validationErrors;
            // A valid license marks the user as licensed, hides the license button and fills the
            // user name, the four window coordinates, _expireDate, _serial and _versionString.
            // Otherwise the license button is shown, the free user name resource is used, and only
            // RectWindowY is set. The other coordinates keep whatever defaults the new MainModel
            // gives them.
            if (LicenseHelper.LicenseOperator.IsLicenseValidate(out validationErrors))
            {
                IsFree = false;

                try
                {
                    _userName = (string)Environment.UserName.Clone();
                }
                catch (Exception)
                {
                    _userName = Application.Current.Resources["admin"].ToString();
                }

                // If the user name is null or empty, the admin resource string is used in its
                // place, the same value used when reading the name throws.
                if (_userName == null || _userName.Length <= 0)
                {
                    _userName = Application.Current.Resources["admin"].ToString();
                }

                try
                {
                    // Each coordinate is parsed from Environment.UserName by Convert.ToInt32. Any
                    // exception, such as a FormatException when the name is not numeric, makes the
                    // catch store the fixed fallback: 18 for the X values and 2 for the Y values.
                    int mainWindowX = Convert.ToInt32(Environment.UserName.Clone());
                    _model.MainWindowX = mainWindowX;
                }
                catch (Exception)
                {
                    _model.MainWindowX = 18;
                }

                try
                {
                    int mainWindowY = Convert.ToInt32(Environment.UserName.Clone());
                    _model.MainWindowY = mainWindowY;
                }
                catch (Exception)
                {
                    _model.MainWindowY = 2;
                }

                try
                {
                    int rectWindowX = Convert.ToInt32(Environment.UserName.Clone());
                    _model.RectWindowX = rectWindowX;
                }
                catch (Exception)
                {
                    _model.RectWindowX = 18;
                }

                try
                {
                    int rectWindowY = Convert.ToInt32(Environment.UserName.Clone());
                    _model.RectWindowY = rectWindowY;
                }
                catch (Exception)
                {
                    _model.RectWindowY = 2;
                }

                _expireDate = DateTime.Now;

                // The serial is taken from the machine's user domain name, and the expiry date is
                // set to the current local time.
                _serial = (string)Environment.UserDomainName.Clone();

                _versionString = (string)Application.Current.Resources["Version"];

                IsShowLicenseButton = false;
            }
            else
            {
                IsShowLicenseButton = true;
                IsFree = true;

                _userName = Application.Current.Resources["FreeUserName"].ToString();

                _model.RectWindowY = 2;
            }

            _isChangeStatusText = true;

            try
            {
                // The font list is loaded here even if FontFamilies has already loaded it. This
                // replaces any earlier list, and a throw leaves the field null.
                _fontFamilies = UiUtilities.UiUtilities.GetSystemFontFamilies();
            }
            catch (Exception)
            {
                _fontFamilies = null;
            }

            // The culture name is lowercased before comparing, so both "zh-CN" and "zh-cn" match.
            // zh-cn prefers MainFontZhCn and other cultures prefer MainFontEn. In both cases
            // MainFontZh is the fallback when the preferred font is not installed.
            if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == "zh-cn")
            {
                if (UiUtilities.UiUtilities.IsFontInstalled((string)Application.Current.Resources["MainFontZhCn"]))
                {
                    DefaultFontFamily = (string)Application.Current.Resources["MainFontZhCn"];
                }
                else
                {
                    DefaultFontFamily = (string)Application.Current.Resources["MainFontZh"];
                }
            }
            else
            {
                if (UiUtilities.UiUtilities.IsFontInstalled((string)Application.Current.Resources["MainFontEn"]))
                {
                    DefaultFontFamily = (string)Application.Current.Resources["MainFontEn"];
                }
                else
                {
                    DefaultFontFamily = (string)Application.Current.Resources["MainFontZh"];
                }
            }

            // Only zh-cn and zh-tw replace LocalizationManager.Manager, and zh-tw gets the
            // ZhhkLocalizationManager. Any other culture leaves the manager that was already set.
            if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == "zh-cn")
            {
                LocalizationManager.Manager = new ZhcnLocalizationManager();
            }

            if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == "zh-tw")
            {
                LocalizationManager.Manager = new ZhhkLocalizationManager();
            }

            return result;
        }

        public override System.Threading.Tasks.Task<bool> CanCloseAsync(System.Threading.CancellationToken cancellationToken = default)
        {
            // Closing is never vetoed. Caliburn.Micro always receives true from this check.
            return System.Threading.Tasks.Task.FromResult(true);
        }

        protected override System.Threading.Tasks.Task OnDeactivateAsync(bool canClose, System.Threading.CancellationToken cancellationToken)
        {
            MainView view = null;

            // Work is done only when the screen is really closing. In every case the base
            // deactivation is still returned at the end.
            if (canClose == true)
            {
                // GetView(null) returns the view attached for the default context. If the cast or
                // the Ribbon read fails, a warning alert is shown, _ribbonViewMain keeps its
                // earlier value, and the layout save below still runs with the same view.
                view = (MainView)GetView(null);

                try
                {
                    _ribbonViewMain = (RadRibbonView)view.Ribbon;
                }
                catch (Exception)
                {
                    UiUtilities.UiUtilities.ShowDesktopAlert((string)Application.Current.Resources["WarningMessageTitle"],
                    (string)Application.Current.Resources["MainViewRibbonException"],
                    9000, (string)Application.Current.FindResource("WarningMessageTitle"),
                    MessageLevel.Warning, true, true, null, _popAlterInfoPosition);
                }

                try
                {
                    // A failed save is reported with a fixed English warning, so closing continues
                    // even if the layout was not written.
                    SaveMainViewMenuLayout(view);
                }
                catch (Exception)
                {
                    UiUtilities.UiUtilities.ShowDesktopAlert("Warning", "The menu layout could not be saved.", 9000, "Menu layout", MessageLevel.Warning, true, true, null, _popAlterInfoPosition);
                }
            }

            return base.OnDeactivateAsync(canClose, cancellationToken);
        }

        /// <summary>
        /// 上下文菜单.
        /// </summary>
        public object PaneProperitiesContextMenuTemplate
        {
            get
            {
                // This and the two context menu template getters below always return null, so
                // anything bound to them gets no template.
                return null;
            }
        }

        /// <summary>
        /// 上下文菜单.
        /// </summary>
        public object PaneElementsContextMenuTemplate
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 上下文菜单.
        /// </summary>
        public object PaneMessageContextMenuTemplate
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 能否显示指定的窗口.
        /// </summary>
        /// <returns>答案.</returns>
        public bool CanButtonShortcutsHelp()
        {
            // Caliburn.Micro pairs a Can-prefixed method with the action of the same name as its
            // guard. Returning true keeps ButtonShortcutsHelp always enabled.
            return true;
        }

        /// <summary>
        /// 显示指定的窗口.
        /// </summary>
        public void ButtonShortcutsHelp()
        {
            // This method needs _ribbonViewMain to be already assigned by OnViewLoaded or
            // OnDeactivateAsync, because it dereferences the field directly.
            _ribbonViewMain.IsBackstageOpen = true;
            // This opens the backstage item at position 5, the shortcut keys page, so reordering the
            // backstage items changes which page opens.
            _ribbonViewMain.Backstage.SelectedIndex = 5;
        }

        /// <summary>
        /// 能否显示帮助文档.
        /// </summary>
        /// <returns>答案.</returns>
        public bool CanHelpRequested()
        {
            return true;
        }

        /// <summary>
        /// 显示帮助文档.
        /// </summary>
        public void HelpRequested()
        {
            System.Diagnostics.Process.Start("");
        }

        /// <summary>
        /// on view loaded.
        /// </summary>
        /// <param name="view">view to load</param>
        protected override void OnViewLoaded(object view)
        {
            // The Windows theme is turned off again when the view loads, the same setting every
            // theme setter applies.
            RadRibbonWindow.IsWindowsThemeEnabled = false;

            try
            {
                // The ribbon is captured before the layout is restored, so the shortcuts page and
                // the save on close can use it later. A failed cast shows a localized warning
                // alert, and loading goes on.
                _ribbonViewMain = (RadRibbonView)((MainView)view).Ribbon;
            }
            catch (Exception)
            {
                UiUtilities.UiUtilities.ShowDesktopAlert((string)Application.Current.Resources["WarningMessageTitle"],
                (string)Application.Current.Resources["MainViewRibbonException"],
                9000, (string)Application.Current.FindResource("WarningMessageTitle"),
                MessageLevel.Warning, true, true, null, _popAlterInfoPosition);
            }

            // The control mode is switched before the saved menu layout is applied to the view. A
            // layout restore failure only produces a fixed English warning.
            ChangeControlMode(false);
            try
            {
                ResetMainViewMenuLayout((MainView)view);
            }
            catch (Exception)
            {
                UiUtilities.UiUtilities.ShowDesktopAlert("Warning", "The menu layout could not be restored.", 9000, "Menu layout", MessageLevel.Warning, true, true, null, _popAlterInfoPosition);
            }

            base.OnViewLoaded(view);

            // The login step is the last one and runs only after the base view-loaded handling has
            // finished.
            tryShowLogin(this);
        }

    }
}
