/*
 * Exposes a set of thin internal static helpers on the main window class. Most of them cast
 * loosely typed object arguments to one concrete WPF, Telerik diagram or view-model type and
 * forward to a single member of that type. None of these helpers stores state or checks its input.
 * A wrong argument type throws InvalidCastException at the cast, and a null reference usually
 * surfaces as NullReferenceException or as the callee's own argument exception. Many results come
 * back typed as object even when they are strings or collections, so callers must cast them again
 * before use.
 */
namespace yaanp.Views {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using AnpLib;
    using AnpLib.Algorithm;
    using AnpLib.Common;
    using Common;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Diagrams;
    using Telerik.Windows.Diagrams.Core;
    using yaanp.Models;
    using yaanp.ViewModels;

    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : RadRibbonWindow, ILayoutSerializableView {
        #region 剪贴板与图操作
        /// <summary>
        /// The cast requires the MainViewModel instance itself; any other data context object
        /// throws InvalidCastException before the flag is read.
        /// </summary>
        internal static bool GetIsCtrlSortIndexEditMode(object model) {
            return ((MainViewModel)model).IsCtrlSortIndexEditMode;
        }

        /// <summary>
        /// format is a clipboard format name string; a non-string argument fails at the cast before
        /// the clipboard is queried.
        /// </summary>
        internal static bool ClipboardContainsData(object format) {
            return System.Windows.Clipboard.ContainsData((string)format);
        }

        internal static void SetBusyState() {
            UIServices.SetBusyState();
        }

        internal static void DeselectAllInDiagram(object diagram) {
            ((RadDiagram)diagram).DeselectAll();
        }

        internal static void SetIsPasteItems(object model, bool value) {
            ((MainViewModel)model).IsPasteItems = value;
        }

        internal static void PasteIntoDiagram(object diagram) {
            ((RadDiagram)diagram).Paste();
        }

        /// <summary>
        /// Returns the diagram text carried by a Common.Clipboard ClipboardItem as object, which
        /// the string helpers below accept without further conversion.
        /// </summary>
        internal static object GetClipboardItemDiagramString(object item) {
            return ((Common.Clipboard.ClipboardItem)item).DiagramString;
        }

        internal static void ClipboardSetText(object text) {
            // SetText replaces the whole clipboard content, so any data in the format tested by
            // ClipboardContainsData is no longer present afterwards.
            System.Windows.Clipboard.SetText((string)text);
        }
        #endregion

        #region 字符串
        /// <summary>
        /// string.IndexOf(string) compares culture-sensitively and returns -1 when value is absent
        /// and 0 when value is empty; for example "ab&lt;x&gt;" searched for "&lt;x&gt;" gives 2.
        /// </summary>
        internal static int StringIndexOf(object text, object value) {
            return ((string)text).IndexOf((string)value);
        }

        internal static int StringLength(object text) {
            return ((string)text).Length;
        }

        /// <summary>
        /// The char overload compares ordinally from startIndex onward; for "12,34" with ',' and
        /// startIndex 0 it returns 2, and a startIndex past the length throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static int StringIndexOfChar(object text, char value, int startIndex) {
            return ((string)text).IndexOf(value, startIndex);
        }

        /// <summary>
        /// For "12,34" with startIndex 3 and length 2 this yields "34"; a range running past the
        /// end throws ArgumentOutOfRangeException, so indexes from the two IndexOf helpers must be
        /// checked for -1 first.
        /// </summary>
        internal static object StringSubstring(object text, int startIndex, int length) {
            return ((string)text).Substring(startIndex, length);
        }

        /// <summary>
        /// int.Parse allows surrounding whitespace and a leading sign, so " -7 " gives -7;
        /// non-numeric text throws FormatException, values outside Int32 throw OverflowException,
        /// and null throws ArgumentNullException.
        /// </summary>
        internal static int ParseInt(object text) {
            return int.Parse((string)text);
        }
        #endregion

        #region 图的项与连线
        internal static void SetIsDeleteCtrlLayerElement(object model, bool value) {
            ((MainViewModel)model).IsDeleteCtrlLayerElement = value;
        }

        /// <summary>
        /// Reads IsSelected through the concrete RadDiagramItem class, whereas
        /// SetIDiagramItemIsSelected writes it through the IDiagramItem interface.
        /// </summary>
        internal static bool GetDiagramItemIsSelected(object item) {
            return ((RadDiagramItem)item).IsSelected;
        }

        internal static object GetDiagramConnections(object diagram) {
            return ((RadDiagram)diagram).Connections;
        }

