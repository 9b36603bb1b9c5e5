/*
 * Handles the main window's user interaction: whether keyboard shortcuts should be ignored,
 * opening a dropped project file, filling the left-hand shape list, startup checks, shape type
 * tagging during diagram save and load, and maximizing or restoring the control and network
 * layers. Most handlers act through the window's DataContext, cast to MainViewModel, by setting
 * its flags or calling OpenInner. The layer buttons resize the first row of GridAnpModel,
 * restoring it from the shared _lastCtrlDiagramHeigh field. CannotUseShortcutsKey also reads the
 * _isMouseLeftButtonDown field. Serialization writes a "djtype" entry that deserialization reads
 * back into each shape's Tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using yaanp.ViewModels;

namespace yaanp.Views
{
    /// <summary>
    /// MainView.xaml 的交互逻辑.
    /// </summary>
    public partial class MainView : RadRibbonWindow, ILayoutSerializableView
    {
        /// <summary>
        /// Returns true when shortcuts should be ignored, checking in order and stopping at the
        /// first match: a selected control-layer item in edit mode; a main-diagram item in edit
        /// mode or a held left button, checked only under the pan tool; a selected shape whose
        /// AnpTextBlock content is in text edit mode; and finally any open settings pane or a
        /// visible search, align or flow-design pane.
        /// </summary>
        private bool CannotUseShortcutsKey()
        {
            // Each selected object is cast to RadDiagramItem before its edit state is read.
            foreach (var o in DiagramControlLayer.SelectedItems)
            {
                if (((RadDiagramItem)o).IsInEditMode)
                {
                    return true;
                }
            }

            // With any tool other than the pan tool, the edit-mode scan of all main-diagram items
            // and the mouse-button check are both skipped.
            if (DiagramMain.ActiveTool == MouseTool.PanTool)
            {
                foreach (var o in DiagramMain.Items)
                {
                    {
                        if (((RadDiagramItem)o).IsInEditMode)
                        {
                            return true;
                        }
                    }
                }

                // Under the pan tool, a held left button counts as busy, so shortcuts are ignored
                // while the user is dragging.
                if (_isMouseLeftButtonDown)
                {
                    return true;
                }
            }

            // The type checks come before the casts, so selected connections and shapes with other
            // content are passed over instead of throwing.
            if (DiagramMain.SelectedItems.Any(
                p =>
                    p is RadDiagramShape && ((RadDiagramShape)p).ContentElement is AnpTextBlock &&
                    ((AnpTextBlock)((RadDiagramShape)p).ContentElement).IsTextEditMode))
            {
                return true;
            }

            // When nothing is being edited, shortcuts are still blocked while any of these panes
            // or overlays is showing; each check casts DataContext to MainViewModel.
            return SettingsPaneControlLayer.IsOpen || SettingsPaneMain.IsOpen
                   || ((MainViewModel)DataContext).IsSearchPaneVisible ||
                   ((MainViewModel)DataContext).IsAlignPaneVisible
                   || ((MainViewModel)DataContext).IsFlowDesignPaneVisible;
        }

        #region 拖拽文件

        /// <summary>
        /// The DiagramMain_ OnDrop event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void DiagramMain_OnDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is used; if the drop carries no file list, filePath
            // stays null and the drop does nothing.
            string filePath;

            var dragdropData = e.Data.GetData(DataFormats.FileDrop) as Array;
            if (dragdropData == null)
            {
                filePath = null;
            }
            else
            {
                filePath = dragdropData.GetValue(0).ToString();
            }

            if (filePath != null)
            {
                // Path.GetExtension returns the extension with its leading dot. It is lowercased
                // before being compared with Publics.YaanpExtension, and files with any other
                // extension are ignored silently; a matching file is opened through the view
                // model's OpenInner.
                if (Path.GetExtension(filePath).ToLower() != Publics.YaanpExtension)
                {
                    return;
                }

                ((MainViewModel)DataContext).OpenInner(filePath, false, false);
            }
        }

        /// <summary>
        /// The DiagramMain_ OnDrag enter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void DiagramMain_OnDragEnter(object sender, DragEventArgs e)
        {
        }

        #endregion
        #region 左边画图列表事件实现

        /// <summary>
        /// Reacts only to clicks on a RadPanelBarItem with exactly one child that is a ListView.
        /// Each click builds a new list of ten ShapeOfGallery entries and sets it as the list's
        /// ItemsSource; items with zero or several children are left as they are.
        /// </summary>
        private void RadTreeViewItem_OnClick(object sender, RadRoutedEventArgs e)
        {
            if (!(sender is RadPanelBarItem))
            {
                return;
            }

            var temp = (RadPanelBarItem)sender;
            if (temp.Items != null)
            {
                if (temp.Items.Count == 1)
                {
                    if (temp.Items[0] != null)
                    {
                        if (temp.Items[0] is ListView)
                        {
                            var listView = (ListView)temp.Items[0];
                            var test = new List<ShapeOfGallery>();
                            // The first entry is the only one with a white background; all ten
                            // share the same type string, SVG path, black foreground and black
                            // border.
                            var s1 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.White),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s1);

                            // Entries two through ten differ from the first only in their gray
                            // background.
                            var s2 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s2);

                            var s3 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s3);

                            var s4 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s4);

                            var s5 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s5);

                            var s6 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s6);

                            var s7 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s7);

                            var s8 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s8);

                            var s9 = new ShapeOfGallery
                                     {
                                         Type = "std:Shape",
                                         Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                         DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                         DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                         DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                     };
                            test.Add(s9);

                            var s10 = new ShapeOfGallery
                                      {
                                          Type = "std:Shape",
                                          Path = "/CommonHS.Online.MEHVD/Shapes/Equipment/Battery.svg",
                                          DefaultShapeBackGroundBrush = new SolidColorBrush(Colors.Gray),
                                          DefaultShapeForegroundBrush = new SolidColorBrush(Colors.Black),
                                          DefaultShapeBordBrush = new SolidColorBrush(Colors.Black)
                                      };
                            test.Add(s10);

                            // Assigning a new List replaces what the view showed before. A plain
                            // List raises no change notifications, so only the items present at
                            // assignment appear.
                            listView.ItemsSource = test;
                        }
                    }
                }
            }
        }

        #endregion
        #region 视图事件

        /// <summary>
        /// Runs when the window has loaded: it initializes the survey wizard, closes the window if
        /// the view model found no settings file, schedules idle work, and fits the window to small
        /// screens.
        /// </summary>
        private void MainView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The wizard is initialized before the settings check, so this step also runs when the
            // window is about to close.
            InitFceSurveyWizard();
            // Returning right after Close skips the idle callback and the resizing for a window
            // that is shutting down.
            if (((MainViewModel)DataContext).SettingFileFounded == false)
            {
                Close();
                return;
            }

            // At ApplicationIdle priority, OnApplicationIdle runs later, once the dispatcher has
            // finished higher-priority work such as layout and rendering, not during this handler.
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(OnApplicationIdle));

            var screenWidth = SystemParameters.FullPrimaryScreenWidth;
            var screenHeight = SystemParameters.FullPrimaryScreenHeight;
            // On a 1366 by 768 screen the height is under 880, so the window takes the full-screen
            // size and moves to the top-left corner. On a 1920 by 1080 screen both limits are met
            // and the size is left unchanged.
            if (screenHeight < 880 || screenWidth < 1280)
            {
                Height = screenHeight;
                Width = screenWidth;
                Left = 0;
                Top = 0;
            }
        }

        #endregion

        #region Diagram序列化与反序列化

        /// <summary>
        /// Saves the shape's runtime type name under the "djtype" key so that OnShapeDeserialized
        /// can read it back when the diagram is loaded.
        /// </summary>
        private void DiagramMain_OnShapeSerialized(object sender, ShapeSerializationRoutedEventArgs e)
        {
            e.SerializationInfo["djtype"] = (e.Shape as RadDiagramShape).GetType().ToString();
        }

        /// <summary>
        /// Copies the saved "djtype" string into the shape's Tag. Shapes saved without that key get
        /// an empty string, so Tag is never null after loading.
        /// </summary>
        private void DiagramMain_OnShapeDeserialized(object sender, ShapeSerializationRoutedEventArgs e)
        {
            if (e.SerializationInfo["djtype"] != null)
            {
                (e.Shape as RadDiagramShape).Tag = e.SerializationInfo["djtype"].ToString();
            }
            else
            {
                (e.Shape as RadDiagramShape).Tag = "";
            }
        }

        #endregion

        /// <summary>
        /// The RadPanelBar_ OnSelection changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void RadPanelBar_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        #region 控制层工具按钮
        /// <summary>
        /// Restores the control layer by setting row 0 back to the stored _lastCtrlDiagramHeigh in
        /// pixels; only the control-layer flag is cleared here.
        /// </summary>
        private void ButtonControlLayerRestore_OnClick(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).IsControlLayerMax = false;
            ((RowDefinition)GridAnpModel.RowDefinitions[0]).Height =
                new GridLength(_lastCtrlDiagramHeigh, GridUnitType.Pixel);
        }

        /// <summary>
        /// Maximizes the control layer by giving row 0 the grid's actual height minus 32 pixels, so
        /// a 700-pixel grid gets a 668-pixel row 0. Clearing the network flag keeps at most one
        /// layer marked maximized.
        /// </summary>
        private void ButtonControlLayerMax_OnClick(object sender, RoutedEventArgs e)
        {
            ((RowDefinition)GridAnpModel.RowDefinitions[0]).Height =
                new GridLength(GridAnpModel.ActualHeight - 32, GridUnitType.Pixel);
            ((MainViewModel)DataContext).IsControlLayerMax = true;
            ((MainViewModel)DataContext).IsNetworkLayerMax = false;
        }
        #endregion

        #region 网控层工具按钮

        /// <summary>
        /// Maximizes the network layer by shrinking row 0 to 22 pixels so the remaining rows get
        /// the rest of the grid; the two maximize flags are swapped.
        /// </summary>
        private void ButtonNetworkLayerMax_OnClick(object sender, RoutedEventArgs e)
        {
            ((RowDefinition)GridAnpModel.RowDefinitions[0]).Height =
                new GridLength(22, GridUnitType.Pixel);
            ((MainViewModel)DataContext).IsControlLayerMax = false;
            ((MainViewModel)DataContext).IsNetworkLayerMax = true;
        }

        /// <summary>
        /// Clears both maximize flags and returns row 0 to the stored _lastCtrlDiagramHeigh, the
        /// same height used by the control-layer restore.
        /// </summary>
        private void ButtonNetworkLayerRestore_OnClick(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).IsControlLayerMax = false;
            ((MainViewModel)DataContext).IsNetworkLayerMax = false;
            ((RowDefinition)GridAnpModel.RowDefinitions[0]).Height =
                new GridLength(_lastCtrlDiagramHeigh, GridUnitType.Pixel);
        }

        #endregion
    }
}
