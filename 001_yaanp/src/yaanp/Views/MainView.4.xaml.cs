/*
 * Handles window-level events of the main ribbon window: key-up shortcuts that switch diagram
 * tools, zoom, open backstage pages or call main view model commands; a resize handler that
 * records the window size and resets layout values on the view model; and a visibility handler
 * that refreshes the export image preview. Each tool switch sets the same MouseTool on both
 * DiagramMain and DiagramControlLayer, keeping the two in step, and writes a code to the model's
 * CurrentConnTool. The handlers reach the view model by casting DataContext to MainViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Diagrams.Core;
using yaanp.ViewModels;
using yaanp.UiUtilities;
using Telerik.Windows.Controls;
using Caliburn.Micro;

namespace yaanp.Views
{
    public partial class MainView : RadRibbonWindow, ILayoutSerializableView
    {
        #region events

        /// <summary>
        /// Shortcuts are independent if statements rather than an else chain, so one key-up can run
        /// the Space/Escape branch and then be tested against every later shortcut. Most unmodified
        /// letter shortcuts are skipped when CannotUseShortcutsKey reports true.
        /// </summary>
        private void RadRibbonWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Any exception thrown while handling a shortcut is caught and dropped, so the key-up
            // ends with no further handling and nothing is reported.
            try
            {
                if (e.Key == Key.Space || e.Key == Key.Escape) // back to the select tool
                {
                    // Returning here ends the whole handler, so the Ctrl shortcuts below are not
                    // checked for this key-up either.
                    if (CannotUseShortcutsKey())
                        return;
                    if (this.DataContext == null)
                        return;
                    // Tool state is reset only when another tool is active; the cancel step below
                    // runs either way.
                    if (DiagramMain.ActiveTool != MouseTool.PointerTool)
                    {
                        RibbonSelectTool.IsChecked = true;
                        RibbonPanTool.IsChecked = false;
                        this.RibbonUnidirectConnectTool.IsChecked = false;
                        this.RibbonBidirectConnectorTool.IsChecked = false;
                        this.RibbonUndirectConnectorTool.IsChecked = false;
                        RibbonTextTool.IsChecked = false;
                        // The main diagram and the control layer both get the pointer tool so
                        // their active tools match.
                        DiagramMain.ActiveTool = MouseTool.PointerTool;
                        DiagramControlLayer.ActiveTool = MouseTool.PointerTool;
                        ((MainViewModel)this.DataContext).Model.CurrentConnTool = 901;
                    }
                    // Any operation the view model reports as cancellable is cancelled, even if
                    // the pointer tool was already active.
                    if (((MainViewModel)this.DataContext).CanCancelOperation)
                    {
                        ((MainViewModel)this.DataContext).CancelOperation();
                    }
                }

                // Modifier state is read from the keyboard when the key is released, so Ctrl or
                // Shift must still be held as the letter key goes up.
                bool ctrl = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
                bool shift = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

                // Ctrl+Shift+C copies. The Ctrl+S test below doesn't check Shift, so Ctrl+Shift+S
                // also saves.
                if (ctrl & shift)
                {
                    if (e.Key == Key.C && ((MainViewModel)this.DataContext).CanCopy) // copy
                    {
                        ((MainViewModel)this.DataContext).Copy();
                    }
                }
                if (ctrl && e.Key == Key.S && ((MainViewModel)this.DataContext).CanSave) // save
                {
                    ((MainViewModel)this.DataContext).Save();
                }
                if (ctrl && e.Key == Key.O) // open
                {
                    // Open and New only show the backstage. The page shown depends on the order of
                    // the backstage items: index 1 for Open and index 0 for New.
                    RibbonViewMain.IsBackstageOpen = true;
                    RibbonViewMain.Backstage.SelectedIndex = 1;
                }
                if (ctrl && e.Key == Key.N) // new
                {
                    RibbonViewMain.IsBackstageOpen = true;
                    RibbonViewMain.Backstage.SelectedIndex = 0;
                }
                if (ctrl && e.Key == Key.I) // import
                {
                    ((MainViewModel)this.DataContext).Import();
                }

                // Pan tool: only the pan and select ribbon toggles change here, and every other
                // ribbon toggle keeps its state.
                if (!ctrl && e.Key == Key.A && !CannotUseShortcutsKey()) // select the pan tool
                {
                    DiagramMain.ActiveTool = MouseTool.PanTool;
                    DiagramControlLayer.ActiveTool = MouseTool.PanTool;
                    RibbonPanTool.IsChecked = true;
                    RibbonSelectTool.IsChecked = false;
                    ((MainViewModel)this.DataContext).Model.CurrentConnTool = 901;
                }
                if (!ctrl && e.Key == Key.Q && !CannotUseShortcutsKey()) // select the unidirectional connector
                {
                    // Connector and text tools can't be chosen while the view model is busy.
                    // Instead, an informational desktop alert shows a title and message loaded
                    // from the embedded Errors.xml resource, with 5000 passed as its duration
                    // argument, and the tool stays unchanged.
                    if (((MainViewModel)this.DataContext).IsBusy)
                    {
                        string title = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "Title").ToString();
                        string message = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "ErrorAppeared").ToString();
                        yaanp.UiUtilities.UiUtilities.ShowDesktopAlert(title, message, 5000, null, yaanp.UiUtilities.MessageLevel.Information, true, true, null, default(Telerik.Windows.Controls.AlertScreenPosition));
                        return;
                    }
                    // Q, W and E all use the ConnectorTool. They differ only in which view model
                    // flag is set and in the CurrentConnTool code: Q writes 901, W writes 902 and
                    // E writes 900.
                    DiagramMain.ActiveTool = MouseTool.ConnectorTool;
                    DiagramControlLayer.ActiveTool = MouseTool.ConnectorTool;
                    ((MainViewModel)this.DataContext).ConnectorUnidirectToolSelected = true;
                    ((MainViewModel)this.DataContext).ConnectorBidirectToolSelected = false;
                    ((MainViewModel)this.DataContext).ConnectorUndirectToolSelected = false;
                    ((MainViewModel)this.DataContext).Model.CurrentConnTool = 901;
                    // Only the select toggle is unchecked here; this handler sets no connector
                    // ribbon toggle, only the view model flags.
                    RibbonSelectTool.IsChecked = false;
                }
                if (!ctrl && e.Key == Key.W && !CannotUseShortcutsKey()) // select the bidirectional connector
                {
                    if (((MainViewModel)this.DataContext).IsBusy)
                    {
                        string title = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "Title").ToString();
                        string message = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "ErrorAppeared").ToString();
                        yaanp.UiUtilities.UiUtilities.ShowDesktopAlert(title, message, 5000, null, yaanp.UiUtilities.MessageLevel.Information, true, true, null, default(Telerik.Windows.Controls.AlertScreenPosition));
                        return;
                    }
                    DiagramMain.ActiveTool = MouseTool.ConnectorTool;
                    DiagramControlLayer.ActiveTool = MouseTool.ConnectorTool;
                    ((MainViewModel)this.DataContext).ConnectorUnidirectToolSelected = false;
                    ((MainViewModel)this.DataContext).ConnectorBidirectToolSelected = true;
                    ((MainViewModel)this.DataContext).ConnectorUndirectToolSelected = false;
                    ((MainViewModel)this.DataContext).Model.CurrentConnTool = 902;
                    RibbonSelectTool.IsChecked = false;
                }
                if (!ctrl && e.Key == Key.E && !CannotUseShortcutsKey()) // select the undirected connector
                {
                    if (((MainViewModel)this.DataContext).IsBusy)
                    {
                        string title = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "Title").ToString();
                        string message = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "ErrorAppeared").ToString();
                        yaanp.UiUtilities.UiUtilities.ShowDesktopAlert(title, message, 5000, null, yaanp.UiUtilities.MessageLevel.Information, true, true, null, default(Telerik.Windows.Controls.AlertScreenPosition));
                        return;
                    }
                    DiagramMain.ActiveTool = MouseTool.ConnectorTool;
                    DiagramControlLayer.ActiveTool = MouseTool.ConnectorTool;
                    ((MainViewModel)this.DataContext).ConnectorUnidirectToolSelected = false;
                    ((MainViewModel)this.DataContext).ConnectorBidirectToolSelected = false;
                    ((MainViewModel)this.DataContext).ConnectorUndirectToolSelected = true;
                    ((MainViewModel)this.DataContext).Model.CurrentConnTool = 900;
                    RibbonSelectTool.IsChecked = false;
                }
                if (!ctrl && e.Key == Key.T && !CannotUseShortcutsKey()) // select the text tool
                {
                    if (((MainViewModel)this.DataContext).IsBusy)
                    {
                        string title = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "Title").ToString();
                        string message = yaanp.Resource.UiUtilities.LoadValueEmbededRecources("yaanp.Resources.Texts.Errors.xml", "MESSAGE_KEY_PLACEHOLDER").ToString();
                        yaanp.UiUtilities.UiUtilities.ShowDesktopAlert(title, message, 5000, null, yaanp.UiUtilities.MessageLevel.Information, true, true, null, default(Telerik.Windows.Controls.AlertScreenPosition));
                        return;
                    }
                    // T switches both layers to the text tool and checks only the text and select
                    // ribbon toggles. Its busy check uses the same alert path as the connector
                    // shortcuts.
                    DiagramMain.ActiveTool = MouseTool.TextTool;
                    DiagramControlLayer.ActiveTool = MouseTool.TextTool;
                    RibbonTextTool.IsChecked = true;
                    RibbonSelectTool.IsChecked = false;
                    ((MainViewModel)this.DataContext).Model.CurrentConnTool = 901;
                }
                if (!ctrl && e.Key == Key.F && !CannotUseShortcutsKey() && this.DataContext is MainViewModel)
                {
                    // Unlike the other branches, F checks the DataContext type before casting. It
                    // refreshes the outline only when a diagram has focus.
                    MainViewModel an = (MainViewModel)this.DataContext;
                    if (an.CurrentFocusDiagram != null)
                    {
                        an.RefreshOutline();
                    }
                }
                if (!ctrl && e.Key == Key.Z && !CannotUseShortcutsKey())
                {
                    // Z zooms in and X zooms out with the same 0.5 argument. Zoom applies to
                    // DiagramMain only, not to the control layer.
                    DiagramMain.ZoomIn(0.5, null, true);
                }
                if (!ctrl && e.Key == Key.X && !CannotUseShortcutsKey())
                {
                    DiagramMain.ZoomOut(0.5, null, true);
                }
            }
            catch (Exception r)
            {
            }
        }

        /// <summary>
        /// Records the new window size in fields. When the DataContext is a MainViewModel, it
        /// resets that view model's offsets, window size and ribbon width to 0. The is-test also
        /// covers a null DataContext, so a missing view model just skips the reset.
        /// </summary>
        private void RadRibbonWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Get the new width of the window
            _mainWindowWidth = e.NewSize.Width;
            _mainWindowHeight = e.NewSize.Height;
            if (this.DataContext != null)
            {
                if ( this.DataContext is MainViewModel )
                {
                    ((MainViewModel)this.DataContext).HorizontalOffset = 0;
                    ((MainViewModel)this.DataContext).MainWindowWidth = 0;
                    ((MainViewModel)this.DataContext).VerticalOffset = 0;
                    ((MainViewModel)this.DataContext).MainWindowHeight = 0;
                    ((MainViewModel)this.DataContext).RibbonWidth = 0;
                }
                
            }
        }

        /// <summary>
        /// Refreshes the export image preview each time the grid becomes visible; becoming hidden
        /// does nothing. The DataContext is cast without a type check.
        /// </summary>
        void GridExportImage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool && (bool)e.NewValue == true)
            {
                ((MainViewModel)this.DataContext).RefreshExportImagePreview();
            }
        }
        #endregion events
    }
}
