/*
 * Gives MainViewModel typed access to model, AnpLib, Telerik, WPF and threading objects that it
 * holds only as object references. Each static method casts its arguments to one concrete type and
 * then reads a property, writes a property, or makes a single call. The helpers keep no state and
 * need no call order of their own: a sequence such as reading a super matrix array, computing a
 * limit matrix and storing it back is driven entirely by the caller. Every method is marked
 * NoInlining, so the JIT keeps each one as a separate call frame. An argument of the wrong type
 * throws InvalidCastException, and a null target throws NullReferenceException when its member is
 * used.
 */
using AnpLib.Algorithm;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using Caliburn.Micro;
using Common.Anp;
using FensaZa;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using yaanp.Controls;
using yaanp.Helper;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Casts both ids to string before calling SetRelative, so a non-string id throws
        /// InvalidCastException and a null id is passed on as a null string. The value is stored
        /// for the pair of row and column elements named by those ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelativeOfMatrix(object matrix, object rowId, object columnId, double value)
        {
            ((JudgementMatrix)matrix).SetRelative((string)rowId, (string)columnId, value);
        }

        /// <summary>
        /// Returns the judgment's ExpertId typed as object, so the caller must cast it back before
        /// use. GetJudgmentMatrix reads the Matrix of the same PreprocessedJudgment through a
        /// separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJudgmentExpertId(object judgment)
        {
            return ((PreprocessedJudgment)judgment).ExpertId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJudgmentMatrix(object judgment)
        {
            return ((PreprocessedJudgment)judgment).Matrix;
        }

        /// <summary>
        /// Reads OwnerClusterID from a JudgementMatrix4Calc. GetUpperElementId,
        /// GetWeightinessScales and GetWeightinessToGoal read other members of the same type, one
        /// call per member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOwnerClusterId(object matrix)
        {
            return ((JudgementMatrix4Calc)matrix).OwnerClusterID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUpperElementId(object matrix)
        {
            return ((JudgementMatrix4Calc)matrix).UpperElementID;
        }

        /// <summary>
        /// Reads WeightNotNormalized, which is separate from Weight. A value written with
        /// SetExpertWeight does not change what this method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetExpertWeightNotNormalized(object expert)
        {
            return ((Expert)expert).WeightNotNormalized;
        }

        /// <summary>
        /// Overwrites Weight on the Expert and leaves WeightNotNormalized as it was. Any
        /// normalization has to be computed by the caller before this is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetExpertWeight(object expert, double weight)
        {
            ((Expert)expert).Weight = weight;
        }

        /// <summary>
        /// The id is cast to string, so null is stored as null and a non-string value throws. Id
        /// and Weight on ExpertData4Aggregate are filled by two separate helpers, and until both
        /// run the object keeps its existing values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAggregateExpertId(object data, object id)
        {
            ((ExpertData4Aggregate)data).Id = (string)id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetExpertWeight(object expert)
        {
            return ((Expert)expert).Weight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAggregateExpertWeight(object data, double weight)
        {
            ((ExpertData4Aggregate)data).Weight = weight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWeightinessScales(object matrix)
        {
            return ((JudgementMatrix4Calc)matrix).WeightinessScales;
        }

        /// <summary>
        /// Returns whatever JudgementMatrices.Clone produces, typed as object. How far the copy is
        /// independent of the source depends on that Clone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneMatrices(object matrices)
        {
            return ((JudgementMatrices)matrices).Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlTree(object model)
        {
            return ((MainModel)model).ControlTree;
        }

        /// <summary>
        /// Returns a double directly rather than object, so no cast back is needed on the caller's
        /// side.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetWeightinessToGoal(object matrix)
        {
            return ((JudgementMatrix4Calc)matrix).WeightinessToGoal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAhpResultElementId(object item)
        {
            return ((AhpResultItem)item).ElementId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAhpResultValue(object item)
        {
            return ((AhpResultItem)item).Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNetworkCtrlCriterionId(object network)
        {
            return ((AnpNetwork)network).CtrlCriterionId;
        }

        /// <summary>
        /// The id is cast to string before AhpTree.IsLeafNodeById looks it up, and the tree's
        /// answer is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLeafNode(object tree, object id)
        {
            return ((AhpTree)tree).IsLeafNodeById((string)id);
        }

        /// <summary>
        /// Clears the list in place, so every holder of this same list instance sees it empty
        /// afterwards. A null list throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSuperMatricesList(object list)
        {
            ((List<SuperMatricesOfNetwork>)list).Clear();
        }

        /// <summary>
        /// Like the other Count helpers here, this returns 0 for an empty list and throws for null
        /// or for a list whose element type differs from the one named in the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNetworkCount(object list)
        {
            return ((List<AnpNetwork>)list).Count;
        }

        /// <summary>
        /// Returns the same NetworkType enum as GetSuperMatricesStructureType, so a network and a
        /// SuperMatricesOfNetwork can be compared by structure type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NetworkType GetNetworkStructureType(object network)
        {
            return ((AnpNetwork)network).StructureType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSuperMatricesCount(object list)
        {
            return ((List<SuperMatricesOfNetwork>)list).Count;
        }

        /// <summary>
        /// Returns the FinalNormalizedSuperMatrix, which GetSuperMatrixArray can then turn into an
        /// array through SuperMatrix.GetSuperMatrixArray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFinalNormalizedSuperMatrix(object matrices)
        {
            return ((SuperMatricesOfNetwork)matrices).FinalNormalizedSuperMatrix;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSuperMatrixArray(object matrix)
        {
            return ((SuperMatrix)matrix).GetSuperMatrixArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NetworkType GetSuperMatricesStructureType(object matrices)
        {
            return ((SuperMatricesOfNetwork)matrices).NetworkStructureType;
        }

        /// <summary>
        /// Passes the network type, the array and the flag unchanged to LimitMatrixCalculator and
        /// returns its result as object. The array must be a double[][] or null, or the cast
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcLimitMatrixNewHierarchy(NetworkType type, object array, bool flag)
        {
            return LimitMatrixCalculator.CalcLimitMatrixNewHierarchy(type, (double[][])array, flag);
        }

        /// <summary>
        /// Takes the same inputs as CalcLimitMatrixNewHierarchy but calls CalcLimitMatrixSinks. The
        /// caller decides which of the two calculations to run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcLimitMatrixSinks(NetworkType type, object array, bool flag)
        {
            return LimitMatrixCalculator.CalcLimitMatrixSinks(type, (double[][])array, flag);
        }

        /// <summary>
        /// Stores the array as LimitSuperMatrix. It must be a double[][] or null, so a calculator
        /// result has to have that runtime type to be stored here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLimitSuperMatrix(object matrices, object array)
        {
            ((SuperMatricesOfNetwork)matrices).LimitSuperMatrix = (double[][])array;
        }

        /// <summary>
        /// Writes the IsHiearhcy member. This helper, SetLimitMatrixCalcMethod and SetCycleTimes
        /// each set one field of a SuperMatricesOfNetwork, and none checks the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsHierarchy(object matrices, bool isHierarchy)
        {
            ((SuperMatricesOfNetwork)matrices).IsHiearhcy = isHierarchy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLimitMatrixCalcMethod(object matrices, LimitMatrixCalcMethod method)
        {
            ((SuperMatricesOfNetwork)matrices).LimitmatrixCalcMethod = method;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCycleTimes(object matrices, int times)
        {
            ((SuperMatricesOfNetwork)matrices).CycleTimes = times;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnweightedSuperMatrix(object matrices)
        {
            return ((SuperMatricesOfNetwork)matrices).UnweightedSuperMatrix;
        }

        /// <summary>
        /// Reads Dimense from the SuperMatrix as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSuperMatrixDimension(object matrix)
        {
            return ((SuperMatrix)matrix).Dimense;
        }

        /// <summary>
        /// Passes the index unchanged to SuperMatrix.GetElementIdByIndex. The range of valid
        /// indices, and what happens outside it, are decided by that method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementIdByIndex(object matrix, int index)
        {
            return ((SuperMatrix)matrix).GetElementIdByIndex(index);
        }

        /// <summary>
        /// BeginIndex and EndIndex are read through two separate helpers, and neither checks that
        /// one is ordered against the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSubMatrixBeginIndex(object info)
        {
            return ((SubMatrixInfo)info).BeginIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSubMatrixEndIndex(object info)
        {
            return ((SubMatrixInfo)info).EndIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubMatrixClusterId(object info)
        {
            return ((SubMatrixInfo)info).ClusterId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSubMatrixInfoCount(object list)
        {
            return ((List<SubMatrixInfo>)list).Count;
        }

        /// <summary>
        /// The text is cast to string, so null is stored as null. ClusterText and ClusterIndex are
        /// set through separate calls and are not kept in step with each other here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResultClusterText(object result, object text)
        {
            ((ResultWeight)result).ClusterText = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResultClusterIndex(object result, int index)
        {
            ((ResultWeight)result).ClusterIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResultElementId(object result)
        {
            return ((ResultWeight)result).ElementId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResultClusterText(object result)
        {
            return ((ResultWeight)result).ClusterText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSuperMatricesNetworkId(object matrices)
        {
            return ((SuperMatricesOfNetwork)matrices).NetworkId;
        }

        /// <summary>
        /// Reads Weight, which is separate from WeightOfCluster; the two are read and written
        /// through different helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetResultWeight(object result)
        {
            return ((ResultWeight)result).Weight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetResultWeightCount(object list)
        {
            return ((List<ResultWeight>)list).Count;
        }

        /// <summary>
        /// ClusterType on BaseData is a plain int. SetChartClusterType writes any int without a
        /// range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetChartClusterType(object data)
        {
            return ((BaseData)data).ClusterType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetChartValue(object data)
        {
            return ((BaseData)data).Val;
        }

        /// <summary>
        /// Overwrites Val on the chart data item. GetChartValue reads back whatever was last
        /// stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartValue(object data, double value)
        {
            ((BaseData)data).Val = value;
        }

        /// <summary>
        /// Writes WeightOfCluster on the ResultWeight, leaving Weight unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResultWeightOfCluster(object result, double weight)
        {
            ((ResultWeight)result).WeightOfCluster = weight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetChartDataCount(object list)
        {
            return ((List<BaseData>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAhpResultText(object item)
        {
            return ((AhpResultItem)item).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAhpResultCount(object list)
        {
            return ((List<AhpResultItem>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAlternativeClusterCount(object list)
        {
            return ((List<AlternativeCluster>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetResultWeightOfCluster(object result)
        {
            return ((ResultWeight)result).WeightOfCluster;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetResultClusterIndex(object result)
        {
            return ((ResultWeight)result).ClusterIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChartClusterType(object data, int type)
        {
            ((BaseData)data).ClusterType = type;
        }

        /// <summary>
        /// Counts a List&lt;int&gt;. Any other list type, including a list of a different numeric
        /// type, throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetIntListCount(object list)
        {
            return ((List<int>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCtrlCriteriaFormulaInfo(object model)
        {
            return ((MainModel)model).CtrlCriteriaFormulaInfo;
        }

        /// <summary>
        /// Reads NodeText from a RelationWeight. The helpers that follow read its cluster text,
        /// weight, weight within cluster and cluster index, one member per call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelationNodeText(object relation)
        {
            return ((RelationWeight)relation).NodeText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelationClusterText(object relation)
        {
            return ((RelationWeight)relation).ClusterText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRelationWeight(object relation)
        {
            return ((RelationWeight)relation).Weight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRelationWeightOfCluster(object relation)
        {
            return ((RelationWeight)relation).WeightOfCluster;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRelationClusterIndex(object relation)
        {
            return ((RelationWeight)relation).ClusterIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetModelElementCount(object list)
        {
            return ((List<ModelElement>)list).Count;
        }


        /// <summary>
        /// Returns the diagram's Network as object. The criterion id and DiagramData of the same
        /// AnpNetworkDiagram come from two separate helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDiagramNetwork(object diagram)
        {
            return ((AnpNetworkDiagram)diagram).Network;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDiagramCriterionId(object diagram)
        {
            return ((AnpNetworkDiagram)diagram).CriterionId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNetworkDiagramData(object diagram)
        {
            return ((AnpNetworkDiagram)diagram).DiagramData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPairwiseScaleType(object model)
        {
            return ((MainModel)model).PairwiseScaleType;
        }

        /// <summary>
        /// Forwards to ResultChartCtrl.ResetChartToolStatus. What is reset is defined by that
        /// control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetChartToolStatus(object chart)
        {
            ((ResultChartCtrl)chart).ResetChartToolStatus();
        }

        /// <summary>
        /// TaskbarManager.Instance is the Windows API Code Pack singleton, so repeated calls return
        /// the same manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTaskbarManager()
        {
            return TaskbarManager.Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTaskbarProgressState(object manager, TaskbarProgressBarState state)
        {
            ((TaskbarManager)manager).SetProgressState(state);
        }

        /// <summary>
        /// The taskbar shows currentValue as a share of maximumValue; for example 3 and 12 fill a
        /// quarter of the bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTaskbarProgressValue(object manager, int currentValue, int maximumValue)
        {
            ((TaskbarManager)manager).SetProgressValue(currentValue, maximumValue);
        }

        /// <summary>
        /// Reset puts the handle in the non-signaled state, so later waits block until
        /// SetWaitHandle signals it. Both return the handle's boolean result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetWaitHandle(object handle)
        {
            return ((EventWaitHandle)handle).Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetWaitHandle(object handle)
        {
            return ((EventWaitHandle)handle).Set();
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending, and the running work must check that flag
        /// to stop. It throws InvalidOperationException when the worker does not support
        /// cancellation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelWorker(object worker)
        {
            ((BackgroundWorker)worker).CancelAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetElementRelationCount(object list)
        {
            return ((List<ElementRelation>)list).Count;
        }

        /// <summary>
        /// Writing Value supplies the content for the cell at the RowIndex and ColumnIndex that the
        /// two getters below read from the same event args.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCellValue(object args, object value)
        {
            ((CellValueEventArgs)args).Value = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCellRowIndex(object args)
        {
            return ((CellValueEventArgs)args).RowIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCellColumnIndex(object args)
        {
            return ((CellValueEventArgs)args).ColumnIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementRelationText(object relation)
        {
            return ((ElementRelation)relation).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRelationItemCount(object list)
        {
            return ((List<RelationItemOfNetwork>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelationItemText(object item)
        {
            return ((RelationItemOfNetwork)item).ItemText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelationItemClusterText(object item)
        {
            return ((RelationItemOfNetwork)item).ClusterText;
        }

        /// <summary>
        /// HeaderOrientation tells the caller whether the header being requested belongs to a row
        /// or a column. GetHeaderIndex gives its position and SetHeaderValue supplies its content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static VirtualGridOrientation GetHeaderOrientation(object args)
        {
            return ((HeaderValueEventArgs)args).HeaderOrientation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHeaderIndex(object args)
        {
            return ((HeaderValueEventArgs)args).Index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHeaderValue(object args, object value)
        {
            ((HeaderValueEventArgs)args).Value = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelationItemNetworkText(object item)
        {
            return ((RelationItemOfNetwork)item).NetworkText;
        }

        /// <summary>
        /// Fits the column at columnIndex to its content through
        /// RadVirtualGrid.FitColumnWidthToContent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FitColumnWidth(object grid, int columnIndex)
        {
            ((RadVirtualGrid)grid).FitColumnWidthToContent(columnIndex);
        }

        /// <summary>
        /// Returns the predefined WPF white brush. The Brushes members are frozen shared instances,
        /// so the same object comes back on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWhiteBrush()
        {
            return Brushes.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCornsilkBrush()
        {
            return Brushes.Cornsilk;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDecorationRowIndex(object args)
        {
            return ((CellDecorationEventArgs)args).RowIndex;
        }

        /// <summary>
        /// The brush is cast to Brush. Passing the result of GetWhiteBrush or GetCornsilkBrush
        /// therefore works, while any non-brush object throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDecorationBackground(object args, object brush)
        {
            ((CellDecorationEventArgs)args).Background = (Brush)brush;
        }

        /// <summary>
        /// The id is cast to string before it is stored. This helper and the setters that follow
        /// each fill one field of a RelationItemOfNetwork, so an item is complete only after all of
        /// its fields have been set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelationItemNetworkId(object item, object id)
        {
            ((RelationItemOfNetwork)item).NetworkId = (string)id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRelationItemNetworkId(object item)
        {
            return ((RelationItemOfNetwork)item).NetworkId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelationItemNetworkText(object item, object text)
        {
            ((RelationItemOfNetwork)item).NetworkText = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelationItemClusterId(object item, object id)
        {
            ((RelationItemOfNetwork)item).ClusterId = (string)id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelationItemClusterText(object item, object text)
        {
            ((RelationItemOfNetwork)item).ClusterText = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelationItemId(object item, object id)
        {
            ((RelationItemOfNetwork)item).ItemId = (string)id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRelationItemText(object item, object text)
        {
            ((RelationItemOfNetwork)item).ItemText = (string)text;
        }

        /// <summary>
        /// InitialColumnCount and InitialRowCount are set through separate calls. ResetVirtualGrid
        /// and PinColumnLeft act on the same RadVirtualGrid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInitialColumnCount(object grid, int count)
        {
            ((RadVirtualGrid)grid).InitialColumnCount = count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInitialRowCount(object grid, int count)
        {
            ((RadVirtualGrid)grid).InitialRowCount = count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetVirtualGrid(object grid)
        {
            ((RadVirtualGrid)grid).Reset();
        }

        /// <summary>
        /// Pins the column at columnIndex to the left edge of the grid through
        /// RadVirtualGrid.PinColumnLeft.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PinColumnLeft(object grid, int columnIndex)
        {
            ((RadVirtualGrid)grid).PinColumnLeft(columnIndex);
        }


        /// <summary>
        /// Casts to RadDiagram and returns the string DiagramXmlHelper.GetDiagramDataString
        /// produces, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDiagramDataString(object diagram)
        {
            return DiagramXmlHelper.GetDiagramDataString((RadDiagram)diagram);
        }

    }
}
