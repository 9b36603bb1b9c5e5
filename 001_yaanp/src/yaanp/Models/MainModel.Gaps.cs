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
        public AnpLib.JudgementMatrix.PairwiseScale Scale
        {
            get { return PairwiseScaleType; }
            set { PairwiseScaleType = value; }
        }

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
            if (DiagramMain != null && DiagramMain.Tag != null)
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
                // the network on screen belongs to no criterion until the view model loads one (LoadNetwork)
                DiagramMain.Tag = null;
                DiagramMain.Load(root[MainElementName].InnerText);
            }
            finally
            {
                IsOpenOrLoadOrImportFile = false;
            }
            NetworkDiagrams = networks;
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
        /// experts, over a cleared model. The model then has no file of its own (ReadYaahpXml clears the name).
        /// </summary>
        public bool OpenAnpFromAhpModel(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            try
            {
                IsOpenOrLoadOrImportFile = true;
                CleanDiagram();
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
        /// criterion settings as JSON. ModelFilename is the file the data was last written to.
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
    }
}
