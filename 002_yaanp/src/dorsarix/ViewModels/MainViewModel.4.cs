/*
 * Static forwarding helpers on the main view model: each is one statement that casts its
 * object-typed arguments to a concrete type and makes one call or property access. The calls
 * target the Telerik spreadsheet model and streaming exporter, the NPOI workbook reader, the WPF
 * dispatcher, BackgroundWorker, wait handles, files and the application's own models. Most take
 * and return object, so a wrong argument type only fails at run time, with an InvalidCastException
 * from the cast or a NullReferenceException when a null receiver is then used. Every helper is
 * internal static and marked NoInlining, so the JIT keeps each one as a real call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using NPOI.SS.UserModel;
using Telerik.Documents.SpreadsheetStreaming;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using FuzzyComprehensiveEvaluation.Model;
using Const = yaanp.Const;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.XlsxHelper;
using FceExcelHiddenRowIdentityString = yaanp.FceExcelHiddenRowIdentityString;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Returns the Telerik selection for one cell. Row and column indices are zero-based, so
        /// (0, 0) selects A1 and (2, 1) selects B3; the result can then be passed to the selection
        /// setters below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCellsSelection(object cells, int rowIndex, int columnIndex)
        {
            return ((Cells)cells)[rowIndex, columnIndex];
        }

        /// <summary>
        /// The style name is applied through SelectionBase, so both the single-cell and the range
        /// selections returned by the two getters can be styled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionStyleName(object selection, object styleName)
        {
            ((SelectionBase)selection).SetStyleName((string)styleName);
        }

        /// <summary>
        /// Both corners are cast to CellIndex and passed to the same Cells indexer, so the range
        /// covers every cell from fromIndex through toIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCellsRangeSelection(object cells, object fromIndex, object toIndex)
        {
            return ((Cells)cells)[(CellIndex)fromIndex, (CellIndex)toIndex];
        }

        /// <summary>
        /// Returns the library's result from Merge on the given range selection, so callers can see
        /// whether the merge was applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MergeSelection(object selection)
        {
            return ((CellSelection)selection).Merge();
        }

        /// <summary>
        /// Forwards the text to the selection's SetValueAsText method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionValueAsText(object selection, object text)
        {
            ((CellSelection)selection).SetValueAsText((string)text);
        }

        /// <summary>
        /// Forwards the text to the string overload of SetValue on the same kind of selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionStringValue(object selection, object value)
        {
            ((CellSelection)selection).SetValue((string)value);
        }

        /// <summary>
        /// Forwards the value to the double overload of SetValue, so it is stored as a number
        /// rather than as text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionNumberValue(object selection, double value)
        {
            ((CellSelection)selection).SetValue(value);
        }

        /// <summary>
        /// BackgroundWorker throws InvalidOperationException if the worker is already busy, so a
        /// second start must wait until the first run has completed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunWorkerAsync(object worker)
        {
            ((BackgroundWorker)worker).RunWorkerAsync();
        }

        /// <summary>
        /// Counterpart of SuspendWorkbookLayoutUpdate further down. Bulk edits made between the two
        /// calls are laid out once when this resumes, so each suspend needs a matching resume.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeWorkbookLayoutUpdate(object workbook)
        {
            ((Workbook)workbook).ResumeLayoutUpdate();
        }

        /// <summary>
        /// RunWorkerCompletedEventArgs derives from AsyncCompletedEventArgs, so a worker's
        /// completion arguments can be passed here to tell a cancelled run from a finished one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCancelled(object args)
        {
            return ((AsyncCompletedEventArgs)args).Cancelled;
        }

        /// <summary>
        /// Returns the workbook's sheet collection as object; GetWorksheetCount expects exactly
        /// this collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWorksheets(object workbook)
        {
            return ((Workbook)workbook).Worksheets;
        }

        /// <summary>
        /// The cast requires the FilteredSheetCollection&lt;Worksheet&gt; returned by
        /// GetWorksheets; any other collection type throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetWorksheetCount(object worksheets)
        {
            return ((FilteredSheetCollection<Worksheet>)worksheets).Count;
        }

        /// <summary>
        /// Assigning the workbook replaces what the spreadsheet control shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpreadsheetWorkbook(object spreadsheet, object workbook)
        {
            ((Telerik.Windows.Controls.RadSpreadsheet)spreadsheet).Workbook = (Workbook)workbook;
        }

        /// <summary>
        /// Forwards to Styles.ResetCustomCellStyles with no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetCustomCellStyles()
        {
            Styles.ResetCustomCellStyles();
        }

        /// <summary>
        /// Passes the workbook to Styles.InitCellStyles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitCellStyles(object workbook)
        {
            Styles.InitCellStyles((Workbook)workbook);
        }

        /// <summary>
        /// Returns the workbook's undo history object for SetHistoryEnabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWorkbookHistory(object workbook)
        {
            return ((Workbook)workbook).History;
        }

        /// <summary>
        /// With IsEnabled false, edits made to the workbook are not recorded as undo steps; setting
        /// it back to true resumes recording.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHistoryEnabled(object history, bool isEnabled)
        {
            ((WorkbookHistory)history).IsEnabled = isEnabled;
        }

        /// <summary>
        /// Must be followed by ResumeWorkbookLayoutUpdate on the same workbook once the edits are
        /// done.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendWorkbookLayoutUpdate(object workbook)
        {
            ((Workbook)workbook).SuspendLayoutUpdate();
        }

        /// <summary>
        /// Renames a Telerik model sheet; this is unrelated to the NPOI sheets read by GetSheetAt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSheetName(object sheet, object name)
        {
            ((Telerik.Windows.Documents.Spreadsheet.Model.Sheet)sheet).Name = (string)name;
        }

        /// <summary>
        /// Dispatcher.Invoke runs the action on the dispatcher's thread and blocks the caller until
        /// it returns, so a worker thread can update UI-bound state this way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeAction(object dispatcher, object action)
        {
            ((Dispatcher)dispatcher).Invoke((System.Action)action);
        }

        /// <summary>
        /// Blocks the calling thread with no timeout until the handle is signalled. SetEvent
        /// releases it and ResetEvent makes later waits block again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WaitOne(object waitHandle)
        {
            return ((WaitHandle)waitHandle).WaitOne();
        }

        /// <summary>
        /// This flag only becomes true after CancelAsync, so long loops on a worker must poll it to
        /// stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCancellationPending(object worker)
        {
            return ((BackgroundWorker)worker).CancellationPending;
        }


        /// <summary>
        /// Synchronous like InvokeAction, but for a delegate with arguments. The args must be an
        /// object[] whose elements match the delegate's parameters, and the delegate's return value
        /// is passed back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeDelegate(object dispatcher, object method, object args)
        {
            return ((Dispatcher)dispatcher).Invoke((Delegate)method, (object[])args);
        }

        /// <summary>
        /// string.Concat treats a null argument as empty, so ("a", null, "b", "c") gives "abc".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// An ObservableCollection&lt;AhpElementScore&gt; is also accepted here, since it derives
        /// from Collection&lt;T&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetElementScoreCount(object scores)
        {
            return ((Collection<AhpElementScore>)scores).Count;
        }

        /// <summary>
        /// Returns the LayerName of one AhpElementScore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayerName(object score)
        {
            return ((AhpElementScore)score).LayerName;
        }

        /// <summary>
        /// Wraps Math.Abs, so -0.25 becomes 0.25 and 0.25 stays 0.25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Abs(double value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// Returns the numeric Value of a LevelValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetLevelValue(object levelValue)
        {
            return ((LevelValue)levelValue).Value;
        }

        /// <summary>
        /// The argument must be a List&lt;ObjectiveCriterionSetting&gt; itself; other collection
        /// types fail the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCriterionSettingCount(object settings)
        {
            return ((List<ObjectiveCriterionSetting>)settings).Count;
        }


        /// <summary>
        /// The three getters below read Name, OriValue and FinalValueString from the same
        /// TextDoubleTriple.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTripleName(object triple)
        {
            return ((TextDoubleTriple)triple).Name;
        }

        /// <summary>
        /// Returns the triple's OriValue as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTripleOriValue(object triple)
        {
            return ((TextDoubleTriple)triple).OriValue;
        }

        /// <summary>
        /// Returns the triple's FinalValueString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTripleFinalValueString(object triple)
        {
            return ((TextDoubleTriple)triple).FinalValueString;
        }

        /// <summary>
        /// Returns the same StringBuilder it was given, so appends can be chained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendString(object builder, object text)
        {
            return ((StringBuilder)builder).Append((string)text);
        }

        /// <summary>
        /// Returns the diagram held by a WeightDistributionDiagramCtrl, for use with ClearDiagram
        /// and LoadDiagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDiagram(object control)
        {
            return ((yaanp.Controls.WeightDistributionDiagramCtrl)control).GetDiagram();
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file on disk and returns its path. The file stays
        /// until DeleteFile removes it, and the call throws IOException when no temp file can be
        /// created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// File.OpenWrite opens an existing file without truncating it, which does not matter for a
        /// fresh temp file that starts empty. The caller owns and must dispose the stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenWrite(object path)
        {
            return File.OpenWrite((string)path);
        }

        /// <summary>
        /// Top of the streaming export chain: workbook exporter, then worksheet, row and cell
        /// exporters, each made from the level above. The stream must stay open until the workbook
        /// exporter is disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateWorkbookExporter(SpreadDocumentFormat format, object stream)
        {
            return SpreadExporter.CreateWorkbookExporter(format, (Stream)stream);
        }

        /// <summary>
        /// Starts a new sheet with the given name inside the workbook exporter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateWorksheetExporter(object workbookExporter, object name)
        {
            return ((IWorkbookExporter)workbookExporter).CreateWorksheetExporter((string)name);
        }

        /// <summary>
        /// Rows are written forward only; each row exporter follows the rows created before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRowExporter(object worksheetExporter)
        {
            return ((IWorksheetExporter)worksheetExporter).CreateRowExporter();
        }

        /// <summary>
        /// Cells in a row are written left to right in the order their exporters are created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateCellExporter(object rowExporter)
        {
            return ((IRowExporter)rowExporter).CreateCellExporter();
        }

        /// <summary>
        /// Writes the value through the string overload of SetValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCellExporterValue(object cellExporter, object value)
        {
            ((ICellExporter)cellExporter).SetValue((string)value);
        }

        /// <summary>
        /// Forwards to WorksheetSteamHelper.SetStyleName, which takes the workbook exporter as well
        /// as the cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCellExporterStyleName(object workbookExporter, object cellExporter, object styleName)
        {
            dorsarix.XlsxHelper.WorksheetSteamHelper.SetStyleName((IWorkbookExporter)workbookExporter, (ICellExporter)cellExporter, (string)styleName);
        }

        /// <summary>
        /// Forwards both corners to WorksheetSteamHelper.Merge. Indices are passed through
        /// unchanged, so a call with (0, 0, 0, 3) covers the first four cells of the first row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MergeCells(object worksheetExporter, int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            dorsarix.XlsxHelper.WorksheetSteamHelper.Merge((IWorksheetExporter)worksheetExporter, fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex);
        }

        /// <summary>
        /// Leaves count empty rows, so if the next row would be index 2, SkipRows(3) makes it index
        /// 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SkipRows(object worksheetExporter, int count)
        {
            ((IWorksheetExporter)worksheetExporter).SkipRows(count);
        }

        /// <summary>
        /// Only requests cancellation by setting CancellationPending. BackgroundWorker throws
        /// InvalidOperationException unless WorkerSupportsCancellation is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelAsync(object worker)
        {
            ((BackgroundWorker)worker).CancelAsync();
        }

        /// <summary>
        /// Returns the handle to the unsignalled state, so the next WaitOne blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetEvent(object waitHandle)
        {
            return ((EventWaitHandle)waitHandle).Reset();
        }

        /// <summary>
        /// Signals the handle, waking any thread blocked in WaitOne.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetEvent(object waitHandle)
        {
            return ((EventWaitHandle)waitHandle).Set();
        }

        /// <summary>
        /// Removes everything from the RadDiagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearDiagram(object diagram)
        {
            ((Telerik.Windows.Controls.RadDiagram)diagram).Clear();
        }

        /// <summary>
        /// Passes the serialization text to RadDiagram.Load to rebuild the diagram's content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadDiagram(object diagram, object serializationText)
        {
            ((Telerik.Windows.Controls.RadDiagram)diagram).Load((string)serializationText);
        }

        /// <summary>
        /// The FileMode decides whether the file is created, truncated or must already exist; the
        /// caller disposes the returned stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenFile(object path, FileMode mode)
        {
            return File.Open((string)path, mode);
        }

        /// <summary>
        /// The source must be a Telerik ImageSource; a WPF image source fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageSource(object image, object source)
        {
            ((FloatingImage)image).ImageSource = (Telerik.Windows.Documents.Media.ImageSource)source;
        }

        /// <summary>
        /// The width and height accessors act on one shape, so reading 800 and writing 400 halves
        /// its width; height is changed only by SetShapeHeight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetShapeWidth(object shape)
        {
            return ((FloatingShapeBase)shape).Width;
        }

        /// <summary>
        /// Sets the shape's Width to the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShapeWidth(object shape, double width)
        {
            ((FloatingShapeBase)shape).Width = width;
        }

        /// <summary>
        /// Returns the shape's Height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetShapeHeight(object shape)
        {
            return ((FloatingShapeBase)shape).Height;
        }

        /// <summary>
        /// Sets the shape's Height to the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShapeHeight(object shape, double height)
        {
            ((FloatingShapeBase)shape).Height = height;
        }

        /// <summary>
        /// Adds the floating shape to a sheet's ShapeCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddShape(object shapes, object shape)
        {
            ((ShapeCollection)shapes).Add((FloatingShapeBase)shape);
        }

        /// <summary>
        /// File.Delete does not throw when the file is already gone, but does throw while another
        /// stream still holds it open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        /// <summary>
        /// The argument must be a List&lt;string&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringCount(object list)
        {
            return ((List<string>)list).Count;
        }

        /// <summary>
        /// Sets the Name of an ExaminerScore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetExaminerName(object examinerScore, object name)
        {
            ((ExaminerScore)examinerScore).Name = (string)name;
        }

        /// <summary>
        /// Strips the folder part, so "reports\\book.xlsx" gives "book.xlsx".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileName(object path)
        {
            return Path.GetFileName((string)path);
        }

        /// <summary>
        /// Shows a modal message box with only an OK button and blocks until it is closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }

        /// <summary>
        /// Reads MaxSurveyNumber from the MainModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxSurveyNumber(object model)
        {
            return ((MainModel)model).MaxSurveyNumber;
        }

        /// <summary>
        /// Sets the model's Dirty flag to the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelDirty(object model, bool value)
        {
            ((MainModel)model).Dirty = value;
        }

        /// <summary>
        /// Sets the StatusLeftText shown by the MainModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStatusLeftText(object model, object text)
        {
            ((MainModel)model).StatusLeftText = (string)text;
        }

        /// <summary>
        /// NPOI counts sheets from one, while GetSheetAt indexes them from zero, so valid indices
        /// run from 0 to NumberOfSheets - 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNumberOfSheets(object workbook)
        {
            return ((IWorkbook)workbook).NumberOfSheets;
        }

        /// <summary>
        /// Returns the NPOI sheet at the given zero-based index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSheetAt(object workbook, int index)
        {
            return ((IWorkbook)workbook).GetSheetAt(index);
        }

        /// <summary>
        /// NPOI returns null for a row that was never written, so callers must check before calling
        /// GetCell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRow(object sheet, int rowIndex)
        {
            return ((ISheet)sheet).GetRow(rowIndex);
        }

        /// <summary>
        /// Also null for a cell that was never written in that row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCell(object row, int columnIndex)
        {
            return ((IRow)row).GetCell(columnIndex);
        }

        /// <summary>
        /// Returns Const.FceSurveyHeaderV1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurveyHeaderV1()
        {
            return Const.FceSurveyHeaderV1;
        }


        /// <summary>
        /// Returns Const.FceSurveyHeaderV2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurveyHeaderV2()
        {
            return Const.FceSurveyHeaderV2;
        }

        /// <summary>
        /// Parses the text through AHPWeights.ReadFromString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadAhpWeights(object text)
        {
            return AHPWeights.ReadFromString((string)text);
        }

        /// <summary>
        /// Parses the text through AhpMatricesResult.ReadFromString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadAhpMatricesResult(object text)
        {
            return AhpMatricesResult.ReadFromString((string)text);
        }

        /// <summary>
        /// Accepts "True" or "false" in any case with surrounding spaces; a null string gives false
        /// and any other text throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ToBoolean(object text)
        {
            return Convert.ToBoolean((string)text);
        }

        /// <summary>
        /// Returns the WeightVectors of the AHPWeights.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWeightVectors(object weights)
        {
            return ((AHPWeights)weights).WeightVectors;
        }

        /// <summary>
        /// Returns the MiddleWeights of the AHPWeights.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMiddleWeights(object weights)
        {
            return ((AHPWeights)weights).MiddleWeights;
        }

        /// <summary>
        /// Sets the FCEModel's ModelType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelType(object model, object modelType)
        {
            ((FCEModel)model).ModelType = (string)modelType;
        }

        /// <summary>
        /// Sets the FCEModel's ModelXml.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelXml(object model, object xml)
        {
            ((FCEModel)model).ModelXml = (string)xml;
        }

        /// <summary>
        /// Passes the index, name and value to FCEModel.AddLevelValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLevelValue(object model, int index, object name, double value)
        {
            ((FCEModel)model).AddLevelValue(index, (string)name, value);
        }

        /// <summary>
        /// Returns the GoalId of the AHPWeights; SetModelGoalId can copy it into an FCEModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWeightsGoalId(object weights)
        {
            return ((AHPWeights)weights).GoalId;
        }

        /// <summary>
        /// Sets the FCEModel's GoalId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModelGoalId(object model, object goalId)
        {
            ((FCEModel)model).GoalId = (string)goalId;
        }

        /// <summary>
        /// Returns the ID of a WeightVector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWeightVectorId(object vector)
        {
            return ((WeightVector)vector).ID;
        }

        /// <summary>
        /// Passes the id, text and value to FCEModel.AddWeightVector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddWeightVector(object model, object id, object text, double value)
        {
            ((FCEModel)model).AddWeightVector((string)id, (string)text, value);
        }

        /// <summary>
        /// Passes the index to FCEModel.AddMiddleLay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMiddleLay(object model, int index)
        {
            ((FCEModel)model).AddMiddleLay(index);
        }

        /// <summary>
        /// layIndex picks the middle layer inside the FCEModel that receives the vector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddWeightVectorToMiddleLay(object model, int layIndex, object id, object text, double value)
        {
            ((FCEModel)model).AddWeightVectorToMiddleLay(layIndex, (string)id, (string)text, value);
        }

        /// <summary>
        /// Returns the Matrices of an AhpMatricesResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMatrices(object result)
        {
            return ((AhpMatricesResult)result).Matrices;
        }

        /// <summary>
        /// The matrix must be an AhpMatrixResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMatrix(object model, object matrix)
        {
            ((FCEModel)model).AddMatrix((AhpMatrixResult)matrix);
        }

        /// <summary>
        /// Returns the name of an NPOI sheet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSheetName(object sheet)
        {
            return ((ISheet)sheet).SheetName;
        }

        /// <summary>
        /// Sets the FCEModel's XlsTitle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXlsTitle(object model, object title)
        {
            ((FCEModel)model).XlsTitle = (string)title;
        }

        /// <summary>
        /// Returns the FceExcelHiddenRowIdentityString.Summary constant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSummaryIdentity()
        {
            return FceExcelHiddenRowIdentityString.Summary;
        }

        /// <summary>
        /// Returns a new random Guid on each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid NewGuid()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// Returns the FceExcelHiddenRowIdentityString.End constant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEndIdentity()
        {
            return FceExcelHiddenRowIdentityString.End;
        }

        /// <summary>
        /// Passes the id, index, text, flag and score to ExaminerScore.AddScore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddScore(object examinerScore, object id, int index, object text, bool flag, double score)
        {
            ((ExaminerScore)examinerScore).AddScore((string)id, index, (string)text, flag, score);
        }

        /// <summary>
        /// Uses the current culture, so the result can vary by locale; under Turkish rules "i"
        /// becomes a dotted capital I.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpper(object text)
        {
            return ((string)text).ToUpper();
        }

        /// <summary>
        /// Replaces every ordinal match of oldValue. A null or empty oldValue throws, and a null
        /// newValue removes the matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Sets the GoalId of the AHPWeights.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWeightsGoalId(object weights, object goalId)
        {
            ((AHPWeights)weights).GoalId = (string)goalId;
        }

        /// <summary>
        /// Sets the Text of a WeightVector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWeightVectorText(object vector, object text)
        {
            ((WeightVector)vector).Text = (string)text;
        }

        /// <summary>
        /// Returns the UpperId of an AhpMatrixResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUpperId(object matrix)
        {
            return ((AhpMatrixResult)matrix).UpperId;
        }

        /// <summary>
        /// Sets the UpperId of an AhpMatrixResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUpperId(object matrix, object upperId)
        {
            ((AhpMatrixResult)matrix).UpperId = (string)upperId;
        }

        /// <summary>
        /// Returns the LowerIds of an AhpMatrixResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLowerIds(object matrix)
        {
            return ((AhpMatrixResult)matrix).LowerIds;
        }
    }
}
