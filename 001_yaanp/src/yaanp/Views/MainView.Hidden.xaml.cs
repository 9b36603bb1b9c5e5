using System;
using System.ComponentModel;
using yaanp.Models;
using System.Windows;
using Common.Settings;
using AnpLib.JudgementMatrix;
using yaanp.FunctionDialogs;
using System.Windows.Input;
using Common.Clipboard;
using Telerik.Windows.DragDrop;
using yaanp.ViewModels;
using static AnpLib.ApplicationInfo;

namespace yaanp.Views
{
    /// <summary>
    /// Kept out of the build, as they need the hidden-string decoder. MainView_OnContentRendered
    /// (from MainView.6; joined here to ContentRendered) and the ImportSurvey wrapper (from
    /// MainView.7) call MainViewModel members that call it (ImportSurvey, NewAhp,
    /// NewSimpleNetworkTemplate, NewFullTemplate; the view called the last three NewAhpModel,
    /// GenerateSimpleExampleModel, NewFullAnpModel). The drop handlers and the paste handler sort items by
    /// GetControlElementType, which stands only in dorsarix/Views/MainView.xaml.cs and calls the
    /// hidden-string decoder. StartUpdateCheck (the last statements of RadRibbonWindow_DataContextChanged,
    /// MainView.2) hands the update check the 5-parameter UpdateInfoInvokeFun, which calls the
    /// decoder (Caa.Di). Moved here from MainView.xaml.cs (the constructor's two AddDropHandler
    /// lines and its Paste command binding), MainView.2.xaml.cs (the drop handlers) and
    /// MainView.3.xaml.cs (the paste handler).
    /// </summary>
    public partial class MainView
    {
        private void JoinDecoderBoundHandlers()
        {
            ContentRendered += MainView_OnContentRendered;
            //网络层画布拖拽工具的事件绑定
            DragDropManager.AddDropHandler(DiagramMain, OnDiagramNetworkDrop);
            //左侧画布
            DragDropManager.AddDropHandler(DiagramControlLayer, OnDiagramControlDrop);
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(ClipboardCommands.Paste, this.OnDiagramPasteCommandExecute,
                    this.OnDiagramPasteCommandCanExecute));
        }

