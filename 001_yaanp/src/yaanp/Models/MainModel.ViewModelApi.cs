using System.Linq;
using System.IO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using Common;
using Common.Anp;
using Common.Utilities;
using yaanp.Helper;
using yaanp.Utilities;

namespace yaanp.Models
{
    /// <summary>
    /// Members of MainModel that the MainViewModel pieces call.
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
        /// The model that Instance gives, made on its first use.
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
        public AnpLib.JudgementMatrix.PairwiseScale Scale
        {
            get { return PairwiseScaleType; }
            set { PairwiseScaleType = value; }
        }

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
        /// A network for a new criterion: the diagram as it stands. The first criterion takes over what is drawn; for a
        /// further one MainViewModel.50 has saved the network of the criterion the diagram was tagged with and cleared
        /// the diagram, so its network starts empty and its elements get ids of their own (the judgements find a
        /// network's matrices by their elements' ids).
        /// </summary>
        public void CreateNetwork(string criterionId, object fromCriterionId)
        {
            AddNetWorkDiagram(criterionId, DiagramMain.Save());
        }

        /// <summary>
        /// Makes the network of a new criterion (CreateNetwork) and loads it.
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
        /// The ANP model (networks, control layer) under the name the calculation and its results read it by.
        /// </summary>
        public AnpLib.DataStructure.AnpModel AnpModel
        {
            get { return AnpModelData; }
            set { AnpModelData = value; }
        }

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
        /// The model file (MainViewModel .52-.55 open, save and new): the control layer's and the main diagram
        /// (DiagramXmlHelper) and the judgements (JudgementMatrices XML) make the encrypted text; the network
        /// diagrams of the criteria, the experts with their judgements, the scale, the formula and the alternatives
        /// go beside it, all through Common's XmlCrypter under the file header and root element of Const.
        /// OpenAnp reads back what Save writes.
        /// </summary>
        public void Save(string filename)
        {
            // the network on screen goes into its criterion's entry first (LoadNetwork gave it its tag)
            if (CurrentSelectedNetworkDiagram != null)
                SaveNetwork();
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(ModelElementName);
            doc.AppendChild(root);
            AppendText(root, ControlElementName, DiagramXmlHelper.GetDiagramDataString(DiagramControlLayer));
            AppendText(root, MainElementName, DiagramXmlHelper.GetDiagramDataString(DiagramMain));
            XmlElement judgements = doc.CreateElement(JudgementsElementName);
            if (JudgementMatricesData != null)
                judgements.AppendChild(JudgementMatricesData.Write(doc));
            root.AppendChild(judgements);
            XmlCrypter.EncryptXmlStringsAndSave(VersionId, ModelType, AnpLib.Utilities.Utilities.XmlToString(doc),
                NetworkDiagrams, Experts, PairwiseScaleType, CtrlCriteriaFormulaInfo, AlternativeClusters,
                ModelFileHeader, Const.XmlRootElementName, Const.FileCryptKey, Const.FileCryptIv, filename);
            _currentDocument = filename;
            Dirty = false;
        }

        private static void AppendText(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = text;
            parent.AppendChild(element);
        }

