/*
 * Wraps single member accesses and calls in static helpers that take their operands as plain
 * object and cast them back to concrete types. The types involved are Telerik grid, ribbon, color
 * picker and spreadsheet classes, WPF and Win32 dialog classes, BackgroundWorker, the dispatcher,
 * LINQ expression factories and the application's own evaluation model types. No helper keeps
 * state or depends on another helper being called first. Each body is one cast plus one member
 * access or call. An argument of the wrong runtime type throws InvalidCastException. A null
 * receiver casts to null and then throws NullReferenceException on the member access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.FunctionDialogs;
using yaanp.XlsxHelper;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.WindowsAPICodePack.Taskbar;
using Workbook = Telerik.Windows.Documents.Spreadsheet.Model.Workbook;
using Worksheet = Telerik.Windows.Documents.Spreadsheet.Model.Worksheet;

namespace yaanp.ViewModels
{

    /// <summary>
    /// 应用程序主视图模型
    /// </summary>
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Returns the shared WPF Blue brush typed as object, so it can be handed straight to
        /// SetDecorationForeground without a cast at the call site.
        /// </summary>
        internal static object GetBlueBrush()
        {
            return System.Windows.Media.Brushes.Blue;
        }



        /// <summary>
        /// Expects a Telerik VirtualGrid CellDecorationEventArgs; the returned index identifies
        /// which column the decoration event is styling.
        /// </summary>
        internal static int GetDecorationColumnIndex(object e)
        {
            return ((Telerik.Windows.Controls.VirtualGrid.CellDecorationEventArgs)e).ColumnIndex;
        }

        /// <summary>
        /// Both arguments are cast, so the brush must be a System.Windows.Media.Brush, for example
        /// the value from GetBlueBrush; anything else throws InvalidCastException.
        /// </summary>
        internal static void SetDecorationForeground(object e, object brush)
        {
            ((Telerik.Windows.Controls.VirtualGrid.CellDecorationEventArgs)e).Foreground = (System.Windows.Media.Brush)brush;
        }

        /// <summary>
        /// The value must be a ValueOfEvaLevel; the result is its IsMaxValue flag unchanged.
        /// </summary>
        internal static bool IsMaxLevelValue(object value)
        {
            return ((ValueOfEvaLevel)value).IsMaxValue;
        }

        /// <summary>
        /// Resizes the given column of a RadVirtualGrid to fit the content it currently holds.
        /// </summary>
        internal static void FitGridColumnWidth(object grid, int columnIndex)
        {
            ((Telerik.Windows.Controls.RadVirtualGrid)grid).FitColumnWidthToContent(columnIndex);
        }

        internal static object GetElementName(object element)
        {
            return ((FrameworkElement)element).Name;
        }

        /// <summary>
        /// Unlike most helpers here, this returns the Color struct typed, so the caller gets its
        /// channels without unboxing.
        /// </summary>
        internal static System.Windows.Media.Color GetPickerColor(object picker)
        {
            return ((Telerik.Windows.Controls.RadColorPicker)picker).SelectedColor;
        }

        /// <summary>
        /// Setting false closes the ribbon backstage and true opens it.
        /// </summary>
        internal static void SetRibbonBackstageOpen(object ribbon, bool isOpen)
        {
            ((Telerik.Windows.Controls.RadRibbonView)ribbon).IsBackstageOpen = isOpen;
        }

        /// <summary>
        /// This and the following criterion helpers each read one property of an
        /// ObjectiveCriterionSetting; property names such as IsBenifitZeroOne are used exactly as
        /// the model spells them.
        /// </summary>
        internal static object GetCriterionName(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).Name;
        }

        internal static ObjectiveTransType GetCriterionTransType(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).TransType;
        }

        /// <summary>
        /// MinZeroOne, MaxZeroOne and IsBenifitZeroOne form one group of settings, read by this
        /// helper and the next two.
        /// </summary>
        internal static double GetCriterionMinZeroOne(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).MinZeroOne;
        }

        internal static double GetCriterionMaxZeroOne(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).MaxZeroOne;
        }

        internal static bool GetCriterionIsBenefitZeroOne(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).IsBenifitZeroOne;
        }

        /// <summary>
        /// IsNaN is false for the infinities; for example 0.0/0.0 gives true here, while 1.0/0.0
        /// gives false.
        /// </summary>
        internal static bool IsNaNValue(double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        /// True for both positive and negative infinity and false for NaN, so callers needing to
        /// reject every non-finite value must check both this and IsNaNValue.
        /// </summary>
        internal static bool IsInfinityValue(double value)
        {
            return double.IsInfinity(value);
        }

        /// <summary>
        /// MinLinear, MaxLinear and IsBenifitLinear form a second group of bounds, read separately
        /// from the ZeroOne group.
        /// </summary>
        internal static double GetCriterionMinLinear(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).MinLinear;
        }

        internal static double GetCriterionMaxLinear(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).MaxLinear;
        }

        internal static bool GetCriterionIsBenefitLinear(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).IsBenifitLinear;
        }

        /// <summary>
        /// TolerateMin, BestMin, BestMax and TolerateMax are four independent reads; this code does
        /// not check that they are ordered.
        /// </summary>
        internal static double GetCriterionTolerateMin(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).TolerateMin;
        }

        internal static double GetCriterionBestMin(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).BestMin;
        }

        internal static double GetCriterionBestMax(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).BestMax;
        }

        internal static double GetCriterionTolerateMax(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).TolerateMax;
        }

        internal static object GetCriterionFormula(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).Formula;
        }

        /// <summary>
        /// Min, Max and Name come from an ObjectiveFuzzySettings, a type separate from
        /// ObjectiveCriterionSetting.
        /// </summary>
        internal static double GetFuzzyMin(object settings)
        {
            return ((ObjectiveFuzzySettings)settings).Min;
        }

        internal static double GetFuzzyMax(object settings)
        {
            return ((ObjectiveFuzzySettings)settings).Max;
        }

        internal static object GetFuzzyName(object settings)
        {
            return ((ObjectiveFuzzySettings)settings).Name;
        }

        /// <summary>
        /// The argument must be exactly a List&lt;ObjectiveFuzzySettings&gt;; an array or another
        /// collection type throws InvalidCastException.
        /// </summary>
        internal static int GetFuzzySettingsCount(object list)
        {
            return ((List<ObjectiveFuzzySettings>)list).Count;
        }

        /// <summary>
        /// Returns the shared Const.NaString marker so callers use one representation for
        /// unavailable values.
        /// </summary>
        internal static object GetNaString()
        {
            return Const.NaString;
        }

        /// <summary>
        /// A null value casts to a null string and is stored as is; a non-string value throws.
        /// </summary>
        internal static void SetGridValueString(object data, object value)
        {
            ((FceCriterionDataForGridView)data).ValueString = (string)value;
        }

        internal static double GetScoreOriObjectiveValue(object score)
        {
            return ((Score)score).OriObjectiveValue;
        }

        /// <summary>
        /// Writes an int into Score.Value, while GetScoreOriObjectiveValue reads a separate double,
        /// so the original objective value is kept alongside the assigned score.
        /// </summary>
        internal static void SetScoreValue(object score, int value)
        {
            ((Score)score).Value = value;
        }

        internal static void SetScoreLevelTypeName(object score, object name)
        {
            ((Score)score).LevelTypeName = (string)name;
        }

        internal static int GetLevelValuesCount(object list)
        {
            return ((List<LevelValue>)list).Count;
        }

        /// <summary>
        /// Score.Clone takes no depth flag, unlike the model, examiner and testee clone helpers
        /// below.
        /// </summary>
        internal static object CloneScore(object score)
        {
            return ((Score)score).Clone();
        }

        /// <summary>
        /// List.ToArray copies the element references into a new array, so later additions to the
        /// list do not change the returned array.
        /// </summary>
        internal static object ScoresToArray(object list)
        {
            return ((List<Score>)list).ToArray();
        }

        /// <summary>
        /// The scores must already be a Score[], such as the result of ScoresToArray; passing the
        /// List itself throws.
        /// </summary>
        internal static void SetExaminerScores(object examinerScore, object scores)
        {
            ((ExaminerScore)examinerScore).Scores = (Score[])scores;
        }

        internal static object GetScoreLevelTypeName(object score)
        {
            return ((Score)score).LevelTypeName;
        }

        /// <summary>
        /// The deep flag is passed through to FCEModel.Clone as given.
        /// </summary>
        internal static object CloneFceModel(object model, bool deep)
        {
            return ((FCEModel)model).Clone(deep);
        }

        /// <summary>
        /// Replaces the model's LevelValues with the given array, which must be a LevelValue[].
        /// </summary>
        internal static void SetModelLevelValues(object model, object levelValues)
        {
            ((FCEModel)model).LevelValues = (LevelValue[])levelValues;
        }

        internal static object CloneExaminerScore(object examinerScore, bool deep)
        {
            return ((ExaminerScore)examinerScore).Clone(deep);
        }

        /// <summary>
        /// Adds through Testee.AddExaminerScore rather than assigning a collection, so whatever
        /// that method does on each addition still happens.
        /// </summary>
        internal static void AddTesteeExaminerScore(object testee, object examinerScore)
        {
            ((Testee)testee).AddExaminerScore((ExaminerScore)examinerScore);
        }

        internal static object CloneTestee(object testee, bool deep)
        {
            return ((Testee)testee).Clone(deep);
        }

        /// <summary>
        /// Adds through FCEModel.AddTestee rather than assigning a collection.
        /// </summary>
        internal static void AddModelTestee(object model, object testee)
        {
            ((FCEModel)model).AddTestee((Testee)testee);
        }

        /// <summary>
        /// Passes the int term unchanged to Score.TrimTerm.
        /// </summary>
        internal static void TrimScoreTerm(object score, int term)
        {
            ((Score)score).TrimTerm(term);
        }

        internal static object WeightVectorsToArray(object list)
        {
            return ((List<WeightVector>)list).ToArray();
        }

        /// <summary>
        /// Replaces the whole WeightVectors array, unlike SetModelWeightVector, which sets a single
        /// entry.
        /// </summary>
        internal static void SetModelWeightVectors(object model, object weightVectors)
        {
            ((FCEModel)model).WeightVectors = (WeightVector[])weightVectors;
        }

        /// <summary>
        /// Both keys must be strings; they and the weight are forwarded to
        /// FCEModel.SetWeightVector.
        /// </summary>
        internal static void SetModelWeightVector(object model, object first, object second, double weight)
        {
            ((FCEModel)model).SetWeightVector((string)first, (string)second, weight);
        }

        /// <summary>
        /// Only valid on an FceModelForCalc, not on a plain FCEModel.
        /// </summary>
        internal static void SetCalcTotalWeight(object model, double value)
        {
            ((FceModelForCalc)model).TotalWeight = value;
        }

        /// <summary>
        /// The filter string must use the FileDialog "description|pattern" pair format; a malformed
        /// string makes the dialog throw ArgumentException.
        /// </summary>
        internal static void SetDialogFilter(object dialog, object filter)
        {
            ((Microsoft.Win32.FileDialog)dialog).Filter = (string)filter;
        }

        /// <summary>
        /// Strips the directory and the last extension, for example "C:\data\model.xlsx" becomes
        /// "model"; a null path returns null.
        /// </summary>
        internal static object GetFileNameWithoutExtension(object path)
        {
            return System.IO.Path.GetFileNameWithoutExtension((string)path);
        }

        internal static void SetDialogFileName(object dialog, object fileName)
        {
            ((Microsoft.Win32.FileDialog)dialog).FileName = (string)fileName;
        }

        internal static object GetDialogFileName(object dialog)
        {
            return ((Microsoft.Win32.FileDialog)dialog).FileName;
        }

        internal static object GetSpreadsheetWorkbook(object spreadsheet)
        {
            return ((Telerik.Windows.Controls.RadSpreadsheet)spreadsheet).Workbook;
        }

        internal static object GetActiveWorksheet(object workbook)
        {
            return ((Workbook)workbook).ActiveWorksheet;
        }

        /// <summary>
        /// Casts to the Sheet base type, so it accepts any sheet kind, not only worksheets.
        /// </summary>
        internal static bool IsSheetProtected(object sheet)
        {
            return ((Telerik.Windows.Documents.Spreadsheet.Model.Sheet)sheet).IsProtected;
        }

        /// <summary>
        /// Returns whether Unprotect succeeded, so callers must check the result rather than assume
        /// the sheet is now unprotected.
        /// </summary>
        internal static bool UnprotectWorksheet(object worksheet, object password)
        {
            return ((Worksheet)worksheet).Unprotect((string)password);
        }

        /// <summary>
        /// Multiselect exists only on OpenFileDialog, so passing a SaveFileDialog here throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetDialogMultiselect(object dialog, bool multiselect)
        {
            ((Microsoft.Win32.OpenFileDialog)dialog).Multiselect = multiselect;
        }

        internal static void SetDialogTitle(object dialog, object title)
        {
            ((Microsoft.Win32.FileDialog)dialog).Title = (string)title;
        }

        internal static object GetModelMainWindow(object model)
        {
            return ((MainModel)model).AppWindowMain;
        }

        /// <summary>
        /// Returns the full string array of selected paths, which holds more than one entry only
        /// when multiselect was enabled.
        /// </summary>
        internal static object GetDialogFileNames(object dialog)
        {
            return ((Microsoft.Win32.FileDialog)dialog).FileNames;
        }

        /// <summary>
        /// This and the next three helpers read the values a WindowImportWjx exposes after the
        /// import dialog runs.
        /// </summary>
        internal static object GetImportXlsFileName(object window)
        {
            return ((WindowImportWjx)window).XlsFileName;
        }

        internal static object GetImportModelTemplate(object window)
        {
            return ((WindowImportWjx)window).FceModelTemplate;
        }

        internal static bool GetImportIsSingleTestee(object window)
        {
            return ((WindowImportWjx)window).IsSingleTestee;
        }

        internal static object GetImportSingleTesteeName(object window)
        {
            return ((WindowImportWjx)window).SingleTesteeName;
        }

        /// <summary>
        /// Reads the item a CollectionViewSource filter is deciding on; SetFilterAccepted records
        /// the decision for that same event.
        /// </summary>
        internal static object GetFilterItem(object e)
        {
            return ((FilterEventArgs)e).Item;
        }

        internal static void SetFilterAccepted(object e, bool accepted)
        {
            ((FilterEventArgs)e).Accepted = accepted;
        }

        /// <summary>
        /// ToLower uses the current culture, so results can vary with the machine's culture
        /// settings.
        /// </summary>
        internal static object ToLowerString(object text)
        {
            return ((string)text).ToLower();
        }


        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Builds a constant expression of the stated type, which lets a null value be typed.
        /// </summary>
        internal static object CreateConstantExpression(object value, Type type)
        {
            return System.Linq.Expressions.Expression.Constant(value, type);
        }

        /// <summary>
        /// Returns a MethodBase; CreatePropertyExpression then casts it to MethodInfo, so the
        /// handle must refer to a method, not a constructor.
        /// </summary>
        internal static object GetMethodFromHandle(RuntimeMethodHandle handle)
        {
            return System.Reflection.MethodBase.GetMethodFromHandle(handle);
        }

        /// <summary>
        /// The MethodInfo must be a property accessor; Expression.Property turns it into an access
        /// on the given instance expression.
        /// </summary>
        internal static object CreatePropertyExpression(object expression, object propertyAccessor)
        {
            return System.Linq.Expressions.Expression.Property((System.Linq.Expressions.Expression)expression, (System.Reflection.MethodInfo)propertyAccessor);
        }

        internal static void SetWorkerSupportsCancellation(object worker, bool supportsCancellation)
        {
            ((BackgroundWorker)worker).WorkerSupportsCancellation = supportsCancellation;
        }

        /// <summary>
        /// Handlers must be attached before RunWorkerAsync, or the started work will not invoke
        /// them.
        /// </summary>
        internal static void AddWorkerDoWork(object worker, object handler)
        {
            ((BackgroundWorker)worker).DoWork += (DoWorkEventHandler)handler;
        }

        internal static void AddWorkerCompleted(object worker, object handler)
        {
            ((BackgroundWorker)worker).RunWorkerCompleted += (RunWorkerCompletedEventHandler)handler;
        }

        /// <summary>
        /// BackgroundWorker throws InvalidOperationException if this is called while the worker is
        /// still busy; the argument later appears as DoWorkEventArgs.Argument.
        /// </summary>
        internal static void RunWorkerAsync(object worker, object argument)
        {
            ((BackgroundWorker)worker).RunWorkerAsync(argument);
        }

        internal static object GetDispatcher(object dispatcherObject)
        {
            return ((System.Windows.Threading.DispatcherObject)dispatcherObject).Dispatcher;
        }

        /// <summary>
        /// BeginInvoke queues the delegate on the dispatcher's thread and returns at once with the
        /// DispatcherOperation, typed as object; args must be an object[].
        /// </summary>
        internal static object BeginInvokeOnDispatcher(object dispatcher, object method, object args)
        {
            return ((System.Windows.Threading.Dispatcher)dispatcher).BeginInvoke((Delegate)method, (object[])args);
        }

        internal static void ProtectWorksheet(object worksheet, object password, object options)
        {
            ((Worksheet)worksheet).Protect((string)password, (Telerik.Windows.Documents.Spreadsheet.Model.Protection.WorksheetProtectionOptions)options);
        }

        internal static object GetWorksheetCells(object worksheet)
        {
            return ((Worksheet)worksheet).Cells;
        }

        /// <summary>
        /// UsedCellRange spans only the cells that hold content or formatting, not the whole sheet.
        /// </summary>
        internal static object GetUsedCellRange(object worksheet)
        {
            return ((Worksheet)worksheet).UsedCellRange;
        }

        /// <summary>
        /// Indexing Cells with a CellRange yields a CellSelection on which the clear, unmerge and
        /// style helpers act.
        /// </summary>
        internal static object GetCellSelection(object cells, object range)
        {
            return ((Telerik.Windows.Documents.Spreadsheet.Model.Cells)cells)[(Telerik.Windows.Documents.Spreadsheet.Model.CellRange)range];
        }

        internal static void UnmergeSelection(object selection)
        {
            ((Telerik.Windows.Documents.Spreadsheet.Model.CellSelection)selection).Unmerge();
        }

        /// <summary>
        /// Counts are inclusive, for example a range from A1 to C2 has RowCount 2 and ColumnCount
        /// 3.
        /// </summary>
        internal static int GetRangeRowCount(object range)
        {
            return ((Telerik.Windows.Documents.Spreadsheet.Model.CellRange)range).RowCount;
        }

        internal static int GetRangeColumnCount(object range)
        {
            return ((Telerik.Windows.Documents.Spreadsheet.Model.CellRange)range).ColumnCount;
        }

        /// <summary>
        /// Row and column indexes are zero-based and both ends are inclusive, so [0, 0, 1, 2]
        /// selects two rows by three columns.
        /// </summary>
        internal static object GetCellSelectionByIndex(object cells, int fromRow, int fromColumn, int toRow, int toColumn)
        {
            return ((Telerik.Windows.Documents.Spreadsheet.Model.Cells)cells)[fromRow, fromColumn, toRow, toColumn];
        }

        internal static void ClearSelectionValue(object selection)
        {
            ((Telerik.Windows.Documents.Spreadsheet.Model.CellSelection)selection).ClearValue();
        }

        /// <summary>
        /// Casts to SelectionBase, the shared base of cell selections.
        /// </summary>
        internal static void ClearSelectionBorders(object selection)
        {
            ((Telerik.Windows.Documents.Spreadsheet.Model.SelectionBase)selection).ClearBorders();
        }

        internal static void ClearSelectionStyleName(object selection)
        {
            ((Telerik.Windows.Documents.Spreadsheet.Model.SelectionBase)selection).ClearStyleName();
        }

        internal static object GetWorksheetShapes(object worksheet)
        {
            return ((Worksheet)worksheet).Shapes;
        }

        /// <summary>
        /// Removes every shape in the given collection.
        /// </summary>
        internal static void ClearShapes(object shapes)
        {
            ((Telerik.Windows.Documents.Spreadsheet.Model.Shapes.ShapeCollection)shapes).Clear();
        }

        /// <summary>
        /// Delegates to WorksheetHelper.Merge with the two CellIndex corners.
        /// </summary>
        internal static void MergeCells(object worksheet, object from, object to)
        {
            WorksheetHelper.Merge((Worksheet)worksheet, (Telerik.Windows.Documents.Spreadsheet.Model.CellIndex)from, (Telerik.Windows.Documents.Spreadsheet.Model.CellIndex)to);
        }

        /// <summary>
        /// Writes through WorksheetHelper.SetValueAsText rather than a raw cell value.
        /// </summary>
        internal static void SetCellText(object worksheet, int row, int column, object text)
        {
            WorksheetHelper.SetValueAsText((Worksheet)worksheet, row, column, (string)text);
        }

        internal static void SetCellStyleName(object worksheet, int row, int column, object styleName)
        {
            WorksheetHelper.SetStyleName((Worksheet)worksheet, row, column, (string)styleName);
        }

        /// <summary>
        /// The provider instance decides the output format; the workbook is written to the caller's
        /// stream.
        /// </summary>
        internal static void ExportWorkbook(object provider, object workbook, object stream)
        {
            ((Telerik.Windows.Documents.Spreadsheet.FormatProviders.WorkbookFormatProviderBase)provider).Export((Workbook)workbook, (System.IO.Stream)stream);
        }

        /// <summary>
        /// Returns the argument that RunWorkerAsync passed in, boxed as object.
        /// </summary>
        internal static object GetWorkArgument(object e)
        {
            return ((DoWorkEventArgs)e).Argument;
        }


    }
}
