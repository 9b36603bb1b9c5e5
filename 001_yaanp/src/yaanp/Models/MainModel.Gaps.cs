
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
        /// The main window (AppWindowMain, set when the main view is attached), whose dispatcher the matrix check and
        /// the calculation hand their ends to, and which owns their dialogs.
        /// </summary>
        public System.Windows.Window MainWindow => AppWindowMain;
        /// The main window under the names the FCE import pieces read it (002 MainViewModel.17: View.Dispatcher,
        /// .11: the owner of the file dialog): the window kept in AppWindowMain.
        /// </summary>
        public System.Windows.Window View => AppWindowMain;
        public System.Windows.Window MainView => AppWindowMain;
    }
}

namespace yaanp.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using AnpLib.DataStructure;
    using AnpLib.JudgementMatrix;

    /// <summary>
    /// Names the sensitivity analysis (MainViewModel.15 and WindowSensitiveAnalysis) reads the model under: the
    /// members above hold the same data (the control tree, the judgement matrices, the model kind, the networks).
    /// </summary>
    public partial class MainModel
    {
        public AnpLib.DataStructure.AhpTree DbModelOfControlLayer => ControlTree;

        /// <summary>
        /// The control layer's elements by id; a missing id throws, as its callers expect.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, AnpLib.DataStructure.ModelElement> XmlDatabaseOfControlLayer =>
            ControlTree.GetAllNode().ToDictionary(n => n.Element.Id, n => n.Element);

        public string GetOppElement(string elementId)
        {
            return elementId;
        }

        public System.Windows.Window GetWindow()
        {
            return AppWindowMain;
        }

        /// <summary>
        /// The model kind as the sensitivity analysis asks it: a hierarchy (TO_GOAL), a network without
        /// control layer (TO_INFLUECNCE), else the model type.
        /// </summary>
        public AnpLib.Common.ProjectType GetProjectType()
        {
            if (ModelType == AnpLib.Common.ProjectType.Ahp)
                return AnpLib.Common.ProjectType.TO_GOAL;
            if (ControlTree == null && Networks != null && Networks.Count > 0)
                return AnpLib.Common.ProjectType.TO_INFLUECNCE;
            return ModelType;
        }

        public AnpLib.Common.ProjectType ProjectType => ModelType;

        public AnpLib.Common.ProjectType Type => ModelType;

        public MainModel Project => this;

        public AnpModel Model => AnpModelData;

        public static explicit operator AnpModel(MainModel model) => model.AnpModelData;

        public string Name => CurrentDocumentName;

        public List<SuperMatricesOfNetwork> AnpResultsOfMatrix => SuperMatricesOfNetworks;

        public List<string> NetworkCriteriaIds => Networks == null ? new List<string>() : Networks.Select(n => n.CtrlCriterionId).ToList();
    }
}
