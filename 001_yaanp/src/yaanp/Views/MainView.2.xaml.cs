/*
 * Connects the main ribbon window to its MainViewModel and handles the window's toolbar and
 * drag-and-drop events. When the DataContext is set, the window hands its diagrams, grids, trees
 * and input controls to the view model. It also installs an A* router on the main diagram and
 * applies the settings. Then it schedules a delayed open of an .anp file given on the command line
 * and starts an update check on a background worker. The two drop handlers mark a drop as handled
 * only when the dragged item's control element type matches their diagram, and the tool buttons
 * switch both diagrams' mouse tool together.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.Models;
using yaanp.ViewModels;

namespace yaanp.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : RadRibbonWindow, ILayoutSerializableView
    {
        /// <summary>
        /// Marks the drop as handled only when the data holds a DiagramDropInfo under the
        /// "ControlInfo" key and GetControlElementType maps its Info string to 1. Any other type
        /// sets Handled to false. Missing data or a null Info returns without touching Handled. Any
        /// exception, such as an InvalidCastException when the payload is not a DataObject, also
        /// sets Handled to false.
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
        /// Applies the same acceptance rule as OnDiagramNetworkDrop, but for element type 2. For
        /// example, an item name that maps to 1 sets Handled to false and returns.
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

        /// <summary>
        /// Does the wiring between view and view model once the DataContext arrives. The cast
        /// expects a MainViewModel and throws on any other DataContext.
        /// </summary>
        private void RadRibbonWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _dataContextLoaded = true;
            var viewModel = (MainViewModel) DataContext;

            // The view model receives the window and its controls before the per-control Init
            // calls below.
            viewModel.InitMainView(this);
            HandFceControlsToViewModel();
            
            //初始化模型布局
            viewModel.InitDiagram(DiagramMain);

            //设备控制层
            viewModel.InitDiagramControlLayer(DiagramControlLayer);
            
            //调研结果导出
            viewModel.InitDiagram4ExportSurvey(Diagram4SurveyExport);
            
            //初始显示结果
            viewModel.InitResultDisplayCtrl(ResultChartMain);
            
            //初始化ANP结构模型面板
            viewModel.InitGridViewForAnpTree(GridAnpModel);

            // The router is built on DiagramMain and passed to the view model before its options
            // are set, and only DiagramMain uses it as its routing service. AvoidShapes routes
            // connections around shapes. RoutingGridSize is a static DiagramConstants value, so
            // the 50-unit grid is not tied to this diagram alone.
            var connector = new AStarRouter(DiagramMain);
            viewModel.InitDiagramRouter(connector);
            connector.AvoidShapes = true;
            connector.WallOptimization = true;
            DiagramMain.RoutingService.Router = connector;
            DiagramConstants.RoutingGridSize = 50d;

            //初始化导航树
            viewModel.InitOutlineTree(OutlineTree);
            
            //初始化矩阵的树结构
            viewModel.InitMatrixTree(TreeMatrix);

            viewModel.UpdateRecentFiles(this);
            viewModel.InitRibbonView(RibbonViewMain);
            
            //初始化正规矩阵输入窗口
            viewModel.InitNormalMatrixInput(ZNormalMatrixInput);
            
            //初始化问卷矩阵滑尺
            viewModel.InitZQuestionnaireMatrixInput(ZQuestionMatrixInput);
            
            //初始化直接矩阵输入窗口
            viewModel.InitDirectMatrixInput(DirectMatrixInput);
            
            //初始化配对比较滑尺窗口
            viewModel.InitPairwiseSliderInput(NormalSlider);
            
            //初始化专家信息
            viewModel.InitExpertsInfoGrid(GridViewExpertList);

            //初始化关系视图
            viewModel.InitVirtualGridViewRelations(VirtualGridRelations);
            
            //调研向导
            viewModel.InitSurveyAnalysis(WjxWizardSurvey);
            
            //初始化被评价者选择器窗口
            viewModel.InitJmSelectorGridView(GridViewJmSelect);
            
            //初始化导出到excel的结果列表
            viewModel.InitResultDataExportToExcelGridView(GridViewJmSelectOfExcelSurvey);
            
            //初始化调查问题类型选择器窗口
            viewModel.InitQuesTypeGridView(GridViewQuesType);

            // The settings go to the diagrams and the result chart handed over above.
            LoadViewModelSettings(viewModel);

            viewModel.InitStatusBar();
            // The title comes from the MainTitle application resource. If that key is absent, the
            // indexer yields null and ToString throws.
            viewModel.SetTitle(Application.Current.Resources[@"MainTitle"].ToString());
            // The status bar holds a text key that the view model looks up in the current language
            // (ApplyChangeToLeftTextOfStatusBar), so the key is handed over, not its text.
            string statusInfo = @"ReadyInfo";
            viewModel.SetStatusInfo(statusInfo);

            // GetCommandLineArgs puts the executable path at index 0, so index 1 is the first user
            // argument, and no later argument is read.
            string[] cmdParas = Environment.GetCommandLineArgs();
            if (cmdParas.Length > 1)
            {
                string cmdParaFilename = cmdParas[1];
                // The flag is set for any first argument, even one whose extension is not .anp.
                _isOpenFileByCmdParas = true;
                // The extension is lowered before comparing, so "Model.ANP" also qualifies.
                if (Path.GetExtension(cmdParaFilename).ToLower() == ".anp")
                {
                    // The TimeSpan is Const.OpenCmdParaFileTimer seconds. The DispatcherTimer
                    // ticks on the UI thread, so the open happens after this handler and the rest
                    // of startup have returned.
                    _delayOpenFileTimer = new DispatcherTimer();
                    _delayOpenFileTimer.Tick += OpenCmdParaFileTimerOnTick;
                    _delayOpenFilename = cmdParaFilename;
                    _delayOpenFileTimer.Interval = new TimeSpan(0, 0, Const.OpenCmdParaFileTimer);
                    _delayOpenFileTimer.Start();
                }
            }

            // The update check runs on a BackgroundWorker thread, and its argument carries the
            // view model's UpdateInfoInvokeFun callback.
            BackgroundWorker bkWorkers = new BackgroundWorker();
            bkWorkers.DoWork += viewModel.UpdateCheckBackgroundWorker_DoWork;
            OtherWorkerThreadPara threadPara = new OtherWorkerThreadPara(viewModel.UpdateInfoInvokeFun);
            bkWorkers.RunWorkerAsync(threadPara);
        

        }

        /// <summary>
        /// Opens the stored file once through OpenInner with both flags false, then stops and
        /// discards the timer so no later tick opens it again. Whether OpenInner returns or throws,
        /// the timer ends up stopped and null.
        /// </summary>
        private void OpenCmdParaFileTimerOnTick(object sender, EventArgs e)
        {
            try
            {
                if (_delayOpenFilename != null)
                {
                    var viewModel = (MainViewModel) DataContext;
                    viewModel.OpenInner(_delayOpenFilename, false, false);
                }

                if (_delayOpenFileTimer != null)
                {
                    _delayOpenFileTimer.Stop();
                    _delayOpenFileTimer = null;
                }
            }
            catch (Exception exception)
            {
                if (_delayOpenFileTimer != null)
                {
                    _delayOpenFileTimer.Stop();
                    _delayOpenFileTimer = null;
                }
            }
        }

        /// <summary>
        /// Writes each docking layout to its own fixed file, and FileMode.Create overwrites an
        /// existing one. LoadLayout reads the same pairs of file and docking control.
        /// </summary>
        public void SaveLayout()
        {
            using (FileStream anpMainStream = new FileStream(Const.LayoutModelFilePathname, FileMode.Create))
            {
                DockingMain.SaveLayout(anpMainStream);
            }
            
            using (FileStream anpMatrixTreeStream = new FileStream(Const.LayoutMatrixFilePathname, FileMode.Create))
            {
                DockingMatrixMain.SaveLayout(anpMatrixTreeStream);
            }
        }

        /// <summary>
        /// FileMode.Open throws FileNotFoundException when a layout file is absent, and nothing
        /// here catches it. If the first file fails, the matrix layout is not loaded either.
        /// </summary>
        public void LoadLayout()
        {
            using (FileStream anpMainStream = new FileStream(Const.LayoutModelFilePathname, FileMode.Open))
            {
                DockingMain.LoadLayout(anpMainStream);
            }
            
            using (FileStream anpMatrixTreeStream = new FileStream(Const.LayoutMatrixFilePathname, FileMode.Open))
            {
                DockingMatrixMain.LoadLayout(anpMatrixTreeStream);
            }
        }

        /// <summary>
        /// Returns both diagrams to the pointer tool and leaves only the select button checked
        /// among the six ribbon tool toggles.
        /// </summary>
        private void PointerTool_Click(object sender, RoutedEventArgs e)
        {
            DiagramMain.ActiveTool = MouseTool.PointerTool;
            DiagramControlLayer.ActiveTool = MouseTool.PointerTool;
            
            RibbonSelectTool.IsChecked = true;
            RibbonPanTool.IsChecked = false;
            RibbonTextTool.IsChecked = false;
            RibbonUnidirectConnectTool.IsChecked = false;
            RibbonBidirectConnectorTool.IsChecked = false;
            RibbonUndirectConnectorTool.IsChecked = false;
        }

        /// <summary>
        /// Is refused when CheckCurrentJmsIsExists or CheckUnidirectConnectForbidden is true. A
        /// refusal shows a localized desktop alert, clears CreateCurModelJmDefaultValue, and leaves
        /// the active tools and ribbon toggles unchanged.
        /// </summary>
        private void ConnectUnidirectTool_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            if (viewModel.CheckCurrentJmsIsExists() || viewModel.CheckUnidirectConnectForbidden())
            {
                var errorInfo = Application.Current.Resources[@"ModelMismatch"].ToString();
                var errorCaption = Application.Current.Resources[@"CreateNewModelConfirm"].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(errorInfo, errorCaption);
                viewModel.CreateCurModelJmDefaultValue = false;
                return;
            }
            
            // The connector tool is set on both diagrams so that either can draw the connection.
            DiagramMain.ActiveTool = MouseTool.ConnectorTool;
            DiagramControlLayer.ActiveTool = MouseTool.ConnectorTool;
            
            RibbonSelectTool.IsChecked = false;
            RibbonPanTool.IsChecked = false;
            RibbonTextTool.IsChecked = false;
            RibbonUndirectConnectorTool.IsChecked = false;
            RibbonBidirectConnectorTool.IsChecked = false;
            RibbonUnidirectConnectTool.IsChecked = true;

            // Records this handler's connector code on the model, while the bidirectional handler
            // stores 902.
            viewModel.Model.CurrentConnTool = 901;
        }

        /// <summary>
        /// Works like ConnectUnidirectTool_Click, except that only CheckCurrentJmsIsExists blocks
        /// it, and a refusal clears CreateCurModelBidirectDefaultValue instead.
        /// </summary>
        private void RibbonBidirectConnectorTool_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            if (viewModel.CheckCurrentJmsIsExists())
            {
                var errorInfo = Application.Current.Resources[@"ModelMismatch"].ToString();
                var errorCaption = Application.Current.Resources[@"CreateNewModelConfirm"].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(errorInfo, errorCaption);
                viewModel.CreateCurModelBidirectDefaultValue = false;
                return;
            }
            
            DiagramMain.ActiveTool = MouseTool.ConnectorTool;
            DiagramControlLayer.ActiveTool = MouseTool.ConnectorTool;
            
            RibbonSelectTool.IsChecked = false;
            RibbonPanTool.IsChecked = false;
            RibbonTextTool.IsChecked = false;
            RibbonUnidirectConnectTool.IsChecked = false;
            RibbonUndirectConnectorTool.IsChecked = false;
            RibbonBidirectConnectorTool.IsChecked = true;

            viewModel.Model.CurrentConnTool = 902;
        }
    }
}
