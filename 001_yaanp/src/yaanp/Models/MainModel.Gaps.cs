
namespace yaanp.Models
{
    /// <summary>
    /// Members of MainModel that the MainViewModel pieces .31-.60 call and the first commit declares nowhere,
    /// written from their callers.
    /// </summary>
    public partial class MainModel
    {
        /// <summary>
        /// Sets the status bar's left text key (MainViewModel.55: "InfoCopied", "InfoSized" …); the view model
        /// then looks the key up (ApplyChangeToLeftTextOfStatusBar).
        /// </summary>
        public void SetCurrentStatusText(string textKey)
        {
            StatusLeftText = textKey;
        }

        /// <summary>
        /// Window position values MainViewModel.34 (SetOtherRunEnv) stores on the licensed and free paths.
        /// </summary>
        public int MainWindowX { get; set; }
        public int MainWindowY { get; set; }
        public int RectWindowX { get; set; }
        public int RectWindowY { get; set; }

        /// <summary>
        /// Members of MainModel that the MainViewModel pieces .61-.89 call and the first commit declares nowhere,
        /// written from their callers.
        /// </summary>
        private static MainModel _instance;

        /// <summary>
        /// The shared model as MainViewModel.87 reads it (MainModel.Instance: the constructor's licence check and the
        /// MainModel property): the model made last, which is the one SetOtherRunEnv gives the view model.
        /// </summary>
        public static MainModel Instance => _instance ?? (_instance = new MainModel());

        /// <summary>
        /// The network name shown for the model; MainViewModel.87's constructor clears it on the licensed path.
        /// </summary>
        public string DisplayNetName { get; set; }

        /// <summary>
        /// The network diagram of the criterion that the main diagram shows (its Tag, as LoadNetwork sets it);
        /// null when none is shown. The model check (MainViewModel.75) reads it.
        /// </summary>
        public Common.Anp.AnpNetworkDiagram CurrentSelectedNetworkDiagram =>
            DiagramMain?.Tag == null || NetworkDiagrams == null ? null
                : NetworkDiagrams.Find(d => d.CriterionId == DiagramMain.Tag.ToString());

        /// <summary>
        /// The model's judgement matrices as MainViewModel.23 and the sensitivity analysis read them: those with data.
        /// </summary>
        public AnpLib.JudgementMatrix.JudgementMatrices JudgementMatrices
        {
            get { return JudgementMatricesData; }
            set { JudgementMatricesData = value; }
        }

        /// <summary>
        /// The pairwise scale of the model (MainViewModel.24 takes reciprocals on it).
        /// </summary>
        public AnpLib.JudgementMatrix.PairwiseScale Scale => PairwiseScaleType;

        /// <summary>
        /// Handed on from the generated matrices (MainViewModel.23); nothing reads it.
        /// </summary>
        public string TmpElementId { get; set; }

        /// <summary>
        /// The main window (AppWindowMain, set when the main view is attached), whose dispatcher the matrix check and
        /// the calculation hand their ends to, and which owns their dialogs.
        /// </summary>
        public System.Windows.Window MainWindow => AppWindowMain;

        /// <summary>
        /// The ANP model (networks, control layer) under the name the calculation and its results read it by.
        /// </summary>
        public AnpLib.DataStructure.AnpModel AnpModel => AnpModelData;

        /// <summary>
        /// The pairwise comparison scale the results show the judgements in.
        /// </summary>
        public AnpLib.JudgementMatrix.PairwiseScale CmparisonScaleType => PairwiseScaleType;

        /// <summary>
        /// The integration formula of the control criteria that the results apply.
        /// </summary>
        public AnpLib.DataStructures.CtrlCriteriaIntegerFormula HashCtrlParam => CtrlCriteriaFormulaInfo;

        /// <summary>
        /// The control layer's diagram data, which the results' weight distribution draws the control layer from.
        /// </summary>
        public object AggregateType => DiagramControlLayer?.Save();

        /// <summary>
        /// The text of each control criterion by its id, for the networks the criteria hold.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> DictElementAndNtwNameById
        {
            get
            {
                var dict = new System.Collections.Generic.Dictionary<string, string>();
                if (NetworkDiagrams == null || AnpModelData == null) return dict;
                foreach (var diagram in NetworkDiagrams)
                {
                    if (diagram.CriterionId == null || dict.ContainsKey(diagram.CriterionId)) continue;
                    var element = AnpModelData.GetElementById(diagram.CriterionId);
                    if (element != null) dict.Add(diagram.CriterionId, element.MainText);
                }
                return dict;
            }
        }

        private AppSettings _settings;

        /// <summary>
        /// The program's settings as the result list reads them.
        /// </summary>
        public AppSettings Settings => _settings ?? (_settings = new AppSettings());

        /// <summary>
        /// The main window under the names the FCE import pieces read it (002 MainViewModel.17: View.Dispatcher,
        /// .11: the owner of the file dialog): the window kept in AppWindowMain.
        /// </summary>
        public System.Windows.Window View => AppWindowMain;
        public System.Windows.Window MainView => AppWindowMain;

        /// <summary>
        /// The window whose dispatcher the calculation reports its progress through (the main window).
        /// </summary>
        public System.Windows.Window AnpSummary => AppWindowMain;

        /// <summary>
        /// The dispatcher of the main window, which the calculation's preprocessing hands its end to.
        /// </summary>
        public System.Windows.Threading.Dispatcher MainUiDispatcher => AppWindowMain?.Dispatcher;

        public AnpLib.Common.ProjectType ProjectType => ModelType;

        /// <summary>
        /// The model's data as the calculation reads it: the model's judgement matrices.
        /// </summary>
        public MainModel ModelData => this;

        /// <summary>
        /// The control layer's tree, which the AHP calculation walks.
        /// </summary>
        public AnpLib.DataStructure.AhpTree AhpTree => ControlTree;

        public AnpLib.DataStructures.CtrlCriteriaIntegerFormula CtrlCriteriaIntegerFormula => CtrlCriteriaFormulaInfo;
    }
}
