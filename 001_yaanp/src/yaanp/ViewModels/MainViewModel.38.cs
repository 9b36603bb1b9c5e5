/*
 * Holds the bindable state of the main view for the diagram editor's ribbon and canvas: tool
 * toggles, default shape brushes, the diagram and matrix collections, and a few flags and sizes.
 * Every setter stores its backing field and then raises change notifications through
 * Caliburn.Micro's NotifyOfPropertyChange on the Screen base class. Some setters also notify
 * read-only derived properties (ToolsSettingGroupEnabled, PathOrPencilToolSelected), because those
 * hold no field of their own and are recomputed from the tool flags on every read. The path and
 * pencil setters also turn the contextual ribbon tab flag on or off based on the combined state of
 * all tool flags.
 */
using Caliburn.Micro;
using Jace;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// The setter also notifies ToolsSettingGroupEnabled, because that value ORs this flag;
        /// without the second notification a bound settings group would keep showing its old
        /// enabled state. Unlike the path and pencil setters, it leaves the contextual tab flag
        /// alone.
        /// </summary>
        public bool ConnectorBidirectToolSelected
        {
            // NoInlining keeps each accessor as a separate method call rather than letting the JIT
            // inline it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _connectorBidirectToolSelected;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _connectorBidirectToolSelected = value;
                NotifyOfPropertyChange(() => ConnectorBidirectToolSelected);
                NotifyOfPropertyChange(() => ToolsSettingGroupEnabled);
            }
        }
        /// <summary>
        /// Works like the bidirectional connector flag: it stores the value, then notifies both
        /// itself and ToolsSettingGroupEnabled.
        /// </summary>
        public bool ConnectorUndirectToolSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _connectorUndirectToolSelected;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _connectorUndirectToolSelected = value;
                NotifyOfPropertyChange(() => ConnectorUndirectToolSelected);
                NotifyOfPropertyChange(() => ToolsSettingGroupEnabled);
            }
        }
        /// <summary>
        /// Written by the path and pencil setters whenever those tools are switched on or off; its
        /// own setter only raises its own change.
        /// </summary>
        public bool IsConnectionPathPencilContextRibbonTabActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isConnectionPathPencilContextRibbonTabActive;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isConnectionPathPencilContextRibbonTabActive = value;
                NotifyOfPropertyChange(() => IsConnectionPathPencilContextRibbonTabActive);
            }
        }

        public bool TextToolSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _textToolSelected;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _textToolSelected = value;
                NotifyOfPropertyChange(() => TextToolSelected);
            }
        }
        /// <summary>
        /// Besides its own change, it notifies both derived properties that read this flag, then
        /// updates the contextual tab flag.
        /// </summary>
        public bool PathToolSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pathToolSelected;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _pathToolSelected = value;
                NotifyOfPropertyChange(() => PathToolSelected);
                NotifyOfPropertyChange(() => ToolsSettingGroupEnabled);
                NotifyOfPropertyChange(() => PathOrPencilToolSelected);

                // Switching on always activates the tab. Switching off clears it only when no
                // other connection, path or pencil flag is set. For example, turning path off
                // while pencil is still on leaves the tab active.
                if (_pathToolSelected)
                {
                    IsConnectionPathPencilContextRibbonTabActive = true;
                }
                else if (!_connectorUnidirectToolSelected && !_connectorBidirectToolSelected
                    && !_connectorUndirectToolSelected && !_pencilToolSelected)
                {
                    IsConnectionPathPencilContextRibbonTabActive = false;
                }
            }
        }
        /// <summary>
        /// Mirrors PathToolSelected, except that when switched off it checks the path flag in place
        /// of the pencil flag.
        /// </summary>
        public bool PencilToolSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pencilToolSelected;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _pencilToolSelected = value;
                NotifyOfPropertyChange(() => PencilToolSelected);
                NotifyOfPropertyChange(() => ToolsSettingGroupEnabled);
                NotifyOfPropertyChange(() => PathOrPencilToolSelected);

                // Turning pencil off while, say, the undirected connector flag is set keeps the
                // tab active; it goes inactive only when all four other flags are false.
                if (_pencilToolSelected)
                {
                    IsConnectionPathPencilContextRibbonTabActive = true;
                }
                else if (!_connectorUnidirectToolSelected && !_connectorBidirectToolSelected
                    && !_connectorUndirectToolSelected && !_pathToolSelected)
                {
                    IsConnectionPathPencilContextRibbonTabActive = false;
                }
            }
        }
        /// <summary>
        /// Has no backing field or setter and is recomputed on each read, so the path and pencil
        /// setters must raise its change for bindings to update.
        /// </summary>
        public bool PathOrPencilToolSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pathToolSelected || _pencilToolSelected;
            }
        }

        /// <summary>
        /// True when any of the three connector flags, the path flag or the pencil flag is set. The
        /// text tool and the tab flag play no part: with only TextToolSelected true, this returns
        /// false.
        /// </summary>
        public bool ToolsSettingGroupEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _connectorUnidirectToolSelected || _connectorUndirectToolSelected
                    || _connectorBidirectToolSelected || _pathToolSelected || _pencilToolSelected;
            }
        }

        /// <summary>
        /// Stores the given brush with no null check and notifies bindings; the border brush below
        /// follows the same pattern.
        /// </summary>
        public Brush DefaultShapeBackGroundBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _defaultShapeBackGroundBrush;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _defaultShapeBackGroundBrush = value;
                NotifyOfPropertyChange(()=>DefaultShapeBackGroundBrush);
            }
        }
        public Brush DefaultShapeBordBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _defaultShapeBordBrush;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _defaultShapeBordBrush = value;
                NotifyOfPropertyChange(()=>DefaultShapeBordBrush);
            }
        }
        /// <summary>
        /// Typed as SolidColorBrush, while the background and border defaults accept any Brush.
        /// </summary>
        public SolidColorBrush DefaultShapeForegroundBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _defaultShapeForegroundBrush;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _defaultShapeForegroundBrush = value;
                NotifyOfPropertyChange(()=>DefaultShapeForegroundBrush);
            }
        }

        /// <summary>
        /// Replacing the whole collection raises this property's change. Adding or removing items
        /// inside it raises only the collection's own events.
        /// </summary>
        public ObservableCollection<DiagramItem> DiagramData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _diagramData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _diagramData = value;
                NotifyOfPropertyChange(()=>DiagramData);
            }
        }

        /// <summary>
        /// Same pattern as DiagramData: the change fires only when the collection reference is
        /// replaced.
        /// </summary>
        public ObservableCollection<MatrixItemOfTree> MatricesData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _matricesData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _matricesData = value;
                NotifyOfPropertyChange(()=>MatricesData);
            }
        }

        public bool IsReturn2PointerTool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isReturn2PointerTool;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isReturn2PointerTool = value;
                NotifyOfPropertyChange(() => IsReturn2PointerTool);
            }
        }
        public bool CanNetworkCopyImageToClipboard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _canNetworkCopyImageToClipboard = value;
                NotifyOfPropertyChange(()=>CanNetworkCopyImageToClipboard);
            }
        }
        public bool CanControlCopyImageToClipboard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _canControlCopyImageToClipboard = value;
                NotifyOfPropertyChange(()=>CanControlCopyImageToClipboard);
            }
        }
        public bool CanAnyConnect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _canAnyConnect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _canAnyConnect = value;
                NotifyOfPropertyChange(() => CanAnyConnect);
            }
        }
        /// <summary>
        /// Stored as given, with no range check before notifying.
        /// </summary>
        public int ConnectorButtonWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _connectorButtonWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _connectorButtonWidth = value;
                NotifyOfPropertyChange(() => ConnectorButtonWidth);
            }
        }
        public bool IsShapeClosed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isShapeClosed;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isShapeClosed = value;
                NotifyOfPropertyChange(() => IsShapeClosed);
            }
        }

        public bool IsShapeFilled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isShapeFilled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isShapeFilled = value;
                NotifyOfPropertyChange(() => IsShapeFilled);
            }
        }

        /// <summary>
        /// Has no backing field and is evaluated on each read from the model's main diagram, so its
        /// own code raises no change notification.
        /// </summary>
        public bool IsPrintAndExportEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only when ItemsSource is non-null and holds at least one item; null or
                // empty gives false. The && short-circuits, so a null source is never cast. A
                // non-null source must be an ObservableCollection<BaseDiagramItem>, or the cast
                // throws InvalidCastException.
                if (_model.DiagramMain.ItemsSource != null && ((ObservableCollection<BaseDiagramItem>)_model.DiagramMain.ItemsSource).Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
