/*
 * Wires a Telerik spreadsheet, a diagram control and a survey wizard into the window and hands the
 * window's named controls to a MainViewModel. InitFceSpreadsheet swaps the spreadsheet's context
 * menus and hooks its key and message events. HandFceControlsToViewModel then gives the view model
 * references to the window's controls. InitFceSurveyWizard configures the wizard and queues
 * HideFceSetGuideCtrl at idle priority. The _withYaanp flag is written only by
 * HandFceControlsToViewModel and read by InitFceSurveyWizard, so the wizard gets the view model's
 * value only when the former has already run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using yaanp.Controls;
using yaanp.Models;
using yaanp.ViewModels;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;


namespace yaanp.Views
{
    public partial class MainView : ILayoutSerializableView
    {
        /// <summary>
        /// Stays false until HandFceControlsToViewModel copies the view model's WithYaanp into it.
        /// </summary>
        private bool _withYaanp;


        /// <summary>
        /// The FCE side's spreadsheet setup, run from the constructor.
        /// </summary>
        private void InitFceSpreadsheet()
        {
            // Both spreadsheet context menus are replaced with new RadContextMenu instances; no
            // items are added to them here.
            SpreadsheetAllData.SheetSelectorContextMenu = new RadContextMenu();
            SpreadsheetAllData.WorksheetEditorContextMenu    = new RadContextMenu();
            SpreadsheetAllData.MessageShowing += SpreadsheetAllDataOnMessageShowing;

            // Both preview (tunneling) events are hooked, so a blocked key is marked handled
            // before the spreadsheet handles either its press or its release.
            SpreadsheetAllData.PreviewKeyDown += SpreadsheetAllDataOnPreviewKeyDown;
            SpreadsheetAllData.PreviewKeyUp += SpreadsheetAllDataOnPreviewKeyUp;
        }

        /// <summary>
        /// Hands the FCE side's named controls to the view model; run from
        /// RadRibbonWindow_DataContextChanged. It assumes DataContext is a MainViewModel.
        /// </summary>
        private void HandFceControlsToViewModel()
        {
            // The direct cast throws InvalidCastException for any other DataContext type. A null
            // DataContext yields null, which then fails on the next line.
            var ctx = (MainViewModel)DataContext;

            _withYaanp = ctx.WithYaanp;
            // The same window instance is exposed through two view-model properties.
            ctx.AppWindowMain = this;
            ctx.MainViewWindow = this;

            // From here on, the view model holds references to these named controls and can drive
            // them directly.
            ctx.WatermarkTextBoxFilterBoxTesteeListResult = FilterBoxTesteeListResult;
            ctx.WatermarkTextBoxFilterBoxTesteeList = FilterBoxTesteeList;
            ctx.RibbonViewMain = RibbonViewMain;


            ctx.ListBoxTestee = ListBoxTestee;
            ctx.ListBoxTesteeResult = ListBoxTesteeResult;
            ctx.ListBoxExperts = ListBoxExperts;

            ctx.GridViewOriData = GridViewFceOriData;
            ctx.GridViewFceLevelValue = GridViewFceLevelValue;
            ctx.GridViewResultList = GridViewResultList;
            ctx.TabItemDiagramOfResult= TabItemDiagramOfResult;
            ctx.TabItemMembershipOfResult = TabItemMembershipOfResult;
            ctx.VirtualGridMaxMembership = VirtualGridMaxMembership;
            ctx.RadTabControlResultMain = RadTabControlResultMain;

            ctx.TabControlResultLevelValue = TabControlResultLevelValue;

            ctx.SpreadsheetAllData = SpreadsheetAllData;
            ctx.DiagramAhpCtrl = DiagramAhpCtrl;
            ctx.Diagram4Report= Diagram4Report;

            // The diagram gets a back-reference to this window.
            DiagramAhpCtrl.MainWnd = this;
            // Reads DataContext again, which is the same object as ctx. HighDpi is true exactly
            // when IsFree is false.
            DiagramAhpCtrl.HighDpi = !((MainViewModel) DataContext).IsFree;
        }

        #region startup

        /// <summary>
        /// 窗口加载完成: the FCE survey wizard's setup, run from MainView_OnLoaded.
        /// </summary>
        private void InitFceSurveyWizard()
        {
            // This is a type check rather than a cast, so a non-MainViewModel context skips the
            // wizard setup without throwing. The hide below is still queued.
            if (DataContext is MainViewModel)
            {
                this.FceSurveyWizard.ParentWnd = this;
                this.FceSurveyWizard.ThemeColor = ((MainViewModel)DataContext).ColorOfAccentBrush;
                this.FceSurveyWizard.WithYaanp=_withYaanp;
            }

            // ApplicationIdle runs the hide after pending layout and render work, so TabMain's
            // template visuals should exist by then.
            Dispatcher?.BeginInvoke(new Action(HideFceSetGuideCtrl), DispatcherPriority.ApplicationIdle);
        }


        private void HideFceSetGuideCtrl()
        {

            try
            {
                // GetChild throws if TabMain has no visual child yet. Any exception here is caught
                // and ignored, and the guide stays as it was.
                var child = System.Windows.Media.VisualTreeHelper.GetChild(this.TabMain, 0) as FrameworkElement;

                if (child != null)
                {
                    // FindName searches the first child's namescope for the element whose name is
                    // held in Const.GridFceSetGuideCtrl.
                    var itemInstance = child.FindName(Const.GridFceSetGuideCtrl) as UIElement;
                    if (itemInstance!=null)
                    {
                        itemInstance.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion



        /// <summary>
        /// 电子表格命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsheetAllDataOnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Mirrors the key-down handler. For example, Ctrl+V sets bCancel, so the release is
            // marked handled and never reaches the spreadsheet.
            bool bCancel = false;

            // Reads the live keyboard state, so either Ctrl key counts. Other modifiers are
            // ignored, so Ctrl+Shift+S is blocked too.
            var ctrlKeyPressed = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            if (ctrlKeyPressed && e.Key == Key.S)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.N)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.O)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.P)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.V)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.F)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.H)
            {
                bCancel = true;
            }

            // Delete is blocked with or without any modifier, so Shift+Delete is also swallowed.
            if (e.Key == Key.Delete)
            {
                bCancel = true;
            }

            // Handled is only ever set to true here, never reset to false.
            if (bCancel)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 电子表格响应按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsheetAllDataOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This key list must stay identical to the one in SpreadsheetAllDataOnPreviewKeyUp, so
            // that a shortcut is blocked on both press and release.
            bool bCancel = false;

            var ctrlKeyPressed = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            if (ctrlKeyPressed && e.Key == Key.S)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.N)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.O)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.P)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.V)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.F)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.H)
            {
                bCancel = true;
            }

            if (e.Key == Key.Delete)
            {
                bCancel = true;
            }

            if (bCancel)
            {
                e.Handled = true;
            }
        }

        private void SpreadsheetAllDataOnMessageShowing(object sender, Telerik.Windows.Controls.Spreadsheet.MessageShowingEventArgs e)
        {
            // Only these two notification types, given as raw numeric values, are marked handled
            // so the spreadsheet does not show its message box for them. Every other notification
            // is left to the default behaviour.
            if (e.NotificationType == (Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType)1
                || e.NotificationType == (Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType)34)
            {
                e.IsHandled = true;
            }
        }





    }
}
