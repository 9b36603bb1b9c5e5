/*
 * Gives MainViewModel a set of internal static one-step forwarders. Each one takes its target as
 * object, casts it to a concrete WPF, Telerik, Caliburn.Micro, AnpLib or application type, and
 * then reads a property, writes a property or calls one method. Because the parameters and most
 * results are typed object, a wrong runtime type shows up only at the cast, as an
 * InvalidCastException. A null target passes a reference-type cast and fails at the member access
 * instead. The file holds no fields, so every effect lands on the object passed in or on static
 * Telerik, WPF or clipboard state. The three private Invoke* instance methods are the only way the
 * static CallBase* forwarders in this file reach the Screen base-class lifecycle methods.
 */
#pragma warning disable 1591
#pragma warning disable 436

namespace yaanp
{
    namespace ViewModels
    {
        
        
        /// <summary>
        /// MainViewModel
        /// </summary>
        public partial class MainViewModel : Caliburn.Micro.Screen
        {
            
            
            /// <summary>
            /// The NoInlining attribute makes the JIT keep this forwarder as its own method instead
            /// of folding it into the caller. The same holds for every static forwarder below. The
            /// cast to MainModel runs before the assignment, so a wrong object type throws and
            /// leaves nothing changed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelModelType(object c, AnpLib.Common.ProjectType value)
            {
                ((yaanp.Models.MainModel)(c)).ModelType = value;
            }
            