        /// <summary>
        /// Source and Target return the connection's two endpoints as object; either may be null
        /// for a connection not attached to a shape at that end.
        /// </summary>
        internal static object GetConnectionSource(object connection) {
            return ((IConnection)connection).Source;
        }

        internal static object GetConnectionTarget(object connection) {
            return ((IConnection)connection).Target;
        }

        /// <summary>
        /// Two Id readers exist because the casts differ: this one accepts anything implementing
        /// IDiagramItem, the next only the RadDiagramItem control class.
        /// </summary>
        internal static object GetIDiagramItemId(object item) {
            return ((IDiagramItem)item).Id;
        }

        internal static object GetRadDiagramItemId(object item) {
            return ((RadDiagramItem)item).Id;
        }

        internal static object GetContainerShapeItems(object container) {
            return ((RadDiagramContainerShape)container).Items;
        }

        /// <summary>
        /// The argument must be a List&lt;IConnection&gt;; an array or other collection of
        /// connections throws InvalidCastException.
        /// </summary>
        internal static int GetConnectionListCount(object connections) {
            return ((System.Collections.Generic.List<IConnection>)connections).Count;
        }

        internal static void SetIDiagramItemIsSelected(object item, bool value) {
            ((IDiagramItem)item).IsSelected = value;
        }

        /// <summary>
        /// As with the connection count, only a List&lt;IShape&gt; passes the cast.
        /// </summary>
        internal static int GetShapeListCount(object shapes) {
            return ((System.Collections.Generic.List<IShape>)shapes).Count;
        }

        internal static void DeleteFromDiagram(object diagram) {
            ((RadDiagram)diagram).Delete();
        }
        #endregion

        #region 撤销与重做
        /// <summary>
        /// The service is used only for the CanUndo and CanRedo checks, while the Undo and Redo
        /// calls themselves go through the diagram.
        /// </summary>
        internal static object GetUndoRedoService(object diagram) {
            return ((RadDiagram)diagram).UndoRedoService;
        }

        internal static bool UndoRedoServiceCanUndo(object service) {
            return ((IUndoRedoService)service).CanUndo;
        }

        internal static void UndoInDiagram(object diagram) {
            ((RadDiagram)diagram).Undo();
        }

        internal static bool UndoRedoServiceCanRedo(object service) {
            return ((IUndoRedoService)service).CanRedo;
        }

        internal static void RedoInDiagram(object diagram) {
            ((RadDiagram)diagram).Redo();
        }
        #endregion

        #region 按键与工具
        /// <summary>
        /// Key holds Key.System when the system processes the keystroke, for example with Alt held;
        /// the real key then sits in SystemKey, which this helper does not read.
        /// </summary>
        internal static Key GetEventKey(object eventArgs) {
            return ((KeyEventArgs)eventArgs).Key;
        }

        /// <summary>
        /// Returns the diagram's active MouseTool value, for comparison with members such as
        /// PointerTool.
        /// </summary>
        internal static MouseTool GetDiagramActiveTool(object diagram) {
            return ((RadDiagram)diagram).ActiveTool;
        }

        internal static bool GetIsCtrlMultiConnecting(object model) {
            return ((MainViewModel)model).IsCtrlMultiConnecting;
        }

        internal static void ClearCtrlMultiConn(object model) {
            ((MainViewModel)model).ClearCtrlMultiConn();
        }

        /// <summary>
        /// Keyboard.IsKeyDown samples the current keyboard state rather than the event's key, so it
        /// can detect a held modifier such as Key.LeftCtrl while another key's event is being
        /// handled.
        /// </summary>
        internal static bool IsKeyDown(Key key) {
            return Keyboard.IsKeyDown(key);
        }
        #endregion

        #region 视图模型
        internal static bool GetCanNetworkCopyImageToClipboard(object model) {
            return ((MainViewModel)model).CanNetworkCopyImageToClipboard;
        }

        internal static void NetworkCopyImage(object model) {
            ((MainViewModel)model).DiaToolNetworkCopyImage();
        }

        internal static bool GetDirty(object model) {
            return ((MainViewModel)model).Dirty;
        }

        /// <summary>
        /// Calls Save unconditionally; GetDirty only reports the flag and does not guard this call.
        /// </summary>
        internal static void SaveModel(object model) {
            ((MainViewModel)model).Save();
        }

