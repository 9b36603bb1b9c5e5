/*
 * Backs a result view for pairwise-judgement model calculations. It holds busy and progress state
 * for a background calculation, chart palette choices, the calculated weights and matrices, and
 * two filterable lists: one of experts and one of matrices. Setting Experts or CurrentExpert
 * rebuilds the expert list and, through GenMatrixInfos, a matrix list taken from one expert's
 * control, cluster and node matrices. BindingData then wraps both lists in fresh
 * CollectionViewSource objects and attaches them to the list boxes if those are already set.
 * ModelType, IsAvgExpertWeight, AggregateAlgorithmOfGroup, AnpModelData and both list boxes are
 * read during that rebuild, so they must be set before the expert properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.GroupDecision;
using AnpLib.JudgementMatrix;
using FensaZa;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using yaanp.Annotations;
using JetBrains.Annotations;
using yaanp.Controls.Models;
using yaanp.Models;

namespace yaanp.Controls.ViewModels
{
	public partial class ResultChartCtrlViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Fields are written directly rather than through their properties, so no change
		/// notifications are raised while the object is being built. Both filter texts must be
		/// non-null before BindingData runs, because the filter callbacks call ToLower on them. An
		/// empty filter text accepts every item, since any string contains the empty string.
		/// </summary>
		public ResultChartCtrlViewModel()
		{
			_busyContentString = "     计算中...     ";
			_subBusyContentString = "     计算中...     ";
			_isSuspendButtonEnabled = true;
			_isStopButtonEnabled = true;

			_progressValueSub = 66;
			_isSubProgressBarShow = true;

			_isProgressIndicatorTextShow = true;
			_matrixFilterText = string.Empty;
			_expertFilterText = string.Empty;
			_selectedMatrixHeader = "";
			_isFractionValueInMatrix = true;

			// At this point no expert data or list boxes exist yet. BindingData therefore only
			// creates empty, unattached views, which keeps FilteredMatrices and FilteredExperts
			// non-null for the filter text setters.
			InitializePalettePresets();
			AccentColor = Office2016Palette.Palette.AccentColor;
			MainColor = Office2016Palette.Palette.MainColor;
			BindingData();
		}
		/// <summary>
		/// Raises ChartProperties on every assignment, even when the same instance is assigned
		/// again, so reassigning the same object still makes bindings re-read it.
		/// </summary>
		public ChartProp ChartProperties
		{
			get
			{
				return _chartProp;
			}
			set
			{
				_chartProp = value;
				OnPropertyChanged("ChartProperties");
			}
		}
		public ChartPalette Palette
		{
			get { return _palette; }
			set
			{
				// Reference comparison: assigning the palette that is already selected raises no
				// notification.
				if (_palette != value)
				{
					_palette = value;
					OnPropertyChanged("Palette");
				}
			}
		}

		public List<ChartPalette> Palettes
		{
			get { return _palettes; }
			set
			{
				if (_palettes != value)
				{
					_palettes = value;
					OnPropertyChanged("Palettes");
				}
			}
		}

		/// <summary>
		/// Fills the selectable palette list with twenty presets and selects Material as the
		/// default. Each call assigns a new list instance, so the Palettes setter always sees a
		/// different reference and raises its notification.
		/// </summary>
		private void InitializePalettePresets()
		{
			Palettes = new List<ChartPalette>
			{
				ChartPalettes.Material,
				ChartPalettes.Office2016,
				ChartPalettes.Green,
				ChartPalettes.VisualStudio2013,
				ChartPalettes.Office2013,
				ChartPalettes.Windows8,
				ChartPalettes.Arctic,
				ChartPalettes.Autumn,
				ChartPalettes.Cold,
				ChartPalettes.Flower,
				ChartPalettes.Forest,
				ChartPalettes.Grayscale,
				ChartPalettes.Ground,
				ChartPalettes.Lilac,
				ChartPalettes.Natural,
				ChartPalettes.Pastel,
				ChartPalettes.Rainbow,
				ChartPalettes.Spring,
				ChartPalettes.Summer,
				ChartPalettes.Warm
			};

			Palette = ChartPalettes.Material;
		}

		/// <summary>
		/// Replaced wholesale by each BindingData call, with no notification. A reference a caller
		/// keeps to an earlier instance no longer drives the list boxes.
		/// </summary>
		public CollectionViewSource FilteredMatrices
		{
			get { return _filteredMatrices; }
			set
			{
				_filteredMatrices = value;
			}
		}

		public CollectionViewSource FilteredExperts
		{
			get { return _filteredExperts; }
			set
			{
				_filteredExperts = value;
			}
		}

		/// <summary>
		/// Setting the text raises no property notification. Instead the current view is refreshed,
		/// which reruns MatrixFilter over every item. While no source has been assigned, View is
		/// null and nothing is refreshed.
		/// </summary>
		public string MatrixFilterText
		{
			get { return _matrixFilterText; }
			set
			{
				_matrixFilterText = value;
				if (FilteredMatrices.View != null)
				{
					FilteredMatrices.View.Refresh();
				}
			}
		}

		/// <summary>
		/// Works like MatrixFilterText but reruns ExpertFilter over the expert view.
		/// </summary>
		public string ExpertFilterText
		{
			get { return _expertFilterText; }
			set
			{
				_expertFilterText = value;
				if (FilteredExperts.View != null)
				{
					FilteredExperts.View.Refresh();
				}
			}
		}

		/// <summary>
		/// Groups the matrix view by each entry's NetworkName, so control-layer entries and each
		/// network's entries appear under separate headers. Clearing first keeps repeated calls
		/// from stacking duplicate group levels.
		/// </summary>
		private void GroupData()
		{
			FilteredMatrices.GroupDescriptions.Clear();
			FilteredMatrices.GroupDescriptions.Add(new PropertyGroupDescription("NetworkName"));
		}

		/// <summary>
		/// Filter event handler that forwards each item to the item-level overload and stores its
		/// verdict in Accepted.
		/// </summary>
		private void MatrixFilter(object sender, FilterEventArgs e)
		{
			e.Accepted = MatrixFilter(e.Item);
		}

		/// <summary>
		/// Case-insensitive substring match on NodeName. For example, filter text "CRI" matches a
		/// node named "Criterion A", because both sides are lowered to "cri" and "criterion a".
		/// Items that are not MatrixInfo are rejected.
		/// </summary>
		private bool MatrixFilter(object item)
		{
			var t = item as MatrixInfo;
			return t != null && t.NodeName.ToLower().Contains(MatrixFilterText.ToLower());
		}

		private void ExpertFilter(object sender, FilterEventArgs e)
		{
			e.Accepted = ExpertFilter(e.Item);
		}

		/// <summary>
		/// Same rule as MatrixFilter, applied to the expert's Name.
		/// </summary>
		private bool ExpertFilter(object item)
		{
			var t = item as ExpertInfo;
			return t != null && t.Name.ToLower().Contains(ExpertFilterText.ToLower());
		}

		/// <summary>
		/// Creates new view sources on every call rather than updating the old ones, so the filter
		/// handlers and grouping are attached to fresh objects each time. Source is assigned only
		/// when the backing collection exists. A view source left without a source has a null View,
		/// which the filter text setters guard against.
		/// </summary>
		private void BindingData()
		{
			FilteredMatrices = new CollectionViewSource();
			FilteredMatrices.Filter += MatrixFilter;
			if (_matrixInfos != null)
			{
				FilteredMatrices.Source = _matrixInfos;
			}
			// A list box is bound only if it was assigned before this call. Setting MatrixListBox
			// or ExpertListBox later does not rebind anything, so attaching them takes the next
			// Experts or CurrentExpert assignment.
			if (MatrixListBox != null)
			{
				MatrixListBox.ItemsSource = FilteredMatrices.View;
				// Grouping is applied after ItemsSource is set and only to the matrix list; the
				// expert list stays flat.
				GroupData();
			}

			FilteredExperts = new CollectionViewSource();
			FilteredExperts.Filter += ExpertFilter;
			if (_expertInfos != null)
			{
				FilteredExperts.Source = _expertInfos;
			}
			if (ExpertListBox != null)
			{
				ExpertListBox.ItemsSource = FilteredExperts.View;
			}
		}

		/// <summary>
		/// Builds one list entry per judgement matrix of the given expert, in three passes: control
		/// matrices, then each network's cluster matrices, then each network's node matrices. The
		/// result keeps that order. Names are found by looking up ids in AnpModelData. When that
		/// model is null, every matrix is passed over and the returned collection is empty.
		/// </summary>
		private ObservableCollection<MatrixInfo> GenMatrixInfos(Expert expert)
        {
            var aa = new ObservableCollection<MatrixInfo>();
            foreach (var matrix in expert.Matrices.ControlMatrices)
            {
                // Any exception while reading one matrix, such as a failed id lookup, is caught
                // and ignored. Only that matrix is left out, and the loop continues with the next
                // one.
                try
                {
                    // Matrices with a single lower element produce no entry; the same check is
                    // repeated in the other two passes.
                    if (matrix.LowerElementsId.Count == 1)
                    {
                        continue;
                    }
                    if (_anpModelData != null)
                    {
                        var nodeName = _anpModelData.GetElementById(matrix.UpperElementId).MainText;
                        var clusterName = matrix.OwnerClusterId != null
                            ? _anpModelData.GetElementById(matrix.OwnerClusterId).MainText
                            : "";
                        // Control matrices take their network label from the project type. 独立网络
                        // projects use the IndependentNetworkName resource; every other type uses
                        // the ControlLayerName resource.
                        var networkName = ModelType == ProjectType.独立网络 ? System.Windows.Application.Current.Resources["IndependentNetworkName"].ToString() : System.Windows.Application.Current.Resources["ControlLayerName"].ToString();
                        // LowerElementIds stays null for control and cluster entries; only
                        // node-matrix entries carry their lower element ids.
                        var mInfo = new MatrixInfo()
                        {
                            NodeName = nodeName,
                            ClusterName = clusterName,
                            NetworkName = networkName,
                            NodeId = matrix.UpperElementId,
                            ClusterId = matrix.OwnerClusterId,
                            NetworkId = matrix.NetworkId,
                            LowerElementIds = null
                        };
                        aa.Add(mInfo);
                    }
                }
                catch (Exception)
                {
                }
            }
            foreach (JudgementMatricesOfANetwork mls in expert.Matrices.NetworkClusterMatrices)
            {
                foreach (var matrix in mls.Matrices)
                {
                    try
                    {
                        if (matrix.LowerElementsId.Count == 1)
                        {
                            continue;
                        }
                        if (_anpModelData != null)
                        {
                            var nodeName = _anpModelData.GetElementById(matrix.UpperElementId).MainText;
                            // Unlike the control and node passes, a cluster matrix without an
                            // owning cluster is labelled with the IndependentNetworkName resource
                            // instead of an empty cluster name.
                            var clusterName = matrix.OwnerClusterId != null
                                ? _anpModelData.GetElementById(matrix.OwnerClusterId).MainText
                                : System.Windows.Application.Current.Resources["IndependentNetworkName"].ToString();
                            // A missing network id, or one equal to the default control criterion
                            // id or the default goal id, is shown under the ControlLayerName
                            // resource. Any other id is resolved to that network element's text.
                            var networkName = matrix.NetworkId != null
                                ? (matrix.NetworkId.Equals(AnpLib.Const.DefaultControlCriterionId) || matrix.NetworkId.Equals(AnpLib.Const.DefaultGoalId) ? System.Windows.Application.Current.Resources["ControlLayerName"].ToString() : _anpModelData.GetElementById(matrix.NetworkId).MainText)
                                : System.Windows.Application.Current.Resources["ControlLayerName"].ToString();
                            var mInfo = new MatrixInfo()
                            {
                                NodeName = nodeName,
                                ClusterName = clusterName,
                                NetworkName = networkName,
                                NodeId = matrix.UpperElementId,
                                ClusterId = matrix.OwnerClusterId,
                                NetworkId = matrix.NetworkId,
                                LowerElementIds = null
                            };
                            aa.Add(mInfo);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            foreach (JudgementMatricesOfANetwork mls in expert.Matrices.NetworkNodeMatrices)
            {
                foreach (var matrix in mls.Matrices)
                {
                    if (matrix.LowerElementsId.Count == 1)
                    {
                        continue;
                    }
                    try
                    {
                        if (_anpModelData != null)
                        {
                            var nodeName = _anpModelData.GetElementById(matrix.UpperElementId).MainText;
                            var clusterName = matrix.OwnerClusterId != null
                                ? _anpModelData.GetElementById(matrix.OwnerClusterId).MainText
                                : "";
                            var networkName = matrix.NetworkId != null
                                ? (matrix.NetworkId.Equals(AnpLib.Const.DefaultControlCriterionId) || matrix.NetworkId.Equals(AnpLib.Const.DefaultGoalId) ? System.Windows.Application.Current.Resources["ControlLayerName"].ToString() : _anpModelData.GetElementById(matrix.NetworkId).MainText)
                                : System.Windows.Application.Current.Resources["ControlLayerName"].ToString();
                            // The lower element ids are copied into a new list, so later changes
                            // to the matrix's own id collection do not alter this entry.
                            var lowerElements = new List<string>();
                            foreach (var id in matrix.LowerElementsId)
                            {
                                lowerElements.Add(id);
                            }
                            var mInfo = new MatrixInfo()
                            {
                                NodeName = nodeName,
                                ClusterName = clusterName,
                                NetworkName = networkName,
                                NodeId = matrix.UpperElementId,
                                ClusterId = matrix.OwnerClusterId,
                                NetworkId = matrix.NetworkId,
                                LowerElementIds = lowerElements
                            };
                            aa.Add(mInfo);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return aa;
        }

        #region Notify Caller About Changes

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

		private bool _isBusy;
		private bool _isProgressIndicatorTextShow;
		private bool _isIndeterminate;
		private int _progressValue;
		private Brush _accentBrushMain;
		private string _busyContentString;
		private bool _isSubProgressBarShow;
		private bool _isSubProgressIndeterminate;
		private int _progressValueSub;
		private string _subBusyContentString;
		private bool _isSuspendButtonEnabled;
		private bool _isCalcThreadSuspended;
		private string _suspendOrResume;
		private bool _isStopButtonEnabled;
		private RadListBox _matrixListBox;
		private RadListBox _expertListBox;
		private PairwiseScale _pairwiseScaleType;
		private bool _isGroup;
		private ProjectType _modelType;
		private bool _isAvgExpertWeight;
		private AggregateAlgorithm _aggregateAlgorithmOfGroup;

		public bool IsBusy
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				return _isBusy;
			}
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
                // Raises IsBusy only when the value actually changes. IsProgressIndicatorTextShow
                // follows the same rule, while most other setters in this class notify on every
                // assignment.
                if (value.Equals(_isBusy))
                {
                    return;
                }
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
		}

		public bool IsProgressIndicatorTextShow
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				return _isProgressIndicatorTextShow;
			}
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				if (value == _isProgressIndicatorTextShow)
				{
					return;
				}
				_isProgressIndicatorTextShow = value;
				OnPropertyChanged("IsProgressIndicatorTextShow");
			}
		}

		public bool IsIndeterminate
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isIndeterminate; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{				
				_isIndeterminate = value;
				OnPropertyChanged("IsIndeterminate");
			}
		}

		public int ProgressValue
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _progressValue; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{				
					_progressValue = value;
					OnPropertyChanged("ProgressValue");				
			}
		}

		public Brush AccentBrushMain
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				// Each read builds a new SolidColorBrush from the current Office2016 accent colour
				// and overwrites the backing field. A brush assigned through the setter is
				// therefore replaced on the next read; the setter's effective role is to raise the
				// notification that makes bindings read again.
				var tempColor = Office2016Palette.Palette.AccentColor;
				_accentBrushMain = new SolidColorBrush(tempColor);
				return _accentBrushMain;
			}
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_accentBrushMain = value;
				OnPropertyChanged("AccentBrushMain");
			}
		}

		public string BusyContentString
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _busyContentString; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_busyContentString = value;
				OnPropertyChanged("BusyContentString");
			}
		}
		
		public bool IsSubProgressBarShow
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isSubProgressBarShow; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_isSubProgressBarShow = value;
				OnPropertyChanged("IsSubProgressBarShow");
			}
		}
		public bool IsSubProgressIndeterminate
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isSubProgressIndeterminate; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_isSubProgressIndeterminate = value;
				OnPropertyChanged("IsSubProgressIndeterminate");
			}
		}
		public int ProgressValueSub
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _progressValueSub; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_progressValueSub = value;
				OnPropertyChanged("ProgressValueSub");
			}
		}

		
		public string SubBusyContentString
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _subBusyContentString; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_subBusyContentString = value;
				OnPropertyChanged("SubBusyContentString");
			}
		}

		public bool IsSuspendButtonEnabled
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isSuspendButtonEnabled; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				
				_isSuspendButtonEnabled = value;
				OnPropertyChanged("IsSuspendButtonEnabled");
			}
		}

		

		public bool IsCalcThreadSuspended
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isCalcThreadSuspended; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				// The stop button is enabled exactly when the calculation is not suspended.
				// SuspendOrResume is raised as well because its getter derives its text from this
				// flag.
				_isCalcThreadSuspended = value;
                if(value)
                {
                    IsStopButtonEnabled = false;
                }
                else
                {
                    IsStopButtonEnabled = true;
                }
				OnPropertyChanged("IsCalcThreadSuspended");
				OnPropertyChanged("SuspendOrResume");
			}
		}

		public string SuspendOrResume
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				// The label is recomputed on every read from the ResumeThreadMsg or
				// SuspendThreadMsg resource, depending on the suspended flag. A value stored
				// through the setter is overwritten on the next read.
				_suspendOrResume = _isCalcThreadSuspended ? System.Windows.Application.Current.Resources["ResumeThreadMsg"].ToString() : System.Windows.Application.Current.Resources["SuspendThreadMsg"].ToString();
				return _suspendOrResume;
			}
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_suspendOrResume = value;
				OnPropertyChanged("SuspendOrResume");
			}
		}

		public bool IsStopButtonEnabled
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isStopButtonEnabled; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_isStopButtonEnabled = value;
				OnPropertyChanged("IsStopButtonEnabled");
			}
		}

		/// <summary>
		/// Storing the list box raises no notification and does not bind it; BindingData binds it
		/// on its next run.
		/// </summary>
		public RadListBox MatrixListBox
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _matrixListBox; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_matrixListBox = value;

			}
		}

		public RadListBox ExpertListBox
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _expertListBox; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_expertListBox = value;

			}
		}

		/// <summary>
		/// PairwiseScaleType, IsGroup, ModelType, IsAvgExpertWeight and AggregateAlgorithmOfGroup
		/// raise no change notification. ModelType is read by GenMatrixInfos, and IsAvgExpertWeight
		/// and AggregateAlgorithmOfGroup by the Experts setter. They only affect lists built after
		/// they are set.
		/// </summary>
		public PairwiseScale PairwiseScaleType
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _pairwiseScaleType; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_pairwiseScaleType = value;
			}
		}

		public bool IsGroup
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isGroup; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_isGroup = value;
			}
		}

		public ProjectType ModelType
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _modelType; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_modelType = value;
			}
		}


		public bool IsAvgExpertWeight
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isAvgExpertWeight; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_isAvgExpertWeight = value;
			}
		}
		
		public AggregateAlgorithm AggregateAlgorithmOfGroup
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _aggregateAlgorithmOfGroup; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_aggregateAlgorithmOfGroup = value;
			}
		}

		#endregion

		/// <summary>
		/// Public field behind ResultListCtrlVm; writing it directly skips the notification the
		/// property raises.
		/// </summary>
		public ResultListCtrlViewModel _resultListCtrlVm;

		public ResultListCtrlViewModel ResultListCtrlVm
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _resultListCtrlVm; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_resultListCtrlVm = value;
				OnPropertyChanged("ResultListCtrlVm");
			}
		}

		/// <summary>
		/// Starts as Material, the same preset InitializePalettePresets selects.
		/// </summary>
		private ChartPalette _palette = ChartPalettes.Material;
		private List<ChartPalette> _palettes;
		private List<BaseData> _alternativesWeightResult;
		/// <summary>
		/// 备选方案的权重
		/// </summary>
		public List<BaseData> AlternativesWeightResult
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _alternativesWeightResult; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_alternativesWeightResult = value;
				OnPropertyChanged("AlternativesWeightResult");
			}
		}

		/// <summary>
		/// Created at construction, so ChartProperties is non-null until a caller assigns something
		/// else.
		/// </summary>
		ChartProp _chartProp = new ChartProp();

		private bool _showGroupConsistentButton;
		public bool ShowGroupConsistentButton
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _showGroupConsistentButton; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_showGroupConsistentButton = value;
				OnPropertyChanged("ShowGroupConsistentButton");
			}
		}

		private bool _showWeightOfClusterColumn;
		public bool ShowWeightOfClusterColumn
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _showWeightOfClusterColumn; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_showWeightOfClusterColumn = value;
				OnPropertyChanged("ShowWeightOfClusterColumn");
			}
		}
		private Color _accentColor;

		public Color AccentColor
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _accentColor; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_accentColor = value;
				OnPropertyChanged("AccentColor");
			}
		}

		private Color _mainColor;

		public Color MainColor
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _mainColor; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_mainColor = value;
				OnPropertyChanged("MainColor");
			}
		}

		private string _selectedMatrixHeader;
		public string SelectedMatrixHeader
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _selectedMatrixHeader; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_selectedMatrixHeader = value;
				OnPropertyChanged("SelectedMatrixHeader");
			}
		}

		private bool _isFractionValueInMatrix;
		public bool IsFractionValueInMatrix
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _isFractionValueInMatrix; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{

				_isFractionValueInMatrix = value;
				OnPropertyChanged("IsFractionValueInMatrix");
			}
		}

		/// <summary>
		/// Replaced rather than cleared by the expert setters. MatrixInfos raises no notification
		/// of its own, so the list boxes see new entries through the views BindingData creates.
		/// </summary>
		private ObservableCollection<MatrixInfo> _matrixInfos; 

		public ObservableCollection<MatrixInfo> MatrixInfos
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _matrixInfos; }
		}

		/// <summary>
		/// ExpertInfos has no setter; the expert setters replace this field and then raise
		/// ExpertInfos.
		/// </summary>
		private ObservableCollection<ExpertInfo> _expertInfos;

		public ObservableCollection<ExpertInfo> ExpertInfos
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _expertInfos; }
		}

		/// <summary>
		/// Must be assigned before Experts or CurrentExpert. GenMatrixInfos resolves every element
		/// name through it and yields no entries when it is null.
		/// </summary>
		private AnpModel _anpModelData;
		/// <summary>
		/// YAANP模型数据，混合结构、控制层和元素数据
		/// </summary>
		public AnpModel AnpModelData
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _anpModelData; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_anpModelData = value;
				OnPropertyChanged("AnpModelData");
			}
		}
		
		private List<BaseData> _weightsResultOfMatrix;

        /// <summary>
		/// 效益/成本/机会/风险等评估结果
		/// </summary>
		public List<BaseData> WeightsResultOfMatrix
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _weightsResultOfMatrix; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_weightsResultOfMatrix = value;
				OnPropertyChanged("WeightsResultOfMatrix");
			}
		}
		private List<JudgementMatrix4Calc> _resultMatrices;
		/// <summary>
		/// 专家、群体评估矩阵计算结果类列表
		/// </summary>
		public List<JudgementMatrix4Calc> ResultMatrices
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _resultMatrices; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_resultMatrices = value;
				OnPropertyChanged("ResultMatrices");
			}
		}

		private List<AhpResultItem> _finalResultsOfAhp;
		/// <summary>
		/// 各个专家（群体）AHP备选方案的权重结果列表
		/// </summary>
		public List<AhpResultItem> FinalResultsOfAhp
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _finalResultsOfAhp; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_finalResultsOfAhp = value;
				OnPropertyChanged("FinalResultsOfAhp");
			}
		}

		private List<IdTextPair> _idAndWeightPairsOfAhpMatrices;
		/// <summary>
		/// 各个专家（群体）AHP判断矩阵的权重结果列表
		/// </summary>
		public List<IdTextPair> IdAndWeightPairsOfAhpMatrices
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _idAndWeightPairsOfAhpMatrices; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_idAndWeightPairsOfAhpMatrices = value;
				OnPropertyChanged("IdAndWeightPairsOfAhpMatrices");
			}
		}

		/// <summary>
		/// 用户选择不同的专家时设置
		/// </summary>
		private Expert _currentExpert;
		/// <summary>
		/// 当前选择的专家（小组）
		/// </summary>
		public Expert CurrentExpert
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _currentExpert; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_currentExpert = value;
				// Assigning null only stores the null; the existing lists stay as they were. No
				// CurrentExpert notification is raised in either case.
				if (_currentExpert != null)
				{
					// A non-null expert replaces the expert list with that single expert, whose
					// third ExpertInfo argument is empty. The matrix list is then rebuilt from
					// that expert's matrices.
					_expertInfos = new ObservableCollection<ExpertInfo>();
					var iii = new ExpertInfo(_currentExpert.Id, _currentExpert.Name, "");
					_expertInfos.Add(iii);
					_matrixInfos = GenMatrixInfos(_currentExpert);
					BindingData();
					OnPropertyChanged("ExpertInfos");
				}
			}
		}

		private List<Expert> _experts;
		/// <summary>
		/// 专家（小组）：含判断矩阵和专家权重结果。
		/// </summary>
		public List<Expert> Experts
		{
			get { return _experts; }
			set
			{
				_experts = value;
				// When the list is null or empty, the previous expert and matrix lists are kept.
				// BindingData still rebuilds the views around them, and ExpertInfos is raised.
				if (_experts != null && _experts.Count > 0)
				{
					_expertInfos = new ObservableCollection<ExpertInfo>();
					if (_experts.Count > 0)
					{
						string aggrString;
						// Both 整数化聚合 and 无权重专家判断 use the IntegerAggregator label; every other
						// algorithm uses WeightedAggregator.
						if (AggregateAlgorithmOfGroup == AggregateAlgorithm.整数化聚合 || AggregateAlgorithmOfGroup == AggregateAlgorithm.无权重专家判断)
						{
							aggrString = System.Windows.Application.Current.Resources["IntegerAggregator"].ToString();
						}
						else
						{
							aggrString = System.Windows.Application.Current.Resources["WeightedAggregator"].ToString();
						}
						var groupAggregatorText = System.Windows.Application.Current.Resources["Aggregator"].ToString();
						// Word order depends on the thread culture. For zh-cn or zh-sg, the
						// aggregator kind comes first and the two labels are joined with no space.
						// For any other culture, the Aggregator label comes first, followed by a
						// space. The culture name is trimmed and lowered, so "zh-CN" also matches.
						var curCulture = System.Threading.Thread.CurrentThread.CurrentCulture.Name.Trim().ToLower();
						string actText;
						if(curCulture.Equals("zh-cn") || curCulture.Equals("zh-sg"))
						{
							actText = aggrString + groupAggregatorText;
						}
						else
						{							
							actText = groupAggregatorText + " " + aggrString;
						}
						const string tempDis = "";
						// The group aggregate entry is placed first in the expert list, ahead of
						// the individual experts, and carries an empty third value.
						var iii = new ExpertInfo("00000000000000000000", actText, tempDis);
						_expertInfos.Add(iii);
					}
					// Only enabled experts are counted and listed. With IsAvgExpertWeight set and
					// 4 enabled experts, each gets 1.0 / 4 = 0.25, shown as "0.250". If none are
					// enabled, the division gives infinity, but no entry then uses it.
					var num = 0;
					foreach (var t in _experts)
					{
						if (t.Enabled)
						{
							num += 1;
						}
					}
					var t2 = 0.0;
					if (IsAvgExpertWeight)
					{
						t2 = 1.0 / num;
					}
					foreach (var t in _experts)
					{
						if (t.Enabled)
						{
							ExpertInfo iii2;
							if (IsAvgExpertWeight)
							{
								iii2 = new ExpertInfo(t.Id, t.Name, t2.ToString("f3"));
							}
							else
							{
								// Otherwise each expert's own Weight is formatted to three
								// decimals with the current culture, so 0.12345 becomes "0.123".
								iii2 = new ExpertInfo(t.Id, t.Name, t.Weight.ToString("f3"));
							}
							_expertInfos.Add(iii2);
						}
					}
					// The matrix list is built from the first expert in the list, whether or not
					// that expert is enabled.
					_matrixInfos = GenMatrixInfos(_experts[0]);
				}
				
				BindingData();
				OnPropertyChanged("ExpertInfos");
			}
		}

		private List<PreprocessedJudgment> _matricesProcessed;
		/// <summary>
		/// 经过数据预处理后的结果列表。
		/// </summary>
		public List<PreprocessedJudgment> MatricesProcessed
		{
			get { return _matricesProcessed; }
			set
			{

				_matricesProcessed = value;
				OnPropertyChanged("MatricesProcessed");
			}
		}

		private List<SuperMatricesOfNetwork> _superMatricesOfNetworks;
		/// <summary>
		/// 超矩阵
		/// </summary>
		public List<SuperMatricesOfNetwork> SuperMatricesOfNetworks
		{
			get { return _superMatricesOfNetworks; }
			set
			{
				_superMatricesOfNetworks = value;
				OnPropertyChanged("SuperMatricesOfNetworks");
			}
		}

		private List<ElementRelation> _relations;
		/// <summary>
		/// 矩阵关系
		/// </summary>
		public List<ElementRelation> Relations
		{
			get { return _relations; }
			set
			{
				_relations = value;
				OnPropertyChanged("Relations");
			}
		}

		private CtrlCriteriaIntegerFormula _formula;
		/// <summary>
		/// 计算公式
		/// </summary>
		public CtrlCriteriaIntegerFormula Formula
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _formula; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_formula = value;
				OnPropertyChanged("Formula");
			}
		}

		private List<RelationWeight> _integratedWeights;
		/// <summary>
		/// 整体结构：方案-子准则，子准则-准则等
		/// </summary>
		public List<RelationWeight> IntegratedWeights
		{
			get { return _integratedWeights; }
			set
			{
				_integratedWeights = value;
				OnPropertyChanged("IntegratedWeights");
			}
		}

		private string _ctrlDiagramData;
		public string CtrlDiagramData
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return _ctrlDiagramData; }
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				_ctrlDiagramData = value;
				OnPropertyChanged("CtrlDiagramData");
			}
		}

		private List<IdTextPair> _networkDiagramData;
		/// <summary>
		/// 一般适用于独立网络结构。
		/// </summary>
		public List<IdTextPair> NetworkDiagramData
		{
			get { return _networkDiagramData; }
			set
			{
				_networkDiagramData = value;
				OnPropertyChanged("NetworkDiagramData");
			}
		}

		/// <summary>
		/// Both view sources start null; the constructor's BindingData call makes them non-null
		/// before any filter text can be set.
		/// </summary>
		private CollectionViewSource _filteredMatrices;

		private CollectionViewSource _filteredExperts;

		private string _matrixFilterText;
		private string _expertFilterText;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler == null)
			{
				return;
			}
			handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