        public bool OpenAnp(string filename)
        {
            string xml = XmlCrypter.GetDecryptedStringsFromXml(filename, ModelFileHeader, Const.XmlRootElementName,
                Const.FileCryptKey, Const.FileCryptIv, out string versionId, out ProjectType modelType,
                out List<AnpNetworkDiagram> networks, out List<Expert> experts, out PairwiseScale pairwiseScale,
                out CtrlCriteriaIntegerFormula formula, out List<AlternativeCluster> alternatives);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            ModelType = modelType;
            VersionId = versionId;
            try
            {
                IsOpenOrLoadOrImportFile = true;
                CleanDiagram();
                DiagramControlLayer.Load(root[ControlElementName].InnerText);
                // the network on screen belongs to no criterion while it loads
                DiagramMain.Tag = null;
                DiagramMain.Load(root[MainElementName].InnerText);
            }
            finally
            {
                IsOpenOrLoadOrImportFile = false;
            }
            NetworkDiagrams = networks;
            // the network on screen is the one criterion's (Save kept it under its key), or without a criterion the
            // model's own (New), so later edits go there as after drawing it; with more criteria it is none
            var criteria = DiagramControlLayer.Shapes.OfType<Telerik.Windows.Controls.RadDiagramShape>()
                .Where(s => s.TypeNumber == AnpLib.NodeType.AnpCtrlCriterion).Select(s => s.Id).ToList();
            string key = criteria.Count == 0 ? Const.MainADiagramName : criteria.Count == 1 ? criteria[0] : null;
            if (networks != null && networks.Exists(n => n.CriterionId == key))
                DiagramMain.Tag = key;
            XmlElement matrices = (XmlElement)root[JudgementsElementName].FirstChild;
            if (matrices != null)
            {
                JudgementMatricesData = new JudgementMatrices();
                JudgementMatricesData.Read(matrices);
            }
            else
                JudgementMatricesData = null;
            Experts = experts;
            PairwiseScaleType = pairwiseScale;
            CtrlCriteriaFormulaInfo = formula;
            AlternativeClusters = alternatives;
            _currentDocument = filename;
            Dirty = false;
            return true;
        }

        /// <summary>
        /// A hierarchy-only (AHP) model file, the YAAHP XML that ReadYaahpXml reads into the control layer and the
        /// experts, over a new model. The model then has no file of its own (ReadYaahpXml clears the name).
        /// </summary>
        public bool OpenAnpFromAhpModel(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            try
            {
                IsOpenOrLoadOrImportFile = true;
                New(ScaleType.Number1to9);
                ReadYaahpXml(doc);
            }
            finally
            {
                IsOpenOrLoadOrImportFile = false;
            }
            return true;
        }

        /// <summary>
        /// The file header without its trailing null characters: XmlCrypter writes the header into an XML attribute,
        /// where a null character is not allowed.
        /// </summary>
        private static string ModelFileHeader => Const.FileHeaderString.TrimEnd('\0');

        private const string ModelElementName = "model";
        private const string ControlElementName = "control";
        private const string MainElementName = "main";
        private const string JudgementsElementName = "judgements";

        /// <summary>
        /// Other names the open, save and new pieces give to the members above and beside.
        /// </summary>
        public YaanpDiagram NetworkDiagram => DiagramMain;
        public YaanpDiagram ControlDiagram => DiagramControlLayer;
        public ProjectType ProjectType { get => ModelType; set => ModelType = value; }
        public string StatusText { get => StatusLeftText; set => StatusLeftText = value; }
        public string CurrentStatusText2Network => DisplayNetName;
        public object SelectedElement { get; set; }

        public ScaleType CurrentScaleType
        {
            get => PairwiseScaleType.TypeOfScale;
            set => PairwiseScaleType = new PairwiseScale(value);
        }

        public bool IsDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// The file the model was opened from or saved to, or the untitled name.
        /// </summary>
        public string GetFileName()
        {
            return _currentDocument ?? CultureOperator.GetString(LocalizationKeyConst.KeyCurrentDocumentName)?.ToString();
        }

        public string DocumentName => GetFileName();

        /// <summary>
        /// The network shown while a file loads: none (null), so that LoadNetwork loads the first one.
        /// </summary>
        public void SetCriterion(string criterionId)
        {
            if (DiagramMain != null)
                DiagramMain.Tag = criterionId;
        }

        private readonly Stopwatch _workingTime = new Stopwatch();

        /// <summary>
        /// The working time on the model: paused while a file opens, resumed after.
        /// </summary>
        public void StopWatch(bool pause)
        {
            if (pause)
                _workingTime.Stop();
            else
                _workingTime.Start();
        }

        /// <summary>
        /// Called after an open with the status key of the opened model (MainViewModel.53: the model type just
        /// loaded is needed for the status bar).
        /// </summary>
        public void PurgeReatingScales(string statusKey)
        {
            SetCurrentStatusText(statusKey);
        }

