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
        public RadDiagram CurrentFocusDiagram
        {
            get
            {
                return _currentFocusDiagram;
            }
        }

        public void DiagramGotFocus(RoutedEventArgs e)
        {
            if (!(e.OriginalSource is RadDiagram))
            {
                return;
            }
            // Empty string stands for "no diagram focused yet", so the first focus always differs
            // unless the new diagram's Id is also empty.
            string oldFocused = "";
            if (_currentFocusDiagram != null)
            {
                oldFocused = _currentFocusDiagram.Id;
            }
            string newFocused = ((RadDiagram)e.OriginalSource).Id;
            // Refocusing the same diagram leaves the outline as it is and keeps any pending
            // _dontUpdateOutline request for a later change.
            if (oldFocused == newFocused)
            {
                return;
            }
            _currentFocusDiagram = (RadDiagram)e.OriginalSource;
            // _dontUpdateOutline suppresses exactly one outline rebuild; it is cleared here so the
            // next focus change rebuilds normally.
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
            // Failures while selecting or scrolling are swallowed, so a click in the outline never
            // raises an error.
            try
            {
                string clickedItemId = ((DiagramItem)((RadTreeView)sender).SelectedItem).Id;
                foreach (var item in _currentFocusDiagram.Items)
                {
                    // Items are matched by Id, so an outline entry selects its diagram item only
                    // when both carry the same Id.
                    if (!(item is RadDiagramItem) || ((RadDiagramItem) item).Id != clickedItemId) continue;
                    // Deselect everything first so that only the clicked item ends up selected.
                    foreach (var item2 in _currentFocusDiagram.Items)
                    {
                        if (item2 is RadDiagramItem)
                        {
                            ((RadDiagramItem) item2).IsSelected = false;
                        }
                    }
                    ((RadDiagramItem) item).IsSelected = true;
                    // Passing the current Zoom scrolls the item into view without changing the
                    // zoom level.
                    _currentFocusDiagram.BringIntoView(item, _currentFocusDiagram.Zoom, true);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #region MainViewModel

        /// <summary>
        /// This only opens the backstage on its first page; the project is created by the private
        /// overload once a type is chosen there.
        /// </summary>
        public void New()
        {
            _ribbonViewMain.IsBackstageOpen = true;
            _ribbonViewMain.Backstage.SelectedIndex = 0;
        }


        public void Open()
        {
            _ribbonViewMain.IsBackstageOpen = true;
            _ribbonViewMain.Backstage.SelectedIndex = 1;
        }

        #endregion
    }
}
