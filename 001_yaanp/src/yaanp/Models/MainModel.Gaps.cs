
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
        /// The shared model as MainViewModel.87 reads it (MainModel.Instance: its constructor and MainModel property);
        /// made on first use.
        /// </summary>
        public static MainModel Instance => _instance ?? (_instance = new MainModel());

        /// <summary>
        /// The network name shown for the model; MainViewModel.87's constructor clears it on the licensed path.
        /// </summary>
        public string DisplayNetName { get; set; }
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

        public JudgementMatrices JudgementMatrices => JudgementMatricesData;

        public AnpModel Model => AnpModelData;

        public static explicit operator AnpModel(MainModel model) => model.AnpModelData;

        public string Name => CurrentDocumentName;

        public List<SuperMatricesOfNetwork> AnpResultsOfMatrix => SuperMatricesOfNetworks;

        public List<string> NetworkCriteriaIds => Networks == null ? new List<string>() : Networks.Select(n => n.CtrlCriterionId).ToList();
    }
}
