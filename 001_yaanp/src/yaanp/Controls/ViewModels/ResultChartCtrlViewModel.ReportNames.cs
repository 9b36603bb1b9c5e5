using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;

namespace yaanp.Controls.ViewModels
{
	/// <summary>
	/// Members the result chart's pieces (the full-data report, the matrix view, the export worker) read
	/// under other names: they hand on to the data RebindData gives this view model.
	/// </summary>
	public partial class ResultChartCtrlViewModel
	{
		private bool _isAggregatedExpertShown;

		/// <summary>
		/// The document name without its extension (ResultChartCtrl.SetProjectName); the report's title.
		/// </summary>
		public string ProjectName { get; set; }

		/// <summary>
		/// The calculated model, named after the document.
		/// </summary>
		public AnpModel Model
		{
			get
			{
				if (AnpModelData != null)
					AnpModelData.Name = ProjectName;
				return AnpModelData;
			}
		}

		public AnpModel GetAnpModel() => Model;

		public Project Project => new Project(AnpModelData);

		/// <summary>
		/// The matrix view reads element names through the main view model's model; here that is the same model.
		/// </summary>
		public ResultChartCtrlViewModel MainViewModel => this;

		public AnpModel Anp => AnpModelData;

		public ProjectType ProjType => ModelType;

		public ProjectType ProjectType => ModelType;

		public bool IsGroupDecision => IsGroup;

		public Expert Expert => CurrentExpert;

		public CtrlCriteriaIntegerFormula CtrlCriteriaIntegerFormula => Formula;

		/// <summary>
		/// The control layer's diagram as saved text, drawn into the report.
		/// </summary>
		public string ModelDiagramImage => CtrlDiagramData;

		public string BenefitCriteriaNetworkDiagramData => CtrlDiagramData;

		public DisplayAsNumberOrFraction DisplayAsNumberOrFraction =>
			IsFractionValueInMatrix ? DisplayAsNumberOrFraction.AsFraction : DisplayAsNumberOrFraction.AsNumber;

		/// <summary>
		/// Whether the matrix view shows the group's aggregated judgements (ResultChartCtrl.9).
		/// </summary>
		public bool IsAggregatedExpertShown
		{
			get { return _isAggregatedExpertShown; }
			set
			{
				_isAggregatedExpertShown = value;
				OnPropertyChanged("IsAggregatedExpertShown");
			}
		}

		public bool FromAggregateResult => IsAggregatedExpertShown;

		// The report worker's progress as the export pieces set it: the busy text and the
		// indeterminate bar of this view model.
		public string BusyInfo { get => BusyContentString; set => BusyContentString = value; }

		public string IndicatorText { get => BusyContentString; set => BusyContentString = value; }

		public bool IsProgressIndeterminate { get => IsIndeterminate; set => IsIndeterminate = value; }

		public bool ProgressBarIsIndeterminate { get => IsIndeterminate; set => IsIndeterminate = value; }

		public bool IsProgressBarVisible { get; set; }

		public bool CanExport { get; set; } = true;

		public bool HasExportedFile { get; set; }

		public bool HasProgressStarted { get; set; }

		public bool IsMessageMenuBtnEnables { get; set; } = true;

		public bool IsStartBtnEnables { get; set; } = true;
	}
}
