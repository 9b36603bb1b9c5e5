/*
 * Exposes the main window's colors and brushes, status-bar texts, language choice and one saved
 * setting as bindable properties of the main view model. The three theme-dependent getters read
 * the current UI theme from _model, or use a fixed fallback theme while _model is null. They build
 * a new color or brush on every read, so a value passed to their setters lasts only until the next
 * get. Setters return early on an unchanged value, store it, then raise a Caliburn.Micro change
 * notification so the view rebinds. The language setters also reapply the language, refresh the
 * status-bar texts when _isChangeStatusText is set, and close the backstage.
 */
namespace yaanp.ViewModels
{
    using Caliburn.Micro;
    #region Using Directives

    using AnpLib;
    using Const = yaanp.Const;
    using Common.Settings;
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Models;
    using Resources = yaanp.Properties.Resources;
    using Telerik.Windows;

    #endregion

    /// <summary>
    /// The main view model of the application.
    /// </summary>
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Accent color picked from the current theme, with alpha taken from
        /// Const.AlphaOfAccentColor so every theme shares the same transparency.
        /// </summary>
        public Color ColorOfAccentBrush
        {
            // The stored value is overwritten by the getter, which always recomputes the color
            // from the theme.
            set { _colorOfAccentBrush = value; NotifyOfPropertyChange(() => ColorOfAccentBrush); }
            get
            {
                // Ocean is the fallback while no model exists. Ocean has no case of its own below,
                // so it ends in the default branch and yields R=0, G=124, B=173.
                var theme = UiTheme.Office2016Ocean;
                if (_model != null)
                {
                    theme = _model.CurrentUiTheme;
                }
                switch (theme)
                {
                        case UiTheme.Office2016Blue:
                        _colorOfAccentBrush = new Color
                        {
                            R = 43,
                            G = 87,
                            B = 154,
                            A = Const.AlphaOfAccentColor
                        };
                        break;
                        case UiTheme.Office2016Purple:
                        _colorOfAccentBrush = new Color
                        {
                            R = 126,
                            G = 69,
                            B = 164,
                            A = Const.AlphaOfAccentColor
                        };
                        break;
                        case UiTheme.Office2016Red:
                        _colorOfAccentBrush = new Color
                        {
                            R = 179,
                            G = 70,
                            B = 23,
                            A = Const.AlphaOfAccentColor
                        };
                        break;
                        case UiTheme.Office2016Green:
                        _colorOfAccentBrush = new Color
                        {
                            R = 52,
                            G = 133,
                            B = 51,
                            A = Const.AlphaOfAccentColor
                        };
                        break;
                        // Covers Office2016Ocean and every theme not listed above.
                        default:
                        _colorOfAccentBrush = new Color
                        {
                            R = 0,
                            G = 124,
                            B = 173,
                            A = Const.AlphaOfAccentColor
                        };
                        break;
                }

                return _colorOfAccentBrush;
            }
        }

        /// <summary>
        /// Main accent brush for the current theme, built as a new SolidColorBrush from the
        /// matching Const accent color on every read.
        /// </summary>
        public Brush AccentBrushMain
        {
            set
            {
                if (value == _accentBrushMain)
                    return;

                _accentBrushMain = value;

                NotifyOfPropertyChange(() => AccentBrushMain);
            }
            get
            {
                // With no model this falls back to Ocean, which reaches the default branch and
                // gives Const.AccentColorOcean.
                var theme = UiTheme.Office2016Ocean;
                if (_model != null)
                {
                    theme = _model.CurrentUiTheme;
                }

                switch (theme)
                {
                        case UiTheme.Office2016Blue:
                        _accentBrushMain = new SolidColorBrush(Const.AccentColorBlue);
                        break;
                        case UiTheme.Office2016Purple:
                        _accentBrushMain = new SolidColorBrush(Const.AccentColorPurple);
                        break;
                        case UiTheme.Office2016Red:
                        _accentBrushMain = new SolidColorBrush(Const.AccentColorRed);
                        break;
                        case UiTheme.Office2016Green:
                        _accentBrushMain = new SolidColorBrush(Const.AccentColorGreen);
                        break;
                    default:
                        _accentBrushMain = new SolidColorBrush(Const.AccentColorOcean);
                        break;
                }

                return _accentBrushMain;
            }
        }

        /// <summary>
        /// Uses the Telerik Office2016 palette directly rather than the model's theme, and returns
        /// a new brush on every read.
        /// </summary>
        public SolidColorBrush AccentMouseOverBkBrush => new SolidColorBrush(Telerik.Windows.Controls.Office2016Palette.Palette.AccentMouseOverColor);

        /// <summary>
        /// Fixed colors from Const, not tied to the theme. Each read returns a new brush and none
        /// of these raise change notifications.
        /// </summary>
        public SolidColorBrush SortIndexModeButtonCheckedColor
        {
            get
            {
                return new SolidColorBrush(Const.SortIndexModeButtonCheckedColor);
            }
        }

