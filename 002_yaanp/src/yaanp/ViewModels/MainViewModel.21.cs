using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using LicenseHelper;
using yaanp.Models;
using Telerik.Windows.Controls;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{
		/// <summary>
		/// Each theme setter follows the same order: install the Telerik application theme, adjust
		/// its palette, set the foreground brush for the extra buttons, hide the license GUID, then
		/// record the chosen theme in the model through SetCheckedUiTheme.
		/// </summary>
		public void SetThemeOffice2016Red()
		{
			StyleManager.ApplicationTheme = new Office2016Theme();
			// The accent colors are written to the shared static Office2016 palette after the
			// theme object is installed.
			Office2016Palette.Palette.AccentColor = Const.AccentColorRed;
			Office2016Palette.Palette.AccentMouseOverColor = Const.AccentMouseOverColorRed;
			Office2016Palette.Palette.AccentPressedColor = Const.AccentPressedColorRed;
			Office2016Palette.Palette.AccentFocusedColor = Const.AccentFocusedColorRed;

			// Dark or saturated themes get a white foreground here, and the light variants further
			// down get black.
			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.Office2016Red);
		}

		public void SetThemeOffice2016Purple()
		{
			StyleManager.ApplicationTheme = new Office2016Theme();
			Office2016Palette.Palette.AccentColor = Const.AccentColorPurple;
			Office2016Palette.Palette.AccentMouseOverColor = Const.AccentMouseOverColorPurple;
			Office2016Palette.Palette.AccentPressedColor = Const.AccentPressedColorPurple;
			Office2016Palette.Palette.AccentFocusedColor = Const.AccentFocusedColorPurple;

			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.Office2016Purple);
		}

		public void SetThemeMaterial()
		{
			// Material loads no palette preset and keeps the theme's own colors.
			StyleManager.ApplicationTheme = new MaterialTheme();

			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.Material);
		}

		public void SetThemeFluentLight()
		{
			StyleManager.ApplicationTheme = new FluentTheme();
			// LoadPreset switches the shared Fluent palette to its Light variation, so the button
			// foreground is black, while the Dark variant below uses white.
			FluentPalette.LoadPreset(FluentPalette.ColorVariation.Light);
			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.FluentLight);
		}

		public void SetThemeFluentDark()
		{
			StyleManager.ApplicationTheme = new FluentTheme();
			FluentPalette.LoadPreset(FluentPalette.ColorVariation.Dark);
			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.FluentDark);
		}

		public void SetThemeGreenLight()
		{
			StyleManager.ApplicationTheme = new GreenTheme();
			GreenPalette.LoadPreset(GreenPalette.ColorVariation.Light);

			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.GreenLight);
		}

		public void SetThemeGreenDark()
		{
			StyleManager.ApplicationTheme = new GreenTheme();
			GreenPalette.LoadPreset(GreenPalette.ColorVariation.Dark);

			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.GreenDark);
		}

		/// <summary>
		/// With advTheme false the Windows7 theme is forced; with true, Office2016 is used and
		/// recorded as Office2016Blue, unless the OS is older than 10.0.
		/// </summary>
		public void SetTheme(bool advTheme)
		{
			if (!advTheme)
			{
				StyleManager.ApplicationTheme = new Windows7Theme();
				AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);
				ShowLicenseGuid(false);
				SetCheckedUiTheme(_model, UiTheme.Windows7);
				return;
			}

			// The cached Windows version is cleared only on the advanced-theme path.
			_windowsVersion = null;
			// Version compares component by component, so 6.1.7601 falls back to Windows7 while
			// 10.0.19045 does not.
			if (Environment.OSVersion.Version < new Version("10.0"))
			{
				StyleManager.ApplicationTheme = new Windows7Theme();
				AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.Black);
				ShowLicenseGuid(false);
				SetCheckedUiTheme(_model, UiTheme.Windows7);

				// Both alert texts are localized resource strings, and the title is passed both as
				// the heading and as a later argument.
				var title = Application.Current.Resources["SetTheme.Note.Title"].ToString();
				var note = Application.Current.Resources["SetTheme.Note.BecauseYourOSDoesNotSupportAdvancedUITheme"].ToString();
				UiUtilities.UiUtilities.ShowDesktopAlert(title, note, 9000, title, MessageLevel.Information, popupPosition: _popAlterInfoPosition);
				return;
			}

			StyleManager.ApplicationTheme = new Office2016Theme();
			AddtionalButtonForegroundBrush = new SolidColorBrush(Colors.White);
			ShowLicenseGuid(false);
			SetCheckedUiTheme(_model, UiTheme.Office2016Blue);
		}

		/// <summary>
		/// Rebuilds the model, loads language settings, picks the license tier, refreshes the bound
		/// license properties, then chooses the default font and localization manager; it returns
		/// the language-settings load result.
		/// </summary>
		public bool SetOtherRunEnv()
		{
			// Status-text updates stay off until all license fields are set and their change
			// notifications are sent.
			_isChangeStatusText = false;
			_model = new MainModel();
			var result = LoadLangSettings();
			ApplyNoneUiLangString();
			// Serial and expire date are reset before the checks so that the free path leaves them
			// in this reset state.
			_serial = null;
			_expireDate = new DateTime(999, 1, 1);

			string licenseMessage;
			// Tiers are tried in order: product-name license, then machine-name license, else
			// free, and the first match wins.
			if (LicenseOperator.IsLicenseValidate(LicenseConsts.ProductName, out licenseMessage))
			{
				IsFree = false;
				IsLicensedByYaanp = false;
				SurveyObject.NotSurveyed(_model, LicenseConsts.MaxSurveyNumberOfPro);

				try
				{
					// GetFields may throw, and a throw, null or empty result all fall back to the
					// localized free-version label.
					_userName = LicenseOperator.GetFields(LicenseConsts.UserNameGuid);
				}
				catch (Exception)
				{
					_userName = Application.Current.Resources["MainViewModel.FreeVersion"].ToString();
				}

				if (_userName == null || _userName.Length <= 0)
				{
					_userName = Application.Current.Resources["MainViewModel.FreeVersion"].ToString();
				}
				_serial = LicenseOperator.GetFields(LicenseConsts.SerialGuid);
				_versionString = Application.Current.Resources["MainViewModel.ProVersion"].ToString();
				IsShowLicenseButton = false;
			}
			else if (LicenseOperator.IsLicenseValidate(Environment.MachineName, out licenseMessage))
			{
				// Any exception in this branch only goes to debug output, so fields assigned
				// before the throw keep their new values; for example, IsFree is already false and
				// the license button keeps its previous visibility.
				try
				{
					IsFree = false;
					IsLicensedByYaanp = true;
					SurveyObject.NotSurveyed(_model, LicenseConsts.MaxSurveyNumberOfPro);

					try
					{
						_userName = LicenseOperator.GetFields(LicenseConsts.UserNameGuid);
					}
					catch (Exception)
					{
						_userName = Application.Current.Resources["MainViewModel.FreeVersion"].ToString();
					}

					if (_userName == null || _userName.Length <= 0)
					{
						_userName = Application.Current.Resources["MainViewModel.FreeVersion"].ToString();
					}
					_versionString = Application.Current.Resources["MainViewModel.ProVersion"].ToString();
					// Only this branch replaces the reset expire date, using today's date.
					_expireDate = DateTime.Today;
					_serial = LicenseOperator.GetLicense(LicenseConsts.SerialGuid);
					// The version string read from the license replaces the ProVersion label set a
					// few lines earlier.
					_versionString = LicenseOperator.GetLicense(LicenseConsts.VersionGuid);

					IsShowLicenseButton = false;
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.ToString());
				}
			}
			else
			{
				// Free users get the free survey limit and a visible license button.
				IsFree = true;
				_userName = Application.Current.Resources["MainViewModel.FreeUser"].ToString();
				SurveyObject.NotSurveyed(_model, LicenseConsts.MaxSurveyNumberOfFree);
				_versionString = LicenseConsts.FreeVersionName;
				IsShowLicenseButton = true;
			}

			// Notifications come after every field is assigned, so bound views read consistent
			// values.
			NotifyOfPropertyChange(() => SoftwareExpireDateString);
			NotifyOfPropertyChange(() => SoftwareMaxSurveyNumberString);
			NotifyOfPropertyChange(() => SoftwareVersionString);
			NotifyOfPropertyChange(() => SoftwareSnString);
			NotifyOfPropertyChange(() => IsShowTransferLicense);
			_isChangeStatusText = true;

			// A font becomes the default only if it is found among the installed system fonts;
			// otherwise Const.DefaultFontFamilyName is used.
			_fontFamilies = UiUtilities.UiUtilities.GetSystemFontFamilies();
			// Lowercasing lets names such as "zh-CN" match the comparisons below.
			var uiLanguage = Thread.CurrentThread.CurrentUICulture.Name.ToLower();
			if (uiLanguage == "zh-cn")
			{
				DefaultFontFamily = _fontFamilies.Exists(f => f.ToString().Trim() == Const.MicrosoftYaHeiUiFontName)
					? Const.MicrosoftYaHeiUiFontName
					: Const.DefaultFontFamilyName;
			}
			else
			{
				DefaultFontFamily = _fontFamilies.Exists(f => f.ToString().Trim() == "Microsoft YaHei UI")
					? "Microsoft YaHei UI"
					: Const.DefaultFontFamilyName;
			}

			// Only zh-cn and zh-hk bind a localization manager, so other cultures leave the
			// current binding unchanged.
			if (uiLanguage == "zh-cn")
			{
				BinddingLocalizationManager(new ZhcnLocalizationManager());
			}
			if (uiLanguage == "zh-hk")
			{
				BinddingLocalizationManager(new ZhhkLocalizationManager());
			}

			return result;
		}

		/// <summary>
		/// Closing is always approved at once, with no confirmation.
		/// </summary>
		public override void CanClose(Action<bool> callback)
		{
			callback(true);
		}
	}
}
