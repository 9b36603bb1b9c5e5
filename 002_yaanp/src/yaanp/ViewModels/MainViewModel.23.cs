/*
 * Exposes the main window's bindable state as properties: brushes for buttons and the status bar,
 * the status-bar texts, the language choice, the title pieces, backstage visibility, and layout
 * and font values. Most setters store a backing field and raise a Caliburn.Micro change
 * notification so bound views refresh. The document name and dirty flag live on _model instead,
 * and their setters also notify AppTitleCurrentDocumentName because that title is built from both.
 * The language setters close the backstage, call ChangeLanguage and, when _isChangeStatusText is
 * set, refresh the left status-bar text.
 */
using Caliburn.Micro;
using System;
using System.Windows.Media;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// A new brush is built from the Const colour on every read, so nothing is cached here.
        /// </summary>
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
        /// Parses the accent setting's ImgFileNameWithoutExtName string as a colour, so that string
        /// must be in a form ColorConverter accepts, such as a named colour or hex value. Each
        /// channel is then lightened by 20 and capped at 255.
        /// </summary>
        public SolidColorBrush AccentDisabledBkBrush
        {
            get
            {
                // These starting values are overwritten before use.
                int r = 255; int g = 255; int b = 255;
                Color c = (Color)ColorConverter.ConvertFromString(Models.AppData.AppSettings.AccentColor.ImgFileNameWithoutExtName);
                // The sum is kept in an int and clamped before the byte cast, because the cast
                // would otherwise wrap around. For example, accent #F0A000 gives R = 240 + 20 =
                // 260, clamped to 255; G = 180; B = 20.
                r = c.R + 20; if (r > 255) r = 255;
                g = c.G + 20; if (g > 255) g = 255;
                b = c.B + 20; if (b > 255) b = 255;
                return new SolidColorBrush(Color.FromRgb((byte)r, (byte)g, (byte)b));
            }
        }

        /// <summary>
        /// The getter recomputes the brush from the current theme on every read while _model is
        /// non-null. This overwrites whatever the setter stored, except for themes that no case
        /// matches, which keep the previous field value.
        /// </summary>
        public Brush StatusBarBkgColor
        {
            get
            {
                if (_model != null)
                {
                    // The nested switches each handle only themes missed by the outer one, so
                    // together they act as a single switch over AppTheme.
                    switch (Models.AppData.AppSettings.AppTheme)
                    {
                        case Models.UiTheme.FluentLight:
                        case Models.UiTheme.FluentDark:
                            _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(0, 133, 176));
                            break;
                        default:
                            switch (Models.AppData.AppSettings.AppTheme)
                            {
                                case Models.UiTheme.Windows7:
                                    _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(152, 180, 208));
                                    break;
                                case Models.UiTheme.Material:
                                    _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(0, 188, 212));
                                    break;
                                default:
                                    switch (Models.AppData.AppSettings.AppTheme)
                                    {
                                        case Models.UiTheme.Office2016Red:
                                            _statusBarBkgColor = new SolidColorBrush(Const.AccentColorRed);
                                            break;
                                        case Models.UiTheme.Office2016Green:
                                            _statusBarBkgColor = new SolidColorBrush(Const.AccentColorGreen);
                                            break;
                                        case Models.UiTheme.GreenLight:
                                        case Models.UiTheme.GreenDark:
                                            _statusBarBkgColor = new SolidColorBrush(Const.AccentColorLightGreen);
                                            break;
                                        case Models.UiTheme.Office2016Purple:
                                            _statusBarBkgColor = new SolidColorBrush(Const.AccentColorPurple);
                                            break;
                                        case Models.UiTheme.Office2016Blue:
                                            _statusBarBkgColor = new SolidColorBrush(Const.AccentColorBlue);
                                            break;
                                        case Models.UiTheme.Office2016Ocean:
                                            _statusBarBkgColor = new SolidColorBrush(Const.AccentColorOcean);
                                            break;
                                    }

                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    // With no model yet, a fixed blue is used regardless of theme.
                    _statusBarBkgColor = new SolidColorBrush(Color.FromRgb(0, 97, 196));
                }

                return _statusBarBkgColor;
            }

            // The stored value survives the next read only if _model is null or the theme falls
            // through every case.
            set
            {
                _statusBarBkgColor = value;
                NotifyOfPropertyChange(() => StatusBarBkgColor);
            }
        }

        public string LeftMessageTextOfStatusBar
        {
            get
            {
                return _leftMessageTextOfStatusBar;
            }

            set
            {
                _leftMessageTextOfStatusBar = value;
                NotifyOfPropertyChange(() => LeftMessageTextOfStatusBar);
            }
        }

        public string CenterMessageTextOfStatusBar
        {
            get
            {
                return _centerMessageTextOfStatusBar;
            }

            set
            {
                _centerMessageTextOfStatusBar = value;
                NotifyOfPropertyChange(() => CenterMessageTextOfStatusBar);
            }
        }

        public string VersionMessageTextOfStatusBar
        {
            get
            {
                return _versionMessageTextOfStatusBar;
            }

            set
            {
                _versionMessageTextOfStatusBar = value;
                NotifyOfPropertyChange(() => VersionMessageTextOfStatusBar);
            }
        }

        /// <summary>
        /// Checking the box switches the model language and reapplies UI text before the field is
        /// stored. Unchecking only stores false, so the other radio button's setter is what changes
        /// language.
        /// </summary>
        public bool IsRadioButtonLanguageEnglishChecked
        {
            get
            {
                return _isRadioButtonLanguageEnglishChecked;
            }

            set
            {
                if(value)
                {
                    IsBackstageOpen = false;
                    _model.SetLanguage(Language.ENGLISH);
                    ChangeLanguage();
                }

                _isRadioButtonLanguageEnglishChecked = value;

                if (_isChangeStatusText)
                {
                    ApplyChangeToLeftTextOfStatusBar();
                }
                NotifyOfPropertyChange(() => IsRadioButtonLanguageEnglishChecked);
            }
        }

        /// <summary>
        /// Mirrors the English setter, with Language.CHINESE passed to the model.
        /// </summary>
        public bool IsRadioButtonLanguageChineseChecked
        {
            get
            {
                return _isRadioButtonLanguageChineseChecked;
            }

            set
            {
                if (value)
                {
                    IsBackstageOpen = false;
                    _model.SetLanguage(Language.CHINESE);
                    ChangeLanguage();
                }

                _isRadioButtonLanguageChineseChecked = value;
                
                if (_isChangeStatusText)
                {
                    ApplyChangeToLeftTextOfStatusBar();
                }
                NotifyOfPropertyChange(() => IsRadioButtonLanguageChineseChecked);
            }
        }
        
        /// <summary>
        /// Unlike the radio setters, this does not call _model.SetLanguage. It runs ChangeLanguage
        /// on every assignment, even when the value is unchanged.
        /// </summary>
        public int SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }

            set
            {
                _selectedLanguage = value;
                IsBackstageOpen = false;
                ChangeLanguage();
                if (_isChangeStatusText)
                {
                    ApplyChangeToLeftTextOfStatusBar();
                }
                NotifyOfPropertyChange(() => SelectedLanguage);
            }
        }

        /// <summary>
        /// Built from the running version followed by Const.Must, and recomputed on each read.
        /// </summary>
        public string AppTitle
        {
            get
            {
                return (YaanpNET.Instance.Version.ToString() + Const.Must);
            }
        }

        /// <summary>
        /// Appends the asterisk constant while the document is dirty, so a dirty "notes" reads as
        /// "notes" plus that marker. It depends on the Dirty and CurrentDocumentName setters to
        /// raise its change notification.
        /// </summary>
        public string AppTitleCurrentDocumentName
        {
            get
            {
                string name = CurrentDocumentName;

                if(Dirty)
                {
                    name += Const.StardardAsterisk;
                }

                return name;
            }
        }

        /// <summary>
        /// Reads and writes go straight to _model, so this needs a non-null model.
        /// </summary>
        public string CurrentDocumentName
        {
            get
            {
                return _model.CurrentDocumentName;
            }

            set
            {
                _model.CurrentDocumentName = value;
                NotifyOfPropertyChange(() => CurrentDocumentName);
                NotifyOfPropertyChange(() => AppTitleCurrentDocumentName);
            }
        }

        /// <summary>
        /// Also notifies the title, so the dirty marker appears or disappears as soon as the flag
        /// changes.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _model.Dirty;
            }

            set
            {
                _model.Dirty = value;
                NotifyOfPropertyChange(() => Dirty);
                NotifyOfPropertyChange(() => AppTitleCurrentDocumentName);
            }
        }

        /// <summary>
        /// This passes through to the model without raising a notification, so bindings to it are
        /// not refreshed when it changes.
        /// </summary>
        public bool ModelDirty
        {
            get
            {
                return _model.ModelDirty;
            }

            set
            {
                _model.ModelDirty = value;
            }
        }

        /// <summary>
        /// Closed by the language setters after a language is picked.
        /// </summary>
        public bool IsBackstageOpen 
        { 
            get 
            { 
                return _isBackstageOpen; 
            }
            set
            {
                _isBackstageOpen = value;

                NotifyOfPropertyChange(() => IsBackstageOpen);
            } 
        }

        /// <summary>
        /// Negative values such as -1 are still stored, but no notification is raised, so bound
        /// views are not told about the change.
        /// </summary>
        public int CurrentSelectedIndex
        {
            get
            {
                return _currentSelectedIndex;
            }

            set
            {
                _currentSelectedIndex = value;

                if(_currentSelectedIndex >= 0)
                {
                    NotifyOfPropertyChange(() => CurrentSelectedIndex); 
                }
            }
        }

        /// <summary>
        /// This and the font properties below are plain store-and-notify properties with no
        /// validation of the value.
        /// </summary>
        public int InfoPaneWidth
        {
            get
            {
                return _infoPaneWidth;
            }

            set
            {
                _infoPaneWidth = value;
                NotifyOfPropertyChange(() => InfoPaneWidth); 
            }
        }

        public string DefaultFontFamily
        {
            get
            {
                return _defaultFontFamily;
            }

            set
            {
                _defaultFontFamily = value;
                NotifyOfPropertyChange(() => DefaultFontFamily);
            }
        }

        public double DefaultFontSize
        {
            get
            {
                return _defaultFontSize;
            }

            set
            {
                _defaultFontSize = value;
                NotifyOfPropertyChange(() => DefaultFontSize);
            }
        }


    }
}