        public SolidColorBrush ReviewButtonCheckedBkBrush
        {
            get
            {
                return new SolidColorBrush(Const.NetworkReviewModeButtonCheckedColor);
            }
        }

        public SolidColorBrush ReviewButtonRadioboxMouseOverBkBrush
        {
            get
            {
                return new SolidColorBrush(Const.NetworkReviewRadioboxMouseOverColor);
            }
        }

        /// <summary>
        /// Lightens the Telerik Office2016 palette accent color by adding 20 to each channel,
        /// capped at 255 so the byte cast cannot wrap. For example, R=43 becomes 63, and R=250
        /// gives 270, which is capped to 255.
        /// </summary>
        public SolidColorBrush AccentDisabledBkBrush
        {
            get
            {
                var sum = Telerik.Windows.Controls.Office2016Palette.Palette.AccentColor.R + 20;
                if (sum > 255)
                {
                    sum = 255;
                }
                var g = Telerik.Windows.Controls.Office2016Palette.Palette.AccentColor.G + 20;
                if (g > 255)
                {
                    g = 255;
                }
                var b = Telerik.Windows.Controls.Office2016Palette.Palette.AccentColor.B + 20;
                if (b > 255)
                {
                    b = 255;
                }

                // Color.FromRgb makes the result fully opaque, whatever the palette color's alpha
                // is.
                return new SolidColorBrush(Color.FromRgb((byte)sum, (byte)g, (byte)b));
            }
        }
        /// <summary>
        /// Status bar background for the current theme. It covers more themes than the accent
        /// properties, including Windows7, the Fluent, Material and Green themes.
        /// </summary>
        public Brush StatusBarBkgColor
        {
            set
            {
                if (value == _statusBarBkgColor)
                    return;

                _statusBarBkgColor = value;

                NotifyOfPropertyChange(() => StatusBarBkgColor);
            }
            get
            {
                // Unlike the accent getters, the fallback with no model is GreenDark, so the
                // status bar shows Const.AccentColorGreen before a model is set.
                var theme = UiTheme.GreenDark;                
                if (_model != null)
                {
                    theme = _model.CurrentUiTheme;
                }
                switch (theme)
                {
                        case UiTheme.Office2016Blue:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorBlue);
                        break;
                        case UiTheme.Office2016Purple:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorPurple);
                        break;
                        case UiTheme.Office2016Red:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorRed);
                        break;
                        case UiTheme.Office2016Green:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorGreen);
                        break;
                        case UiTheme.Office2016Ocean:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorOcean);
                        break;
                        case UiTheme.Windows7:
                        _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(152, 180, 208));
                        break;
                        case UiTheme.FluentDark:
                        _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(0, 133, 176));
                        break;
                        case UiTheme.FluentLight:
                        _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(0, 133, 176));
                        break;
                        case UiTheme.Material:
                        _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(0, 97, 196));
                        break;
                        case UiTheme.GreenLight:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorGreen);
                        break;
                        case UiTheme.GreenDark:
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorGreen);
                        break;
                    // Reached only for themes not listed above, which then get the Ocean accent.
                    default:                                             
                        _statusBarBkgColor = new SolidColorBrush(Const.AccentColorOcean);
                        break;                       
                }

                return _statusBarBkgColor;
            }
        }

        /// <summary>
        /// The three status-bar texts are plain notifying properties. The language setters refresh
        /// the left and center texts through ApplyChangeToLeftTextOfStatusBar and
        /// ApplyChangeToCenterTextOfStatusBar.
        /// </summary>
        public string LeftMessageTextOfStatusBar
        {
            set
            {
                if (value == _leftMessageTextOfStatusBar)
                    return;

                _leftMessageTextOfStatusBar = value;

                NotifyOfPropertyChange(() => LeftMessageTextOfStatusBar);
            }
            get { return _leftMessageTextOfStatusBar; }
        }

        public string CenterMessageTextOfStatusBar
        {
            set
            {
                if (value == _centerMessageTextOfStatusBar)
                    return;

                _centerMessageTextOfStatusBar = value;

                NotifyOfPropertyChange(() => CenterMessageTextOfStatusBar);
            }
            get { return _centerMessageTextOfStatusBar; }
        }

        public string VersionMessageTextOfStatusBar
        {
            set
            {
                if (value == _versionMessageTextOfStatusBar)
                    return;

                _versionMessageTextOfStatusBar = value;

                NotifyOfPropertyChange(() => VersionMessageTextOfStatusBar);
            }
            get { return _versionMessageTextOfStatusBar; }
        }

        /// <summary>
        /// Checking this radio button selects language 1 and applies it at once.
        /// </summary>
        public bool IsRadioButtonLanguageEnglishChecked
        {
            set
            {
                if (value == _isRadioButtonLanguageEnglishChecked)
                    return;

                _isRadioButtonLanguageEnglishChecked = value;
                // The checked button is the language that ChangeLanguage applies.
                if (value) _selectedLanguage = 1;

                NotifyOfPropertyChange(() => IsRadioButtonLanguageEnglishChecked);

                // Runs whether the button was checked or unchecked.
                ChangeLanguage();

                // Status-bar texts are re-read in the new language only when _isChangeStatusText
                // allows it.
                if (_isChangeStatusText)
                {
                    ApplyChangeToLeftTextOfStatusBar();
                    ApplyChangeToCenterTextOfStatusBar();
                }
                // Closing the backstage returns the user to the main view after a language pick.
                IsBackstageOpen = false;
            }
            get { return _isRadioButtonLanguageEnglishChecked; }
        }

        /// <summary>
        /// Chinese counterpart of the English button: checking it selects language 0. It follows
        /// the same apply, refresh and close sequence.
        /// </summary>
        public bool IsRadioButtonLanguageChineseChecked
        {
            set
            {
                if (value == _isRadioButtonLanguageChineseChecked)
                    return;

                _isRadioButtonLanguageChineseChecked = value;
                // Only a checked value changes _selectedLanguage. An unchecked value leaves it as
                // it was but still re-runs ChangeLanguage.
                if (value) _selectedLanguage = 0;

                NotifyOfPropertyChange(() => IsRadioButtonLanguageChineseChecked);

                ChangeLanguage();

                if (_isChangeStatusText)
                {
                    ApplyChangeToLeftTextOfStatusBar();
                    ApplyChangeToCenterTextOfStatusBar();
                }
                IsBackstageOpen = false;
            }
            get { return _isRadioButtonLanguageChineseChecked; }
        }

        /// <summary>
        /// Index-based language choice (0 for Chinese, 1 for English, as the radio setters assign).
        /// Unlike the radio setters, it notifies only for itself and leaves both radio flags
        /// unchanged.
        /// </summary>
        public int SelectedLanguage
        {
            set
            {                
                if (value == _selectedLanguage)
                    return;

                _selectedLanguage = value;

                NotifyOfPropertyChange(() => SelectedLanguage);

                ChangeLanguage();

                if (_isChangeStatusText)
                {
                    ApplyChangeToLeftTextOfStatusBar();
                    ApplyChangeToCenterTextOfStatusBar();
                }
                IsBackstageOpen = false;
            }
            get
            {
                return _selectedLanguage;
            }
        }
        
        /// <summary>
        /// Window title text with an unsaved-changes marker. A dirty document named Doc1 shows as
        /// "Doc1 *", and a clean one as "Doc1".
        /// </summary>
        public string AppTitleCurrentDocumentName
        {
            get
            {
                if (Dirty)
                {
                    return $"{CurrentDocumentName} *";
                }
                else
                {
                    return CurrentDocumentName;
                }
            }
        }

        /// <summary>
        /// Saves the flag to the settings file as "True" or "False" as soon as it changes.
        /// </summary>
        public bool ConfirmBeforeMultiConnection
        {
            set
            {
                if (value == _confirmBeforeMultiConnection)
                    return;

                // The field is updated before saving, so the in-memory value stays changed even if
                // writing the settings fails.
                _confirmBeforeMultiConnection = value;

                try
                {
                    // The settings path comes from Application.Current.Properties. If the key is
                    // missing, ToString on null throws, and the catch below handles it like any
                    // other save failure.
                    var s = new Settings(Application.Current.Properties[Keys.SettingPaths].ToString());
                    s.SetValueByKey(Keys.ConfirmBeforeMultiConnection, _confirmBeforeMultiConnection.ToString());
                }
                catch (Exception)
                {
                    var title = Resources.ResourceManager.GetString(Keys.Title).ToString();
                    var txt = Resources.ResourceManager.GetString(Keys.Txt).ToString();
                    var saveSetting = Resources.ResourceManager.GetString(Keys.SaveSetting).ToString();
                    var cannotOpenMsg = Resources.ResourceManager.GetString(Keys.CannotOpenMsg).ToString();

                    // The message joins the save-setting and cannot-open texts with
                    // Const.DoubleLine, and the caption joins the title and text strings with a
                    // space.
                    MessageBox.Show(
                        string.Concat(saveSetting, Const.DoubleLine, cannotOpenMsg), $"{title} {txt}", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                }
                // Raised after both success and failure, so the bound control reflects the new
                // in-memory value either way.
                NotifyOfPropertyChange(() => ConfirmBeforeMultiConnection);
            }
            get { return _confirmBeforeMultiConnection; }
        }

        /// <summary>
        /// Read from application properties on every access, and not cached.
        /// </summary>
        public string AppTitle => Application.Current.Properties[Keys.ApplicationTitle].ToString();
    }
}