        /// <summary>
        /// This opens or closes the ribbon's backstage panel directly and leaves the view model's
        /// own IsBackstageOpen flag, read by GetModelIsBackstageOpen, untouched.
        /// </summary>
        internal static void SetRibbonBackstageOpen(object ribbonView, bool value) {
            ((RadRibbonView)ribbonView).IsBackstageOpen = value;
        }

        internal static object GetRibbonBackstage(object ribbonView) {
            return ((RadRibbonView)ribbonView).Backstage;
        }

        /// <summary>
        /// An index of -1 clears the selection of any Selector, such as a ListBox or ComboBox.
        /// </summary>
        internal static void SetSelectedIndex(object selector, int index) {
            ((System.Windows.Controls.Primitives.Selector)selector).SelectedIndex = index;
        }

        internal static void ImportSurvey(object model) {
            ((MainViewModel)model).ImportSurvey();
        }

        /// <summary>
        /// CurrentFocusDiagram is returned as object and must be a RadDiagram to be passed to
        /// AutoFitDiagram.
        /// </summary>
        internal static object GetCurrentFocusDiagram(object model) {
            return ((MainViewModel)model).CurrentFocusDiagram;
        }

        internal static void AutoFitDiagram(object diagram) {
            ((RadDiagram)diagram).AutoFit();
        }
        #endregion

        #region 尺寸变化
        /// <summary>
        /// NewSize is the element's size after the change, in device-independent units.
        /// </summary>
        internal static Size GetNewSize(object eventArgs) {
            return ((SizeChangedEventArgs)eventArgs).NewSize;
        }

        /// <summary>
        /// This and the following setters write one view-model sizing property each, with no
        /// clamping done here.
        /// </summary>
        internal static void SetRecentFileListHeight(object model, double value) {
            ((MainViewModel)model).RecentFileListHeight = value;
        }

        internal static void SetRiSettingGridviewHeight(object model, double value) {
            ((MainViewModel)model).RiSettingGridviewHeight = value;
        }

        internal static void SetExcelSurveyMatrixSelectGridviewHeight(object model, double value) {
            ((MainViewModel)model).ExcelSurveyMatrixSelectGridviewHeight = value;
        }

        internal static void SetWjxSurveyWizardWidth(object model, double value) {
            ((MainViewModel)model).WjxSurveyWizardWidth = value;
        }

        internal static void SetWjxSurveyWizardHeight(object model, double value) {
            ((MainViewModel)model).WjxSurveyWizardHeight = value;
        }

        internal static void RefreshExportImagePreview(object model) {
            ((MainViewModel)model).RefreshExportImagePreview();
        }
        #endregion

        #region 状态
        internal static bool GetModelIsBackstageOpen(object model) {
            return ((MainViewModel)model).IsBackstageOpen;
        }

        /// <summary>
        /// IsActive is read from the Telerik settings pane object passed in, not from the view
        /// model.
        /// </summary>
        internal static bool GetSettingsPaneIsActive(object pane) {
            return ((Telerik.Windows.Controls.Diagrams.Extensions.SettingsPaneBase)pane).IsActive;
        }

        internal static bool GetIsPathDrawing(object model) {
            return ((MainViewModel)model).IsPathDrawing;
        }

        internal static bool GetDiagramItemIsInEditMode(object item) {
            return ((RadDiagramItem)item).IsInEditMode;
        }

        internal static object GetDiagramItems(object diagram) {
            return ((RadDiagram)diagram).Items;
        }

        /// <summary>
        /// Data is the drag's IDataObject, returned uncast.
        /// </summary>
        internal static object GetDragData(object eventArgs) {
            return ((DragEventArgs)eventArgs).Data;
        }

        /// <summary>
        /// Array.GetValue(int) works only on one-dimensional arrays; a multi-dimensional array
        /// throws ArgumentException and an out-of-range index throws IndexOutOfRangeException.
        /// </summary>
        internal static object GetArrayValue(object array, int index) {
            return ((Array)array).GetValue(index);
        }
        #endregion

        #region 图形库
        internal static object GetItemsControlItems(object itemsControl) {
            return ((ItemsControl)itemsControl).Items;
        }

        /// <summary>
        /// ItemCollection derives from CollectionView, so the Items returned by
        /// GetItemsControlItems can be counted here; Count reflects the current filtered view.
        /// </summary>
        internal static int GetCollectionViewCount(object view) {
            return ((System.Windows.Data.CollectionView)view).Count;
        }

        internal static object GetItemCollectionItem(object items, int index) {
            return ((ItemCollection)items)[index];
        }

        internal static void SetGalleryShapeHeader(object shape, object header) {
            ((ShapeOfGallery)shape).Header = (string)header;
        }

