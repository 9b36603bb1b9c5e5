/*
 * Gathers small static helpers for the main view. Most take loosely typed object arguments, cast
 * them to a concrete WPF, Telerik or application type, and then perform exactly one property read
 * or write, event subscription or call. A wrong argument type therefore surfaces inside the helper
 * as an InvalidCastException, and a null target surfaces when its member is used. The helpers keep
 * no state of their own, so any needed order, such as building a router before giving it to a
 * routing service, is up to the caller. Each one is marked NoInlining so the JIT keeps it as a
 * separate call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.Windows.Controls;

namespace yaanp.Views
{
    public partial class MainView
    {
        /// <summary>
        /// Returns the element's live InputBindingCollection, not a copy, so bindings later added
        /// to it through AddInputBinding take effect on that same element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInputBindings(object element) {
            return ((UIElement)element).InputBindings;
        }

        /// <summary>
        /// The command getters return the diagram's routed commands as object, so callers can pass
        /// them to the untyped binding helpers without naming the command type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSnapCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Snap;
        }

        /// <summary>
        /// Returns the index at which InputBindingCollection.Add placed the binding. The cast fails
        /// for anything that is not an InputBinding, for example a CommandBinding, which belongs
        /// with RegisterClassCommandBinding instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddInputBinding(object bindings, object binding) {
            return ((System.Windows.Input.InputBindingCollection)bindings).Add((System.Windows.Input.InputBinding)binding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCopyCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Copy;
        }

        /// <summary>
        /// Turns a runtime type handle into its Type object, which RegisterClassCommandBinding and
        /// AreTypesEqual take as an argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Registers the binding at class level through CommandManager, so it applies to every
        /// instance of the given type in the process rather than to one element. Registering again
        /// adds another binding instead of replacing the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterClassCommandBinding(Type type, object binding) {
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(type, (System.Windows.Input.CommandBinding)binding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCutCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Cut;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPasteCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Paste;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeleteCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Delete;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUndoCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Undo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRedoCommand() {
            return Telerik.Windows.Controls.Diagrams.DiagramCommands.Redo;
        }

        /// <summary>
        /// Tag accepts any object, so whatever is stored here must be cast back by whoever reads
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTag(object element, object tag) {
            ((FrameworkElement)element).Tag = tag;
        }

        /// <summary>
        /// Constant results with no inputs, usable wherever a bool-returning call is expected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse() {
            return false;
        }

        /// <summary>
        /// Sets the effects a drag may end with. DragDropEffects is a flags enum, so values can be
        /// combined, such as Copy together with Move.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowedEffects(object args, DragDropEffects effects) {
            ((Telerik.Windows.DragDrop.DragInitializeEventArgs)args).AllowedEffects = effects;
        }

        /// <summary>
        /// Returns OriginalSource, which can be a nested visual inside the element that raised the
        /// routed event, rather than that element itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOriginalSource(object args) {
            return ((RoutedEventArgs)args).OriginalSource;
        }

        /// <summary>
        /// Compares Type objects for exact identity. A subclass never matches its base: comparing a
        /// type derived from RadDiagram with RadDiagram itself gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreTypesEqual(Type left, Type right) {
            return left == right;
        }

        /// <summary>
        /// ActualWidth and ActualHeight are 0 until the element has gone through layout, so reading
        /// them before it is loaded yields zero sizes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetActualWidth(object element) {
            return ((FrameworkElement)element).ActualWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetActualHeight(object element) {
            return ((FrameworkElement)element).ActualHeight;
        }

        /// <summary>
        /// Sets the payload that the drop target later reads back through GetDropData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDragData(object args, object data) {
            ((Telerik.Windows.DragDrop.DragInitializeEventArgs)args).Data = data;
        }

        /// <summary>
        /// Returns the point where the drag began, relative to the dragged element. A caller can
        /// pass it to SetDragVisualOffset so the grabbed spot stays under the cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetRelativeStartPoint(object args) {
            return ((Telerik.Windows.DragDrop.DragInitializeEventArgs)args).RelativeStartPoint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDragVisualOffset(object args, Point offset) {
            ((Telerik.Windows.DragDrop.DragInitializeEventArgs)args).DragVisualOffset = offset;
        }

        /// <summary>
        /// Exposes the bitmap held by a RadBitmap as object, ready to hand to SetImageSource, which
        /// casts it to ImageSource.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBitmapSource(object radBitmap) {
            return ((Telerik.Windows.Media.Imaging.RadBitmap)radBitmap).Bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageSource(object image, object source) {
            ((System.Windows.Controls.Image)image).Source = (System.Windows.Media.ImageSource)source;
        }

        /// <summary>
        /// An explicit Width or Height overrides layout sizing. In WPF, double.NaN restores
        /// automatic sizing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWidth(object element, double width) {
            ((FrameworkElement)element).Width = width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHeight(object element, double height) {
            ((FrameworkElement)element).Height = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDragVisual(object args, object visual) {
            ((Telerik.Windows.DragDrop.DragInitializeEventArgs)args).DragVisual = visual;
        }

        /// <summary>
        /// Reads the payload from the drag library's own DragEventArgs, not from the WPF drag event
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDropData(object args) {
            return ((Telerik.Windows.DragDrop.DragEventArgs)args).Data;
        }

        /// <summary>
        /// Casts to the concrete DataObject class, so another IDataObject implementation fails
        /// here, while GetData further down accepts any IDataObject. GetData returns null when the
        /// format is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataObjectData(object dataObject, object format) {
            return ((DataObject)dataObject).GetData((string)format);
        }

        /// <summary>
        /// Reads the string value held in a diagram SerializationInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSerializationString(object info) {
            return ((Telerik.Windows.Diagrams.Core.SerializationInfo)info).GetString();
        }

        /// <summary>
        /// Setting Handled to true stops later handlers on the route, except those registered to
        /// receive handled events too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHandled(object args, bool handled) {
            ((RoutedEventArgs)args).Handled = handled;
        }

        /// <summary>
        /// DataContext may be inherited from an ancestor element, and it is null until one is set
        /// somewhere up the tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataContext(object element) {
            return ((FrameworkElement)element).DataContext;
        }

        /// <summary>
        /// The MainViewModel setters from here onward hand named controls of the view to the view
        /// model. Each casts both arguments, so the first must be a MainViewModel and the second
        /// must match the property's type or derive from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAppWindowMain(object viewModel, object window) {
            ((yaanp.ViewModels.MainViewModel)viewModel).AppWindowMain = (Window)window;
        }

        /// <summary>
        /// DiagramMain and DiagramControlLayer require a YaanpDiagram, whereas Diagram4SurveyExport
        /// below accepts any RadDiagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramMain(object viewModel, object diagram) {
            ((yaanp.ViewModels.MainViewModel)viewModel).DiagramMain = (YaanpDiagram)diagram;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramControlLayer(object viewModel, object diagram) {
            ((yaanp.ViewModels.MainViewModel)viewModel).DiagramControlLayer = (YaanpDiagram)diagram;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagram4SurveyExport(object viewModel, object diagram) {
            ((yaanp.ViewModels.MainViewModel)viewModel).Diagram4SurveyExport = (RadDiagram)diagram;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResultChartMain(object viewModel, object chart) {
            ((yaanp.ViewModels.MainViewModel)viewModel).ResultChartMain = (yaanp.Controls.ResultChartCtrl)chart;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridAnpModel(object viewModel, object grid) {
            ((yaanp.ViewModels.MainViewModel)viewModel).GridAnpModel = (System.Windows.Controls.Grid)grid;
        }

        /// <summary>
        /// Stores the AStarRouter on the view model, separately from SetRoutingServiceRouter, which
        /// installs a router into a diagram's routing service.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRouter(object viewModel, object router) {
            ((yaanp.ViewModels.MainViewModel)viewModel).Router = (Telerik.Windows.Diagrams.Core.AStarRouter)router;
        }

        /// <summary>
        /// WallOptimization and AvoidShapes are independent flags on the AStarRouter that change
        /// how it plans connection paths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWallOptimization(object router, bool value) {
            ((Telerik.Windows.Diagrams.Core.AStarRouter)router).WallOptimization = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAvoidShapes(object router, bool value) {
            ((Telerik.Windows.Diagrams.Core.AStarRouter)router).AvoidShapes = value;
        }

        /// <summary>
        /// Returns the diagram's routing service, whose Router can then be replaced through
        /// SetRoutingServiceRouter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRoutingService(object diagram) {
            return ((RadDiagram)diagram).RoutingService;
        }

        /// <summary>
        /// The router is cast only to IRouter, so any router implementation fits, including the
        /// AStarRouter configured above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRoutingServiceRouter(object routingService, object router) {
            ((Telerik.Windows.Diagrams.Core.IRoutingService)routingService).Router = (Telerik.Windows.Diagrams.Core.IRouter)router;
        }

        /// <summary>
        /// DiagramConstants.RoutingGridSize is static, so this changes the routing grid for every
        /// diagram in the process, not only one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRoutingGridSize(double size) {
            Telerik.Windows.Diagrams.Core.DiagramConstants.RoutingGridSize = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOutlineTreeMain(object viewModel, object tree) {
            ((yaanp.ViewModels.MainViewModel)viewModel).OutlineTreeMain = (RadTreeView)tree;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMatrixTree(object viewModel, object tree) {
            ((yaanp.ViewModels.MainViewModel)viewModel).MatrixTree = (RadTreeView)tree;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainViewWindow(object viewModel, object window) {
            ((yaanp.ViewModels.MainViewModel)viewModel).MainViewWindow = (Window)window;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRibbonViewMain(object viewModel, object ribbon) {
            ((yaanp.ViewModels.MainViewModel)viewModel).RibbonViewMain = (RadRibbonView)ribbon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNormalMatrixInput(object viewModel, object input) {
            ((yaanp.ViewModels.MainViewModel)viewModel).NormalMatrixInput = (yaanp.Controls.ZNormalMatrixInput)input;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetQuestionMatrixInput(object viewModel, object input) {
            ((yaanp.ViewModels.MainViewModel)viewModel).QuestionMatrixInput = (yaanp.Controls.ZQuestionnaireMatrixInput)input;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDirectMatrixInput(object viewModel, object input) {
            ((yaanp.ViewModels.MainViewModel)viewModel).DirectMatrixInput = (yaanp.Controls.ZDirectMatrixInput)input;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNormalSlider(object viewModel, object slider) {
            ((yaanp.ViewModels.MainViewModel)viewModel).NormalSlider = (yaanp.Controls.ZPairwiseSlider)slider;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridViewExpertList(object viewModel, object grid) {
            ((yaanp.ViewModels.MainViewModel)viewModel).GridViewExpertList = (RadGridView)grid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVirtualGridRelations(object viewModel, object grid) {
            ((yaanp.ViewModels.MainViewModel)viewModel).VirtualGridRelations = (RadVirtualGrid)grid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWjxWizardSurvey(object viewModel, object wizard) {
            ((yaanp.ViewModels.MainViewModel)viewModel).WjxWizardSurvey = (RadWizard)wizard;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridViewJmSelect(object viewModel, object grid) {
            ((yaanp.ViewModels.MainViewModel)viewModel).GridViewJmSelect = (RadGridView)grid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridViewExcelJmSelect(object viewModel, object grid) {
            ((yaanp.ViewModels.MainViewModel)viewModel).GridViewExcelJmSelect = (RadGridView)grid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridViewQuesType(object viewModel, object grid) {
            ((yaanp.ViewModels.MainViewModel)viewModel).GridViewQuesType = (RadGridView)grid;
        }

        /// <summary>
        /// Calls the view model's LoadSettings. What it reads and where it reads it from is defined
        /// in MainViewModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadViewModelSettings(object viewModel) {
            ((yaanp.ViewModels.MainViewModel)viewModel).LoadSettings();
        }

        /// <summary>
        /// Application.Current is null when no WPF Application object exists in the process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentApplication() {
            return Application.Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetApplicationResources(object application) {
            return ((Application)application).Resources;
        }

        /// <summary>
        /// The ResourceDictionary indexer looks in the dictionary and its merged dictionaries, and
        /// it returns null for a missing key instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResource(object resources, object key) {
            return ((ResourceDictionary)resources)[key];
        }

        /// <summary>
        /// The text must be a string or null; any other object fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextOfResultTab(object viewModel, object text) {
            ((yaanp.ViewModels.MainViewModel)viewModel).TextOfResultTab = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNetworkLayerHeaderText(object viewModel, object text) {
            ((yaanp.ViewModels.MainViewModel)viewModel).NetworkLayerHeaderText = (string)text;
        }

        /// <summary>
        /// Element 0 of the returned array is the program's own path, so any arguments passed on
        /// the command line start at index 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandLineArgs() {
            return Environment.GetCommandLineArgs();
        }

        /// <summary>
        /// Returns the extension including its dot, for example ".anp" for "model.anp". It returns
        /// an empty string when there is no extension and null for a null path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExtension(object path) {
            return System.IO.Path.GetExtension((string)path);
        }

        /// <summary>
        /// Uses the current culture's casing rules. Uppercasing before StringEquals makes a
        /// comparison case-insensitive: ".Anp" becomes ".ANP".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpper(object text) {
            return ((string)text).ToUpper();
        }

        /// <summary>
        /// Ordinal and case-sensitive. A null left side throws, while a null right side simply
        /// gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object left, object right) {
            return ((string)left).Equals((string)right);
        }

        /// <summary>
        /// Each call adds another subscription, so adding the same handler twice makes it run twice
        /// per tick. Ticks are raised on the timer's dispatcher thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTimerTick(object timer, object handler) {
            ((System.Windows.Threading.DispatcherTimer)timer).Tick += (EventHandler)handler;
        }

        /// <summary>
        /// The interval sets the time between ticks once the timer is started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerInterval(object timer, TimeSpan interval) {
            ((System.Windows.Threading.DispatcherTimer)timer).Interval = interval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartTimer(object timer) {
            ((System.Windows.Threading.DispatcherTimer)timer).Start();
        }

        /// <summary>
        /// DoWork runs on a thread-pool thread, so its handler cannot touch UI elements directly.
        /// Each call adds one more handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDoWork(object worker, object handler) {
            ((System.ComponentModel.BackgroundWorker)worker).DoWork += (System.ComponentModel.DoWorkEventHandler)handler;
        }

        /// <summary>
        /// The argument reaches the handler as DoWorkEventArgs.Argument. The call throws
        /// InvalidOperationException if the worker is still busy from an earlier run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunWorkerAsync(object worker, object argument) {
            ((System.ComponentModel.BackgroundWorker)worker).RunWorkerAsync(argument);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopTimer(object timer) {
            ((System.Windows.Threading.DispatcherTimer)timer).Stop();
        }

        /// <summary>
        /// The path comes from the application's Const class; its value is not set here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutModelFilePathname() {
            return Const.LayoutModelFilePathname;
        }

        /// <summary>
        /// Writes the docking layout to a stream that the caller owns and must close afterwards,
        /// for example through DisposeObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveDockingLayout(object docking, object stream) {
            ((RadDocking)docking).SaveLayout((System.IO.Stream)stream);
        }

        /// <summary>
        /// Disposes any IDisposable, such as the layout streams used by the save and load helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable) {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutMatrixFilePathname() {
            return Const.LayoutMatrixFilePathname;
        }

        /// <summary>
        /// Reads the layout from the stream's current position, so the stream has to point at the
        /// start of a previously saved layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadDockingLayout(object docking, object stream) {
            ((RadDocking)docking).LoadLayout((System.IO.Stream)stream);
        }

        /// <summary>
        /// Switches the diagram's mouse tool, which decides what pointer gestures do, for example
        /// selecting, drawing connections or entering text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActiveTool(object diagram, Telerik.Windows.Diagrams.Core.MouseTool tool) {
            ((RadDiagram)diagram).ActiveTool = tool;
        }

        /// <summary>
        /// Sets the split button's checked state directly; the button's own click handling is
        /// unaffected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSplitButtonChecked(object button, bool isChecked) {
            ((RadSplitButton)button).IsChecked = isChecked;
        }

        /// <summary>
        /// These getters expose view-model flags that let callers choose a behaviour based on the
        /// current network mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNetworkDiagramReview(object viewModel) {
            return ((yaanp.ViewModels.MainViewModel)viewModel).IsNetworkDiagramReview;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNetworkSortIndexEditMode(object viewModel) {
            return ((yaanp.ViewModels.MainViewModel)viewModel).IsNetworkSortIndexEditMode;
        }

        /// <summary>
        /// The three connector flags and the text tool flag are separate properties; keeping just
        /// one of them true is left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConnectorUnidirectToolSelected(object viewModel, bool value) {
            ((yaanp.ViewModels.MainViewModel)viewModel).ConnectorUnidirectToolSelected = value;
        }

        /// <summary>
        /// Returns the view model's Model, which is the object SetCurrentConnTool expects as its
        /// first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModel(object viewModel) {
            return ((yaanp.ViewModels.MainViewModel)viewModel).Model;
        }

        /// <summary>
        /// Stores the current connection tool on MainModel as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentConnTool(object model, int value) {
            ((yaanp.Models.MainModel)model).CurrentConnTool = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConnectorBidirectToolSelected(object viewModel, bool value) {
            ((yaanp.ViewModels.MainViewModel)viewModel).ConnectorBidirectToolSelected = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConnectorUndirectToolSelected(object viewModel, bool value) {
            ((yaanp.ViewModels.MainViewModel)viewModel).ConnectorUndirectToolSelected = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextToolSelected(object viewModel, bool value) {
            ((yaanp.ViewModels.MainViewModel)viewModel).TextToolSelected = value;
        }

        /// <summary>
        /// TabIndex orders keyboard focus movement among controls; lower values receive focus
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object control, int index) {
            ((System.Windows.Controls.Control)control).TabIndex = index;
        }

        /// <summary>
        /// Works on any IDiagramItem, so shapes and connections alike can be checked before editing
        /// actions are routed to them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInEditMode(object item) {
            return ((Telerik.Windows.Diagrams.Core.IDiagramItem)item).IsInEditMode;
        }

        /// <summary>
        /// Disabling an element also disables the elements inside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsEnabled(object element, bool enabled) {
            ((UIElement)element).IsEnabled = enabled;
        }

        /// <summary>
        /// Returns false once the enumerator has moved past the last element, after which Current
        /// must not be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator) {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Returns the element's Name, which is an empty string when no name was assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementName(object element) {
            return ((FrameworkElement)element).Name;
        }

        /// <summary>
        /// Setting CanExecute to false disables every command source bound to that command, such as
        /// buttons or menu items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCanExecute(object args, bool canExecute) {
            ((System.Windows.Input.CanExecuteRoutedEventArgs)args).CanExecute = canExecute;
        }

        /// <summary>
        /// Asks the diagram to copy its current selection to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyDiagram(object diagram) {
            ((RadDiagram)diagram).Copy();
        }

        /// <summary>
        /// Clipboard access can throw COMException when another process holds the clipboard open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ClipboardContainsText() {
            return Clipboard.ContainsText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClipboardDataObject() {
            return Clipboard.GetDataObject();
        }

        /// <summary>
        /// Check with GetDataPresent before calling GetData, because GetData returns null when the
        /// format is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetDataPresent(object dataObject, object format) {
            return ((IDataObject)dataObject).GetDataPresent((string)format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetData(object dataObject, object format) {
            return ((IDataObject)dataObject).GetData((string)format);
        }

        /// <summary>
        /// Casts to the application's ClipboardItem and returns its Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClipboardItemName(object item) {
            return ((Common.Clipboard.ClipboardItem)item).Name;
        }

        /// <summary>
        /// Replaces the whole clipboard content with the data, stored under the given format name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClipboardData(object format, object data) {
            Clipboard.SetData((string)format, data);
        }

        /// <summary>
        /// Blocks until the user closes the dialog, then returns the result of the button that was
        /// clicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxResult ShowMessageBox(object text, object caption, MessageBoxButton button, MessageBoxImage image) {
            return MessageBox.Show((string)text, (string)caption, button, image);
        }
    }
}
