/*
 * Holds bindable state for the main diagram window. Each property stores its backing field and
 * raises a change notification so bound views refresh. Some setters do more. The routing flag
 * recomputes whether the two delete-pointer commands are enabled, based on the diagram's
 * connections and selection. The three bridge flags apply the chosen bridge style to both diagram
 * layers and save it to the settings file. The bold, italic and font color setters also update the
 * stored defaults used for shapes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Common.Settings;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{
		public bool CanRoutingConnection
		{
			get
			{
				return _canRoutingConnection;
			}
			set
			{
				_canRoutingConnection = value;
				NotifyOfPropertyChange(() => CanRoutingConnection);
				// Dirty is set on every assignment, even when the value is unchanged.
				Dirty = true;
				// Starts disabled, so an empty connection collection leaves it false. While
				// routing is on, every pass sets false. Null entries are skipped. The first
				// non-null connection enables it and stops the loop. For example, with routing off
				// and connections [null, c1], the result is true.
				this.IsDeleteAllPointersOfConnectionEnabled = false;
				foreach (var item in this._model.DiagramMain.Connections)
				{
					if (this.CanRoutingConnection)
					{
						this.IsDeleteAllPointersOfConnectionEnabled = false;
						continue;
					}
					if (item == null)
					{
						this.IsDeleteAllPointersOfConnectionEnabled = false;
						continue;
					}
					this.IsDeleteAllPointersOfConnectionEnabled = true;
					break;
				}
				// Routing being on also disables single-pointer deletion, whatever is selected.
				if (this.CanRoutingConnection)
				{
					this.IsDeletePointersOfConnectionEnabled = false;
					return;
				}
				// A null or empty selection leaves nothing to delete pointers from.
				if (this._model.DiagramMain.SelectedItems == null || (!(this._model.DiagramMain.SelectedItems.Any())))
				{
					this.IsDeletePointersOfConnectionEnabled = false;
					return;
				}
				// Enables as soon as any selected item is an IConnection. With a selection of
				// [shape, connection], the value goes false, then true, then the setter returns. A
				// selection with no connections ends false.
				foreach (var item2 in this._model.DiagramMain.SelectedItems)
				{
					if ((!(item2 is IConnection)))
					{
						this.IsDeletePointersOfConnectionEnabled = false;
						continue;
					}
					this.IsDeletePointersOfConnectionEnabled = true;
					return;
				}
			}
		}
		public bool IsDeletePointersOfConnectionEnabled
		{
			get
			{
				return _isDeletePointersOfConnectionEnabled;
			}
			set
			{
				_isDeletePointersOfConnectionEnabled = value;
				NotifyOfPropertyChange(() => IsDeletePointersOfConnectionEnabled);
			}
		}
		public bool IsDeleteAllPointersOfConnectionEnabled
		{
			get
			{
				return _isDeleteAllPointersOfConnectionEnabled;
			}
			set
			{
				_isDeleteAllPointersOfConnectionEnabled = value;
				NotifyOfPropertyChange(() => IsDeleteAllPointersOfConnectionEnabled);
			}
		}
		public bool IsConnectionBridgeNone
		{
			get
			{
				return _isConnectionBridgeNone;
			}
			set
			{
				_isConnectionBridgeNone = value;
				NotifyOfPropertyChange(() => IsConnectionBridgeNone);
				// Only checking a bridge option acts. Setting one to false changes neither the
				// diagram nor the settings file.
				if (!(value))
				{
					return;
				}
				// Both layers get the same bridge type so they render alike.
				_model.DiagramMain.ConnectionBridge = BridgeType.None;
				_model.DiagramControlLayer.ConnectionBridge = BridgeType.None;
				// All three keys are written so the saved file has exactly this option checked.
				// Any exception while saving is swallowed, so the diagram change above stays in
				// effect even if persisting fails.
				try
				{
					// A new Settings object is built from GetSettingsFilePath on every change.
					Settings settings = new Settings(GetSettingsFilePath());
					settings.SetValueByKey(ConnectionBridgeNoneSettingKey, CheckedSettingValue);
					settings.SetValueByKey(ConnectionBridgeBowSettingKey, UncheckedSettingValue);
					settings.SetValueByKey(ConnectionBridgeGapSettingKey, UncheckedSettingValue);
				}
				catch (Exception)
				{
				}
			}
		}
		public bool IsConnectionBridgeBow
		{
			get
			{
				return _isConnectionBridgeBow;
			}
			set
			{
				_isConnectionBridgeBow = value;
				NotifyOfPropertyChange(() => IsConnectionBridgeBow);
				if (!(value))
				{
					return;
				}
				// Same pattern as the None option, with Bow checked.
				_model.DiagramMain.ConnectionBridge = BridgeType.Bow;
				_model.DiagramControlLayer.ConnectionBridge = BridgeType.Bow;
				try
				{
					Settings settings = new Settings(GetSettingsFilePath());
					settings.SetValueByKey(ConnectionBridgeNoneSettingKey, UncheckedSettingValue);
					settings.SetValueByKey(ConnectionBridgeBowSettingKey, CheckedSettingValue);
					settings.SetValueByKey(ConnectionBridgeGapSettingKey, UncheckedSettingValue);
				}
				catch (Exception)
				{
				}
			}
		}
		public bool IsConnectionBridgeGap
		{
			get
			{
				return _isConnectionBridgeGap;
			}
			set
			{
				_isConnectionBridgeGap = value;
				NotifyOfPropertyChange(() => IsConnectionBridgeGap);
				if (!(value))
				{
					return;
				}
				// Same pattern as the None option, with Gap checked.
				_model.DiagramMain.ConnectionBridge = BridgeType.Gap;
				_model.DiagramControlLayer.ConnectionBridge = BridgeType.Gap;
				try
				{
					Settings settings = new Settings(GetSettingsFilePath());
					settings.SetValueByKey(ConnectionBridgeNoneSettingKey, UncheckedSettingValue);
					settings.SetValueByKey(ConnectionBridgeBowSettingKey, UncheckedSettingValue);
					settings.SetValueByKey(ConnectionBridgeGapSettingKey, CheckedSettingValue);
				}
				catch (Exception)
				{
				}
			}
		}
		public bool IsPathDrawing
		{
			get
			{
				return _isPathDrawing;
			}
			set
			{
				_isPathDrawing = value;
				NotifyOfPropertyChange(() => IsPathDrawing);
			}
		}
		public bool IsChinese
		{
			get
			{
				return _isChinese;
			}
			set
			{
				_isChinese = value;
				NotifyOfPropertyChange(() => IsChinese);
			}
		}
		public bool FontBoldChecked
		{
			get
			{
				return _fontBoldChecked;
			}
			set
			{
				_fontBoldChecked = value;
				NotifyOfPropertyChange(() => FontBoldChecked);
				// Writes the backing field directly rather than going through DefaultFontWeight.
				// Because of that, no change notification is raised for DefaultFontWeight.
				if ((!(_fontBoldChecked)))
				{
					_defaultFontWeight = FontWeights.Normal;
					return;
				}
				_defaultFontWeight = FontWeights.Bold;
			}
		}
		public bool FontItalicChecked
		{
			get
			{
				return _fontItalicChecked;
			}
			set
			{
				_fontItalicChecked = value;
				NotifyOfPropertyChange(() => FontItalicChecked);
				// Same as bold: the DefaultFontStyle field changes without its own notification.
				if ((!(_fontItalicChecked)))
				{
					_defaultFontStyle = FontStyles.Normal;
					return;
				}
				_defaultFontStyle = FontStyles.Italic;
			}
		}
		public FontStyle DefaultFontStyle
		{
			get
			{
				return _defaultFontStyle;
			}
			set
			{
				_defaultFontStyle = value;
				NotifyOfPropertyChange(() => DefaultFontStyle);
			}
		}
		public FontWeight DefaultFontWeight
		{
			get
			{
				return _defaultFontWeight;
			}
			set
			{
				_defaultFontWeight = value;
				NotifyOfPropertyChange(() => DefaultFontWeight);
			}
		}
		public System.Windows.Media.Color FontColor
		{
			get
			{
				return _fontColor;
			}
			set
			{
				_fontColor = value;
				NotifyOfPropertyChange(() => FontColor);
				// While the font is being set from a selected diagram item, the default shape
				// foreground brush is left untouched. Showing a selection's color therefore does
				// not change the default.
				if (_isSetFontBySelectedDiagramItem)
				{
					return;
				}
				// A new brush is created from the color on each change.
				_defaultShapeForegroundBrush = new SolidColorBrush(_fontColor);
			}
		}
		public bool IsEnableCurrentGallery
		{
			get
			{
				return _isEnableCurrentGallery;
			}
			set
			{
				_isEnableCurrentGallery = value;
				NotifyOfPropertyChange(() => IsEnableCurrentGallery);
			}
		}
		public SolidColorBrush GallerySettingItemForeground
		{
			get
			{
				return _gallerySettingItemForeground;
			}
			set
			{
				_gallerySettingItemForeground = value;
				NotifyOfPropertyChange(() => GallerySettingItemForeground);
			}
		}
		public string CreateUserGalleryName
		{
			get
			{
				return _createUserGalleryName;
			}
			set
			{
				_createUserGalleryName = value;
				NotifyOfPropertyChange(() => CreateUserGalleryName);
			}
		}
	}
}
