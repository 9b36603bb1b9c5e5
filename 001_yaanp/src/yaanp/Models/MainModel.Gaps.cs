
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