        /// <summary>
        /// While set (an AHP import), no backup is taken (MainViewModel.54, BackupMng).
        /// </summary>
        public bool IsBackupPaused { get; set; }

        /// <summary>
        /// The FCE data file (002 MainViewModel.27 save and save as): the imported survey data and the objective
        /// criterion settings as JSON. ModelFilename is the file the data was last written to or opened from; null for
        /// data just imported.
        /// </summary>
        public string ModelFilename { get; private set; }

        public bool HasChangesForSavingAfterInput { get; private set; }

        public void SaveOutputDataToFile(string filename)
        {
            File.WriteAllText(filename, JsonConvert.SerializeObject(new { FceDataImported, ObjectiveCriterionSettings }));
            if (ModelFilename == null)
                ModelFilename = filename;
            HasChangesForSavingAfterInput = false;
        }

        /// <summary>
        /// Reads back what SaveOutputDataToFile writes (002 MainViewModel.OpenInner): a part missing
        /// from the file is named in Messages and the open reports false.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public bool Open(string filename, out bool isPerform)
        {
            isPerform = false;
            Messages.Clear();
            var data = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(filename));
            if (data["FceDataImported"] == null)
                Messages.Add("FceDataImported");
            if (data["ObjectiveCriterionSettings"] == null)
                Messages.Add("ObjectiveCriterionSettings");
            FceDataImported = data["FceDataImported"]?.ToObject<List<FuzzyComprehensiveEvaluation.Model.FCEModel>>();
            ObjectiveCriterionSettings = data["ObjectiveCriterionSettings"]?.ToObject<List<yaanp.DataStructures.ObjectiveCriterionSetting>>();
            ModelFilename = filename;
            HasChangesForSavingAfterInput = false;
            return Messages.Count == 0;
        }

        /// <summary>
        /// The names MainViewModel.85 (new, open and save of the model, and of its project file) gives to the model:
        /// the network diagram is DiagramMain, the current file and its save status are _currentDocument and Dirty,
        /// the project file is the model file (Save, OpenAnp), an AHP file opens through OpenAnpFromAhpModel, and
        /// the last used file is the newest of the recent files.
        /// </summary>
        public enum FileSaveStatuses { Saved, Unsaved }

        public FileSaveStatuses CurrentFileSaveStatus
        {
            get => Dirty ? FileSaveStatuses.Unsaved : FileSaveStatuses.Saved;
            set => Dirty = value == FileSaveStatuses.Unsaved;
        }

        public YaanpDiagram NetWorkDiagram => DiagramMain;

        public YaanpDiagram CurrentCriterionDiagram { get; set; }

        public List<YaanpDiagram> NetWorkDiagramList { get; } = new List<YaanpDiagram>();

        public List<YaanpDiagram> MdDiagramList { get; } = new List<YaanpDiagram>();

        public List<JudgementMatrix> AhpPairwiseMatrixes { get; } = new List<JudgementMatrix>();

        public object OpenRecentFigure { get; set; }

        public string CurrentFileName => _currentDocument;

        public string CurrentYaanpFilePath => _currentDocument;

        public static string LastUsedFilePath
        {
            get
            {
                var recentFiles = new Common.Settings.RecentFiles(Const.RecentFileListFile);
                recentFiles.ReadRecentFilesList();
                return recentFiles.RecentFilesList.FirstOrDefault();
            }
        }

        /// <summary>
        /// The model as it stands is the state that undo comes back to: the network diagram's undo history ends here.
        /// </summary>
        public void SaveCommand()
        {
            DiagramMain?.UndoRedoService?.Clear();
        }

        public bool OpenAhp(string filename) => OpenAnpFromAhpModel(filename);

        public bool YaanpSave(string path)
        {
            Save(path ?? _currentDocument);
            return true;
        }

        public void YaanpSave_other(string path) => Save(path);

        public bool YaanpOpen(string path) => OpenAnp(path);

        public bool YaanpOpen_other(string path) => OpenAnp(path);

        public bool YaanpOpenWithOneNullCriterionMatrix(string path) => OpenAnp(path);

        public void ChangeFilename(string filename)
        {
            ModelFilename = filename;
        }

        public void OutMessageToStatusBar(string textKey)
        {
            SetCurrentStatusText(textKey);
        }

        /// <summary>
        /// The status key of the calculation's outcome (MainViewModel.2, CheckCanBeginCalc): the status bar's left text.
        /// </summary>
        public string TextOnStatusBarOfResults
        {
            get => StatusLeftText;
            set => StatusLeftText = value;
        }
    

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
            return yaanp.Utilities.CultureOperator.GetString(key);
        }


        /// <summary>
        /// Whether the model is one of the new-model templates (MainViewModel.46's check text): no model is marked as
        /// one, so it is not.
        /// </summary>
        public bool GetIsTemplateModel()
        {
            return false;
        }

        /// <summary>
        /// The state of the question-type demo window (MainViewModel.29), kept between openings.
        /// </summary>
        public object WjxQuestionTypeDemoViewModel { get; set; }

        /// <summary>
        /// The AHP tree of the model (MainViewModel.71's sensitivity tree): the control tree.
        /// </summary>
        public AnpLib.DataStructure.AhpTree AhpTree => ControlTree;

        /// <summary>
        /// The current settings as 002 MainViewModel.25 reads them: its translations are the program's string resources.
        /// </summary>
        public CurrentSettings CurrentSetting { get; } = new CurrentSettings();

        public class CurrentSettings
        {
            public LanguageSettings LanguageSettingModel { get; } = new LanguageSettings();
        }

        public class LanguageSettings
        {
            public object GetTranslation(string key)
            {
                return yaanp.ViewModels.CommonResources.GetResource(key);
            }
        }

        /// <summary>
        /// Tells the status bar what a command did (MainViewModel.56): the command's text key becomes the status text key
        /// that ApplyChangeToLeftTextOfStatusBar then shows.
        /// </summary>
        public void BroadcastCommand(string command)
        {
            SetCurrentStatusText(command);
        }

        /// <summary>
        /// The diagram the layouts of MainViewModel.56 arrange: the main diagram.
        /// </summary>
        public YaanpDiagram Diagram => DiagramMain;

        /// <summary>
        /// Brings the main diagram's connections up to date after their bend points were removed (MainViewModel.56).
        /// </summary>
        public void UpdateGuideLineFind()
        {
            if (DiagramMain == null) return;
            foreach (var connection in DiagramMain.Connections)
                (connection as Telerik.Windows.Controls.RadDiagramConnection)?.Update(false);
        }

        /// <summary>
        /// The window whose dispatcher the calculation reports its progress through (the main window).
        /// </summary>
        public System.Windows.Window AnpSummary => AppWindowMain;

        /// <summary>
        /// The dispatcher of the main window, which the calculation's preprocessing hands its end to.
        /// </summary>
        public System.Windows.Threading.Dispatcher MainUiDispatcher => AppWindowMain?.Dispatcher;

        /// <summary>
        /// The model's data as the calculation reads it: the model's judgement matrices.
        /// </summary>
        public MainModel ModelData => this;


        public AnpLib.DataStructures.CtrlCriteriaIntegerFormula CtrlCriteriaIntegerFormula => CtrlCriteriaFormulaInfo;


    /// <summary>
    /// Names the sensitivity analysis (MainViewModel.15 and WindowSensitiveAnalysis) reads the model under: the
    /// members above hold the same data (the control tree, the judgement matrices, the model kind, the networks).
    /// </summary>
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


        public AnpLib.Common.ProjectType Type => ModelType;

        public MainModel Project => this;

        public AnpModel Model => AnpModelData;

        public static explicit operator AnpModel(MainModel model) => model.AnpModelData;

        public string Name => CurrentDocumentName;

        public List<SuperMatricesOfNetwork> AnpResultsOfMatrix => SuperMatricesOfNetworks;

        public List<string> NetworkCriteriaIds => Networks == null ? new List<string>() : Networks.Select(n => n.CtrlCriterionId).ToList();

        /// <summary>
        /// The names the survey imports (MainViewModel.21 ImportAhpXls, .27 OpenWjxSurvey) give to the model's state: unsaved
        /// changes, the id the workbook carries (the version id the export writes into it), a model kept in its own
        /// file, the expert limit and the control layer's tree.
        /// </summary>
        public bool IsModified => Dirty;

        public string Uuid
        {
            get => VersionId;
            set => VersionId = value;
        }

        public bool IsExistedInDb => _currentDocument != null;

        public int JudgeMatrixExpertNum => MaxExpertNumber;

        public AhpTree Nodes
        {
            get => ControlTree;
            set => ControlTree = value;
        }

        public AhpTree Clusters
        {
            get => ControlTree;
            set => ControlTree = value;
        }

        /// <summary>
        /// The model's text as the parser reads it (MainViewModel.27, the Wjx survey import).
        /// </summary>
        public string SaveJson()
        {
            return GenSerialData();
        }

        /// <summary>
        /// The names of the model's elements by id, as the survey workbook's export reads them (MainViewModel.19,
        /// ControlSheet[id]): the text of the node, cluster or criterion with that id.
        /// </summary>
        public ElementTexts ControlSheet => new ElementTexts(AnpModelData);

        public class ElementTexts
        {
            private readonly AnpLib.DataStructure.AnpModel _model;

            public ElementTexts(AnpLib.DataStructure.AnpModel model)
            {
                _model = model;
            }

            public object this[string id] => _model?.GetTextById(id);
        }

        /// <summary>
        /// The model's file as the survey export names it (MainViewModel.17: the workbook's default name).
        /// </summary>
        public string ProjectFilePathname => GetFileName();
    

        /// <summary>
        /// The network whose structure is analysed (MainViewModel.87), and the connections of each network by its name.
        /// </summary>
        public NetWorkModel NetWorkModel { get; } = new NetWorkModel();

        public Dictionary<string, List<Telerik.Windows.Diagrams.Core.IConnection>> RadDiagramConnectionPath { get; } =
            new Dictionary<string, List<Telerik.Windows.Diagrams.Core.IConnection>>();

        /// <summary>
        /// The drive point on the link from source to target with that text; a new one, at the link's start, when the
        /// link has none yet.
        /// </summary>
        public DrivePointData GetADrivePointData(string source, string target, string text)
        {
            foreach (var point in NetWorkModel.DrivePoints)
            {
                if (point.Source == source && point.Target == target && point.Text == text)
                    return point;
            }
            var newPoint = new DrivePointData { Source = source, Target = target, Text = text };
            NetWorkModel.DrivePoints.Add(newPoint);
            return newPoint;
        }

        public void SetDpd(string source, string target, string text, double displacementLength)
        {
            GetADrivePointData(source, target, text).DisplacementLength = displacementLength;
        }

        /// <summary>
        /// What the backstage's model check (MainViewModel.16) reads from the model: the model text it parses (the text
        /// GenSerialData makes), the parser options, the settings and metadata of the parsed model, the date the model
        /// was made and its scale.
        /// </summary>
        public string GetCreatedModelInputJson()
        {
            return GenSerialData();
        }

        public bool UseFullNetworkNodeName { get; set; }

        public bool MoveOverInvalidNode { get; set; }

        public bool UseUncertainJudgmentRange { get; set; }

        public object ProjectSettings { get; set; }

        public object AdditionalMetaData { get; set; }

        public System.DateTime CreatedDate { get; } = System.DateTime.Now;

        public object GetCreatedDate()
        {
            return CreatedDate.ToString();
        }

        public AnpLib.JudgementMatrix.ScaleType GetModelScaleType()
        {
            return PairwiseScaleType?.TypeOfScale ?? AnpLib.JudgementMatrix.ScaleType.Scale19;
        }

        /// <summary>
        /// The text of the model's goal (the diagram-command follow-up resets it when the control layer's goal is gone).
        /// </summary>
        public string GoalText { get; set; }
    }
}
