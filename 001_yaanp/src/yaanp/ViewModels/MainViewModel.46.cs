/*
 * Supplies the main view model's bindable state for mode icons, matrix calculation and adjustment
 * options, the new-model template comment and preview, the spreadsheet row limit, the top busy
 * indicator and a context-menu label. Each icon getter reads one private mode flag and builds a
 * fresh BitmapImage from a relative pack URI into the AnpResources assembly. The icon getters
 * raise no change notification, so a bound view shows a new icon only when its property is itself
 * announced as changed. The option and text properties store into private backing fields and raise
 * Caliburn's NotifyOfPropertyChange. The row-limit setter also pushes the limit into the result
 * chart and the application settings.
 */
using AnpLib.Common;
using Caliburn.Micro;
using Common;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using yaanp.Controls;
using yaanp.Models;
namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// The flag maps the inverse way round from the file names: _isNetworkSortIndexEditMode
        /// true yields SortMode_NotEdit.png, and false yields SortMode_Edit.png. Each read creates
        /// a new BitmapImage, so two reads never return the same object.
        /// </summary>
        public ImageSource SortIndexModeIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ImageSource source = null;
                if (this._isNetworkSortIndexEditMode)
                {
                    // The leading "/AnpResources;component/" form is a WPF pack path that resolves
                    // to a resource compiled into the AnpResources assembly, so that assembly must
                    // be loadable at run time.
                    source = new BitmapImage(new Uri("/AnpResources;component/Resources/SortMode_NotEdit.png", UriKind.Relative));
                    return source;
                }
                source = new BitmapImage(new Uri("/AnpResources;component/Resources/SortMode_Edit.png", UriKind.Relative));
                return source;
            }
        }

        /// <summary>
        /// _isNetworkDiagramReview true gives ReviewMode.png and false gives EditMode.png, a new
        /// image on every read.
        /// </summary>
        public ImageSource ReviewModeIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ImageSource source = null;
                if (this._isNetworkDiagramReview)
                {
                    source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode.png", UriKind.Relative));
                    return source;
                }
                source = new BitmapImage(new Uri("/AnpResources;component/Resources/EditMode.png", UriKind.Relative));
                return source;
            }
        }

        /// <summary>
        /// Picks ReviewMode_C2CMode.png while _isNetworkDiagramReviewC2CMode is set and
        /// ReviewMode_NotC2CMode.png otherwise.
        /// </summary>
        public ImageSource ReviewModeC2CIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ImageSource source = null;
                if (this._isNetworkDiagramReviewC2CMode)
                {
                    source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode_C2CMode.png", UriKind.Relative));
                    return source;
                }
                source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode_NotC2CMode.png", UriKind.Relative));
                return source;
            }
        }

        /// <summary>
        /// Selected or not-selected source image, following _isNetworkDiagramReviewShowSourceMode.
        /// </summary>
        public ImageSource ReviewModeSourceIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ImageSource source = null;
                if (this._isNetworkDiagramReviewShowSourceMode)
                {
                    source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode_SourceSelected.png", UriKind.Relative));
                    return source;
                }
                source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode_SourceNotSelected.png", UriKind.Relative));
                return source;
            }
        }

        /// <summary>
        /// Selected or not-selected target image, following _isNetworkDiagramReviewShowTargetMode,
        /// built the same way as the source icon.
        /// </summary>
        public ImageSource ReviewModeTargetIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ImageSource source = null;
                if (this._isNetworkDiagramReviewShowTargetMode)
                {
                    source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode_TargetSelected.png", UriKind.Relative));
                    return source;
                }
                source = new BitmapImage(new Uri("/AnpResources;component/Resources/ReviewMode_TargetNotSelected.png", UriKind.Relative));
                return source;
            }
        }

        /// <summary>
        /// True only when the model is not wps, a diagram exists and at least one selected item is
        /// a RadDiagramContainerShape. For example, a selection of two plain shapes and one
        /// container counts 1 and gives true, while two plain shapes alone give false.
        /// </summary>
        public bool IsRealignOfClusterNodesEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.ModelType == ProjectType.wps)
                {
                    return false;
                }
                if (this._model.DiagramMain == null)
                {
                    return false;
                }
                // The casts assume DiagramMain holds a RadDiagram; any other object makes the cast
                // throw InvalidCastException instead of returning false.
                if (((RadDiagram)this._model.DiagramMain).SelectedItems != null)
                {
                    int containerCount = 0;
                    foreach (object item in ((RadDiagram)this._model.DiagramMain).SelectedItems)
                    {
                        if (item is RadDiagramContainerShape)
                        {
                            containerCount++;
                        }
                    }
                    // Once no container was found, both the non-empty check below and the
                    // fall-through return false, so an empty selection and a selection without
                    // containers give the same result.
                    if (containerCount > 0)
                    {
                        return true;
                    }
                    if (((RadDiagram)this._model.DiagramMain).SelectedItems.Count<object>() > 0)
                    {
                        return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The setter stores the value and notifies on every assignment, even an unchanged one.
        /// Setting one calculation method leaves the other two flags as they are, and nothing here
        /// keeps them mutually exclusive.
        /// </summary>
        public bool IsMatrixCalcPowerMethodChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixCalcPowerMethodChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixCalcPowerMethodChecked = value;
                // The lambda gives Caliburn the property name through an expression tree, so a
                // rename of the property keeps the notification name in step.
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixCalcPowerMethodChecked);
            }
        }

        public bool IsMatrixCalcSumMethodChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixCalcSumMethodChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixCalcSumMethodChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixCalcSumMethodChecked);
            }
        }

        public bool IsMatrixCalcRootMethodChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixCalcRootMethodChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixCalcRootMethodChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixCalcRootMethodChecked);
            }
        }

        /// <summary>
        /// This and the next two adjustment options follow the same pattern: store, then notify
        /// unconditionally, without touching the sibling flags.
        /// </summary>
        public bool IsMatrixAdjustAutoChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixAdjustAutoChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixAdjustAutoChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixAdjustAutoChecked);
            }
        }

        public bool IsMatrixAdjustMinChangeChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixAdjustMinChangeChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixAdjustMinChangeChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixAdjustMinChangeChecked);
            }
        }

        public bool IsMatrixAdjustMaxChangeDirectionChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixAdjustMaxChangeDirectionChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixAdjustMaxChangeDirectionChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixAdjustMaxChangeDirectionChecked);
            }
        }

        /// <summary>
        /// The three precision flags are also independent setters; selecting High does not clear
        /// Medium or Low here.
        /// </summary>
        public bool IsMatrixAdjustPreciseHighChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixAdjustPreciseHighChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixAdjustPreciseHighChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixAdjustPreciseHighChecked);
            }
        }

        public bool IsMatrixAdjustPreciseMediumChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixAdjustPreciseMediumChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixAdjustPreciseMediumChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixAdjustPreciseMediumChecked);
            }
        }

        public bool IsMatrixAdjustPreciseLowChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isMatrixAdjustPreciseLowChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isMatrixAdjustPreciseLowChecked = value;
                base.NotifyOfPropertyChange<bool>(() => this.IsMatrixAdjustPreciseLowChecked);
            }
        }

        /// <summary>
        /// Plain bindable text: the setter stores the value and raises the change notification for
        /// the template comment.
        /// </summary>
        public string NewModelTemplateCommentText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._newModelTemplateCommentText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._newModelTemplateCommentText = value;
                base.NotifyOfPropertyChange<string>(() => this.NewModelTemplateCommentText);
            }
        }

        /// <summary>
        /// Holds whatever image the caller assigns, null included, and announces it to the view.
        /// </summary>
        public ImageSource ModelTypePreview
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._modelTypePreview;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._modelTypePreview = value;
                base.NotifyOfPropertyChange<ImageSource>(() => this.ModelTypePreview);
            }
        }

        /// <summary>
        /// The field keeps the full double, but the chart and the settings receive it truncated
        /// toward zero by the int casts.
        /// </summary>
        public double MaxSpreadsheetRowToShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._maxSpreadsheetRowToShow;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._maxSpreadsheetRowToShow = value;
                base.NotifyOfPropertyChange<double>(() => this.MaxSpreadsheetRowToShow);
                // The cast truncates, so 150.9 becomes 150 and -0.5 becomes 0. It runs after the
                // notification, so bound views already see the new value even if this assignment
                // throws.
                this._resultChartMain.MaxSpreadsheetRowToShow = (int) this.MaxSpreadsheetRowToShow;
                int maxRows = (int) this._maxSpreadsheetRowToShow;
                // The limit is kept under the key LoadSettings reads back at start-up; any failure
                // is swallowed, and the in-memory limit and the chart keep the new value.
                try
                {
                    // The limit is stored as text, e.g. "150". Assigning to Settings.Default
                    // changes only the in-memory settings object; writing it to disk needs a Save
                    // call on the settings.
                    Properties.Settings.Default.AnpMaxRowsToShow = maxRows.ToString();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one compares first, so assigning the current value raises
        /// no notification and causes no rebinding of the busy indicator.
        /// </summary>
        public bool IsBusyIndicatorTopBusy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isBusyIndicatorTopBusy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this._isBusyIndicatorTopBusy)
                {
                    this._isBusyIndicatorTopBusy = value;
                    base.NotifyOfPropertyChange<bool>(() => this.IsBusyIndicatorTopBusy);
                }
            }
        }

        /// <summary>
        /// The label always starts with the has-undone keyword. A wps model appends the
        /// non-area-split keyword and any other model appends the no-undone keyword. A template
        /// model puts a line break between the two, and a non-template model joins them directly;
        /// for example, a non-wps template model gives hasUndone + NewLine + noUndone.
        /// </summary>
        public string ContextMenuCheckCtrlModelText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // All three keywords are looked up on every read, even though only two of them end
                // up in the result; each lookup goes through the EXTENDWORD instance and
                // GetMemberName.
                string hasUndoneText = EXTENDWORD.GetInstance().GetMemberName("KEYWORD_HAS_UNDONE_OPERATION").ToString();
                string noUndoneText = EXTENDWORD.GetInstance().GetMemberName("KEYWORD_NO_UNDONE_OPERATION").ToString();
                string nonAreaSplitText = EXTENDWORD.GetInstance().GetMemberName("KEYWORD_NON_AREA_SPLIT_IN_PRESPACE").ToString();
                if (this.ModelType == ProjectType.wps)
                {
                    if (this._model.GetIsTemplateModel())
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + System.Environment.NewLine + nonAreaSplitText;
                    }
                    else
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + nonAreaSplitText;
                    }
                }
                else
                {
                    if (this._model.GetIsTemplateModel())
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + System.Environment.NewLine + noUndoneText;
                    }
                    else
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + noUndoneText;
                    }
                }
                // The field is overwritten on every read, so it only holds the text from the
                // latest read and is never served without being recomputed first.
                return this._contextMenuCheckCtrlModelText;
            }
        }

    }
}