        /// <summary>
        /// Geometry.Parse reads WPF path markup such as "M 0,0 L 10,0 L 5,8 Z", a closed triangle;
        /// malformed markup throws FormatException.
        /// </summary>
        internal static object ParseGeometry(object source) {
            return Geometry.Parse((string)source);
        }

        internal static void SetGalleryShapeGeometry(object shape, object geometry) {
            ((ShapeOfGallery)shape).Geometry = (Geometry)geometry;
        }

        /// <summary>
        /// The color getters return Color values, not brushes; the brush setters cast to
        /// SolidColorBrush, so each Color must first be wrapped in a SolidColorBrush or the cast
        /// throws.
        /// </summary>
        internal static Color GetAntiqueWhite() {
            return Colors.AntiqueWhite;
        }

        internal static void SetGalleryShapeBackGroundBrush(object shape, object brush) {
            ((ShapeOfGallery)shape).DefaultShapeBackGroundBrush = (SolidColorBrush)brush;
        }

        internal static Color GetDarkGray() {
            return Colors.DarkGray;
        }

        internal static void SetGalleryShapeBordBrush(object shape, object brush) {
            ((ShapeOfGallery)shape).DefaultShapeBordBrush = (SolidColorBrush)brush;
        }

        internal static Color GetBlue() {
            return Colors.Blue;
        }

        internal static void SetGalleryShapeForegroundBrush(object shape, object brush) {
            ((ShapeOfGallery)shape).DefaultShapeForegroundBrush = (SolidColorBrush)brush;
        }

        internal static Color GetOrangeRed() {
            return Colors.OrangeRed;
        }

        /// <summary>
        /// Setting ItemsSource while Items already holds directly added entries throws
        /// InvalidOperationException; passing null detaches the source.
        /// </summary>
        internal static void SetItemsSource(object itemsControl, object source) {
            ((ItemsControl)itemsControl).ItemsSource = (System.Collections.IEnumerable)source;
        }
        #endregion

        #region 窗口
        internal static void CloseWindow(object window) {
            ((Window)window).Close();
        }

        internal static object GetDispatcher(object dispatcherObject) {
            return ((System.Windows.Threading.DispatcherObject)dispatcherObject).Dispatcher;
        }

        /// <summary>
        /// BeginInvoke queues the delegate on the dispatcher's thread at the given priority and
        /// returns a DispatcherOperation at once without waiting; args becomes the delegate's
        /// argument list.
        /// </summary>
        internal static object DispatcherBeginInvoke(object dispatcher, object method, System.Windows.Threading.DispatcherPriority priority, object args) {
            return ((System.Windows.Threading.Dispatcher)dispatcher).BeginInvoke((Delegate)method, priority, (object[])args);
        }

        /// <summary>
        /// Both values are the primary monitor's full-screen client area in device-independent
        /// units; 1920 pixels at 150% scaling gives a width of 1280.
        /// </summary>
        internal static double GetFullPrimaryScreenWidth() {
            return SystemParameters.FullPrimaryScreenWidth;
        }

        internal static double GetFullPrimaryScreenHeight() {
            return SystemParameters.FullPrimaryScreenHeight;
        }

        internal static void SetElementHeight(object element, double value) {
            ((FrameworkElement)element).Height = value;
        }

        internal static void SetElementWidth(object element, double value) {
            ((FrameworkElement)element).Width = value;
        }

        /// <summary>
        /// Top and Left are device-independent screen coordinates; centring a 600-wide window on a
        /// 1280-wide screen means Left = (1280 - 600) / 2 = 340.
        /// </summary>
        internal static void SetWindowTop(object window, double value) {
            ((Window)window).Top = value;
        }

        internal static void SetWindowLeft(object window, double value) {
            ((Window)window).Left = value;
        }

        /// <summary>
        /// An owned window stays above its owner and minimizes with it; a null owner removes the
        /// ownership.
        /// </summary>
        internal static void SetWindowOwner(object window, object owner) {
            ((Window)window).Owner = (Window)owner;
        }
        #endregion

        #region 图形序列化
        /// <summary>
        /// The SerializationInfo holds the key/value entries stored for a shape; the helpers below
        /// write and read them by string key, so saving and loading must use the same key names.
        /// </summary>
        internal static object GetShapeSerializationInfo(object eventArgs) {
            return ((ShapeSerializationRoutedEventArgs)eventArgs).SerializationInfo;
        }

        internal static object GetRoutedShape(object eventArgs) {
            return ((ShapeRoutedEventArgs)eventArgs).Shape;
        }

