using System.Collections.Generic;
using AnpLib.DataStructure;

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

        /// <summary>
        /// The goal drawn in the control layer (MainViewModel.50: the model records only the first one).
        /// </summary>
        public void AddGoal(string goalId)
        {
            GoalId = goalId;
        }

        /// <summary>
        /// A criterion drawn in the control layer joins the model's control layer (its last layer).
        /// </summary>
        public void AddCriterion(string category, string criterionId)
        {
            if (ControlLayers == null)
                ControlLayers = new List<List<CtrlNodeInfo>>();
            if (ControlLayers.Count == 0)
                ControlLayers.Add(new List<CtrlNodeInfo>());
            ControlLayers[ControlLayers.Count - 1].Add(new CtrlNodeInfo(criterionId, category));
        }

        /// <summary>
        /// A network for a new criterion, made from the network of the criterion the diagram was tagged with, or from
        /// the diagram as it stands when no network is tagged yet.
        /// </summary>
        public void CreateNetwork(string criterionId, object fromCriterionId)
        {
            string data = null;
            if (fromCriterionId != null)
            {
                foreach (var item in NetworkDiagrams)
                {
                    if (item.CriterionId == fromCriterionId.ToString())
                    {
                        data = item.DiagramData;
                        break;
                    }
                }
            }
            AddNetWorkDiagram(criterionId, data ?? DiagramMain.Save());
        }

        /// <summary>
        /// Loads the network of a criterion, made first from the network of the one the diagram was tagged with when
        /// the criterion has none yet.
        /// </summary>
        public void LoadNetwork(string criterionId, object fromCriterionId)
        {
            CreateNetwork(criterionId, fromCriterionId);
            LoadNetwork(criterionId);
        }

        /// <summary>
        /// Items dropped from the toolbox into a diagram of the model change the model.
        /// </summary>
        public void ItemsDroppedInDeiagram()
        {
            Dirty = true;
        }

        /// <summary>
        /// The function box is the toolbox's own diagram: its items are no part of the model, which stays as it is.
        /// </summary>
        public void DiagramItemsChanging()
        {
        }

        /// <summary>
        /// The main window (AppWindowMain, set when the main view is attached), whose dispatcher the matrix check and
        /// the calculation hand their ends to, and which owns their dialogs.
        /// </summary>
        public System.Windows.Window MainWindow => AppWindowMain;

        /// <summary>
        /// The main window under the names the FCE import pieces read it (002 MainViewModel.17: View.Dispatcher,
        /// .11: the owner of the file dialog): the window kept in AppWindowMain.
        /// </summary>
        public System.Windows.Window View => AppWindowMain;
        public System.Windows.Window MainView => AppWindowMain;
    

        /// <summary>
        /// The judgement matrix being entered (chosen in the matrix tree, MainViewModel.79); the status bar shows its
        /// scale (MainViewModel.48 CurrentScaleTypeText).
        /// </summary>
        public AnpLib.JudgementMatrix.JudgementMatrix CurrentJm { get; set; }
    

        /// <summary>
        /// The view (viewport) of the focused diagram and of the sub-diagram, taken when their extra content first
        /// shows (MainViewModel.49); null until then.
        /// </summary>
        public System.Windows.Rect? MDFocusDiagramClen { get; set; }
        public System.Windows.Rect? MDSubDiagramClen { get; set; }

        public void InitiallyLoadDiagramViewProperties(YaanpDiagram diagram)
        {
            MDFocusDiagramClen = diagram.Viewport;
        }

        public void LoadSubDiagramViewProperties(YaanpDiagram diagram)
        {
            MDSubDiagramClen = diagram.Viewport;
        }
    

        /// <summary>
        /// The parsed model under the name the relation grid reads it (MainViewModel.12).
        /// </summary>
        public AnpModel AnpModel => AnpModelData;
    

        /// <summary>
        /// The decision matrix over the control-layer criteria (MainViewModel.72 keeps it in step when criteria are
        /// deleted): a row of cells for each criterion, keyed by the criterion's text, with a cell for each criterion.
        /// </summary>
        public Dictionary<string, Dictionary<string, double>> OrfhMatrix { get; } = new Dictionary<string, Dictionary<string, double>>();

        /// <summary>
        /// The smallest and largest cell values of the matrix (MainViewModel.72 CalculateOrfhMatrixmaxMinCellValues).
        /// </summary>
        public double OrfhMinCellValue { get; set; }
        public double OrfhMaxCellValue { get; set; }

        /// <summary>
        /// The diagram whose criteria the matrix holds: the control layer.
        /// </summary>
        public YaanpDiagram SelectedDiagram => DiagramControlLayer;

        public void OrfhDeleteRowAndColumn(string criterion, string matrixName = null)
        {
            OrfhMatrix.Remove(criterion);
            foreach (var row in OrfhMatrix.Values)
                row.Remove(criterion);
        }

        /// <summary>
        /// Gives each criterion of the control layer its row, and each row a cell for each criterion.
        /// </summary>
        public void OrfhCriterionRowsCells(string matrixName)
        {
            var criteria = new List<string>();
            foreach (var shape in SelectedDiagram.Shapes)
            {
                if (shape is Telerik.Windows.Controls.RadDiagramShape item && item.TypeNumber == (int)GalleryPositions.CriterionControlLayer)
                    criteria.Add(item.Content?.ToString());
            }
            foreach (var criterion in criteria)
            {
                if (!OrfhMatrix.ContainsKey(criterion))
                    OrfhMatrix[criterion] = new Dictionary<string, double>();
                foreach (var other in criteria)
                {
                    if (!OrfhMatrix[criterion].ContainsKey(other))
                        OrfhMatrix[criterion][other] = 0;
                }
            }
        }

        public void OrfhResetMatrix(string matrixName, string diagramName)
        {
            OrfhMatrix.Clear();
        }

        public void RefreshOrfhMatrix()
        {
            OrfhCriterionRowsCells(null);
        }
    

        /// <summary>
        /// A string of the program's resources by its key (MainViewModel.62, the outline's texts).
        /// </summary>
        public object GetAnpResource(string key)
        {
            return System.Windows.Application.Current.Resources[key];
        }
    }
}
