/*
 * Gathers about a hundred static one-line helpers on the view model. Most take untyped object
 * arguments, cast each to a concrete type and perform a single member read, write or call: chart
 * export flags, tree and model lookups, file dialogs, string and regex operations, Telerik grid,
 * wizard and ribbon controls, and NPOI sheet rows and cells. The helpers share no state and need
 * no call order, and each result goes straight back to the caller, often still typed as object. A
 * wrong argument type fails at its cast with InvalidCastException, and a null target passes the
 * cast but fails at the member access with NullReferenceException, except where noted below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Caliburn.Micro;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.Algorithm;
using AnpLib.JudgementMatrix;
using Common;
using System.IO;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;
using yaanp.Models;
using Common.DataStruct;
using System.Collections;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Media.Imaging;
using System.Windows.Media;
using yaanp.Controls;
using System.Windows.Threading;
using System.Drawing;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// NoInlining, carried by every helper in this class, keeps each one a separate method that
        /// the JIT will not fold into its callers. This setter only stores the flag on the chart
        /// control; whether an export honours it is up to ResultChartCtrl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsExportWithDiagram(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsExportWithDiagram = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartUsingWeightedDiagram(object chart, bool value)
        {
            ((ResultChartCtrl)chart).UsingWeightedDiagram = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsDiagramHorizonInReport(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsDiagramHorizonInReport = value;
        }

        /// <summary>
        /// The parameter is spelled out as System.Windows.Media.Color because System.Drawing is
        /// also imported and defines its own Color, so a bare Color would be ambiguous.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartBkgroundOfDiagram(object chart, System.Windows.Media.Color value)
        {
            ((ResultChartCtrl)chart).BkgroundOfDiagram = value;
        }

        /// <summary>
        /// This setter and the ones down to the limit supermatrix each write exactly one boolean
        /// export property and nothing else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportAlternatives(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportAlternatives = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportCriteria(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportCriteria = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportWeightsIntegration(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportWeightsIntegration = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportAggregateJm(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportAggregateJm = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportJms(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportJms = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportClusterWeightedMatrix(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportClusterWeightedMatrix = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportUnweightedSupermatrix(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportUnweightedSupermatrix = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportWeightedSupermatrix(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportWeightedSupermatrix = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartIsResultExportLimitSupermatrix(object chart, bool value)
        {
            ((ResultChartCtrl)chart).IsResultExportLimitSupermatrix = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChartSaveToPng(object chart)
        {
            // SaveChartToPng's result is passed back as object without inspection, so the caller
            // must cast it to whatever the chart returns.
            return ((ResultChartCtrl)chart).SaveChartToPng();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCtrlNodeGroupsCount(object groups)
        {
            // Counts the outer list only, that is, the number of groups rather than nodes: groups
            // [[a, b], [c]] give 2.
            return ((List<List<CtrlNodeInfo>>)groups).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCtrlNodeInfoId(object node)
        {
            return ((CtrlNodeInfo)node).Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAhpTreeRoot(object tree)
        {
            return ((AhpTree)tree).Root;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMatrixItemFullText(object item, object text)
        {
            ((MatrixItemOfTree)item).FullText = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAhpTreeNodeById(object tree, object id)
        {
            // The id is cast to string before the lookup, so a non-string id throws
            // InvalidCastException before GetNodeById runs.
            return ((AhpTree)tree).GetNodeById((string)id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAlternativeClusterId(object cluster)
        {
            return ((AlternativeCluster)cluster).ClusterId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Media.Color GetGrayColor()
        {
            // Returns the predefined WPF Colors.Gray, a Media color, not a System.Drawing one.
            return Colors.Gray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMatrixItemTextColor(object item, System.Windows.Media.Color value)
        {
            ((MatrixItemOfTree)item).TextColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMatrixItemsCount(object items)
        {
            return ((List<MatrixItemOfTree>)items).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChartDataElementName(object data)
        {
            // BaseData is a type nested in FensaZa; this getter and the next one read two fields
            // of the same chart data item.
            return ((FensaZa.BaseData)data).ElementName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChartDataClusterName(object data)
        {
            return ((FensaZa.BaseData)data).ClusterName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelElementComment(object element)
        {
            return ((ModelElement)element).Comment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAnpModelClusterOfNode(object model, object nodeId)
        {
            // The node id is cast to string, so the lookup receives exactly the string the caller
            // passed.
            return ((AnpModel)model).GetClusterOfNode((string)nodeId);
        }

        /// <summary>
        /// The filter must be description|pattern pairs joined by bars. A string with an unpaired
        /// part makes the assignment throw ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogFilter(object dialog, object filter)
        {
            ((Microsoft.Win32.FileDialog)dialog).Filter = (string)filter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogTitle(object dialog, object title)
        {
            ((Microsoft.Win32.FileDialog)dialog).Title = (string)title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int LastIndexOfString(object text, object value)
        {
            // The string overload compares culture-sensitively and returns -1 when the value is
            // absent; "report.xlsx" with "." gives 6.
            return ((string)text).LastIndexOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object text, int startIndex)
        {
            // SubstringFrom("report.xlsx", 7) gives "xlsx". A start equal to Length gives an empty
            // string, while a negative start, such as -1 from a failed LastIndexOfString, throws
            // ArgumentOutOfRangeException.
            return ((string)text).Substring(startIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringOfLength(object text, int startIndex, int length)
        {
            // SubstringOfLength("report.xlsx", 0, 6) gives "report". A start plus length past
            // Length throws ArgumentOutOfRangeException.
            return ((string)text).Substring(startIndex, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogFileName(object dialog, object fileName)
        {
            ((Microsoft.Win32.FileDialog)dialog).FileName = (string)fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileDialogFileName(object dialog)
        {
            // FileName is the full path the user picked; it is an empty string if nothing has been
            // chosen or set.
            return ((Microsoft.Win32.FileDialog)dialog).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenSaveDialogFile(object dialog)
        {
            // OpenFile creates or overwrites the selected file and returns a read-write Stream
            // typed as object. The caller owns that stream and must dispose it to release the
            // file.
            return ((Microsoft.Win32.SaveFileDialog)dialog).OpenFile();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object text, object value)
        {
            // Contains is ordinal and case-sensitive, and an empty value always yields true.
            return ((string)text).Contains((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StringReplace(object text, object oldValue, object newValue)
        {
            // Replaces every occurrence, so "a-b-c" with "-" and "_" gives "a_b_c". An empty
            // oldValue throws ArgumentException, and a null newValue deletes the matches.
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// WriteLine appends the writer's NewLine sequence after the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLineTo(object writer, object line)
        {
            ((TextWriter)writer).WriteLine((string)line);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxResult ShowMessageBox(object message)
        {
            // The one-argument overload shows a modal box with only an OK button and blocks the
            // calling thread until it is closed.
            return System.Windows.MessageBox.Show((string)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectAllGridItems(object grid)
        {
            ((GridViewDataControl)grid).SelectAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectionAddedItems(object args)
        {
            // AddedItems holds only the items that became selected in this change, not the whole
            // current selection.
            return ((System.Windows.Controls.SelectionChangedEventArgs)args).AddedItems;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItemAt(object list, int index)
        {
            // Uses the non-generic IList indexer, so the element comes back as object whatever the
            // list's element type.
            return ((IList)list)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameworkElementName(object element)
        {
            return ((FrameworkElement)element).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWizardSelectedPageIndex(object wizard, int index)
        {
            ((RadWizard)wizard).SelectedPageIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GenMainModelSerialData(object model)
        {
            // GenSerialData's result is handed back as object for the caller to serialize or cast.
            return ((MainModel)model).GenSerialData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxElementNumberOfCtrlLayer(object model)
        {
            // This getter and the two below read MainModel's size limits as plain ints, with no
            // checks here.
            return ((MainModel)model).MaxElementNumberOfCtrlLayer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxNetworkNumber(object model)
        {
            return ((MainModel)model).MaxNetworkNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxElementNumberOfNetwork(object model)
        {
            return ((MainModel)model).MaxElementNumberOfNetwork;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCheckErrorsCount(object errors)
        {
            return ((List<CheckErrorOfModel>)errors).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRibbonIsBackstageOpen(object ribbon, bool value)
        {
            ((RadRibbonView)ribbon).IsBackstageOpen = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRibbonBackstage(object ribbon)
        {
            return ((RadRibbonView)ribbon).Backstage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParserAnpModelData(object parser)
        {
            return ((ModelParser)parser).AnpModelData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAnpModelControlLayerTree(object model)
        {
            return ((AnpModel)model).ControlLayerTree;
        }

        /// <summary>
        /// The tree argument must be an AhpTree and replaces the model's ControlTree reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainModelControlTree(object model, object tree)
        {
            ((MainModel)model).ControlTree = (AhpTree)tree;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainModelAnpModelData(object model, object data)
        {
            ((MainModel)model).AnpModelData = (AnpModel)data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAnpModelGoalText(object model)
        {
            return ((AnpModel)model).GoalText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ScaleType GetTypeOfScale(object scale)
        {
            // Returns the scale's TypeOfScale enum value directly, so no cast is needed at the
            // call site.
            return ((PairwiseScale)scale).TypeOfScale;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSurveyCustomInfo(object collection)
        {
            ((System.Collections.ObjectModel.Collection<CustomInfoOfSurvey>)collection).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIdTextPairId(object pair)
        {
            return ((IdTextPairWithSelection)pair).Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataControlItems(object control)
        {
            // The Items collection returned here is the Telerik DataItemCollection that
            // GetDataItemsEnumerator below expects.
            return ((DataControl)control).Items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataItemsEnumerator(object items)
        {
            // Returns a non-generic IEnumerator; the caller must call MoveNext before reading
            // Current.
            return ((Telerik.Windows.Data.DataItemCollection)items).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAddingNewObject(object args, object newObject)
        {
            ((GridViewAddingNewEventArgs)args).NewObject = newObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSheetPrintGridlines(object sheet, bool value)
        {
            ((NPOI.SS.UserModel.ISheet)sheet).IsPrintGridlines = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurveyMatrixUpperId(object info)
        {
            // This getter and the next two read the three ids that locate one survey matrix: upper
            // element, owner and the upper element's cluster.
            return ((MatrixInfo4Survey)info).UpperId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurveyMatrixOwnerId(object info)
        {
            return ((MatrixInfo4Survey)info).OwnerId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurveyMatrixClusterIdOfUpperElement(object info)
        {
            return ((MatrixInfo4Survey)info).ClusterIdOfUpperElement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MatrixType GetJudgementMatrixType(object matrix)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)matrix).MatrixType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSheetRow(object sheet, int rowIndex)
        {
            // NPOI row indexes are zero-based, so CreateRow(sheet, 0) makes the first spreadsheet
            // row.
            return ((NPOI.SS.UserModel.ISheet)sheet).CreateRow(rowIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRowHeightInPoints(object row, float height)
        {
            ((NPOI.SS.UserModel.IRow)row).HeightInPoints = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRowCell(object row, int columnIndex)
        {
            // Column indexes are zero-based, so index 0 is column A.
            return ((NPOI.SS.UserModel.IRow)row).CreateCell(columnIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCellStyle(object cell, object style)
        {
            ((NPOI.SS.UserModel.ICell)cell).CellStyle = (NPOI.SS.UserModel.ICellStyle)style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCellStringValue(object cell, object value)
        {
            ((NPOI.SS.UserModel.ICell)cell).SetCellValue((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveFromBuilder(object builder, int startIndex, int length)
        {
            // Remove returns the same builder, so calls chain. A builder holding "a,b," has Length
            // 4, and Remove(3, 1) leaves "a,b". On an empty builder a start of Length minus one is
            // -1, which throws ArgumentOutOfRangeException.
            return ((StringBuilder)builder).Remove(startIndex, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendToBuilder(object builder, object value)
        {
            // Appending a null string adds nothing and still returns the same builder.
            return ((StringBuilder)builder).Append((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelativeValueElement1Id(object relativeValue)
        {
            // This getter and the next one give the ids of the two elements compared by a relative
            // value.
            return ((RelativeValue)relativeValue).Element1Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelativeValueElement2Id(object relativeValue)
        {
            return ((RelativeValue)relativeValue).Element2Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRelativeValuesCount(object values)
        {
            return ((List<RelativeValue>)values).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddSheetMergedRegion(object sheet, object region)
        {
            // AddMergedRegion returns the index the new region gets in the sheet's list of merged
            // regions.
            return ((NPOI.SS.UserModel.ISheet)sheet).AddMergedRegion((NPOI.SS.Util.CellRangeAddress)region);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetRegexValue(object value)
        {
            // Forwards to GetRegex and returns its result as a float.
            return GetRegex(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object left, object right)
        {
            // Both sides are cast to string, so == is an ordinal, case-sensitive value comparison.
            // Two nulls are equal, null and "" are not, and any non-string argument throws
            // InvalidCastException.
            return (string)left == (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegexMatch(object input, object pattern)
        {
            // When nothing matches, Regex.Match returns a Match whose Success is false rather than
            // null. A null input or pattern throws ArgumentNullException.
            return Regex.Match((string)input, (string)pattern);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsGroupSuccess(object group)
        {
            // Match derives from Group, so the object from RegexMatch can be passed here as well
            // as a single group; an optional group that did not take part reports false.
            return ((System.Text.RegularExpressions.Group)group).Success;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOpenDialogMultiselect(object dialog, bool value)
        {
            ((Microsoft.Win32.OpenFileDialog)dialog).Multiselect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileDialogFileNames(object dialog)
        {
            // FileNames is a string array with one full path per selected file.
            return ((Microsoft.Win32.FileDialog)dialog).FileNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StringToInt32(object text)
        {
            // Convert.ToInt32 returns 0 for null and allows surrounding spaces, so " 7 " gives 7.
            // "4.2" throws FormatException and "3000000000" throws OverflowException.
            return Convert.ToInt32((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetMainModelModelDirty(object model)
        {
            // MainModel has two separate flags, ModelDirty and Dirty; this reads ModelDirty, and
            // the helper after VersionId reads Dirty.
            return ((MainModel)model).ModelDirty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMainModelVersionId(object model)
        {
            return ((MainModel)model).VersionId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetMainModelDirty(object model)
        {
            return ((MainModel)model).Dirty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainModelVersionId(object model, object versionId)
        {
            ((MainModel)model).VersionId = (string)versionId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearExperts(object experts)
        {
            ((List<Expert>)experts).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExpertInfoRowIdentity()
        {
            // Returns a static marker member as object; GetEndRowIdentity below does the same for
            // the End member.
            return AhpSurveyExcelHiddenRowIdentityString.ExpertInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int LastIndexOfChar(object text, char value)
        {
            // The char overload compares ordinally; "a/b/c" with '/' gives 3, and a missing char
            // gives -1.
            return ((string)text).LastIndexOf(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEndRowIdentity()
        {
            return AhpSurveyExcelHiddenRowIdentityString.End;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GenParserMatrices(object parser, MinimumChangePrecise precise)
        {
            // The precision setting is passed unchanged to GenMatrices, and the generated matrices
            // come back as object.
            return ((ModelParser)parser).GenMatrices(precise);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurveyExampleLineUpperElementId()
        {
            return Const.SurveyExampleLineUpperElementId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetExpertMatrices(object expert, object matrices)
        {
            ((Expert)expert).Matrices = (JudgementMatrices)matrices;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object text, object value)
        {
            // The string overload compares culture-sensitively; a missing value gives -1 and an
            // empty value gives 0.
            return ((string)text).IndexOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCellStyle(object cell)
        {
            return ((NPOI.SS.UserModel.ICell)cell).CellStyle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short GetCellStyleFillBackgroundColor(object style)
        {
            // FillBackgroundColor is a short colour index, not an RGB value; it is usually read
            // from the style that GetCellStyle returns.
            return ((NPOI.SS.UserModel.ICellStyle)style).FillBackgroundColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetScaleLevelValueByIndex(object scale, int index)
        {
            // The index is passed straight to the scale, which decides the valid range and the
            // value at each level.
            return ((PairwiseScale)scale).GetScaleLevelValueByIndex(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetMatricesItemRelativeValue(object matrices, object upperId, object ownerId, object element1Id, object element2Id, double value)
        {
            // The four ids are cast to string and passed in order: upper, owner, first element,
            // second element. The boolean result of SetMatrixItemRelativeValue is returned
            // unchanged.
            return ((JudgementMatrices)matrices).SetMatrixItemRelativeValue((string)upperId, (string)ownerId, (string)element1Id, (string)element2Id, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameworkElementTag(object element)
        {
            // Tag holds whatever object was attached to the element and may be null.
            return ((FrameworkElement)element).Tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFormulaVariablesCount(object variables)
        {
            return ((List<VariableOfFormula>)variables).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainModelCtrlCriteriaFormulaInfo(object model, object formula)
        {
            ((MainModel)model).CtrlCriteriaFormulaInfo = (CtrlCriteriaIntegerFormula)formula;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChartReGenFullDataView(object chart)
        {
            ((ResultChartCtrl)chart).ReGenFullDataView();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChartExportFullReport(object chart, int reportFileType)
        {
            ((ResultChartCtrl)chart).ExportFullReport(reportFileType);
        }
    }
}
