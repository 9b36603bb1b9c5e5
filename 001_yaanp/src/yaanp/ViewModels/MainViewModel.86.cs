/*
 * Gathers small static helpers on MainViewModel, nearly each forwarding a single call, property
 * read or property write to a diagram control, dialog window, model, registry key, XML node, web
 * client or framework API. They keep no state of their own: every effect lands on the argument
 * passed in, or on static targets such as RiUtil and the given thread's cultures. Many getters
 * return object even where the underlying property is typed, so callers must cast the result. Some
 * are meant to be combined in order, such as subscribing the WebClient events before starting a
 * download, or reading a gradient stop count before indexing into the stops.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using Caliburn.Micro;
using Common;
using LicenseHelper;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Each RadDiagram setter here switches one editing capability independently, so turning a
        /// diagram read-only means calling several of them, one per capability.
        /// </summary>
        internal static void SetConnectorsManipulationEnabled(RadDiagram diagram, bool enabled)
        {
            diagram.IsConnectorsManipulationEnabled = enabled;
        }

        internal static void SetAllowDelete(RadDiagram diagram, bool enabled)
        {
            diagram.AllowDelete = enabled;
        }

        internal static void SetAllowCopy(RadDiagram diagram, bool enabled)
        {
            diagram.AllowCopy = enabled;
        }

        internal static void SetAllowCut(RadDiagram diagram, bool enabled)
        {
            diagram.AllowCut = enabled;
        }

        internal static void SetAllowPaste(RadDiagram diagram, bool enabled)
        {
            diagram.AllowPaste = enabled;
        }

        internal static void SetRotationEnabled(RadDiagram diagram, bool enabled)
        {
            diagram.IsRotationEnabled = enabled;
        }

        internal static void SetResizingEnabled(RadDiagram diagram, bool enabled)
        {
            diagram.IsResizingEnabled = enabled;
        }

        internal static void SetDraggingEnabled(RadDiagram diagram, bool enabled)
        {
            diagram.IsDraggingEnabled = enabled;
        }

        /// <summary>
        /// Passes n straight through to the Ri instance; any range check on n happens inside Ri,
        /// not here.
        /// </summary>
        internal static double GetRiByNFromMem(Ri ri, int n)
        {
            return ri.GetRiByNFromMem(n);
        }

        /// <summary>
        /// Exposes the array as object, so the caller must cast it back to its real array type
        /// before indexing.
        /// </summary>
        internal static object GetArrayRi(Ri ri)
        {
            return ri.ArrayRi;
        }

        /// <summary>
        /// NewData holds the value the user committed in the grid cell, which can differ in type
        /// from the bound property.
        /// </summary>
        internal static object GetNewData(GridViewCellEditEndedEventArgs args)
        {
            return args.NewData;
        }

        internal static object GetRiItemName(RiItem4SettingGrid item)
        {
            return item.Name;
        }

        internal static void SetRiByN(Ri ri, int n, double value)
        {
            ri.SetRiByN(n, value);
        }

        /// <summary>
        /// RuntimeHelpers.InitializeArray fills the array from the static data blob behind the
        /// field handle; the array's element type and length must match that blob, or the runtime
        /// throws.
        /// </summary>
        internal static void InitializeArray(Array array, RuntimeFieldHandle fieldHandle)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray(array, fieldHandle);
        }

        /// <summary>
        /// Process.Start can return null when no new process is started, for example when shell
        /// execution hands the request to an already running program, so callers must check before
        /// using the result.
        /// </summary>
        internal static Process StartProcess(ProcessStartInfo startInfo)
        {
            return Process.Start(startInfo);
        }

        internal static void SetLicenseCtrlNumber(WindowLicense window, int value)
        {
            window.CtrlNumber = value;
        }

        internal static void SetLicenseNetworkNumber(WindowLicense window, int value)
        {
            window.NetworkNumber = value;
        }

        internal static void SetLicenseElementNumberOfNetwork(WindowLicense window, int value)
        {
            window.ElementNumberOfNetwork = value;
        }

        internal static void SetLicenseExpertNumber(WindowLicense window, int value)
        {
            window.ExpertNumber = value;
        }

        internal static void SetLicenseExpiredDate(WindowLicense window, DateTime value)
        {
            window.ExpiredDate = value;
        }

        internal static bool IsLicenseRestart(WindowLicense window)
        {
            return window.IsRestart;
        }

        internal static object GetItemContent(IDiagramItem item)
        {
            return item.Content;
        }

        /// <summary>
        /// ToArray copies the list, so later changes to the list do not reach the returned array.
        /// </summary>
        internal static IdTextPair[] ToIdTextPairArray(List<IdTextPair> pairs)
        {
            return pairs.ToArray();
        }

        /// <summary>
        /// Returns the last valid index, not the length: a one-dimensional array of 5 elements
        /// gives 4, and an empty array gives -1. A dimension outside the array's rank throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static int GetUpperBound(Array array, int dimension)
        {
            return array.GetUpperBound(dimension);
        }

        internal static object GetIdOfNodes(WindowElementInfluenceOfNetwork window)
        {
            return window.IdOfNodes;
        }

        internal static object GetInfluenceMatrix(WindowElementInfluenceOfNetwork window)
        {
            return window.InfluenceMatrix;
        }

        internal static object GetSourceNode(Connection2Operate connection)
        {
            return connection.SourceNode;
        }

        internal static object GetTargetNode(Connection2Operate connection)
        {
            return connection.TargetNode;
        }

        internal static Color GetDimGray()
        {
            return System.Windows.Media.Colors.DimGray;
        }

        internal static void SetChartLanguage(ResultChartCtrl chart, string language)
        {
            chart.SetLanguage(language);
        }

        internal static void SetCurrentCulture(System.Threading.Thread thread, CultureInfo culture)
        {
            thread.CurrentCulture = culture;
        }

        internal static void SetCurrentUICulture(System.Threading.Thread thread, CultureInfo culture)
        {
            thread.CurrentUICulture = culture;
        }

        /// <summary>
        /// Returns the object built from the compiled XAML at the URI, such as a
        /// ResourceDictionary, which the caller must cast.
        /// </summary>
        internal static object LoadComponent(Uri resourceLocator)
        {
            return System.Windows.Application.LoadComponent(resourceLocator);
        }

        internal static int GetDictionaryCount(Collection<ResourceDictionary> dictionaries)
        {
            return dictionaries.Count;
        }

        /// <summary>
        /// Clearing merged dictionaries removes every resource they supplied until new ones are
        /// added, so lookups in between fall back to other scopes.
        /// </summary>
        internal static void ClearDictionaries(Collection<ResourceDictionary> dictionaries)
        {
            dictionaries.Clear();
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any letter case and returns false for
        /// null; any other text throws FormatException.
        /// </summary>
        internal static bool ToBoolean(string value)
        {
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// With NumberStyles.HexNumber, "FF" parses to 255 and "1A" to 26; a value above 255 throws
        /// OverflowException, and invalid text throws FormatException.
        /// </summary>
        internal static byte ParseByte(string value, NumberStyles style)
        {
            return byte.Parse(value, style);
        }

        /// <summary>
        /// Alpha comes first: ColorFromArgb(255, 0, 0, 255) is opaque blue, while alpha 0 gives a
        /// fully transparent color whatever the other channels are.
        /// </summary>
        internal static Color ColorFromArgb(byte alpha, byte red, byte green, byte blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        internal static object GetRiConfigFilePathname()
        {
            return Const.RiConfigFilePathname;
        }

        internal static void LoadRis(Ri ri)
        {
            ri.LoadRis();
        }

        /// <summary>
        /// Assigns static state on RiUtil, so the value is shared by every later reader of RiUtil
        /// in the process, not just this view model.
        /// </summary>
        internal static void SetRiConfigFile(string configFile)
        {
            RiUtil.ConfigFile = configFile;
        }

        internal static void SetRiList(Ri ri)
        {
            RiUtil.RiList = ri;
        }

        internal static double ToDouble(string value)
        {
            return Convert.ToDouble(value);
        }

        internal static object GetStatusLeftText(MainModel model)
        {
            return model.StatusLeftText;
        }

        internal static object GetStatusCenterText(MainModel model)
        {
            return model.StatusCenterText;
        }

        internal static object GetStatusVersionText(MainModel model)
        {
            return model.StatusVersionText;
        }

        internal static object GetFullVersion()
        {
            return Const.VersionInfo.Full;
        }

        internal static int GetGroupableCount(ICollection<IGroupable> items)
        {
            return items.Count;
        }

        internal static void SetItemZindex(DiagramItem item, int value)
        {
            item.Zindex = value;
        }

        internal static void SetItemTextColor(DiagramItem item, Color value)
        {
            item.TextColor = value;
        }

        internal static bool IsElementVisible(UIElement element)
        {
            return element.IsVisible;
        }

        internal static void SetItemText(DiagramItem item, string text)
        {
            item.Text = text;
        }

        internal static ConnectionType GetConnectionType(IConnection connection)
        {
            return connection.ConnectionType;
        }

        internal static object GetSimplifiedString(string text, int length)
        {
            return AnpLib.Utilities.Utilities.GetSimplifiedString(text, length);
        }

        internal static Color GetBrushColor(SolidColorBrush brush)
        {
            return brush.Color;
        }

        internal static void SetItemBkgColor(DiagramItem item, Color value)
        {
            item.BkgColor = value;
        }

        internal static GradientStopCollection GetGradientStops(GradientBrush brush)
        {
            return brush.GradientStops;
        }

        internal static int GetGradientStopCount(GradientStopCollection stops)
        {
            return stops.Count;
        }

        internal static GradientStop GetGradientStop(GradientStopCollection stops, int index)
        {
            return stops[index];
        }

        internal static Color GetGradientStopColor(GradientStop stop)
        {
            return stop.Color;
        }

        internal static Brush GetForeground(System.Windows.Controls.Control control)
        {
            return control.Foreground;
        }

        internal static void SetItemBorderColor(DiagramItem item, Color value)
        {
            item.BorderColor = value;
        }

        internal static void SetItemId(DiagramItem item, string id)
        {
            item.Id = id;
        }

        internal static int GetZIndex(Telerik.Windows.Controls.Diagrams.RadDiagramItem item)
        {
            return item.ZIndex;
        }

        /// <summary>
        /// List.Sort with no comparer uses DiagramItem's default comparison; if DiagramItem offers
        /// none, Sort throws InvalidOperationException. The sort is unstable, so items that compare
        /// equal may change relative order.
        /// </summary>
        internal static void SortDiagramItems(List<DiagramItem> items)
        {
            items.Sort();
        }

        internal static void ClearDiagramItems(Collection<DiagramItem> items)
        {
            items.Clear();
        }

        internal static Color GetLightGray()
        {
            return System.Windows.Media.Colors.LightGray;
        }

        internal static int GetContainerShapeCount(List<RadDiagramContainerShape> containers)
        {
            return containers.Count;
        }

        /// <summary>
        /// Compares the color values, so two Color structs built separately from the same ARGB
        /// bytes count as equal.
        /// </summary>
        internal static bool ColorsEqual(Color first, Color second)
        {
            return first == second;
        }

        internal static Color GetItemTextColor(DiagramItem item)
        {
            return item.TextColor;
        }

        internal static int GetReadOnlyShapeCount(ReadOnlyCollection<IShape> shapes)
        {
            return shapes.Count;
        }

        internal static object GetSystemGalleriesPath()
        {
            return Const.SystemGalleriesPath;
        }

        internal static object GetUserGalleriesPath()
        {
            return Const.UserGalleriesPath;
        }

        internal static bool IsUserGallery(DisabledGalleryItem item)
        {
            return item.IsUserGallery;
        }

        internal static object GetGalleryNameZh(DisabledGalleryItem item)
        {
            return item.NameZh;
        }

        internal static object GetGalleryNameEn(DisabledGalleryItem item)
        {
            return item.NameEn;
        }

        /// <summary>
        /// SystemParameters reports the primary screen in device-independent units, the same units
        /// that Window.Left and Window.Top take, so the values can be combined without scaling.
        /// </summary>
        internal static double GetPrimaryScreenWidth()
        {
            return SystemParameters.PrimaryScreenWidth;
        }

        internal static double GetPrimaryScreenHeight()
        {
            return SystemParameters.PrimaryScreenHeight;
        }

        internal static void SetWindowLeft(WindowBase window, double left)
        {
            window.Left = left;
        }

        internal static void SetWindowTop(WindowBase window, double top)
        {
            window.Top = top;
        }

        internal static bool IsElementFocused(UIElement element)
        {
            return element.IsFocused;
        }

        internal static System.Windows.Point GetItemPosition(IDiagramItem item)
        {
            return item.Position;
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it. FileMode.Open throws
        /// FileNotFoundException for a missing file, and FileMode.Create truncates an existing one.
        /// </summary>
        internal static FileStream OpenFile(string path, FileMode mode)
        {
            return File.Open(path, mode);
        }

        internal static void SetTreeLayoutType(TreeLayoutSettings settings, TreeLayoutType layoutType)
        {
            settings.TreeLayoutType = layoutType;
        }

        internal static void SetVerticalDistance(TreeLayoutSettings settings, double distance)
        {
            settings.VerticalDistance = distance;
        }

        internal static int GetShapeCount(ICollection<IShape> shapes)
        {
            return shapes.Count;
        }

        internal static int GetConnectionCount(ReadOnlyCollection<IConnection> connections)
        {
            return connections.Count;
        }

        internal static int GetPointCount(ICollection<System.Windows.Point> points)
        {
            return points.Count;
        }

        /// <summary>
        /// The returned temp folder path ends with a directory separator, so a file name can be
        /// appended directly.
        /// </summary>
        internal static string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Handlers should be attached before DownloadFileAsync runs, because progress and
        /// completion events from an already started download are not replayed to late subscribers.
        /// </summary>
        internal static void AddDownloadProgressChanged(WebClient client, DownloadProgressChangedEventHandler handler)
        {
            client.DownloadProgressChanged += handler;
        }

        internal static void AddDownloadFileCompleted(WebClient client, AsyncCompletedEventHandler handler)
        {
            client.DownloadFileCompleted += handler;
        }

        /// <summary>
        /// Returns immediately while the download runs in the background; errors and cancellation
        /// arrive only through the completed handler's event arguments, not as exceptions here.
        /// </summary>
        internal static void DownloadFileAsync(WebClient client, Uri address, string fileName)
        {
            client.DownloadFileAsync(address, fileName);
        }

        internal static void CloseWindow(Window window)
        {
            window.Close();
        }

        internal static object GetFileMd5(string path)
        {
            return AnpLib.Utilities.Md5Crypter.MD5OfFile(path);
        }

        /// <summary>
        /// Returns null when the subkey does not exist, and the caller owns the returned key and
        /// should dispose it. Opening with writable true fails if the user lacks write access.
        /// </summary>
        internal static RegistryKey OpenRegistrySubKey(RegistryKey key, string name, bool writable)
        {
            return key.OpenSubKey(name, writable);
        }

        /// <summary>
        /// Returns null for a missing value name, whereas GetValueKind below throws IOException in
        /// that case, so checking with this call first avoids the exception.
        /// </summary>
        internal static object GetRegistryValue(RegistryKey key, string name)
        {
            return key.GetValue(name);
        }

        internal static RegistryValueKind GetRegistryValueKind(RegistryKey key, string name)
        {
            return key.GetValueKind(name);
        }

        /// <summary>
        /// Like the overload above, the result may be null, and the arguments string is passed to
        /// the program unparsed, so any quoting must already be in it.
        /// </summary>
        internal static Process StartProcess(string fileName, string arguments)
        {
            return Process.Start(fileName, arguments);
        }

        internal static int GetProgressPercentage(ProgressChangedEventArgs args)
        {
            return args.ProgressPercentage;
        }

        /// <summary>
        /// Progress is set directly on the window, so this must run on the window's UI thread, for
        /// example through InvokeOnDispatcher.
        /// </summary>
        internal static void SetDialogProgress(WindowProgress window, int value)
        {
            window.Progress = value;
        }

        internal static object GetUpdateInvokeDialogDelegate(OtherWorkerThreadPara para)
        {
            return para.UpdateInvokeDialogDelegate;
        }

        internal static void LoadXml(XmlDocument document, string fileName)
        {
            // Clearing the resolver keeps Load from fetching external DTDs or entities the
            // document refers to; it must be set before Load to take effect.
            document.XmlResolver = null;
            document.Load(fileName);
        }

        internal static XmlElement GetChildElement(XmlNode node, string name)
        {
            // The indexer returns the first child element with that exact, case-sensitive name, or
            // null if none exists.
            return node[name];
        }

        /// <summary>
        /// InnerText joins the text of all descendant nodes, so a node with nested elements yields
        /// their concatenated text.
        /// </summary>
        internal static string GetInnerText(XmlNode node)
        {
            return node.InnerText;
        }

        internal static object GetMajorVersion()
        {
            return Const.VersionInfo.Major;
        }

        internal static object GetMinorVersion()
        {
            return Const.VersionInfo.Minor;
        }

        internal static object GetBuildVersion()
        {
            return Const.VersionInfo.Build;
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous: it blocks the calling thread until the delegate
        /// finishes on the dispatcher's thread and returns its result. Calling it from a worker
        /// thread while the UI thread waits on that worker would deadlock.
        /// </summary>
        internal static object InvokeOnDispatcher(Dispatcher dispatcher, Delegate method, object[] args)
        {
            return dispatcher.Invoke(method, args);
        }

        /// <summary>
        /// Returns a new Process component for the running program, which the caller should dispose
        /// when done.
        /// </summary>
        internal static Process GetCurrentProcess()
        {
            return Process.GetCurrentProcess();
        }
    }
}
