/*
 * Tracks which diagram has focus and uses it to drive the outline tree and the new-project flow.
 * DiagramGotFocus records the focused diagram and rebuilds its outline unless the one-shot
 * _dontUpdateOutline flag suppresses that. OutlineTreeMouseLeftButtonUp then uses the same focused
 * diagram to select the item clicked in the outline and scroll to it. The public New and Open only
 * open the ribbon backstage at a page, and OpenButtonClicked hands off to OpenInner. The private
 * New(ProjectType) asks about unsaved work, then resets the model, scale, review and edit flags,
 * message panes and focused diagram.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AnpLib.DataStructure;
using yaanp.Models;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Microsoft.Win32;
using Newtonsoft.Json.Converters;
using Point = System.Windows.Point;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using AnpLib;
using AnpLib.Common;
using Jace;
using FormsClipboard = System.Windows.Forms.Clipboard;
using System.Security.Cryptography;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Read-only here; in this code it is assigned only by DiagramGotFocus and
        /// New(ProjectType).
        /// </summary>
        public RadDiagram CurrentFocusDiagram
        {
            get
            {
                return _currentFocusDiagram;
            }
        }

        public void DiagramGotFocus(RoutedEventArgs e)
        {
            // Focus events also arrive from elements inside a diagram; only an event whose
            // original source is the diagram itself can change the focused diagram.
            if (!(e.OriginalSource is RadDiagram))
            {
                return;
            }
            string oldFocused = "";
            if (_currentFocusDiagram != null)
            {
                oldFocused = _currentFocusDiagram.Id;
            }
            string newFocused = ((RadDiagram)e.OriginalSource).Id;
            // Diagrams are compared by Id, not by reference, so refocusing the same diagram
            // returns before the outline is rebuilt.
            if (oldFocused == newFocused)
            {
                return;
            }
            _currentFocusDiagram = (RadDiagram)e.OriginalSource;
            // The flag suppresses exactly one rebuild and is cleared here, so the next focus
            // change rebuilds the outline again.
            if (!_dontUpdateOutline)
            {
                UpdateDiagramOutlineByCluster(_currentFocusDiagram, true);
            }
            else
            {
                _dontUpdateOutline = false;
            }
        }

        public void OutlineTreeMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Without a focused diagram with items, or without a DiagramItem selected in the tree,
            // a click does nothing.
            if (_currentFocusDiagram == null)
            {
                return;
            }
            if (_currentFocusDiagram.Items == null)
            {
                return;
            }
            if (!(sender is RadTreeView))
            {
                return;
            }
            if (!(((RadTreeView)sender).SelectedItem is DiagramItem))
            {
                return;
            }
            // Exceptions from the lookup, selection or scrolling are discarded, so a click never
            // reports an error.
            try
            {
                // Outline nodes are matched to diagram items through their shared Id.
                string clickedItemId = ((DiagramItem)((RadTreeView)sender).SelectedItem).Id;
                foreach (var item in _currentFocusDiagram.Items)
                {
                    // For a matching item, the selection is first cleared on every diagram item so
                    // that the clicked one ends up as the only selected item.
                    if (!(item is RadDiagramItem) || ((RadDiagramItem) item).Id != clickedItemId) continue;
                    foreach (var item2 in _currentFocusDiagram.Items)
                    {
                        if (item2 is RadDiagramItem)
                        {
                            ((RadDiagramItem) item2).IsSelected = false;
                        }
                    }
                    ((RadDiagramItem) item).IsSelected = true;
                    // Scrolls to the item while keeping the diagram's current zoom.
                    _currentFocusDiagram.BringIntoView(item, _currentFocusDiagram.Zoom, true);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #region MainViewModel

        public void New()
        {
            _ribbonViewMain.IsBackstageOpen = true;
            // Opens the backstage at page 0; Open uses page 1.
            _ribbonViewMain.Backstage.SelectedIndex = 0;
        }


        public void Open()
        {
            _ribbonViewMain.IsBackstageOpen = true;
            _ribbonViewMain.Backstage.SelectedIndex = 1;
        }

        #endregion

        public void OpenButtonClicked()
        {
            // Calls OpenInner with null and both flags false.
            OpenInner(null, false, false);
        }



        #region MainViewModel

        private void New(ProjectType modelType)
        {
            // Without a network diagram, an error box is shown and the current project stays
            // untouched.
            if (_model.NetworkDiagram == null)
            {
                string strMessage = System.Windows.Application.Current.Resources[GetProtectedString(33516)].ToString();
                System.Windows.MessageBox.Show(_mainViewWindow, GetProtectedString(33560), strMessage, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Yes saves and then continues, No discards the changes and continues, and Cancel
            // returns before anything is reset.
            if (Dirty)
            {
                string caption = System.Windows.Application.Current.Resources[GetProtectedString(11992)].ToString();
                string question = System.Windows.Application.Current.Resources[GetProtectedString(33440)].ToString();

                var saveResult = System.Windows.MessageBox.Show(_mainViewWindow, question, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (saveResult == MessageBoxResult.Yes)
                {
                    Save();
                }
                else if (saveResult == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // the model itself starts afresh (MainModel.New: cleared diagrams, matrices, experts and file name)
            _model.New(ScaleType.Number1to9);
            // ModelType is set before the checks below that read it.
            ModelType = modelType;

            // The first checked scale wins, in the order 1-9, 1-5, 1-3, 1-2. If none is checked,
            // 1-9 is used, replacing the type passed to _model.New.
            if (_scale19Checked)
            {
                _model.CurrentScaleType = ScaleType.Scale1To9;
            }
            else if (_scale15Checked)
            {
                _model.CurrentScaleType = ScaleType.Scale1To5;
            }
            else if (_scale13Checked)
            {
                _model.CurrentScaleType = ScaleType.Scale1To3;
            }
            else if (_scale12Checked)
            {
                _model.CurrentScaleType = ScaleType.Scale1To2;
            }
            else
            {
                _model.CurrentScaleType = ScaleType.Scale1To9;
            }

            NotifyOfPropertyChange(() => CurrentScaleTypeText);
            NotifyOfPropertyChange(() => IsSensitiveAnalysisWithAlternativesEnabled);

            // Cached relations and review or sort-index edit modes are cleared so nothing carries
            // over from the previous project.
            _itemRelations = null;
            IsNetworkDiagramReview = false;
            IsNetworkSortIndexEditMode = false;
            IsCtrlSortIndexEditMode = false;

            // Only these three network project types enable the network diagram.
            if (ModelType == ProjectType.ControlNetwork || ModelType == ProjectType.BocrNetwork || ModelType == ProjectType.SimpleNetwork)
            {
                EnableNetworkDiagram();
            }

            // Dirty is read back from the freshly reset model, while ModelDirty is forced to
            // false.
            Dirty = _model.IsDirty();

            ModelDirty = false;

            CurrentDocumentName = _model.DocumentName;

            // Simple networks start focused on the network diagram and all other types on the
            // control diagram. The outline below is rebuilt for whichever diagram is chosen.
            if (ModelType == ProjectType.SimpleNetwork)
            {
                _currentFocusDiagram = _model.NetworkDiagram;
            }
            else
            {
                _currentFocusDiagram = _model.ControlDiagram;
            }

            UpdateDiagramOutlineByCluster(_currentFocusDiagram, true);

            _isNewOrOpenFile = true;

            _ribbonViewMain.SelectedIndex = 0;
            // The model is made from the backstage's new page; the backstage closes over it.
            IsBackstageOpen = false;

            // Both message panes lose their errors and inactive state, and their headers go back
            // to the base text.
            ModelCheckErrors = null;
            IsModelMessageActived = false;
            PaneModelMessageHeader = _paneMessageHeaderBase;
            MatrixCheckErrors = null;
            PaneMatrixMessageHeader = _paneMessageHeaderBase;
            IsMatrixMessageActived = false;

            NotifyOfPropertyChange(() => CtrlLayoutHeader);
            NotifyOfPropertyChange(() => ResultExportCriteriaOrCtrlLayerText);
            NotifyOfPropertyChange(() => ResultExportCriteriaOrCtrlLayerTooltip);
            NotifyOfPropertyChange(() => IsRealignOfClusterNodesEnabled);

            RestoreShapesStyleOnReview();

            NotifyOfPropertyChange(() => ContextMenuCheckCtrlModelText);

            string networkLayerHeader = System.Windows.Application.Current.Resources[GetProtectedString(5390)].ToString();
            NetworkLayerHeaderText = networkLayerHeader;

            RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

            // Enabled for every project type, not just the network types handled above.
            _model.NetworkDiagram.IsEnabled = true;

            InitTools();

            _model.SelectedElement = null;

            ResetLastSaveDateTime();

            // The status bar text changes only while _isChangeStatusText is set.
            if (_isChangeStatusText)
            {
                _model.StatusText = GetProtectedString(33502);
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        #endregion
    }
}
