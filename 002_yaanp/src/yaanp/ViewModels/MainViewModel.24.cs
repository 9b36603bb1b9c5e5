/*
 * Holds bindable properties of the main view model for the ribbon, default font, licence fields,
 * busy indicators, outline and theme. Each setter stores its backing field and raises a change
 * notice through NotifyOfPropertyChange, but several skip the notice when the value is unchanged.
 * The bold and italic flags also write the default font backing fields directly. The two theme
 * flags exclude each other: turning one on turns the other off, applies that theme, saves the
 * choice to the config file and offers a restart.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Common;
using Common.MagicNumber;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Media.Imaging;
using yaanp.Commands;
using yaanp.Common;
using yaanp.Controls;
using yaanp.Controls.Base;
using yaanp.EventArgses;
using yaanp.Scripts;
using yaanp.Ultilities;
using yaanp.Views;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region PropertyAndFields

        /// <summary>
        /// The setters from here to FontColor and the licence fields raise a notice on every
        /// assignment, including when the new value equals the old one.
        /// </summary>
        public ImageSource RecentFilePreview
        {
            get => _recentFilePreview;
            set
            {
                _recentFilePreview = value;
                NotifyOfPropertyChange(() => RecentFilePreview);
            }
        }

        public bool CanRibbonMoveToOrigin
        {
            get => _canRibbonMoveToOrigin;
            set
            {
                _canRibbonMoveToOrigin = value;
                NotifyOfPropertyChange(() => CanRibbonMoveToOrigin);
            }
        }

        public bool CanLayout
        {
            get => _canLayout;
            set
            {
                _canLayout = value;
                NotifyOfPropertyChange(() => CanLayout);
            }
        }

        /// <summary>
        /// The weight is only changed when the flag changes, so assigning the current value does
        /// nothing and raises no notice.
        /// </summary>
        public bool FontBoldChecked
        {
            get => _fontBoldChecked;
            set
            {
                if (value != _fontBoldChecked)
                {
                    // True gives Bold and false gives Normal. This writes the backing field, so a
                    // notice is raised for FontBoldChecked but not for DefaultFontWeight.
                    _defaultFontWeight = value ? FontWeights.Bold : FontWeights.Normal;
                    _fontBoldChecked = value;
                }
                else
                {
                    // Leaving here skips the notice when nothing changed.
                    return;
                }

                NotifyOfPropertyChange(() => FontBoldChecked);
            }
        }

        public bool FontItalicChecked
        {
            get => _fontItalicChecked;
            set
            {
                // Same guard as the bold flag, and the flag is stored before the style is derived
                // from it.
                if (_fontItalicChecked == value)
                    return;
                _fontItalicChecked = value;
                // True gives Italic and false gives Normal, again with no notice for
                // DefaultFontStyle.
                _defaultFontStyle = _fontItalicChecked ? FontStyles.Italic : FontStyles.Normal;
                NotifyOfPropertyChange(() => FontItalicChecked);
            }
        }

        /// <summary>
        /// Setting the style directly does not update FontItalicChecked, so the two are only kept
        /// in step when the flag is changed.
        /// </summary>
        public FontStyle DefaultFontStyle
        {
            get => _defaultFontStyle;
            set
            {
                _defaultFontStyle = value;
                NotifyOfPropertyChange(() => DefaultFontStyle);
            }
        }

        /// <summary>
        /// Setting the weight directly does not update FontBoldChecked.
        /// </summary>
        public FontWeight DefaultFontWeight
        {
            get => _defaultFontWeight;
            set
            {
                _defaultFontWeight = value;
                NotifyOfPropertyChange(() => DefaultFontWeight);
            }
        }

        public Color FontColor
        {
            get => _fontColor;
            set
            {
                _fontColor = value;
                NotifyOfPropertyChange(() => FontColor);
            }
        }

        /// <summary>
        ///     是否显示软件注册按钮
        /// </summary>
        public bool IsShowLicenseButton
        {
            get => _isShowLicenseButton;
            set
            {
                // The licence properties that follow hold plain text and notify on every
                // assignment.
                _isShowLicenseButton = value;
                NotifyOfPropertyChange(() => IsShowLicenseButton);
            }
        }

        /// <summary>
        ///     获取该设备的HId文本
        /// </summary>
        public string SerialHidText
        {
            get => _serialHidText;
            set
            {
                _serialHidText = value;
                NotifyOfPropertyChange(() => SerialHidText);
            }
        }

        /// <summary>
        ///     获取授权码文本
        /// </summary>
        public string SerialNumberText
        {
            get => _serialNumberText;
            set
            {
                _serialNumberText = value;
                NotifyOfPropertyChange(() => SerialNumberText);
            }
        }

        /// <summary>
        ///     获取授权用户名文本
        /// </summary>
        public string SerialUserNameText
        {
            get => _serialUserNameText;
            set
            {
                _serialUserNameText = value;
                NotifyOfPropertyChange(() => SerialUserNameText);
            }
        }

        public SolidColorBrush AddtionalButtonForegroundBrush
        {
            get => _addtionalButtonForegroundBrush;
            set
            {
                _addtionalButtonForegroundBrush = value;
                NotifyOfPropertyChange(() => AddtionalButtonForegroundBrush);
            }
        }

        public bool IsBusyIndicatorTopBusy
        {
            get => _isBusyIndicatorTopBusy;
            set
            {
                // Equal values return early, so no notice is raised.
                if (value == _isBusyIndicatorTopBusy) return;
                _isBusyIndicatorTopBusy = value;
                NotifyOfPropertyChange(() => IsBusyIndicatorTopBusy);
            }
        }

        public bool IsBusyIndicatorBottomBusy
        {
            get => _isBusyIndicatorBottomBusy;
            set
            {
                // Only a real change stores the value and raises the notice.
                if (value != _isBusyIndicatorBottomBusy)
                    _isBusyIndicatorBottomBusy = value;
                else
                    return;

                NotifyOfPropertyChange(() => IsBusyIndicatorBottomBusy);
            }
        }

        public bool IsOutlineEnabled
        {
            get => _isOutlineEnabled;
            set
            {
                // Same early exit as the busy flags.
                if (value != _isOutlineEnabled)
                    _isOutlineEnabled = value;
                else
                    return;

                NotifyOfPropertyChange(() => IsOutlineEnabled);
            }
        }

        public bool IsOceanTheme
        {
            get => _isOceanTheme;
            set
            {
                // Only a change does any work, and setting false only clears the flag and
                // notifies; the theme and config file are left as they are.
                if (value != _isOceanTheme)
                {
                    _isOceanTheme = value;
                    // The notice is raised before the theme is applied or saved.
                    NotifyOfPropertyChange(() => IsOceanTheme);
                    if (_isOceanTheme)
                    {
                        // This turns the blue flag off through its setter. Because it is given
                        // false, the blue setter only notifies and does not enter its own theme
                        // branch, so the two setters do not call each other in a loop.
                        IsBlueTheme = false;
                        SetThemeOffice2016Ocean();
                        try
                        {
                            // Saves the ocean theme value under the theme key in the file at
                            // GlobalVar.ConfigFilePath.
                            new global::Common.Settings.Settings(GlobalVar.ConfigFilePath).ChangeAppSettings(
                                GlobalMessage.AppSettingKey_Theme, GlobalMessage.AppSettingValue_Theme_Ocean);
                        }
                        catch (Exception e)
                        {
                            // A failed save is reported and then ignored, so the theme stays
                            // applied for this session and the restart prompt below still runs.
                            var cmdCaption = GlobalMessage.MessageBoxTitle_Error.ToString();
                            // The message is the error prefix, then the config path, then the
                            // suffix.
                            var cmdMessage = GlobalMessage.MessageBoxText_Error_Prefix.ToString() + GlobalVar.ConfigFilePath +
                                             GlobalMessage.MessageBoxText_Error_Surfix;
                            // The exception and message are passed to UltilityThings.Concat for
                            // the box text.
                            MessageBox.Show(UltilityThings.Concat(e, cmdMessage), cmdCaption, MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                        }

                        // Without a main window reference there is no prompt and the theme change
                        // ends here.
                        if (_mainViewWindow != null)
                        {
                            var restartCaption = GlobalMessage.MessageBoxTitle_Tip.ToString();
                            var restartMessage = GlobalMessage.MessageBoxText_Restart.ToString();
                            if (MessageBox.Show(_mainViewWindow, restartMessage, restartCaption,
                                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                // The screen is closed before Restart is called.
                                TryClose();
                                Restart();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors IsOceanTheme with the blue theme and the blue config value.
        /// </summary>
        public bool IsBlueTheme
        {
            get => _isBlueTheme;
            set
            {
                // Setting false only clears the flag and notifies, just as for the ocean flag.
                if (value != _isBlueTheme)
                {
                    _isBlueTheme = value;
                    NotifyOfPropertyChange(() => IsBlueTheme);
                    if (_isBlueTheme)
                    {
                        // Turning the ocean flag off through its setter runs no ocean theme code,
                        // because it is given false.
                        IsOceanTheme = false;
                        SetThemeOffice2016Blue();
                        try
                        {
                            // Saves the blue theme value under the same theme key.
                            new global::Common.Settings.Settings(GlobalVar.ConfigFilePath).ChangeAppSettings(
                                GlobalMessage.AppSettingKey_Theme, GlobalMessage.AppSettingValue_Theme_Blue);
                        }
                        catch (Exception e)
                        {
                            // As in the ocean branch, a failed save is shown and processing goes
                            // on.
                            var cmdCaption = GlobalMessage.MessageBoxTitle_Error.ToString();
                            var cmdMessage = GlobalMessage.MessageBoxText_Error_Prefix.ToString() + GlobalVar.ConfigFilePath +
                                             GlobalMessage.MessageBoxText_Error_Surfix;
                            MessageBox.Show(UltilityThings.Concat(e, cmdMessage), cmdCaption, MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                        }

                        // The restart is only offered when a main window reference exists.
                        if (_mainViewWindow != null)
                        {
                            var restartCaption = GlobalMessage.MessageBoxTitle_Tip.ToString();
                            var restartMessage = GlobalMessage.MessageBoxText_Restart.ToString();
                            if (MessageBox.Show(_mainViewWindow, restartMessage, restartCaption,
                                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                // Closes the screen, then calls Restart.
                                TryClose();
                                Restart();
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
