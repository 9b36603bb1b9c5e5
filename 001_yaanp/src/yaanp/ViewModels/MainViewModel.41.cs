using System;
using System.Windows.Media;
using Caliburn.Micro;
using yaanp.Models;
using Common.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The main view model
    /// Caliburn.Micro.Screen is the standar base class of view model
    /// it contains the notification system
    /// </summary>
    public partial class MainViewModel : Screen
    {
        #region Private Fields
        /// <summary>
        /// diagram outline Visibility
        /// </summary>
        private bool _isShowOutline; 
        /// <summary>
        /// horizontal ruler Visibility
        /// </summary>
        private bool _isShowHorizontalRuler;
        /// <summary>
        /// vertical ruler Visibility
        /// </summary>
        private bool _isShowVerticalRuler;
        /// <summary>
        /// canvas background color
        /// </summary>
        private Color _canvasBackgroundColor;
        /// <summary>
        /// canvas background brush
        /// </summary>
        private SolidColorBrush _canvasBackgroundBrush;
        /// <summary>
        /// canvas grid line color
        /// </summary>
        private Color _canvasGridLineColor;
        /// <summary>
        /// canvas grid line brush
        /// </summary>
        private SolidColorBrush _canvasGridLineBrush;
        /// <summary>
        /// index of the save as other file format
        /// </summary>
        private int _export2ImageTypeindex;
        /// <summary>
        /// index of the select background
        /// </summary>
        private int _export2ImageBackgroundSelectedIndex;
        /// <summary>
        /// the max limit of images dpi
        /// </summary>
        private double _maxDpiNumber;
        /// <summary>
        /// the exporting images dpi value
        /// </summary>
        private double _export2ImageDpiValue;
        /// <summary>
        /// preview image of the export image
        /// </summary>
        private ImageSource _exportImagePreview;
        /// <summary>
        /// Indicates whether we can export as image.
        /// </summary>
        private bool _canExport2Image;
        /// <summary>
        /// Property indicates whether the ribbon can move to original position
        /// </summary>
        private bool _canRibbonMoveToOrigin;

        /// <summary>
        /// Property indicates whether it can do layout using cutted jasmine
        /// </summary>
        private bool _canLayout;
        /// <summary>
        /// Indicates whether rounded corners are enabled for connection path
        /// </summary>
        private bool _isConnectionRoundedConner;

        /// <summary>
        /// Indicates whether diagram show the scroll bar
        /// </summary>
        private bool _isShowScrollBar;

        /// <summary>
        /// Avoid shape mutually in auto layout diagram
        /// </summary>
        private bool _avoidShapes;

        /// <summary>
        /// Avoid connection overlap in auto layout diagram
        /// </summary>
        private bool _avoidConnectionOverlap;


        /// <summary>
        /// The current diagram
        /// </summary>
        private RadDiagram _currentFocusDiagram;



    #endregion //Private fields

        #region Public Properties

        /// <summary>
        /// Property indicates whether diagram outline is visible or not.
        /// </summary>
        public bool IsShowOutline
        {
            get { return _isShowOutline; }
            set
            {
                _isShowOutline = value;

                /* notity the change */
                NotifyOfPropertyChange(() => this.IsShowOutline);


                // The flag is saved on every assignment, including when it is loaded or set to the
                // same value. The value is stored as the bool's text ("True" or "False"), so
                // whatever reads it back must parse that text.
                new Settings(GetSettingsFilePath()).SetValueByKey("AnpShowOutline", _isShowOutline.ToString());

                /* Refresh the outline of the current diagram */
                if (_isShowOutline && _currentFocusDiagram != null)
                {
                    // The outline is rebuilt only when it is switched on and a diagram has focus.
                    // Switching it off triggers no refresh, and a null diagram is skipped without
                    // error.
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, true);
                }
            }
        }
        /// <summary>
        /// Property indicates whether horizontal ruler is visible or not;
        /// </summary>
        public bool IsShowHorizontalRuler
        {
            get
            {
                return _isShowHorizontalRuler;
            }
            set
            {
                /* set if is show horizontal ruler */
                _isShowHorizontalRuler = value;

                /*  notify the change */
                NotifyOfPropertyChange(() => this.IsShowHorizontalRuler);

                /* save the settings */
                new Settings(GetSettingsFilePath()).SetValueByKey("AnpShowHorizontalRuler", _isShowHorizontalRuler.ToString());
            }
        }

        /// <summary>
        /// Property indicates whether vertical ruler is visible or not
        /// </summary>
        public bool IsShowVerticalRuler
        {
            get
            {
                return _isShowVerticalRuler;
            }
            set
            {
                _isShowVerticalRuler = value;

                NotifyOfPropertyChange(() => this.IsShowVerticalRuler);

                // The key is the one LoadSettings reads back at start-up.
                new Settings(GetSettingsFilePath()).SetValueByKey("AnpShowVerticalRuler", _isShowVerticalRuler.ToString());
            }
        }

        /// <summary>
        /// Property indicates the color of the canvas background
        /// </summary>
        public Color CanvasBackgroundColor
        {
            get
            {
                return _canvasBackgroundColor;
            }
            set
            {
                _canvasBackgroundColor = value;

                // Change the canvas background color.
                _canvasBackgroundBrush = new SolidColorBrush(_canvasBackgroundColor);
                // The brush field is assigned directly rather than through CanvasBackgroundBrush,
                // so both notifications must be raised here. Otherwise bindings to the brush would
                // not update.
                NotifyOfPropertyChange(() => this.CanvasBackgroundColor);
                // The brush is replaced with a new instance on every colour change, so each
                // assignment raises both notifications even when the colour is unchanged.
                NotifyOfPropertyChange(() => this.CanvasBackgroundBrush);

                // Save the settings.
                new Settings(GetSettingsFilePath()).SetValueByKey("AnpCanvasBackColor", _canvasBackgroundColor.ToString());
            }
        }

        /// <summary>
        /// Setting this brush directly neither changes CanvasBackgroundColor nor saves anything.
        /// Only the colour setter persists the background.
        /// </summary>
        public SolidColorBrush CanvasBackgroundBrush
        {
            get
            {
                return _canvasBackgroundBrush;
            }

            set
            {
                _canvasBackgroundBrush = value;
                NotifyOfPropertyChange(() => this.CanvasBackgroundBrush);
            }
        }

        /// <summary>
        /// Property indicates the color of diagram canvas grid line.
        /// </summary>
        public Color CanvasGridLineColor
        {
            get
            {
                return _canvasGridLineColor;
            }
            set
            {
                _canvasGridLineColor = value;

                NotifyOfPropertyChange(() => this.CanvasGridLineColor);
                // This goes through the CanvasGridLineBrush setter so the new stroke is pushed
                // onto both diagrams. Assigning the field instead would change the binding but
                // leave the drawn grid lines unchanged.
                CanvasGridLineBrush = new SolidColorBrush(_canvasGridLineColor);

                // Save the settings.
                new Settings(GetSettingsFilePath()).SetValueByKey("AnpCanvasGridLineColor", _canvasGridLineColor.ToString());
            }

        }

        public SolidColorBrush CanvasGridLineBrush
        {
            get
            {
                return _canvasGridLineBrush;
            }

            set
            {
                _canvasGridLineBrush = value;
                // _model must be set, and both diagrams must be RadDiagram instances, before a
                // grid colour is assigned. The cast throws on any other type, and a null model
                // throws before anything is drawn.
                BackgroundGrid.SetLineStroke((RadDiagram)this._model.DiagramMain, _canvasGridLineBrush);
                BackgroundGrid.SetLineStroke((RadDiagram)this._model.DiagramControlLayer, _canvasGridLineBrush);

                NotifyOfPropertyChange(() => this.CanvasGridLineBrush);
            }
        }

        /// <summary>
        /// type index of export as image svae file dialog 
        /// </summary>
        public int Export2ImageTypeIndex
        {
            get
            {
                return _export2ImageTypeindex;
            }
            set
            {
                _export2ImageTypeindex = value;
                NotifyOfPropertyChange(() => this.Export2ImageTypeIndex);

            }
        }

        /// <summary>
        /// export to image background selection index
        /// </summary>
        public int Export2ImageBackgroundSelectedIndex
        {
            get
            {
                return _export2ImageBackgroundSelectedIndex;
            }
            set
            {
                _export2ImageBackgroundSelectedIndex = value;
                NotifyOfPropertyChange(() => this.Export2ImageBackgroundSelectedIndex);
                // A change of background choice redraws the export preview. The type index setter
                // does not do this, so a format change alone leaves the preview as it was.
                RefreshExportImagePreview();
            }

        }

        public double MaxDpiNumber
        {
            get
            {
                return _maxDpiNumber;
            }

            set
            {
               // Changing the limit does not adjust an Export2ImageDpiValue that is already set
               // above it.
               _maxDpiNumber = value;
               NotifyOfPropertyChange(() => this.MaxDpiNumber);
            }
        }

        /// <summary>
        ///  image dpi value for expported
        /// </summary>
        public double Export2ImageDpiValue
        {
            get
            {
                return _export2ImageDpiValue;
            }
            set
            {
                _export2ImageDpiValue = value;
                NotifyOfPropertyChange(() => this.Export2ImageDpiValue);
                // The preview is rebuilt on every DPI change. The value is not clamped to
                // MaxDpiNumber here, so any limit must be applied by the caller or the bound
                // control.
                RefreshExportImagePreview();
            }
        }


        /// <summary>
        /// the preview image of the export image
        /// </summary>
        public ImageSource ExportImagePreview
        {
            get
            {
                return _exportImagePreview;
            }

            set
            {
                _exportImagePreview = value;
                NotifyOfPropertyChange(() => this.ExportImagePreview);
            }
        }

        /// <summary>
        /// Indicates whether we can export as image.
        /// </summary>
        public bool CanExport2Image
        {
            get
            {
                return _canExport2Image;
            }

            set
            {
                _canExport2Image = value;
                NotifyOfPropertyChange(() => this.CanExport2Image);
            }
        }

        /// <summary>
        /// Property indicates whether the ribbon can move to original position
        /// </summary>
        public bool CanRibbonMoveToOrigin
        {
            get
            {
                return _canRibbonMoveToOrigin;
            }

            set
            {
                _canRibbonMoveToOrigin = value;
                NotifyOfPropertyChange(() => this.CanRibbonMoveToOrigin);         

            }

        }

        /// <summary>
        /// Property indicates whether it can do layout using cutted jasmine
        /// </summary>
        public bool CanLayout
        {
            get
            {
                return _canLayout;
            }

            set
            {
                _canLayout = value;
                NotifyOfPropertyChange(() => this.CanLayout);
            }
        }

        /// <summary>
        /// Indicates whether rounded corners are enabled for connection path
        /// </summary>
        public bool IsConnectionRoundedConner
        {
            get
            {
                return _isConnectionRoundedConner;
            }

            set
            {
                _isConnectionRoundedConner = value;
                // Any exception from saving is swallowed. The field keeps the new value, but when
                // the save throws, the change notification is skipped and bound views keep showing
                // the old state.
                try
                {
                    //Save the global setting
                    new Settings(GetSettingsFilePath()).SetValueByKey("AnpConnectionRoundedConner", _isConnectionRoundedConner.ToString());

                    NotifyOfPropertyChange(() => this.IsConnectionRoundedConner);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        ///  Indicates whether diagram show the scroll bar
        /// </summary>
        public bool IsShowScrollBar
        {
            get
            {
                return _isShowScrollBar;
            }

            set
            {
                _isShowScrollBar = value;
                // A zoom in followed by a zoom out on each diagram makes it lay out its viewport
                // again, so the changed scroll bar setting takes effect. _model and both diagrams
                // must exist before this property is set.
                NotifyOfPropertyChange(() => this.IsShowScrollBar);
                ((RadDiagram)this._model.DiagramControlLayer).ZoomIn();
                ((RadDiagram)this._model.DiagramControlLayer).ZoomOut();
                ((RadDiagram)this._model.DiagramMain).ZoomIn();
                ((RadDiagram)this._model.DiagramMain).ZoomOut();
                // The key is the one LoadSettings reads back at start-up.
                new Settings(GetSettingsFilePath()).SetValueByKey("AnpShowScrollBar", _isShowScrollBar.ToString());
                                    
            }
        }

        public bool AvoidShapes
        {
            get
            {
                return _avoidShapes;
            }

            set
            {
                _avoidShapes = value;
                // Router must be assigned before this property is set, or the assignment throws.
                // The choice is pushed to the router but is not saved as a user setting.
                Router.AvoidShapes = (_avoidShapes);
                NotifyOfPropertyChange(() => this.AvoidShapes);
            }
        }

        /// <summary>
        /// Avoid connection overlap in auto layout diagram
        /// </summary>
        public bool AvoidConnectionOverlap
        {
            get
            {
                return _avoidConnectionOverlap;
            }

            set
            {
                _avoidConnectionOverlap = value;
                // This flag is only stored and announced. It is neither passed to Router nor
                // saved, unlike AvoidShapes and the display settings.
                NotifyOfPropertyChange(() => this.AvoidConnectionOverlap);
            }
        }



        #endregion //Public Properties
    }
}