            /// <summary>
            /// Passing true marks the routed event as handled. WPF then skips the remaining
            /// handlers on the route, except those registered to receive handled events. Passing
            /// false clears the mark again.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetRoutedEventHandled(object c, bool e)
            {
                ((System.Windows.RoutedEventArgs)(c)).Handled = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InvokeSetBusyState()
            {
                UIServices.SetBusyState();
            }
            
            /// <summary>
            /// The Text is returned boxed as object, so callers cast it back. For a null c the cast
            /// succeeds and the property read throws NullReferenceException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetCtrlNodeText(object c)
            {
                return ((AnpLib.DataStructure.CtrlNodeInfo)(c)).Text;
            }
            
            /// <summary>
            /// c must be the formula editor window itself. Any other Window subclass fails the cast
            /// even though it is also a Window.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetEditorFormulaInfo(object c)
            {
                return ((yaanp.FunctionDialogs.WindowCtrlElementFormulaEditor)(c)).FormulaInfo;
            }
            
            /// <summary>
            /// Casts to IdTextPair only. The forwarders for IdTextPairWithSelection and
            /// IdTextPairWithQuestionType each cast to their own exact type and cannot be swapped
            /// with this one.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetIdTextPairText(object c)
            {
                return ((AnpLib.Common.IdTextPair)(c)).Text;
            }
            
            /// <summary>
            /// Reads the network id of a cluster. GetMatricesNetworkId reads the same-named
            /// property from a different type and is not interchangeable with this method.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetClusterNetworkId(object c)
            {
                return ((AnpLib.DataStructure.AlternativeCluster)(c)).NetworkId;
            }
            
            /// <summary>
            /// Returns the diagram's Items property as object. Callers must cast the result to the
            /// collection type they expect before enumerating it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetDiagramItems(object c)
            {
                return ((Telerik.Windows.Controls.RadDiagram)(c)).Items;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetDiagramItemId(object c)
            {
                return ((Telerik.Windows.Controls.Diagrams.RadDiagramItem)(c)).Id;
            }
            
            /// <summary>
            /// To end with one selected shape, call this first and then
            /// SetDiagramItemSelected(item, true). In the reverse order the DeselectAll would also
            /// clear the item that was just selected.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void DeselectAllDiagramItems(object c)
            {
                ((Telerik.Windows.Controls.RadDiagram)(c)).DeselectAll();
            }
            
            /// <summary>
            /// Writes IsSelected on one diagram item only; other items keep their state. c must be
            /// a RadDiagramItem, not the diagram that holds it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetDiagramItemSelected(object c, bool e)
            {
                ((Telerik.Windows.Controls.Diagrams.RadDiagramItem)(c)).IsSelected = e;
            }
            
            /// <summary>
            /// Unlike most getters here, the result keeps its enum type, so callers can compare it
            /// to DiagramConfirmResult values without a cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Common.DiagramConfirmResult GetGroupCalcConfirmResult(object c)
            {
                return ((yaanp.FunctionDialogs.WindowGroupCalcConfirm)(c)).ConfirmResult;
            }
            
            /// <summary>
            /// The int is assigned as given; this forwarder neither checks nor clamps it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetChartMaxSpreadsheetRowToShow(object c, int value)
            {
                ((yaanp.Controls.ResultChartCtrl)(c)).MaxSpreadsheetRowToShow = value;
            }
            
            /// <summary>
            /// e is cast to JudgementMatrices before the assignment. A null e passes that cast, so
            /// it stores null on the model; any other type throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelJudgementMatricesWithoutData(object c, object e)
            {
                ((yaanp.Models.MainModel)(c)).JudgementMatricesWithoutData = ((AnpLib.JudgementMatrix.JudgementMatrices)(e));
            }
            
            /// <summary>
            /// e is assigned with no cast, so any object, including null, reaches the control's
            /// SelectedItem unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetDataControlSelectedItem(object c, object e)
            {
                ((Telerik.Windows.Controls.DataControl)(c)).SelectedItem = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool GetMatrixIsInversely(object c)
            {
                return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).IsInversely;
            }
            
            /// <summary>
            /// GetRelativeValue and SetRelativeValue read and write the same Value on one
            /// RelativeValue object. For example, reading 2.0 and then writing 4.0 replaces the
            /// number on that object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double GetRelativeValue(object c)
            {
                return ((AnpLib.JudgementMatrix.RelativeValue)(c)).Value;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetRelativeValue(object c, double e)
            {
                ((AnpLib.JudgementMatrix.RelativeValue)(c)).Value = e;
            }
            
            /// <summary>
            /// The double e is forwarded unchanged to the scale's own GetDiagonalValue, and that
            /// method's result is returned as is.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double GetScaleDiagonalValue(object c, double e)
            {
                return ((AnpLib.JudgementMatrix.PairwiseScale)(c)).GetDiagonalValue(e);
            }
            
            /// <summary>
            /// The Uuid comes back as object. SetMatrixUuid needs a string or null for the write to
            /// succeed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetMatrixUuid(object c)
            {
                return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).Uuid;
            }
            
            /// <summary>
            /// The (string) cast accepts null, which stores a null Uuid. Any non-string object
            /// throws InvalidCastException before the write.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetMatrixUuid(object c, object e)
            {
                ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).Uuid = ((string)(e));
            }
            
            /// <summary>
            /// Calls the matrix's own GenAbsolutesByRelatives on c. The method takes no arguments
            /// here and returns nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void MatrixGenAbsolutesByRelatives(object c)
            {
                ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).GenAbsolutesByRelatives();
            }
            
            /// <summary>
            /// This flag and IsInversely are separate properties on the same matrix. Each has its
            /// own setter here, so setting one leaves the other as it was.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetMatrixIsGenRelativesByAbsolutes(object c, bool e)
            {
                ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).IsGenRelativesByAbsolutes = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetMatrixIsInversely(object c, bool e)
            {
                ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).IsInversely = e;
            }
            
            /// <summary>
            /// Reads NetworkId from a per-network matrix container. It is a different cast from
            /// GetClusterNetworkId, so each needs its own object type.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetMatricesNetworkId(object c)
            {
                return ((AnpLib.JudgementMatrix.JudgementMatricesOfANetwork)(c)).NetworkId;
            }
            
            /// <summary>
            /// e must be a System.EventHandler delegate. A delegate of another type with the same
            /// signature still fails the cast. Each call adds one more subscription, so calling it
            /// twice with the same handler makes that handler run twice per tick.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AddTimerTick(object c, object e)
            {
                ((System.Windows.Threading.DispatcherTimer)(c)).Tick += ((System.EventHandler)(e));
            }
            
