/*
 * Wraps single member accesses on the main view model's data and control types in static helpers,
 * so a caller holding only an object can read or set one value. Most helpers cast their object
 * argument to one concrete type and then read one property, set one property or call one method. A
 * null argument passes the cast but throws NullReferenceException at the member access, and an
 * argument of the wrong runtime type throws InvalidCastException. Every helper is marked
 * NoInlining, so the JIT keeps each one as a separate call. The helpers hold no state and can be
 * called in any order.
 */
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Data;
using yaanp.Controls;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region <<===自定义方法===>>
        /// <summary>
        /// Returns the comment as object, so the caller must cast it back to its own type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextPairComment(object pair)
        {
            return ((TextPair)pair).Comment;
        }

        /// <summary>
        /// The index must lie in 0 to Length - 1, or the string indexer throws
        /// IndexOutOfRangeException; for example "abc" with index 2 gives 'c'.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        /// <summary>
        /// Returns only the top-level message and not that of any inner exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        /// <summary>
        /// Uses the MessageBox.Show overload that takes an owner window; message and caption must
        /// be strings or null, or the cast fails before any box is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxResult ShowMessageBox(object owner, object message, object caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show((Window)owner, (string)message, (string)caption, button, icon);
        }

        /// <summary>
        /// Returns the control's live ItemCollection, not a copy, so changes made through it show
        /// up in the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItems(object itemsControl)
        {
            return ((System.Windows.Controls.ItemsControl)itemsControl).Items;
        }

        /// <summary>
        /// CollectionView.Count counts the items the view currently exposes, which can be fewer
        /// than the items in the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionViewCount(object view)
        {
            return ((System.Windows.Data.CollectionView)view).Count;
        }

        /// <summary>
        /// Works on the Telerik ItemsControlSelector base type, so any control derived from it can
        /// be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedIndex(object selector, int index)
        {
            ((ItemsControlSelector)selector).SelectedIndex = index;
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so "ab" and null give "ab", and two nulls
        /// give an empty string rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// The flag is read from an FceResultForTesteeListItem; a list item of any other type
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsShowMembership(object item)
        {
            return ((FceResultForTesteeListItem)item).IsShowMembership;
        }

        /// <summary>
        /// Returns the name of the testee list item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTesteeListItemName(object item)
        {
            return ((FceResultForTesteeListItem)item).Name;
        }

        /// <summary>
        /// Returns the item's evaluation value text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvaValueString(object item)
        {
            return ((FceResultForTesteeListItem)item).EvaValueString;
        }

        /// <summary>
        /// Returns the item's membership text, the counterpart of the value text above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvaStringOfMembership(object item)
        {
            return ((FceResultForTesteeListItem)item).EvaStringOfMembership;
        }

        /// <summary>
        /// The cast needs an actual List&lt;FCEModel&gt;, so another IList or an array of FCEModel
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFceModelCount(object models)
        {
            return ((List<FCEModel>)models).Count;
        }

        /// <summary>
        /// Returns the model's XML as object, leaving the cast to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelXml(object model)
        {
            return ((FCEModel)model).ModelXml;
        }

        /// <summary>
        /// Returns the name of the FceResultOfAllAhpElement result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAhpElementResultName(object result)
        {
            return ((FceResultOfAllAhpElement)result).Name;
        }

        /// <summary>
        /// Returns the shape ID that an EvaScore carries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvaScoreShapeId(object score)
        {
            return ((EvaScore)score).ShapeID;
        }

        /// <summary>
        /// Returns the numeric score of the EvaScore as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEvaScoreValue(object score)
        {
            return ((EvaScore)score).Score;
        }

        /// <summary>
        /// The data must be a string or null, since it is cast to string before it is assigned to
        /// DiagramData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramData(object control, object data)
        {
            ((WeightDistributionDiagramCtrl)control).DiagramData = (string)data;
        }

        /// <summary>
        /// Blocks the calling thread for the given time, so a call on the UI thread freezes the
        /// window; 0 gives up the rest of the time slice, -1 waits forever, and other negative
        /// values throw ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Sets AllowDrop, which controls whether the element accepts drag-and-drop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowDrop(object element, bool value)
        {
            ((UIElement)element).AllowDrop = value;
        }

        /// <summary>
        /// This and the following diagram helpers each change one RadDiagram setting on its own;
        /// none of them resets the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramIsEditable(object diagram, bool value)
        {
            ((RadDiagram)diagram).IsEditable = value;
        }

        /// <summary>
        /// Enables or disables manipulation of the diagram's connectors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramConnectorsManipulationEnabled(object diagram, bool value)
        {
            ((RadDiagram)diagram).IsConnectorsManipulationEnabled = value;
        }

        /// <summary>
        /// Permits or blocks deleting items from the diagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramAllowDelete(object diagram, bool value)
        {
            ((RadDiagram)diagram).AllowDelete = value;
        }

        /// <summary>
        /// Permits or blocks copying diagram items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramAllowCopy(object diagram, bool value)
        {
            ((RadDiagram)diagram).AllowCopy = value;
        }

        /// <summary>
        /// Permits or blocks cutting diagram items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramAllowCut(object diagram, bool value)
        {
            ((RadDiagram)diagram).AllowCut = value;
        }

        /// <summary>
        /// Permits or blocks pasting into the diagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDiagramAllowPaste(object diagram, bool value)
        {
            ((RadDiagram)diagram).AllowPaste = value;
        }

        /// <summary>
        /// Calls the diagram's own AutoFit on the diagram passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AutoFitDiagram(object diagram)
        {
            ((RadDiagram)diagram).AutoFit();
        }

        /// <summary>
        /// Visibility.Hidden keeps the element's layout space while Collapsed gives it up, so the
        /// two values can shift the layout differently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVisibility(object element, Visibility value)
        {
            ((UIElement)element).Visibility = value;
        }

        /// <summary>
        /// Returns the name of an FceResultsOfUnit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnitResultsName(object results)
        {
            return ((FceResultsOfUnit)results).Name;
        }

        /// <summary>
        /// Returns the name of an FCEResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFceResultName(object result)
        {
            return ((FCEResult)result).Name;
        }

        /// <summary>
        /// Returns the numeric result held by the FCEResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetFceResultValue(object result)
        {
            return ((FCEResult)result).Result;
        }

        /// <summary>
        /// Returns the Models member of an FceModelForCalc as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelsForCalc(object modelForCalc)
        {
            return ((FceModelForCalc)modelForCalc).Models;
        }


        /// <summary>
        /// Returns the LayNo of a MiddleWeight as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMiddleWeightLayNo(object middleWeight)
        {
            return ((MiddleWeight)middleWeight).LayNo;
        }

        /// <summary>
        /// Returns the MiddleWeight's WeightVectors member itself, not a copy of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMiddleWeightVectors(object middleWeight)
        {
            return ((MiddleWeight)middleWeight).WeightVectors;
        }

        /// <summary>
        /// Returns the text of a WeightVector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWeightVectorText(object weightVector)
        {
            return ((WeightVector)weightVector).Text;
        }

        /// <summary>
        /// Returns the score of an AhpElementScore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAhpElementScore(object elementScore)
        {
            return ((AhpElementScore)elementScore).Score;
        }

        /// <summary>
        /// Returns the element name of an AhpElementScore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAhpElementName(object elementScore)
        {
            return ((AhpElementScore)elementScore).ElementName;
        }

        /// <summary>
        /// Writes the score in place on the AhpElementScore object it is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAhpElementScore(object elementScore, double value)
        {
            ((AhpElementScore)elementScore).Score = value;
        }

        /// <summary>
        /// Returns the grid's live group descriptor collection; GetGroupDescriptors and
        /// ClearGroupDescriptors can be chained to remove all grouping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupDescriptors(object grid)
        {
            return ((GridViewDataControl)grid).GroupDescriptors;
        }

        /// <summary>
        /// The cast accepts any collection that derives from Collection&lt;IGroupDescriptor&gt;,
        /// and Clear empties it in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearGroupDescriptors(object descriptors)
        {
            ((Collection<IGroupDescriptor>)descriptors).Clear();
        }

        /// <summary>
        /// Returns the grid's column collection, which GetGridColumnAt can then index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridColumns(object grid)
        {
            return ((GridViewDataControl)grid).Columns;
        }

        /// <summary>
        /// Reads the column at the given index from a GridViewColumnCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridColumnAt(object columns, int index)
        {
            return ((Telerik.Windows.Controls.GridViewColumnCollection)columns)[index];
        }

        /// <summary>
        /// Binds the group descriptor to a grid column, so that grouping follows that column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupDescriptorColumn(object descriptor, object column)
        {
            ((ColumnGroupDescriptor)descriptor).Column = (Telerik.Windows.Controls.GridViewColumn)column;
        }

        /// <summary>
        /// The cast needs an actual List&lt;FceResultsOfUnit&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetUnitResultsCount(object list)
        {
            return ((List<FceResultsOfUnit>)list).Count;
        }

        /// <summary>
        /// The cast needs an actual List&lt;FceModelForCalc&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelForCalcCount(object list)
        {
            return ((List<FceModelForCalc>)list).Count;
        }

        /// <summary>
        /// Returns the EvaVector of an FCEResult as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvaVector(object result)
        {
            return ((FCEResult)result).EvaVector;
        }

        /// <summary>
        /// Returns the LevelValues of an FCEModel as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLevelValues(object model)
        {
            return ((FCEModel)model).LevelValues;
        }

        /// <summary>
        /// Returns the text of a LevelValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLevelValueText(object levelValue)
        {
            return ((LevelValue)levelValue).Text;
        }

        /// <summary>
        /// List.ToArray copies the elements into a new array, so later adds or removals on the list
        /// do not reach the array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToValueOfEvaLevelArray(object list)
        {
            return ((List<ValueOfEvaLevel>)list).ToArray();
        }

        /// <summary>
        /// Returns the EvaMatrix of an FCEResult as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvaMatrix(object result)
        {
            return ((FCEResult)result).EvaMatrix;
        }

        /// <summary>
        /// Returns the WeightVectors of an FCEModel as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelWeightVectors(object model)
        {
            return ((FCEModel)model).WeightVectors;
        }

        /// <summary>
        /// The cast needs an actual List&lt;DataItemOfMembershipResult&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMembershipResultCount(object list)
        {
            return ((List<DataItemOfMembershipResult>)list).Count;
        }

        /// <summary>
        /// Returns the Values member of a DataItemOfMembershipResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMembershipResultValues(object item)
        {
            return ((DataItemOfMembershipResult)item).Values;
        }



        /// <summary>
        /// Sets the column width of a RadVirtualGrid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnWidth(object grid, double width)
        {
            ((RadVirtualGrid)grid).ColumnWidth = width;
        }



        /// <summary>
        /// Returns the text box's current text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextBoxText(object textBox)
        {
            return ((System.Windows.Controls.TextBox)textBox).Text;
        }

        /// <summary>
        /// Returns the row that is about to enter edit mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBeginningEditRow(object args)
        {
            return ((GridViewBeginningEditRoutedEventArgs)args).Row;
        }

        /// <summary>
        /// Returns the element's data context, which can come from an ancestor when it is not set
        /// on the element itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataContext(object element)
        {
            return ((FrameworkElement)element).DataContext;
        }

        /// <summary>
        /// Reads the IsObjectiveValue flag of an FceCriterionDataForGridView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsObjectiveValue(object criterionData)
        {
            return ((FceCriterionDataForGridView)criterionData).IsObjectiveValue;
        }

        /// <summary>
        /// Setting Cancel to true in the handler cancels the action that the event announces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancel(object args, bool value)
        {
            ((CancelRoutedEventArgs)args).Cancel = value;
        }

        /// <summary>
        /// The edit action tells a committed edit from a cancelled one, so a caller can skip
        /// NewData when the edit was cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GridViewEditAction GetEditAction(object args)
        {
            return ((GridViewCellEditEndedEventArgs)args).EditAction;
        }

        /// <summary>
        /// Returns the value the cell held when editing ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNewData(object args)
        {
            return ((GridViewCellEditEndedEventArgs)args).NewData;
        }

        /// <summary>
        /// Source is the element that raised the routed event, which can differ from the sender of
        /// a handler higher up the tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSource(object args)
        {
            return ((RoutedEventArgs)args).Source;
        }

        /// <summary>
        /// Returns the data control's selected item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItem(object dataControl)
        {
            return ((DataControl)dataControl).SelectedItem;
        }

        /// <summary>
        /// Returns the Text of an FceCriterionDataForGridView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCriterionText(object criterionData)
        {
            return ((FceCriterionDataForGridView)criterionData).Text;
        }

        /// <summary>
        /// Calls Rebind on the data control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RebindDataControl(object dataControl)
        {
            ((DataControl)dataControl).Rebind();
        }

        /// <summary>
        /// An owned window stays above its owner and closes when the owner closes; WPF throws if a
        /// window is set as its own owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWindowOwner(object window, object owner)
        {
            ((Window)window).Owner = (Window)owner;
        }

        /// <summary>
        /// Returns the clone typed as object; the caller casts it back to use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneObjectiveCriterionSetting(object setting)
        {
            return ((ObjectiveCriterionSetting)setting).Clone();
        }

        /// <summary>
        /// MoveNext must return true before Current can be read, and it returns false once the
        /// enumerator has passed the last element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Calls Dispose through IDisposable, so any disposable object can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// Returns the testee name of a CriterionValueOfTestee.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTesteeName(object criterionValue)
        {
            return ((CriterionValueOfTestee)criterionValue).TesteeName;
        }

        /// <summary>
        /// Returns the Scores member of an ExaminerScore as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExaminerScores(object examinerScore)
        {
            return ((ExaminerScore)examinerScore).Scores;
        }

        /// <summary>
        /// Returns the ID of a Score as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScoreId(object score)
        {
            return ((Score)score).ID;
        }

        /// <summary>
        /// Returns the Name of a TextDoublePair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextDoublePairName(object pair)
        {
            return ((TextDoublePair)pair).Name;
        }

        /// <summary>
        /// Reads the IsObjective flag of a Score.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetScoreIsObjective(object score)
        {
            return ((Score)score).IsObjective;
        }

        /// <summary>
        /// Returns the Value of a TextDoublePair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTextDoublePairValue(object pair)
        {
            return ((TextDoublePair)pair).Value;
        }

        /// <summary>
        /// Writes OriObjectiveValue directly on the Score it is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOriObjectiveValue(object score, double value)
        {
            ((Score)score).OriObjectiveValue = value;
        }

        /// <summary>
        /// Returns the cell whose edit has just ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEditedCell(object args)
        {
            return ((GridViewCellEditEndedEventArgs)args).Cell;
        }

        /// <summary>
        /// The cast needs an actual List&lt;WeightVector&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetWeightVectorCount(object list)
        {
            return ((List<WeightVector>)list).Count;
        }

        /// <summary>
        /// Returns the clone as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneWeightVector(object weightVector)
        {
            return ((WeightVector)weightVector).Clone();
        }

        /// <summary>
        /// Returns the weight of a WeightVector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetWeightVectorValue(object weightVector)
        {
            return ((WeightVector)weightVector).Value;
        }

        /// <summary>
        /// Writes the weight in place, so every holder of this WeightVector sees the new value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWeightVectorValue(object weightVector, double value)
        {
            ((WeightVector)weightVector).Value = value;
        }

        /// <summary>
        /// Returns a clone of the LevelValue, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneLevelValue(object levelValue)
        {
            return ((LevelValue)levelValue).Clone();
        }

        /// <summary>
        /// Reads Name from EvalLevelTypes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvalLevelTypeName(object levelType)
        {
            return ((EvalLevelTypes)levelType).Name;
        }

        /// <summary>
        /// Reads TypeName from FceLevelType, which is separate from its TypeLevelName read further
        /// down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFceLevelTypeName(object levelType)
        {
            return ((FceLevelType)levelType).TypeName;
        }

        /// <summary>
        /// The cast needs an actual List&lt;EvalLevelTypes&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEvalLevelTypeCount(object list)
        {
            return ((List<EvalLevelTypes>)list).Count;
        }

        /// <summary>
        /// Reads TypeLevelName from FceLevelType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTypeLevelName(object levelType)
        {
            return ((FceLevelType)levelType).TypeLevelName;
        }

        /// <summary>
        /// Returns the numeric value of an FceLevelType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetFceLevelTypeValue(object levelType)
        {
            return ((FceLevelType)levelType).Value;
        }

        /// <summary>
        /// Writes the value in place on the LevelValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLevelValue(object levelValue, double value)
        {
            ((LevelValue)levelValue).Value = value;
        }




        /// <summary>
        /// Returns the Name of a DataItemOfMembershipResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMembershipResultName(object item)
        {
            return ((DataItemOfMembershipResult)item).Name;
        }

        /// <summary>
        /// Returns the numeric value of a ValueOfEvaLevel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetValueOfEvaLevelValue(object levelValue)
        {
            return ((ValueOfEvaLevel)levelValue).Value;
        }

        /// <summary>
        /// Returns the ResultOfMaxMembership member of the item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResultOfMaxMembership(object item)
        {
            return ((DataItemOfMembershipResult)item).ResultOfMaxMembership;
        }




        /// <summary>
        /// Returns the Name of a ValueOfEvaLevel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetValueOfEvaLevelName(object levelValue)
        {
            return ((ValueOfEvaLevel)levelValue).Name;
        }



        /// <summary>
        /// The predefined WPF brushes are frozen shared instances, so changing this brush's color
        /// throws InvalidOperationException; clone it first to change it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOrangeRedBrush()
        {
            return System.Windows.Media.Brushes.OrangeRed;
        }

        /// <summary>
        /// Returns the predefined DarkGray brush, which is just as frozen and shared as the
        /// OrangeRed one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDarkGrayBrush()
        {
            return System.Windows.Media.Brushes.DarkGray;
        }
        #endregion
    }
}