        /// <summary>
        /// Claims the drop only when GetControlElementType returns 1. For any other item, Handled
        /// stays false so the drop can reach other handlers. A failed cast or lookup also leaves
        /// the drop unhandled instead of throwing.
        /// </summary>
        private void OnDiagramNetworkDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            try
            {
                var controlInfo = ((DataObject)e.Data).GetData("ControlInfo");
                if (controlInfo == null)
                {
                     return;
                }
                
                if (((DiagramDropInfo)controlInfo).Info == null)
                {
                    return;
                }
                
                var diagramDropInfo = ((DiagramDropInfo)controlInfo);
                var dragItemName = (string)diagramDropInfo.Info;
                var ctrlType = GetControlElementType(dragItemName);
                if (ctrlType != 1)
                {
                    e.Handled = false;
                    return;
                }
                
                e.Handled = true;
            }
            catch (Exception exception)
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// Works like the network drop handler, but claims only items whose element type is 2.
        /// Everything else, including exceptions, leaves Handled false.
        /// </summary>
        private void OnDiagramControlDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            try
            {
                var controlInfo = ((DataObject)e.Data).GetData("ControlInfo");
                
                var diagramDropInfo = ((DiagramDropInfo) controlInfo);
                if (controlInfo == null)
                {
                    return;
                }
                var dragItemName = (string)diagramDropInfo.Info;
                if (diagramDropInfo.Info == null)
                {
                    return;
                }
                
                var ctrlType = GetControlElementType(dragItemName);
                if (ctrlType != 2)
                {
                    e.Handled = false;
                    return;
                }

                e.Handled = true;
            }
            catch (Exception exception)
            {
                e.Handled = false;
            }
        }

        public void OnDiagramPasteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var target = ((YaanpDiagram) sender);
            // The mouse position and padding are prepared before any paste, so the pasted items
            // are placed relative to the current pointer.
            GetCurrentMousePoint();
            PaddingBeforeCopy(target);
            ((MainViewModel) DataContext).IsExecuting = true;

            try
            {
                // When the clipboard holds only text it is pasted once here. The internal item is
                // checked afterwards, so it is pasted even when text is also present.
                if (Clipboard.ContainsText())
                {
                    SendCommandPaste(target);
                }

                if (Clipboard.ContainsData(GlobalizedMessages.JsonClassName))
                {
                    object clipboardJson = Clipboard.GetData(GlobalizedMessages.JsonClassName);
                    if (clipboardJson is ClipboardItem clipboardItem)
                    {
                        // Type 0 is never pasted, type 1 only on the main diagram and type 2 only
                        // on the control layer; any other value is pasted on either layer.
                        int type = GetControlElementType(clipboardItem.Payload);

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

                        // The payload is put back as plain text so that SendCommandPaste, which
                        // reads the text format, pastes it; the internal item is then restored
                        // because SetText replaces the whole clipboard content.
                        Clipboard.SetText(clipboardItem.Payload);
                        SendCommandPaste(target);
                        //Restore the internal clipboard item
                        Clipboard.SetData(clipboardItem.Type, clipboardItem);
                    }
                }

            }
            catch (Exception)
            {
                var caption = Application.Current.TryFindResource(GlobalizedMessages.Diagram);
                var message = Application.Current.TryFindResource(GlobalizedMessages.FailedToRetrivedFromClipboard);
                MessageBox.Show(message.ToString(), caption.ToString(), MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                ((MainViewModel) DataContext).IsExecuting = false;
            }
        }

        private void MainView_OnContentRendered(object sender, EventArgs e)
        {
            // If the settings file cannot be read, the start wizard is shown anyway.
            bool auto_create_new = false;
            try
            {
                var setting = new Settings(FilesPaths.SettingsFullPath);
                auto_create_new = setting.GetBool(SettingsConts.AUTO_CREATE_NEW_ON_START);
            }
            catch (Exception)
            {
                auto_create_new = true;
            }

            if (DataContext == null)
                return;
            if (!(DataContext is MainViewModel))
                return;

            var mainViewModel = (MainViewModel)DataContext;
            // The wizard is skipped when a file was given on the command line, so a startup choice
            // does not replace that file.
            if (auto_create_new && !_isOpenFileByCmdParas)
            {
                var dlgStartwz = new WindowStartWizard(mainViewModel.ColorOfAccentBrush);
                dlgStartwz.Owner = this;

                var dialogResult = dlgStartwz.ShowDialog();
                if (dialogResult == true)
                {
                    // The scale flags are set before any model is created, so the new model is
                    // built with the chosen scale. Any unlisted scale falls back to the Saaty
                    // fundamental scale.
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
                        default:
                            mainViewModel.IsScaleSaatyFundamental = true;
                            break;
                    }

                    switch (dlgStartwz.Selection)
                    {
                        case StartWizardSelection.NewAhp:
                            mainViewModel.NewAhp();
                            break;
                        case StartWizardSelection.NewBocr:
                            // The BOCR choice builds an example model with the selected scale
                            // rather than an empty model.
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
                        // Open and any unknown selection open the backstage at its second tab,
                        // index 1.
                        case StartWizardSelection.Open:
                        default:
                            RibbonViewMain.IsBackstageOpen = true;
                            RibbonViewMain.Backstage.SelectedIndex = 1;
                            break;
                    }
                }
            }

            // Brings the main window to the front once the modal wizard has closed.
            Activate();
        }

        internal static void ImportSurvey(object model) {
            ((MainViewModel)model).ImportSurvey();
        }

        private void StartUpdateCheck(MainViewModel viewModel)
        {
            // The update check runs off the UI thread. Its result comes back through
            // UpdateInfoInvokeFun, passed in the thread parameter.
            BackgroundWorker bkWorkers = new BackgroundWorker();
            bkWorkers.DoWork += viewModel.UpdateCheckBackgroundWorker_DoWork;
            OtherWorkerThreadPara threadPara = new OtherWorkerThreadPara(viewModel.UpdateInfoInvokeFun);
            bkWorkers.RunWorkerAsync(threadPara);
        }
    }
}