            /// <summary>
            /// The interval sets the wait between ticks. For example, TimeSpan.FromSeconds(1) gives
            /// about one tick per second on the dispatcher thread.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetTimerInterval(object c, System.TimeSpan e)
            {
                ((System.Windows.Threading.DispatcherTimer)(c)).Interval = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void StartTimer(object c)
            {
                ((System.Windows.Threading.DispatcherTimer)(c)).Start();
            }
            
            /// <summary>
            /// Stopping ends the ticks but leaves the Tick subscriptions in place. A later
            /// StartTimer resumes calling the same handlers.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void StopTimer(object c)
            {
                ((System.Windows.Threading.DispatcherTimer)(c)).Stop();
            }
            
            /// <summary>
            /// Returns c minus e, so a later c gives a positive span. For example, 10:05 minus
            /// 10:00 is 00:05:00, and swapping the arguments gives -00:05:00. DateTime subtraction
            /// compares ticks and does not convert between local and UTC kinds.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.TimeSpan SubtractDateTimes(System.DateTime c, System.DateTime e)
            {
                return c - e;
            }
            
            /// <summary>
            /// StringBuilder.Append returns the builder it was called on, so the returned object is
            /// c itself. Calls can be chained on it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AppendChar(object c, char e)
            {
                return ((System.Text.StringBuilder)(c)).Append(e);
            }
            
            /// <summary>
            /// The named colors returned here and below are fully opaque struct values. Changing a
            /// returned Color changes only the caller's copy.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetWhiteColor()
            {
                return System.Windows.Media.Colors.White;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetYellowColor()
            {
                return System.Windows.Media.Colors.Yellow;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetOrangeRedColor()
            {
                return System.Windows.Media.Colors.OrangeRed;
            }
            
            /// <summary>
            /// Returns the scale's level count as computed by PairwiseScale.NumberOfScaleLevel.
            /// Nothing is cached here, so the scale's method runs on each call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetScaleNumberOfScaleLevel(object c)
            {
                return ((AnpLib.JudgementMatrix.PairwiseScale)(c)).NumberOfScaleLevel();
            }
            
            /// <summary>
            /// The used range spans the cells the worksheet reports as used. Its row and column
            /// counts can be read through the next two forwarders.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetWorksheetUsedCellRange(object c)
            {
                return ((Telerik.Windows.Documents.Spreadsheet.Model.Worksheet)(c)).UsedCellRange;
            }
            
            /// <summary>
            /// For a range covering A1:C4, RowCount is 4. The next forwarder gives ColumnCount 3
            /// for the same range.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetCellRangeRowCount(object c)
            {
                return ((Telerik.Windows.Documents.Spreadsheet.Model.CellRange)(c)).RowCount;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetCellRangeColumnCount(object c)
            {
                return ((Telerik.Windows.Documents.Spreadsheet.Model.CellRange)(c)).ColumnCount;
            }
            
            /// <summary>
            /// Writes the page index into the navigation event args, so whoever handles the event
            /// sees the index set here.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetNavigationSelectedPageIndex(object c, int e)
            {
                ((Telerik.Windows.Controls.NavigationButtonsEventArgs)(c)).SelectedPageIndex = e;
            }
            
            /// <summary>
            /// Text and Prefix are read by separate forwarders on the same IdTextPairWithSelection.
            /// Callers that need both cast the pair once per call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetSelectionPairText(object c)
            {
                return ((Common.DataStruct.IdTextPairWithSelection)(c)).Text;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetSelectionPairPrefix(object c)
            {
                return ((Common.DataStruct.IdTextPairWithSelection)(c)).Prefix;
            }
            
            /// <summary>
            /// The PairwiseInformation getters return object for the string-like members.
            /// GetPairwiseValue returns a double without boxing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetPairwiseJudgmentMatrixUuid(object c)
            {
                return ((Common.WjxSurvey.PairwiseInformation)(c)).JudgmentMatrixUuid;
            }
            
            /// <summary>
            /// Id comes back as object. The question type is read separately through
            /// GetQuestionPairQuesType and keeps its enum type.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetQuestionPairId(object c)
            {
                return ((Common.DataStruct.IdTextPairWithQuestionType)(c)).Id;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Common.WjxSurvey.QuestionType GetQuestionPairQuesType(object c)
            {
                return ((Common.DataStruct.IdTextPairWithQuestionType)(c)).QuesType;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetPairwiseJudgmentMatrixName(object c)
            {
                return ((Common.WjxSurvey.PairwiseInformation)(c)).JudgmentMatrixName;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetPairwiseElement1Name(object c)
            {
                return ((Common.WjxSurvey.PairwiseInformation)(c)).Element1Name;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetPairwiseElement2Name(object c)
            {
                return ((Common.WjxSurvey.PairwiseInformation)(c)).Element2Name;
            }
            
            /// <summary>
            /// Returns the zero-based position of the first occurrence of e, or -1 when e is
            /// absent. For example, "a:b" and ':' give 1, and "ab" and ':' give -1.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int IndexOfChar(object c, char e)
            {
                return ((string)(c)).IndexOf(e);
            }
            
            /// <summary>
            /// The object must be a Collection&lt;object&gt; or a subclass of it. For example, an
            /// ObservableCollection&lt;object&gt; passes, but an ObservableCollection&lt;string&gt;
            /// throws, because class generics are not covariant.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetCollectionCount(object c)
            {
                return ((System.Collections.ObjectModel.Collection<object>)(c)).Count;
            }
            
            /// <summary>
            /// Sets QuesType on the pair in place. GetQuestionPairQuesType on the same object then
            /// returns the new value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetQuestionPairQuesType(object c, Common.WjxSurvey.QuestionType e)
            {
                ((Common.DataStruct.IdTextPairWithQuestionType)(c)).QuesType = e;
            }
            
            /// <summary>
            /// Show opens the window without blocking and returns at once, unlike ShowDialog.
            /// Calling it on a window that has already been closed throws
            /// InvalidOperationException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ShowWindow(object c)
            {
                ((System.Windows.Window)(c)).Show();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double GetPairwiseValue(object c)
            {
                return ((Common.WjxSurvey.PairwiseInformation)(c)).Value;
            }
            
            /// <summary>
            /// The double is forwarded as given, and the index comes from
            /// PairwiseScale.GetSimilarIndexByDoubleValue.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetScaleSimilarIndexByDoubleValue(object c, double e)
            {
                return ((AnpLib.JudgementMatrix.PairwiseScale)(c)).GetSimilarIndexByDoubleValue(e);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetExpertName(object c)
            {
                return ((Common.WjxSurvey.PairwiseOfExpert)(c)).ExpertName;
            }
            
            /// <summary>
            /// WPF's Clipboard must be used from an STA thread such as the UI thread. A null string
            /// throws ArgumentNullException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetClipboardText(object c)
            {
                System.Windows.Clipboard.SetText(((string)(c)));
            }
            
            /// <summary>
            /// Requires exactly a List&lt;PairwiseOfExpert&gt; or a subclass of it. Other lists of
            /// experts, or an IEnumerable, fail the cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetExpertListCount(object c)
            {
                return ((System.Collections.Generic.List<Common.WjxSurvey.PairwiseOfExpert>)(c)).Count;
            }
            
            /// <summary>
            /// The three PairwiseInformation name setters each cast e to string. A null e stores
            /// null, and any other type throws before the write.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPairwiseJudgmentMatrixName(object c, object e)
            {
                ((Common.WjxSurvey.PairwiseInformation)(c)).JudgmentMatrixName = ((string)(e));
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPairwiseElement1Name(object c, object e)
            {
                ((Common.WjxSurvey.PairwiseInformation)(c)).Element1Name = ((string)(e));
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPairwiseElement2Name(object c, object e)
            {
                ((Common.WjxSurvey.PairwiseInformation)(c)).Element2Name = ((string)(e));
            }
            
            /// <summary>
            /// The main window is stored on the chart control as a Window. Any FrameworkElement
            /// that is not a Window fails the cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetChartMainWnd(object c, object e)
            {
                ((yaanp.Controls.ResultChartCtrl)(c)).MainWnd = ((System.Windows.Window)(e));
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetChartCurrentDocumentName(object c, object e)
            {
                ((yaanp.Controls.ResultChartCtrl)(c)).CurrentDocumentName = ((string)(e));
            }
            
            /// <summary>
            /// Sets the chart control's IsFree flag directly from the bool argument, with no check
            /// on its previous value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetChartIsFree(object c, bool value)
            {
                ((yaanp.Controls.ResultChartCtrl)(c)).IsFree = value;
            }
            
            /// <summary>
            /// Stores a Window reference on the model.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelAppWindowMain(object c, object e)
            {
                ((yaanp.Models.MainModel)(c)).AppWindowMain = ((System.Windows.Window)(e));
            }
            
            /// <summary>
            /// DiagramMain and DiagramControlLayer require a YaanpDiagram. Diagram4SurveyExport
            /// accepts any RadDiagram, so a plain RadDiagram fits only that slot.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelDiagramMain(object c, object e)
            {
                ((yaanp.Models.MainModel)(c)).DiagramMain = ((YaanpDiagram)(e));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelDiagramControlLayer(object c, object e)
            {
                ((yaanp.Models.MainModel)(c)).DiagramControlLayer = ((YaanpDiagram)(e));
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelDiagram4SurveyExport(object c, object e)
            {
                ((yaanp.Models.MainModel)(c)).Diagram4SurveyExport = ((Telerik.Windows.Controls.RadDiagram)(e));
            }
            
            
            /// <summary>
            /// FromRgb always sets alpha to 255, giving an opaque color. For example, (255, 0, 0)
            /// yields #FFFF0000.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color ColorFromRgb(byte c, byte e, byte f)
            {
                return System.Windows.Media.Color.FromRgb(c, e, f);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetBlackColor()
            {
                return System.Windows.Media.Colors.Black;
            }
            
            /// <summary>
            /// Returns the WPF normal font style value; GetNormalFontWeight below does the same for
            /// the normal weight.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.FontStyle GetNormalFontStyle()
            {
                return System.Windows.FontStyles.Normal;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.FontWeight GetNormalFontWeight()
            {
                return System.Windows.FontWeights.Normal;
            }
            
            
            /// <summary>
            /// The key must be a string or null. What comes back for a key with no setting depends
            /// on YaanpSetting.GetSetting.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadYaanpSetting(object c)
            {
                return yaanp.UiUtilities.YaanpSetting.GetSetting(((string)(c)));
            }
            
            /// <summary>
            /// Assigns the application-wide Telerik theme from c, which must be a Theme instance.
            /// This is a static setting, so it affects every control that takes its theme from
            /// StyleManager.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetApplicationTheme(object c)
            {
                Telerik.Windows.Controls.StyleManager.ApplicationTheme = ((Telerik.Windows.Controls.Theme)(c));
            }
            
            /// <summary>
            /// Returns the shared Office2016 palette as object. Pass it to the SetPaletteAccent*
            /// and GetPaletteAccent* forwarders, which cast it back.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetOffice2016Palette()
            {
                return Telerik.Windows.Controls.Office2016Palette.Palette;
            }
            
            /// <summary>
            /// The four accent setters each write one color on the palette instance they receive.
            /// Setting the base accent does not change the mouse-over, pressed or focused colors.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPaletteAccentColor(object c, System.Windows.Media.Color e)
            {
                ((Telerik.Windows.Controls.Office2016Palette)(c)).AccentColor = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPaletteAccentMouseOverColor(object c, System.Windows.Media.Color e)
            {
                ((Telerik.Windows.Controls.Office2016Palette)(c)).AccentMouseOverColor = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPaletteAccentPressedColor(object c, System.Windows.Media.Color e)
            {
                ((Telerik.Windows.Controls.Office2016Palette)(c)).AccentPressedColor = e;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPaletteAccentFocusedColor(object c, System.Windows.Media.Color e)
            {
                ((Telerik.Windows.Controls.Office2016Palette)(c)).AccentFocusedColor = e;
            }
            
            /// <summary>
            /// This is a static flag on RadRibbonWindow, so it applies to every ribbon window and
            /// not to a single instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetRibbonWindowsThemeEnabled(bool c)
            {
                Telerik.Windows.Controls.RadRibbonWindow.IsWindowsThemeEnabled = c;
            }
            
            /// <summary>
            /// SetModelCurrentUiTheme and GetModelCurrentUiTheme read and write the same
            /// CurrentUiTheme on a MainModel instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelCurrentUiTheme(object c, yaanp.Models.UiTheme value)
            {
                ((yaanp.Models.MainModel)(c)).CurrentUiTheme = value;
            }
            
            /// <summary>
            /// Loads one color variation into the Fluent palette. The Green palette variant below
            /// is a separate call on a separate palette.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void LoadFluentPalettePreset(Telerik.Windows.Controls.FluentPalette.ColorVariation c)
            {
                Telerik.Windows.Controls.FluentPalette.LoadPreset(c);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void LoadGreenPalettePreset(Telerik.Windows.Controls.GreenPalette.ColorVariation c)
            {
                Telerik.Windows.Controls.GreenPalette.LoadPreset(c);
            }
            
            /// <summary>
            /// Returns the current OperatingSystem as object. GetOperatingSystemVersion extracts
            /// its Version, which CompareVersions can then compare.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetOSVersion()
            {
                return System.Environment.OSVersion;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetOperatingSystemVersion(object c)
            {
                return ((System.OperatingSystem)(c)).Version;
            }
            
            /// <summary>
            /// Version.CompareTo checks Major, Minor, Build and Revision in that order and returns
            /// a negative, zero or positive int. For example, 6.1 against 10.0 is negative because
            /// 6 is less than 10. A null e counts as smaller, so the result is positive.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int CompareVersions(object c, object e)
            {
                return ((System.Version)(c)).CompareTo(((System.Version)(e)));
            }
            
            /// <summary>
            /// The name is passed on as a string, and the result is returned untyped, so callers
            /// must cast it to the type they expect.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadLicenseVarByName(object c)
            {
                return LicenseHelper.LicenseOperator.GetLicenseVarByName(((string)(c)));
            }
            
            /// <summary>
            /// The four Max* setters copy limit values onto MainModel. Each writes its int
            /// unchanged, with no bounds check in this file.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelMaxElementNumberOfCtrlLayer(object c, int value)
            {
                ((yaanp.Models.MainModel)(c)).MaxElementNumberOfCtrlLayer = value;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelMaxNetworkNumber(object c, int value)
            {
                ((yaanp.Models.MainModel)(c)).MaxNetworkNumber = value;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelMaxElementNumberOfNetwork(object c, int value)
            {
                ((yaanp.Models.MainModel)(c)).MaxElementNumberOfNetwork = value;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetModelMaxExpertNumber(object c, int value)
            {
                ((yaanp.Models.MainModel)(c)).MaxExpertNumber = value;
            }
            
            /// <summary>
            /// Returns a DateTime that SubtractDateTimes can compare with another DateTime, giving
            /// a TimeSpan.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.DateTime ReadLicenseExpireDate()
            {
                return LicenseHelper.LicenseOperator.GetExpireDate();
            }
            
            /// <summary>
            /// The font name must be a string. The existence check itself happens in
            /// UiUtilities.CheckSystemFontExisting.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsSystemFontExisting(object c)
            {
                return yaanp.UiUtilities.UiUtilities.CheckSystemFontExisting(((string)(c)));
            }
            
            /// <summary>
            /// Replaces the static Telerik LocalizationManager, so the change applies to all
            /// Telerik controls and not just to this view.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetLocalizationManager(object c)
            {
                Telerik.Windows.Controls.LocalizationManager.Manager = ((Telerik.Windows.Controls.LocalizationManager)(c));
            }
            
            /// <summary>
            /// c must be the MainView instance, for example the object returned by CallGetView for
            /// this view model. Any other view type throws at the cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void LoadMainViewLayout(object c)
            {
                ((yaanp.Views.MainView)(c)).LoadLayout();
            }
            
            /// <summary>
            /// Static methods cannot use base, so this casts c to MainViewModel and calls the
            /// private instance wrapper. That wrapper can run the base-class version.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CallBaseOnViewLoaded(object c, object e)
            {
                ((MainViewModel)(c)).InvokeBaseOnViewLoaded(e);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CallBaseOnActivate(object c)
            {
                ((MainViewModel)(c)).InvokeBaseOnActivate();
            }
            
            /// <summary>
            /// GetView returns the view cached under the context e, or null if none is attached. e
            /// is usually null for the default context.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallGetView(object c, object e)
            {
                return ((Caliburn.Micro.ViewAware)(c)).GetView(e);
            }
            
            /// <summary>
            /// Pairs with LoadMainViewLayout and needs the same MainView instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SaveMainViewLayout(object c)
            {
                ((yaanp.Views.MainView)(c)).SaveLayout();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CallBaseOnDeactivate(object c, bool e)
            {
                ((MainViewModel)(c)).InvokeBaseOnDeactivate(e);
            }
            
            /// <summary>
            /// Calling base here runs the ViewAware implementation non-virtually. An override of
            /// OnViewLoaded in MainViewModel is therefore skipped, which a direct virtual call
            /// would not do.
            /// </summary>
            private void InvokeBaseOnViewLoaded(object view)
            {
                base.OnViewLoaded(view);
            }
            
            /// <summary>
            /// Starts the base Screen activation with no cancellation. The returned Task is not
            /// awaited, so this returns as soon as the base method hands back its task.
            /// </summary>
            private void InvokeBaseOnActivate()
            {
                base.OnActivateAsync(System.Threading.CancellationToken.None);
            }
            
            /// <summary>
            /// Passes close through to the base deactivation. As with activation, the Task is
            /// discarded and cancellation is not possible.
            /// </summary>
            private void InvokeBaseOnDeactivate(bool close)
            {
                base.OnDeactivateAsync(close, System.Threading.CancellationToken.None);
            }
            
            /// <summary>
            /// Height and Width return the explicitly set size, which is NaN when the element sizes
            /// itself automatically. The rendered size is ActualHeight and ActualWidth, not these
            /// values.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double GetElementHeight(object c)
            {
                return ((System.Windows.FrameworkElement)(c)).Height;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static double GetElementWidth(object c)
            {
                return ((System.Windows.FrameworkElement)(c)).Width;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static yaanp.Models.UiTheme GetModelCurrentUiTheme(object c)
            {
                return ((yaanp.Models.MainModel)(c)).CurrentUiTheme;
            }
            
            /// <summary>
            /// The two accent getters read the current colors from the palette object passed in.
            /// That object is normally the instance from GetOffice2016Palette.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetPaletteAccentMouseOverColor(object c)
            {
                return ((Telerik.Windows.Controls.Office2016Palette)(c)).AccentMouseOverColor;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetPaletteAccentColor(object c)
            {
                return ((Telerik.Windows.Controls.Office2016Palette)(c)).AccentColor;
            }
            
            /// <summary>
            /// Returns the opaque named WPF color Green.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Windows.Media.Color GetGreenColor()
            {
                return System.Windows.Media.Colors.Green;
            }
            
            /// <summary>
            /// Returns the ConfigFilePathname value from Const as object, so callers cast it to the
            /// type they need.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetConfigFilePathname()
            {
                return Const.ConfigFilePathname;
            }
        }
    }
}
#pragma warning restore 1591