        /// <summary>
        /// Tag is whatever object was attached to the element and comes back uncast.
        /// </summary>
        internal static object GetElementTag(object element) {
            return ((FrameworkElement)element).Tag;
        }

        internal static void SetSerializationValue(object info, object key, object value) {
            ((SerializationInfo)info)[(string)key] = value;
        }

        internal static object GetSerializationValue(object info, object key) {
            return ((SerializationInfo)info)[(string)key];
        }
        #endregion

        #region 图的最大化
        /// <summary>
        /// Only the view-model flag changes here; the grid row sizes are set separately through the
        /// row helpers below.
        /// </summary>
        internal static void SetIsControlLayerDiagramMaxiumed(object model, bool value) {
            ((MainViewModel)model).IsControlLayerDiagramMaxiumed = value;
        }

        internal static object GetRowDefinitions(object grid) {
            return ((Grid)grid).RowDefinitions;
        }

        /// <summary>
        /// An index outside the grid's row count throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object GetRowDefinition(object rows, int index) {
            return ((RowDefinitionCollection)rows)[index];
        }

        /// <summary>
        /// A GridLength can be absolute, Auto or star; new GridLength(1, GridUnitType.Star) gives
        /// the row a proportional share of the remaining space.
        /// </summary>
        internal static void SetRowHeight(object row, GridLength value) {
            ((RowDefinition)row).Height = value;
        }

        internal static void SetIsNetworkDiagramMaximumed(object model, bool value) {
            ((MainViewModel)model).IsNetworkDiagramMaximumed = value;
        }

        internal static ProjectType GetModelType(object model) {
            return ((MainViewModel)model).ModelType;
        }

        /// <summary>
        /// MaxHeight defaults to positive infinity and MinHeight to 0, and layout clamps Height
        /// between them, so a raised MinHeight or lowered MaxHeight stays in force until set back.
        /// </summary>
        internal static void SetRowMaxHeight(object row, double value) {
            ((RowDefinition)row).MaxHeight = value;
        }

        internal static bool GetIsControlLayerDiagramMaxiumed(object model) {
            return ((MainViewModel)model).IsControlLayerDiagramMaxiumed;
        }

        internal static void SetRowMinHeight(object row, double value) {
            ((RowDefinition)row).MinHeight = value;
        }

        internal static bool GetIsNetworkDiagramMaximumed(object model) {
            return ((MainViewModel)model).IsNetworkDiagramMaximumed;
        }

        internal static GridLength GetRowHeight(object row) {
            return ((RowDefinition)row).Height;
        }
        #endregion

        #region 计算方法与设置
        /// <summary>
        /// Returns -1 when nothing is selected.
        /// </summary>
        internal static int GetSelectedIndex(object selector) {
            return ((System.Windows.Controls.Primitives.Selector)selector).SelectedIndex;
        }

        internal static void SetCalcMethodOfLimitMatrix(object model, LimitMatrixCalcMethod value) {
            ((MainViewModel)model).CalcMethodOfLimitMatrix = value;
        }

        internal static object GetNavigateUri(object eventArgs) {
            return ((System.Windows.Navigation.RequestNavigateEventArgs)eventArgs).Uri;
        }

        /// <summary>
        /// AbsoluteUri throws InvalidOperationException for a relative Uri.
        /// </summary>
        internal static object GetAbsoluteUri(object uri) {
            return ((Uri)uri).AbsoluteUri;
        }

        /// <summary>
        /// Process.Start returns null when no new process is started, for example when the request
        /// is handed to an already running process.
        /// </summary>
        internal static object StartProcess(object startInfo) {
            return System.Diagnostics.Process.Start((System.Diagnostics.ProcessStartInfo)startInfo);
        }

        internal static object GetConfigFilePathname() {
            return yaanp.Const.ConfigFilePathname;
        }

        internal static object GetSettingValueByKey(object settings, object key) {
            return ((Common.Settings.Settings)settings).GetValueByKey((string)key);
        }

        /// <summary>
        /// Convert.ToBoolean(string) accepts "True" or "false" in any letter case, ignoring
        /// surrounding whitespace, and returns false for null; other text such as "1" or "yes"
        /// throws FormatException.
        /// </summary>
        internal static bool ToBoolean(object value) {
            return Convert.ToBoolean((string)value);
        }

        internal static Color GetColorOfAccentBrush(object model) {
            return ((MainViewModel)model).ColorOfAccentBrush;
        }
        #endregion
    }
}
