/*
 * Ribbon tool handlers, diagram command handlers and a serialization hook for the main window.
 * Each tool click puts the same mouse tool on both DiagramMain and DiagramControlLayer and
 * unchecks the select tool, but the connector and text tools are refused while
 * IsFirstTimeSelectUserGallery is set. The copy, cut and paste CanExecute handlers tell the
 * control layer apart from other diagrams by name, then check the lock flags and the selection or
 * clipboard contents. Copy wraps the copied clipboard text in a ClipboardItem. Paste unwraps that
 * item, checks its element type against the target layer and puts the string back on the clipboard
 * as text so SendCommandPaste can use it.
 */
namespace yaanp.Views
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using Common;
    using Common.Clipboard;
    using Models;
    using Newtonsoft.Json;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Diagrams;
    using Telerik.Windows.Controls.Diagrams.Extensions;
    using Telerik.Windows.Diagrams.Core;
    using UiUtilities;
    using ViewModels;
    using static AnpLib.ApplicationInfo;
    using DataFormats = System.Windows.DataFormats;

    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : RadRibbonWindow, ILayoutSerializableView
    {

        #region Ribbon Tools

        // Connector Tool Logic
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void RibbonUndirectConnectorTool_OnClick(object sender, RoutedEventArgs e)
        {
            // The model is read straight from DataContext, so this handler only works while the
            // window's DataContext is a MainViewModel.
            var model = ((MainViewModel)DataContext);

            if (model.IsFirstTimeSelectUserGallery)
            {
                var message = Application.Current.TryFindResource(GlobalizedMessages.Diagram).ToString();
                var caption = Application.Current.TryFindResource(GlobalizedMessages.SelectFirstUserGallery).ToString();
                UiUtilities.ShowDesktopAlert(message, caption);
                // Clears the model's checked flag so the connector toggle is not left marked
                // active when the tool is refused.
                model.IsConnectorToolChecked = false;
                return;
            }

            // Both diagrams get the same tool so the main diagram and the control layer behave the
            // same under the mouse.
            DiagramMain.ActiveTool = MouseTool.ConnectorTool;
            DiagramControlLayer.ActiveTool = MouseTool.ConnectorTool;

            // Unchecking the select tool keeps only one tool marked active in the ribbon.
            RibbonSelectTool.IsChecked = false;
            model.Model.CurrentConnTool = 900;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void PanTool_Click(object sender, RoutedEventArgs e)
        {
            DiagramMain.ActiveTool = MouseTool.PanTool;
            DiagramControlLayer.ActiveTool = MouseTool.PanTool;
            RibbonSelectTool.IsChecked = false;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void TextTool_Click(object sender, RoutedEventArgs e)
        {
            var model = ((MainViewModel)DataContext);

            if (model.IsFirstTimeSelectUserGallery)
            {
                var message = Application.Current.TryFindResource(GlobalizedMessages.Diagram).ToString();
                var caption = Application.Current.TryFindResource(GlobalizedMessages.TextToolUnavailable).ToString();
                UiUtilities.ShowDesktopAlert(message, caption);
                // Unlike the connector handler there is no early return here, because the tool
                // assignment sits in the else branch.
                model.IsTextToolChecked = false;
            }
            else
            {
                DiagramMain.ActiveTool = MouseTool.TextTool;
                DiagramControlLayer.ActiveTool = MouseTool.TextTool;
                RibbonSelectTool.IsChecked = false;
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void PathTool_Click(object sender, RoutedEventArgs e)
        {
            DiagramMain.ActiveTool = MouseTool.PathTool;
            DiagramControlLayer.ActiveTool = MouseTool.PathTool;
            RibbonSelectTool.IsChecked = false;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void PencilTool_Click(object sender, RoutedEventArgs e)
        {
            DiagramMain.ActiveTool = MouseTool.PencilTool;
            DiagramControlLayer.ActiveTool = MouseTool.PencilTool;
            RibbonSelectTool.IsChecked = false;
        }
        #endregion

        #region UI Event handlers

        private void SettingsPaneView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SettingsPaneView settingsPane = (SettingsPaneView)sender;

            // IsExpanded is overwritten for each item, so the last item in ContextItems decides
            // it; an empty collection changes nothing.
            foreach (var item in settingsPane.ContextItems)
            {
                //Not allow to change position
                //if the selected shape is Textbox shape
                if (item is RadDiagramTextShape)
                {
                    // Any text shape in the context forces Position to 0, even if other items come
                    // after it.
                    settingsPane.Position = 0;
                }

                settingsPane.IsExpanded = !item.IsInEditMode;
            }
        }

        /// <summary>
        /// Adds the extra entries that deserialization needs to rebuild a shape, keyed by
        /// XmlConstants names.
        /// </summary>
        private void Default_ItemSerializing(object sender, SerializationEventArgs<IDiagramItem> e)
        {
            //Store the type number of a container for deserialization
            if (e.Entity is RadDiagramContainerShape)
            {
                var shape = e.Entity as RadDiagramContainerShape;
                // Numbers and geometry are written with the invariant culture, so a file saved
                // under one locale reads back the same under another.
                e.SerializationInfo[XmlConstants.ShapeType] =
                    shape.TypeNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // A shape that has a Geometry stores both the geometry and its type number. A shape
            // without one only stores data when its DataContext is a ToolboxShape.
            if (e.Entity is RadDiagramShape)
            {
                var shape = e.Entity as RadDiagramShape;
                if (shape.Geometry != null)
                {
                    e.SerializationInfo[XmlConstants.ShapeGeometry] = shape.Geometry.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    e.SerializationInfo[XmlConstants.ShapeType] = shape.TypeNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    if (shape is RadDiagramShape messageShape)
                    {
                        if (messageShape.DataContext is ToolboxShape toolboxShape)
                        {
                            //Gallery shapes are saved with their Base64 content
                            e.SerializationInfo[XmlConstants.SharedGallery] = toolboxShape.ContentBase64;
                        }
                    }
                }
            }
        }

        #endregion

        #region Diagram Command Handlers

        public void OnDiagramCopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;

            // On the control layer, copying stays disabled until the first user gallery has been
            // picked. Other diagrams skip this check.
            if (diagram.Name == AppConstants.ControlLayerName && ((MainViewModel) DataContext).IsFirstTimeSelectUserGallery)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }

            // Outside that case, copy is enabled exactly when at least one item is selected.
            // Handled is set on every path so the command does not bubble further.
            if (diagram.SelectedItems.Count() <= 0)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
            else
            {
                e.CanExecute = true;
                e.Handled = true;
            }
                
        }
        public void OnDiagramCopyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            IDataObject dataObject;
            var diagram = (YaanpDiagram)sender;

            try
            {
                // SendCommandCopy is expected to leave the copied diagram as text on the
                // clipboard. The text is then wrapped in a ClipboardItem stored under the
                // JsonClassName format, which the paste handler looks for first.
                SendCommandCopy(diagram);

                if (Clipboard.ContainsData(DataFormats.Text))
                {
                    dataObject = (IDataObject)Clipboard.GetDataObject();
                    if (dataObject.GetDataPresent(DataFormats.Text))
                    {
                        var message = dataObject.GetData(DataFormats.Text).ToString();
                        var clipboardItem = new ClipboardItem(GlobalizedMessages.JsonClassName, message);
                        //Set to internal clipboard so it works across modeller
                        Clipboard.SetData(clipboardItem.Name, clipboardItem);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in copying or wrapping shows one generic message; the exception
                // itself is not kept.
                var caption = Application.Current.TryFindResource(GlobalizedMessages.Diagram).ToString();
                var message = Application.Current.TryFindResource(GlobalizedMessages.FailedToCopiedToClipboard).ToString();
                MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public void OnDiagramCutCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var diagram = (YaanpDiagram)sender;
            var model = (MainViewModel) DataContext;

            // The control layer is gated by the first-gallery flag and its own lock. Every other
            // diagram is gated only by IsSystemLocked.
            if (diagram.Name == AppConstants.ControlLayerName)
            {
                //Prevent cut action if control layer is locked
                if (model.IsFirstTimeSelectUserGallery || model.IsControlLayerLocked)
                {
                    e.CanExecute = false;
                    e.Handled = true;
                    return;
                }
            }
            else if (model.IsSystemLocked)
            {
                //Prevent cut action if diagram is locked
                e.CanExecute = false;
                e.Handled = true;
                return;
            }

            //If nothing is selected
            if (diagram.SelectedItems.Count() <= 0)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
            else
            {
                e.CanExecute = true;
                e.Handled = true;
            }
        }
        public void OnDiagramCutCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnDiagramPasteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var target = ((YaanpDiagram)sender);
            var model = (MainViewModel) DataContext;

            // Same lock rules as cut: the control layer uses its own lock and the first-gallery
            // flag, other diagrams use the system lock.
            if (target.Name == AppConstants.ControlLayerName)
            {
                //Prevent paste action if control layer is locked
                if (model.IsFirstTimeSelectUserGallery || model.IsControlLayerLocked)
                {
                    e.CanExecute = false;
                    e.Handled = true;
                    return;
                }
            }
            else if (model.IsSystemLocked)
            {
                //Prevent paste action if diagram is locked
                e.CanExecute = false;
                e.Handled = true;
                return;
            }

            // Any paste query that passes the lock checks clears the first-gallery flag. That in
            // turn lets the copy, connector and text tool checks through from then on.
            model.IsFirstTimeSelectUserGallery = false;

            // Paste is enabled for the internal ClipboardItem format or for any plain text;
            // otherwise it is disabled.
            if (Clipboard.ContainsData(GlobalizedMessages.JsonClassName))
            {
                e.CanExecute = true;
                e.Handled = true;
                return ;

            }

            if (Clipboard.ContainsText())
            {
                e.CanExecute = true;
                e.Handled = true;
                return;
            }
            
            e.CanExecute = false;
            e.Handled = true;
            
        }

        public void OnDiagramPasteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var target = ((YaanpDiagram) sender);
            // Both helpers run before IsExecuting is raised and before anything is pasted.
            GetCurrentMousePoint();
            PaddingBeforeCopy(target);
            ((MainViewModel) DataContext).IsExecuting = true;

            // The finally block resets IsExecuting on every path, including the early returns for
            // rejected element types.
            try
            {
                // Plain text on the clipboard is pasted directly; a ClipboardItem is handled
                // below.
                if (Clipboard.ContainsText())
                {
                    SendCommandPaste(target);
                }

                if (Clipboard.ContainsData(GlobalizedMessages.JsonClassName))
                {
                    object clipboardJson = Clipboard.GetData(GlobalizedMessages.JsonClassName);
                    if (clipboardJson is ClipboardItem clipboardItem)
                    {
                        // The element type decides which layer may take the paste. For example,
                        // type 1 on the control layer returns, and type 2 on any other diagram
                        // returns. Type 0 is refused everywhere, while type 1 on the main diagram
                        // goes ahead.
                        int type = GetControlElementType(clipboardItem.DiagramString);

                        //Each layer accepts only its own element types
                        if (target.Name == AppConstants.ControlLayerName)
                        {
                            if (type == 1)
                            {
                                // exit without pasting
                                return;
                            }
                        }
                        else if (type == 2)
                        {
                            // exit without pasting
                            return;
                        }

                        if (type == 0)
                        {
                            return;
                        }

                        // SetText replaces the clipboard contents, so the wrapped string is pasted
                        // as text and the ClipboardItem is written back afterwards. That lets the
                        // same item be pasted again.
                        Clipboard.SetText(clipboardItem.DiagramString);
                        SendCommandPaste(target);
                        //Restore the internal clipboard item
                        Clipboard.SetData(clipboardItem.Name, clipboardItem);
                    }
                }

            }
            catch (Exception)
            {
                // Any clipboard or paste failure shows one generic message, and IsExecuting is
                // still reset in the finally block.
                var caption = Application.Current.TryFindResource(GlobalizedMessages.Diagram);
                var message = Application.Current.TryFindResource(GlobalizedMessages.FailedToRetrivedFromClipboard);
                MessageBox.Show(message.ToString(), caption.ToString(), MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                ((MainViewModel) DataContext).IsExecuting = false;
            }
        }

        #endregion

    }
}
