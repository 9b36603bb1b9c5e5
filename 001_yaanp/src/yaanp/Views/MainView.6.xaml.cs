/*
 * Handles layout, mouse, busy-state, hyperlink and startup events for the main window. The
 * size-changed, double-click and splitter-drag handlers share the height of the top row of
 * GridAnpModel. They also share the view model's IsAllRowCollapsed and IsDiagramRowCollapsed flags
 * and the stored _lastCtrlDiagramHeigh: the drag handler records a height that the double-click
 * handler later restores. A 32-pixel margin and a 22-pixel collapsed height recur across these
 * handlers. After the content renders, a start wizard can pick a scale and create a new project.
 */
namespace yaanp.Views
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Navigation;

    using AnpLib.Common;
    using AnpLib.JudgementMatrix;

    using Common.Settings;

    using FensaZa;

    using NPOI.HPSF;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Diagrams;
    using Telerik.Windows.Diagrams.Core;
    using Telerik.Windows.DragDrop;

    using yaanp.Controls;
    using yaanp.FunctionDialogs;
    using yaanp.Models;
    using yaanp.ViewModels;

    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView
    {
        /// <summary>
        /// Limits the top row of GridAnpModel according to the project type whenever the grid is
        /// resized.
        /// </summary>
        private void GridAnpModel_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            switch (((MainViewModel) DataContext).ModelType)
            {
                case ProjectType.FullAnpModel:
                case ProjectType.BocrModel:
                    // The row may use all but 32 pixels of the grid; for example, an ActualHeight
                    // of 500 gives a maximum of 468.
                    double height1 = GridAnpModel.ActualHeight - 32;
                    // If the grid is 32 pixels tall or less, the limits are left as they were, so
                    // the row never gets a zero or negative maximum.
                    if (height1 > 0)
                    {
                        ((GridAnpModel.RowDefinitions[0])).MaxHeight = height1;
                        // When the row is expanded to fill everything, its height follows the new
                        // maximum so it stays fully expanded as the window resizes.
                        if (((MainViewModel) DataContext).IsAllRowCollapsed)
                        {
                            ((GridAnpModel.RowDefinitions[0])).Height = new GridLength(height1, GridUnitType.Pixel);
                        }
                    }
                    break;

                // Simple ANP models cap the row at the full grid height with no margin and leave
                // its Height alone.
                case ProjectType.SimpleAnpModel:
                    ((GridAnpModel.RowDefinitions[0])).MaxHeight = GridAnpModel.ActualHeight;
                    break;

                case ProjectType.AhpModel:
                    ((GridAnpModel.RowDefinitions[0])).MinHeight = 0;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Double-clicking toggles the top row between collapsed and the last stored height, but
        /// only for full ANP and BOCR models.
        /// </summary>
        private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            switch (((MainViewModel)DataContext).ModelType)
            {
                case ProjectType.FullAnpModel:
                case ProjectType.BocrModel:
                    {
                        // Restores the height that the splitter-drag handler last stored in
                        // _lastCtrlDiagramHeigh, then clears both collapse flags.
                        if (((MainViewModel)DataContext).IsDiagramRowCollapsed)
                        {
                            ((GridAnpModel.RowDefinitions[0])).Height = new GridLength(_lastCtrlDiagramHeigh, GridUnitType.Pixel);
                            ((MainViewModel)DataContext).IsAllRowCollapsed = false;
                            ((MainViewModel)DataContext).IsDiagramRowCollapsed = false;
                            return;
                        }

                        ((GridAnpModel.RowDefinitions[0])).Height = new GridLength(22, GridUnitType.Pixel);
                        ((MainViewModel)DataContext).IsAllRowCollapsed = false;
                        ((MainViewModel)DataContext).IsDiagramRowCollapsed = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Snaps the row to the collapsed or fully expanded size when a splitter drag ends within
        /// 25 pixels of either one.
        /// </summary>
        private void GridSplitter_OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var gridLength = ((GridAnpModel.RowDefinitions[0])).Height;
            var resizeDirDouble = gridLength.Value;
            // For example, a height of 40 is 18 above the 22-pixel strip, so it snaps to 22. The
            // early return skips storing the height, so the restore height stays the last one that
            // did not snap.
            if (resizeDirDouble - 22 < 25)
            {
                ((GridAnpModel.RowDefinitions[0])).Height = new GridLength(22, GridUnitType.Pixel);
                ((MainViewModel)DataContext).IsAllRowCollapsed = false;
                ((MainViewModel)DataContext).IsDiagramRowCollapsed = true;
                return;
            }

            // For example, with a grid 500 tall the maximum is 468, and a height of 450 is 18
            // short of it, so it snaps to 468 and is marked as fully expanded. The positive check
            // avoids setting a negative height on a very small grid.
            if ((GridAnpModel.ActualHeight - 32) - resizeDirDouble < 25 && ((GridAnpModel.ActualHeight - 32) > 0))
            {
                ((GridAnpModel.RowDefinitions[0])).Height = new GridLength(GridAnpModel.ActualHeight - 32, GridUnitType.Pixel);
                ((MainViewModel)DataContext).IsAllRowCollapsed = true;
                ((MainViewModel)DataContext).IsDiagramRowCollapsed = false;
                return;
            }

            // Only a height that snapped to neither edge is kept as the height that double-click
            // restores.
            var gridLengthStore = ((GridAnpModel.RowDefinitions[0])).Height;
            this._lastCtrlDiagramHeigh = gridLengthStore.Value;

            ((MainViewModel)DataContext).IsAllRowCollapsed = false;
            ((MainViewModel)DataContext).IsDiagramRowCollapsed = false;
        }

        /// <summary>
        /// The control layer and the main diagram both set _isMouseLeftButtonDown on press and
        /// clear it on release. They use preview events, which tunnel, so the flag changes before
        /// child elements handle the click.
        /// </summary>
        private void DiagramControlLayer_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isMouseLeftButtonDown = true;
        }

        private void DiagramControlLayer_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseLeftButtonDown = false;
        }

        private void DiagramMain_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isMouseLeftButtonDown = true;
        }

        private void DiagramMain_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseLeftButtonDown = false;
           
        }

        private void GridViewMatrix_CurrentCellChanged(object sender, Telerik.Windows.Controls.VirtualGrid.VirtualGridCurrentCellChangedEventArgs e)
        {
           
        }

        private void NormalSlider_ScaleChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        /// <summary>
        /// Selects the first item again whenever the combo box gets a new data context.
        /// </summary>
        private void RadComboBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxMaxInfluencedItem.SelectedIndex = 0;
        }

        private void ResultChartMain_OnSelectedTabChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
           
        }

        /// <summary>
        /// Shows busy feedback while the result chart works; e.NewValue is cast to bool.
        /// </summary>
        private void ResultChartMain_OnBusyStateChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if ((bool)e.NewValue == true)
            {
                // Full-report generation uses two dedicated busy indicators; any other busy period
                // goes through UIServices.SetBusyState.
                if (ResultChartMain.IsGenFullReport)
                {
                    BusyIndicatorMainForFullReportGen.IsBusy = true;
                    BusyIndicatorMainForFullReportGenStatus.IsBusy = true;
                }
                else
                {
                    UIServices.SetBusyState();
                }
            }
            else
            {
                // When the chart stops being busy, only the full-report indicators are turned off
                // here.
                if (ResultChartMain.IsGenFullReport)
                {
                    BusyIndicatorMainForFullReportGen.IsBusy = false;
                    BusyIndicatorMainForFullReportGenStatus.IsBusy = false;
                }
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Passes the link's absolute URI to Process.Start and marks the navigation handled
                // only if that call does not throw.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // If the launch fails, shows an error message box and leaves e.Handled unset.
                MessageBox.Show(@"无法打开链接，请手动使用浏览器打开文档!", @"三元分析过程控制软件", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MainView_OnActivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Collapses the element named SelectedItemNameTextBlock, looking it up from the first
        /// visual child of TabMain.
        /// </summary>
        private void HideSelectedItemNameTextBlock()
        {
            // Any exception is swallowed. For example, GetChild throws when TabMain has no visual
            // children yet, and the call then does nothing.
            try
            {
                FrameworkElement outerGrid = VisualTreeHelper.GetChild(this.TabMain, 0) as FrameworkElement;
                if (outerGrid != null)
                {
                    UIElement text = outerGrid.FindName("SelectedItemNameTextBlock") as UIElement;
                    if (text != null)
                    {
                        text.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void MainView_OnContentRendered(object sender, EventArgs e)
        {
            // The wizard opens until its "don't show at start" choice is stored; if the settings
            // file cannot be read, it is shown anyway.
            bool auto_create_new = false;
            try
            {
                var setting = new Settings(FilesPaths.SettingsFullPath);
                auto_create_new = !setting.GetBool(Urls.DontShowHelperForAppliedMathAndNetworkProcess);
            }
            catch (Exception)
            {
                auto_create_new = true;
            }

            // The data context is checked only after the setting is read, and either early return
            // also skips the final Activate call.
            if (DataContext == null)
                return;
            if (!(DataContext is MainViewModel))
                return;

            var mainViewModel = (MainViewModel)DataContext;
            // The _isOpenFileByCmdParas flag suppresses the wizard even when the stored setting
            // would show it.
            if (auto_create_new && !_isOpenFileByCmdParas)
            {
                var dlgStartwz = new WindowStartWizard(mainViewModel.ColorOfAccentBrush);
                dlgStartwz.Owner = this;

                var dialogResult = dlgStartwz.ShowDialog();
                if (dialogResult == true)
                {
                    // The chosen scale is applied to the view model before the new project is
                    // created; any scale not listed falls back to the Saaty fundamental scale.
                    switch (dlgStartwz.ScaleType)
                    {
                        case ScaleType.Satt9:
                            mainViewModel.IsScaleSatt9 = true;
                            break;
                        case ScaleType.Satt5:
                            mainViewModel.IsScaleSatt5 = true;
                            break;
                        case ScaleType.D1_9:
                            mainViewModel.IsScaleD1_9 = true;
                            break;
                        case ScaleType.Scale13:
                            mainViewModel.Scale13Checked = true;
                            break;
                        case ScaleType.Scale12:
                            mainViewModel.Scale12Checked = true;
                            break;
                        default:
                            mainViewModel.IsScaleSaatyFundamental = true;
                            break;
                    }

                    switch (dlgStartwz.FunctionSelection)
                    {
                        case StartWizardSelection.NewAhp:
                            mainViewModel.NewAhp();
                            break;
                        case StartWizardSelection.NewBocr:
                            // BOCR templates also take the scale as an argument; unmatched scales
                            // again fall back to SaatyFundamental.
                            switch (dlgStartwz.ScaleType)
                            {
                                case ScaleType.Satt9:
                                    mainViewModel.NewBocrTemplate(ScaleType.Satt9);
                                    break;
                                case ScaleType.Satt5:
                                    mainViewModel.NewBocrTemplate(ScaleType.Satt5);
                                    break;
                                case ScaleType.D1_9:
                                    mainViewModel.NewBocrTemplate(ScaleType.D1_9);
                                    break;
                                case ScaleType.Scale13:
                                case ScaleType.Scale12:
                                    mainViewModel.NewBocrTemplate(dlgStartwz.ScaleType);
                                    break;
                                default:
                                    mainViewModel.NewBocrTemplate(ScaleType.SaatyFundamental);
                                    break;
                            }
                            break;
                        case StartWizardSelection.NewSimpleAnp:
                            mainViewModel.NewSimpleNetworkTemplate();
                            break;
                        case StartWizardSelection.NewFullAnp:
                            mainViewModel.NewFullTemplate();
                            break;
                        // Choosing Open, or any selection not listed, opens the ribbon backstage
                        // at its second tab instead of creating a project.
                        case StartWizardSelection.Open:
                        default:
                            RibbonViewMain.IsBackstageOpen = true;
                            RibbonViewMain.Backstage.SelectedIndex = 1;
                            break;
                    }
                }
            }

            // Brings the window to the front, whether the wizard was shown, cancelled or skipped.
            Activate();
        }
    }
}
