/*
 * Part of the main screen's view model. When its view loads it turns the control mode off and
 * restores the ribbon menu layout. When it deactivates with closing allowed, it saves that layout.
 * A failure in either step becomes a warning desktop alert, so loading or closing goes on. It also
 * exposes values the view binds to: pane headers that raise change notification, help commands, a
 * recent-files list rebuilt from disk on each read, and brushes and colors picked from
 * _model.UiTheme. Those theme getters overwrite their backing fields whenever _model is set, so a
 * value assigned through a setter lasts only while _model is null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.Common.Settings;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.Views;

namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{
		protected override void OnViewLoaded(object view)
		{
			// This runs outside the try, so an exception here is not turned into the layout alert
			// and base.OnViewLoaded is not reached.
			ChangeControlMode(false);
			try
			{
				// Any exception while restoring the layout is caught. Only a warning alert is
				// shown, and base.OnViewLoaded still runs afterwards.
				ResetMainViewMenuLayout((MainView)view);
			}
			catch (Exception)
			{
				UiUtilities.UiUtilities.ShowDesktopAlert("Warning", "The menu layout could not be restored.", 9000, "Menu layout", MessageLevel.Warning, true, true, null, _popAlterInfoPosition, -1d);
			}
			base.OnViewLoaded(view);
		}

		protected override void OnDeactivate(bool canClose)
		{
			// The cast runs before the canClose check, so it happens even when nothing will be
			// saved.
			var view = (MainView)GetView();
			// The layout is saved only when the screen may close. A plain deactivation skips the
			// save.
			if (canClose)
			{
				try
				{
					SaveMainViewMenuLayout(view);
				}
				catch (Exception)
				{
					UiUtilities.UiUtilities.ShowDesktopAlert("Warning", "The menu layout could not be saved.", 9000, "Menu layout", MessageLevel.Warning, true, true, null, _popAlterInfoPosition, -1d);
				}
			}
			base.OnDeactivate(canClose);
		}

		#region 就地菜单；主菜单

		/// <summary>
		/// All three templates return null, so no template object is supplied for these panes.
		/// </summary>
		public object PaneProperitiesContextMenuTemplate => null;
		public object PaneElementsContextMenuTemplate => null;
		public object PaneMessageContextMenuTemplate => null;

		#endregion

		#region Help
		public bool CanButtonShortcutsHelp() => true;

		public void ButtonShortcutsHelp()
		{
			// The backstage control is cast to RadTabControl and tab 6 is selected, so this action
			// depends on the backstage's tab order.
			_ribbonViewMain.IsBackstageOpen = true;
			((RadTabControl)_ribbonViewMain.BackstageControl).SelectedIndex = 6;
		}

		public bool CanHelpRequested() => true;

		public void HelpRequested()
		{
			UiUtilities.UiUtilities.LaunchHelpFile("htm");
		}

		#endregion

		#region 名字；标题；空间；样式

		/// <summary>
		/// The system font list is fetched on first access and then cached in _fontFamilies.
		/// </summary>
		public List<FontFamily> FontFamilies => _fontFamilies ?? (_fontFamilies = UiUtilities.UiUtilities.GetSystemFontFamilies());

		public bool IsnotWithYaanp => false;

		public double RecentFileListHeight
		{
			// The height is the model height minus 206, or 666 when _model is null. For example, a
			// Height of 900 gives 694. The setter ignores its value and only raises notification,
			// so bindings re-read the computed height.
			get => _model?.Height - 206 ?? 666;
			set => NotifyOfPropertyChange(() => RecentFileListHeight);
		}

		public ObservableCollection<RecentFileInfo> RecentFileInfos
		{
			get
			{
				// Every read reloads the recent-files store and returns a new collection, walking
				// the stored list from its last entry back to its first.
				var recentList = new RecentFiles(Const.RecentFilePathname);
				recentList.ReadRecentFilesList();
				_recentFileInfos = new ObservableCollection<RecentFileInfo>();
				for (var i = recentList.RecentFilesList.Count - 1; i >= 0; i--)
				{
					// Each path is split at its last backslash. For example, "C:\a\b.txt" gives
					// dir "C:\a\" and name "b.txt". With no backslash, dirIndex is -1, so dir is
					// "" and the name is the whole string.
					var dirIndex = recentList.RecentFilesList[i].LastIndexOf(@"\", StringComparison.Ordinal);
					var dir = recentList.RecentFilesList[i].Substring(0, dirIndex + 1);
					var myModel = new RecentFileInfo(recentList.RecentFilesList[i].Substring(dirIndex + 1), dir);
					_recentFileInfos.Add(myModel);
				}

				return _recentFileInfos;
			}
			set
			{
				// The assigned value is ignored. The list is rebuilt from the store in the same
				// way, then change notification is raised.
				var recentList = new RecentFiles(Const.RecentFilePathname);
				recentList.ReadRecentFilesList();
				_recentFileInfos = new ObservableCollection<RecentFileInfo>();
				for (var i = recentList.RecentFilesList.Count - 1; i >= 0; i--)
				{
					var dirIndex = recentList.RecentFilesList[i].LastIndexOf(@"\", StringComparison.Ordinal);
					var dir = recentList.RecentFilesList[i].Substring(0, dirIndex + 1);
					var myModel = new RecentFileInfo(recentList.RecentFilesList[i].Substring(dirIndex + 1), dir);
					_recentFileInfos.Add(myModel);
				}
				NotifyOfPropertyChange(() => RecentFileInfos);
			}
		}

		public string PaneLeftTitle
		{
			get => _paneLeftTitle;
			set
			{
				_paneLeftTitle = value;
				NotifyOfPropertyChange(() => PaneLeftTitle);
			}
		}

		public string PaneRightTitle
		{
			get => _paneRightTitle;
			set
			{
				_paneRightTitle = value;
				NotifyOfPropertyChange(() => PaneRightTitle);
			}
		}

		public string PaneElementsHeader
		{
			get => _paneElementsHeader;
			set
			{
				_paneElementsHeader = value;
				NotifyOfPropertyChange(() => PaneElementsHeader);
			}
		}

		public string PaneControlLayerSettingHeader
		{
			get => _paneControlLayerSettingHeader;
			set
			{
				_paneControlLayerSettingHeader = value;
				NotifyOfPropertyChange(() => PaneControlLayerSettingHeader);
			}
		}

		public string PaneModelMessageHeader
		{
			get => _paneModelMessageHeader;
			set
			{
				_paneModelMessageHeader = value;
				NotifyOfPropertyChange(() => PaneModelMessageHeader);
			}
		}

		public string PaneMatrixMessageHeader
		{
			get => _paneMatrixMessageHeader;
			set
			{
				_paneMatrixMessageHeader = value;
				NotifyOfPropertyChange(() => PaneMatrixMessageHeader);
			}
		}

		public string PaneMatrixIntimeWeightHeader
		{
			get => _paneMatrixIntimeWeightHeader;
			set
			{
				_paneMatrixIntimeWeightHeader = value;
				NotifyOfPropertyChange(() => PaneMatrixIntimeWeightHeader);
			}
		}

		public string PaneMatrixGroupPanelHeader
		{
			get => _paneMatrixGroupPanelHeader;
			set
			{
				_paneMatrixGroupPanelHeader = value;
				NotifyOfPropertyChange(() => PaneMatrixGroupPanelHeader);
			}
		}

		public string PaneMatrixMatrixListHeader
		{
			get => _paneMatrixMatrixListHeader;
			set
			{
				_paneMatrixMatrixListHeader = value;
				NotifyOfPropertyChange(() => PaneMatrixMatrixListHeader);
			}
		}

		public Brush ForeColorInBackstageContent
		{
			get
			{
				// With no model, the last stored brush is returned unchanged.
				if (_model != null)
				{
					switch (_model.UiTheme)
					{
						// Both Fluent themes get white text, and every other theme gets black.
						case UiTheme.FluentDark:
						case UiTheme.FluentLight:
							_foreColorInBackstageContent = new SolidColorBrush(Colors.White);
							break;
						default:
							_foreColorInBackstageContent = new SolidColorBrush(Colors.Black);
							break;
					}
				}

				return _foreColorInBackstageContent;
			}
			set
			{
				_foreColorInBackstageContent = value;
				NotifyOfPropertyChange(() => ForeColorInBackstageContent);
			}
		}

		public Brush ForeColorInHelpButtons
		{
			get
			{
				if (_model != null)
				{
					// Only FluentLight gets black here; all other themes, FluentDark included, get
					// white.
					if (_model.UiTheme == UiTheme.FluentLight)
						_foreColorInHelpButtons = new SolidColorBrush(Colors.Black);
					else
						_foreColorInHelpButtons = new SolidColorBrush(Colors.White);
				}

				return _foreColorInHelpButtons;
			}
			set
			{
				_foreColorInHelpButtons = value;
				NotifyOfPropertyChange(() => ForeColorInHelpButtons);
			}
		}

		public System.Windows.Media.Color ColorOfAccentBrush
		{
			get
			{
				if (_model != null)
				{
					// Any theme not listed, including the Fluent ones, falls back to the Ocean
					// accent color.
					switch (_model.UiTheme)
					{
						case UiTheme.Office2016Red:
							_colorOfAccentBrush = Const.AccentColorRed;
							break;
						case UiTheme.Office2016Purple:
							_colorOfAccentBrush = Const.AccentColorPurple;
							break;
						case UiTheme.Office2016Green:
							_colorOfAccentBrush = Const.AccentColorGreen;
							break;
						case UiTheme.Office2016Ocean:
							_colorOfAccentBrush = Const.AccentColorOcean;
							break;
						case UiTheme.Office2016Blue:
							_colorOfAccentBrush = Const.AccentColorBlue;
							break;
						default:
							_colorOfAccentBrush = Const.AccentColorOcean;
							break;
					}
				}

				return _colorOfAccentBrush;
			}
			set
			{
				_colorOfAccentBrush = value;
				NotifyOfPropertyChange(() => ColorOfAccentBrush);
			}
		}

		public Brush AccentBrushMain
		{
			get
			{
				// The same theme-to-color mapping as ColorOfAccentBrush, but a new brush is
				// created on each read.
				if (_model != null)
				{
					switch (_model.UiTheme)
					{
						case UiTheme.Office2016Red:
							_accentBrushMain = new SolidColorBrush(Const.AccentColorRed);
							break;
						case UiTheme.Office2016Purple:
							_accentBrushMain = new SolidColorBrush(Const.AccentColorPurple);
							break;
						case UiTheme.Office2016Green:
							_accentBrushMain = new SolidColorBrush(Const.AccentColorGreen);
							break;
						case UiTheme.Office2016Ocean:
							_accentBrushMain = new SolidColorBrush(Const.AccentColorOcean);
							break;
						case UiTheme.Office2016Blue:
							_accentBrushMain = new SolidColorBrush(Const.AccentColorBlue);
							break;
						default:
							_accentBrushMain = new SolidColorBrush(Const.AccentColorOcean);
							break;
					}
				}

				return _accentBrushMain;
			}
			set
			{
				_accentBrushMain = value;
				NotifyOfPropertyChange(() => AccentBrushMain);
			}
		}

		/// <summary>
		/// A new brush is built on each read from the current accent light color, and no change
		/// notification exists for it.
		/// </summary>
		public SolidColorBrush AccentMouseOverBkBrush => new SolidColorBrush(UiUtilities.UiUtilities.GetAccentLightColor());

		public SolidColorBrush SortIndexModeButtonCheckedColor => new SolidColorBrush(Const.SortIndexModeButtonCheckedColor);

		#endregion
	}
}
