/*
 * Static helpers that each take loosely typed object arguments, cast them to one concrete WPF,
 * Telerik, file dialog, BackgroundWorker, taskbar or model type, and then read one member, set one
 * property or forward one call. None of them keeps state, so the only required ordering is the one
 * the wrapped APIs impose, such as enabling cancellation before cancelling a worker. Because every
 * argument arrives as object, a value of the wrong runtime type fails at the cast with
 * InvalidCastException rather than at compile time. A null target fails with
 * NullReferenceException on member access.
 */
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls.ChartView;
using yaanp.FunctionDialogs.ViewModels;
using MessageBox = System.Windows.MessageBox;
using AnpLib.DataStructure;
using FensaZa.DataStructure;
using Common.Utilities;
using AnpLib.JudgementMatrix;
using yaanp.DataStructures;
using yaanp.Models;
using FensaZa;
using AnpLib.Common;
using System.Collections.Generic;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {

        /// <summary>
        /// Both arguments are cast, so the first must be the named chart control and the second a
        /// Telerik ChartPalette; swapping them or passing a palette name string throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetLinerChartPalette ( object c , object e ) => ( (MdLinerChartControl)c ).Palette = (Telerik.Windows.Controls.ChartView.ChartPalette)e ;
        internal static void SetSingleBarChartPalette ( object c , object e ) => ( (MdSingleBarChartControl)c ).Palette = (Telerik.Windows.Controls.ChartView.ChartPalette)e ;
        internal static void SetRangeChartPalette ( object c , object e ) => ( (MdRangeChartControl)c ).Palette = (Telerik.Windows.Controls.ChartView.ChartPalette)e ;
        /// <summary>
        /// Returns the tree's current selection as object, which is null when nothing is selected,
        /// so callers must check before casting it to a model item.
        /// </summary>
        internal static object GetTreeSelectedItem ( object c ) => ( (Telerik.Windows.Controls.RadTreeView)c ).SelectedItem ;
        internal static object GetMatrixItemText ( object c ) => ( (MatrixItemOfTree)c ).Text ;
        /// <summary>
        /// A null string renders as empty inside the interpolation, so ConcatThree("a", null, "b")
        /// returns "ab" instead of throwing; a non-string argument still throws at its cast.
        /// </summary>
        internal static object ConcatThree ( object c , object e , object f ) => $"{(string)c}{(string)e}{(string)f}" ;
        /// <summary>
        /// Casting to the shared FileDialog base lets these setters serve both open and save
        /// dialogs alike.
        /// </summary>
        internal static void SetDialogDefaultExt ( object c , object e ) => ( (Microsoft.Win32.FileDialog)c ).DefaultExt = (string)e ;
        internal static void SetDialogTitle ( object c , object e ) => ( (Microsoft.Win32.FileDialog)c ).Title = (string)e ;
        internal static void SetDialogFileName ( object c , object e ) => ( (Microsoft.Win32.FileDialog)c ).FileName = (string)e ;
        /// <summary>
        /// WPF expects pairs such as "Text|*.ext" separated by '|', and a malformed filter string
        /// makes the setter throw ArgumentException.
        /// </summary>
        internal static void SetDialogFilter ( object c , object e ) => ( (Microsoft.Win32.FileDialog)c ).Filter = (string)e ;
        /// <summary>
        /// Read after the dialog closes, this holds the full path the user chose, or whatever was
        /// preset through SetDialogFileName if nothing changed.
        /// </summary>
        internal static object GetDialogFileName ( object c ) => ( (Microsoft.Win32.FileDialog)c ).FileName ;
        /// <summary>
        /// The path is forwarded unchanged, so the file name and extension come entirely from the
        /// caller, usually from GetDialogFileName.
        /// </summary>
        internal static void ExportLinerChartToPng ( object c , object e ) => ( (MdLinerChartControl)c ).ExportToPng((string)e);
        internal static object GetExceptionMessage ( object c ) => ( (System.Exception)c ).Message ;
        internal static object ConcatTwo ( object c , object e ) => $"{(string)c}{(string)e}" ;
        /// <summary>
        /// Passing the window as owner keeps the box modal over that window; ShowMessage below
        /// shows the same kind of box with no owner.
        /// </summary>
        internal static MessageBoxResult ShowOwnedMessage ( object c , object e , object f , MessageBoxButton o , MessageBoxImage s ) => MessageBox.Show((Window)c,(string)e,(string)f,o,s) ;
        internal static object GetSelectorSelectedItem ( object c ) => ( (Telerik.Windows.Controls.Primitives.ItemsControlSelector)c ).SelectedItem ;
        /// <summary>
        /// Yields -1 when the selector has no selection, which callers must treat as "none" before
        /// indexing with it.
        /// </summary>
        internal static int GetSelectedIndex ( object c ) => ( (System.Windows.Controls.Primitives.Selector)c ).SelectedIndex ;
        internal static void ExportSingleBarChartToPng ( object c , object e ) => ( (MdSingleBarChartControl)c ).ExportToPng((string)e);
        internal static void ExportRangeChartToPng ( object c , object e ) => ( (MdRangeChartControl)c ).ExportToPng((string)e);
        internal static object GetClusterName ( object c ) => ( (AlternativeCluster)c ).ClusterName ;
        /// <summary>
        /// A null first argument throws on the Equals call, while a null second argument just
        /// returns false; the comparison is ordinal and case-sensitive.
        /// </summary>
        internal static bool StringEquals ( object c , object e ) => ( (string)c ).Equals((string)e);
        internal static object GetAnpModelData ( object c ) => ( (MainModel)c ).AnpModelData ;
        internal static object GetElementById ( object c , object e ) => ( (AnpModel)c ).GetElementById((string)e);
        internal static object GetElementMainText ( object c ) => ( (ModelElement)c ).MainText ;
        internal static MessageBoxResult ShowMessage ( object c , object e , MessageBoxButton f , MessageBoxImage o ) => MessageBox.Show((string)c,(string)e,f,o) ;
        internal static ProjectType GetModelType ( object c ) => ( (MainModel)c ).ModelType ;
        /// <summary>
        /// Shows only the text with a single OK button, so the result is always OK.
        /// </summary>
        internal static MessageBoxResult ShowPlainMessage ( object c ) => MessageBox.Show((string)c);
        /// <summary>
        /// Generic lists are invariant, so each Count helper here accepts only its exact list type;
        /// a List&lt;BaseData&gt; passed to CountElements throws InvalidCastException.
        /// </summary>
        internal static int CountElements ( object c ) => ( (List<ModelElement>)c ).Count ;
        internal static object GetMatrixItemUuid ( object c ) => ( (MatrixItemOfTree)c ).Uuid ;
        internal static int GetStepOfSensitive ( object c ) => ( (WindowSensitiveAnalysisViewModel)c ).StepOfSensitive ;
        /// <summary>
        /// Must be set to true before CancelWorker is used, because CancelAsync throws
        /// InvalidOperationException on a worker that does not support cancellation.
        /// </summary>
        internal static void SetSupportsCancellation ( object c , bool e ) => ( (BackgroundWorker)c ).WorkerSupportsCancellation = e;
        /// <summary>
        /// Handlers are added with +=, so calling this twice on the same worker makes DoWork run
        /// the handler twice per start.
        /// </summary>
        internal static void AddDoWork ( object c , object e ) => ( (BackgroundWorker)c ).DoWork += (DoWorkEventHandler)e;
        internal static void AddRunWorkerCompleted ( object c , object e ) => ( (BackgroundWorker)c ).RunWorkerCompleted += (RunWorkerCompletedEventHandler)e;
        /// <summary>
        /// WPF coerces the value into the control's Minimum..Maximum range, so out-of-range
        /// progress numbers are clamped rather than rejected.
        /// </summary>
        internal static void SetRangeValue ( object c , double e ) => ( (System.Windows.Controls.Primitives.RangeBase)c ).Value = e;
        internal static void SetVisibility ( object c , Visibility e ) => ( (UIElement)c ).Visibility = e;
        /// <summary>
        /// The argument reaches the DoWork handler as DoWorkEventArgs.Argument (see
        /// GetWorkArgument); starting a worker that is still busy throws InvalidOperationException.
        /// </summary>
        internal static void StartWorker ( object c , object e ) => ( (BackgroundWorker)c ).RunWorkerAsync(e);
        internal static void SetEnabled ( object c , bool e ) => ( (UIElement)c ).IsEnabled = e;
        internal static object GetDispatcher ( object c ) => ( (System.Windows.Threading.DispatcherObject)c ).Dispatcher ;
        /// <summary>
        /// Queues the delegate to run later on the dispatcher's thread with the given argument
        /// array and returns the DispatcherOperation at once, which is how a background thread can
        /// update controls it does not own.
        /// </summary>
        internal static object BeginInvokeOnDispatcher ( object c , object e , object f ) => ( (System.Windows.Threading.Dispatcher)c ).BeginInvoke((System.Delegate)e,(object[])f) ;
        /// <summary>
        /// True when the worker finished because cancellation was requested, in which case the
        /// completed event's Result should not be read.
        /// </summary>
        internal static bool IsCancelled ( object c ) => ( (AsyncCompletedEventArgs)c ).Cancelled ;
        internal static void CloseWindow ( object c ) => ( (Window)c ).Close();
        internal static int CountDataGroups ( object c ) => ( (List<List<BaseData>>)c ).Count ;
        internal static int CountDataItems ( object c ) => ( (List<BaseData>)c ).Count ;
        internal static object GetDataElementName ( object c ) => ( (BaseData)c ).ElementName ;
        internal static double GetDataValue ( object c ) => ( (BaseData)c ).Val ;
        internal static bool IsChineseLanguage () => LanguageHelper.IsZhLanguage() ;
        /// <summary>
        /// Null elements count as empty, so {"a", null, "b"} gives "ab", but a null array itself
        /// throws ArgumentNullException.
        /// </summary>
        internal static object ConcatAll ( object c ) => string.Concat( (string[])c ) ;
        internal static object GetDataNetworkName ( object c ) => ( (BaseData)c ).NetworkName ;
        internal static object GetDataValueString ( object c ) => ( (BaseData)c ).ValString ;
        internal static bool IsFirstIncreasedAboveSecond ( object c ) => ( (ChangePointData)c ).IsA1IncToMoreThanA2 ;
        /// <summary>
        /// Append and Clear both return the same builder instance, so results from AppendText and
        /// ClearBuilder can be chained or ignored.
        /// </summary>
        internal static object AppendText ( object c , object e ) => ( (System.Text.StringBuilder)c ).Append((string)e) ;
        internal static object GetSecondAlternative ( object c ) => ( (ChangePointData)c ).Alternative2 ;
        internal static object GetFirstAlternative ( object c ) => ( (ChangePointData)c ).Alternative1 ;
        internal static double GetChangePointValue ( object c ) => ( (ChangePointData)c ).ItemValue ;
        internal static object ClearBuilder ( object c ) => ( (System.Text.StringBuilder)c ).Clear() ;
        /// <summary>
        /// Math.Round uses round-half-to-even by default, so RoundValue(0.125, 2) returns 0.12, not
        /// 0.13; digit counts outside 0..15 throw ArgumentOutOfRangeException.
        /// </summary>
        internal static double RoundValue ( double c , int e ) => System.Math.Round(c,e) ;
        internal static object CloneData ( object c ) => ( (BaseData)c ).Clone() ;
        /// <summary>
        /// Returns the process-wide taskbar singleton, so progress set through it shows on the
        /// application's taskbar button rather than on a particular dialog.
        /// </summary>
        internal static object GetTaskbarManager () => TaskbarManager.Instance ;
        internal static void SetTaskbarProgressState ( object c , TaskbarProgressBarState e ) => ( (TaskbarManager)c ).SetProgressState(e);
        /// <summary>
        /// The value is shown as a fraction of the maximum, so (3, 10) fills the taskbar button to
        /// 30 percent.
        /// </summary>
        internal static void SetTaskbarProgressValue ( object c , int e , int f ) => ( (TaskbarManager)c ).SetProgressValue(e,f);
        internal static object GetWorkArgument ( object c ) => ( (DoWorkEventArgs)c ).Argument ;
        internal static int GetThreadStep ( object c ) => ( (ThreadParaForSensitive)c ).StepOfSensitive ;
        internal static object GetThreadSelectedItem ( object c ) => ( (ThreadParaForSensitive)c ).SelectedItem ;
        internal static object GetJudgementMatricesData ( object c ) => ( (MainModel)c ).JudgementMatricesData ;
        internal static object CloneMatrices ( object c ) => ( (JudgementMatrices)c ).Clone() ;
        internal static object GetMatrixItemId ( object c ) => ( (MatrixItemOfTree)c ).Id ;
        internal static object GetControlTree ( object c ) => ( (MainModel)c ).ControlTree ;
        internal static bool IsLeafNodeById ( object c , object e ) => ( (AhpTree)c ).IsLeafNodeById((string)e);
        internal static object GetLowerElementsId ( object c ) => ( (JudgementMatrix4Calc)c ).LowerElementsId ;
        internal static int CountMatrices ( object c ) => ( (List<JudgementMatrix4Calc>)c ).Count ;
        internal static int CountIntegers ( object c ) => ( (List<int>)c ).Count ;
        /// <summary>
        /// Becomes true after CancelWorker; the DoWork code has to poll it and stop on its own,
        /// since cancellation does not interrupt the work.
        /// </summary>
        internal static bool IsCancellationPending ( object c ) => ( (BackgroundWorker)c ).CancellationPending ;
        internal static object GetWeightinessScales ( object c ) => ( (JudgementMatrix4Calc)c ).WeightinessScales ;
        internal static object GetUpperElementId ( object c ) => ( (JudgementMatrix4Calc)c ).UpperElementID ;
        internal static int CountResultGroups ( object c ) => ( (List<List<AhpResultItem>>)c ).Count ;
        internal static object GetResultItemText ( object c ) => ( (AhpResultItem)c ).Text ;
        internal static double GetResultItemValue ( object c ) => ( (AhpResultItem)c ).Value ;
        internal static object GetElementId ( object c ) => ( (ModelElement)c ).Id ;
        internal static object GetCtrlCriterionId ( object c ) => ( (AnpNetwork)c ).CtrlCriterionId ;
        internal static object GetNetworkId ( object c ) => ( (CalcResultDataOfNetwork)c ).NetworkId ;
        internal static object GetOwnerClusterId ( object c ) => ( (JudgementMatrix4Calc)c ).OwnerClusterID ;
        internal static int CountRanges ( object c ) => ( (List<RangeData>)c ).Count ;
        internal static double GetRangeMaximum ( object c ) => ( (RangeData)c ).Maximum ;
        /// <summary>
        /// Reads the member spelled Minmum as it is declared on RangeData.
        /// </summary>
        internal static double GetRangeMinimum ( object c ) => ( (RangeData)c ).Minmum ;
        internal static object GetRangeName ( object c ) => ( (RangeData)c ).Name ;
        internal static object GetSingleBarChartProperties ( object c ) => ( (MdSingleBarChartControl)c ).ChartProperties ;
        internal static void SetAxisTitleH ( object c , object e ) => ( (ChartProp)c ).AxisTitleH = (string)e ;
        internal static object GetCurrentThread () => System.Threading.Thread.CurrentThread ;
        internal static object GetThreadCulture ( object c ) => ( (System.Threading.Thread)c ).CurrentCulture ;
        /// <summary>
        /// CultureInfo names take the language-region form such as "en-US", or are empty for the
        /// invariant culture.
        /// </summary>
        internal static object GetCultureName ( object c ) => ( (System.Globalization.CultureInfo)c ).Name ;
        /// <summary>
        /// ToUpper uses the current culture's casing rules, so the same input can upper-case
        /// differently under different cultures.
        /// </summary>
        internal static object ToUpperText ( object c ) => ( (string)c ).ToUpper() ;
        internal static void SetAxisTitleV ( object c , object e ) => ( (ChartProp)c ).AxisTitleV = (string)e ;
        internal static void SetSingleBarChartProperties ( object c , object e ) => ( (MdSingleBarChartControl)c ).ChartProperties = (ChartProp)e;
        internal static void SetSingleBarShowLabel ( object c , bool e ) => ( (MdSingleBarChartControl)c ).ShowLabel = e;
        /// <summary>
        /// Tells the chart to keep items in the order they were supplied instead of sorting them.
        /// </summary>
        internal static void NoSortSingleBar ( object c ) => ( (MdSingleBarChartControl)c ).NoSort();
        internal static object GetRangeChartProperties ( object c ) => ( (MdRangeChartControl)c ).ChartProperties ;
        internal static void SetRangeChartProperties ( object c , object e ) => ( (MdRangeChartControl)c ).ChartProperties = (ChartProp)e;
        internal static void SetRangeShowLabel ( object c , bool e ) => ( (MdRangeChartControl)c ).ShowLabel = e;
        internal static void NoSortRange ( object c ) => ( (MdRangeChartControl)c ).NoSort();
        internal static void SetHorizalChangeComment ( object c , object e ) => ( (WindowSensitiveAnalysisViewModel)c ).HorizalChangeComment = (string)e ;
        internal static object GetThreadSelectedAlternative ( object c ) => ( (ThreadParaForSensitive)c ).SelectedAlternative ;
        internal static int CountMatrixItems ( object c ) => ( (List<MatrixItemOfTree>)c ).Count ;
        internal static object GetMatrixItemFullText ( object c ) => ( (MatrixItemOfTree)c ).FullText ;
        /// <summary>
        /// Only requests cancellation and returns immediately; the worker's completed event still
        /// fires later with Cancelled set.
        /// </summary>
        internal static void CancelWorker ( object c ) => ( (BackgroundWorker)c ).CancelAsync() ;
        internal static void SetMajorLinesVisibility ( object c , GridLineVisibility e ) => ( (ChartProp)c ).MajorLinesVisibility = e ;
        internal static double GetIntegrateSensitiveValue ( object c ) => ( (WindowSensitiveAnalysisViewModel)c ).IntegrateSensitiveValue ;
        internal static double GetBaseSensitiveValue ( object c ) => ( (WindowSensitiveAnalysisViewModel)c ).BaseSensitiveValue ;
        /// <summary>
        /// Casts to Collection&lt;string&gt;, which List&lt;string&gt; does not derive from, so
        /// only Collection&lt;string&gt; instances or its subclasses are accepted here.
        /// </summary>
        internal static int CountStrings ( object c ) => ( (System.Collections.ObjectModel.Collection<string>)c ).Count ;
    }
}
