/*
 * Holds the state of one open model: size limits, the status bar string keys, the diagrams and
 * window, the control layers and tree, the networks, the judgement matrices, the experts and the
 * per-criterion network diagrams. Two setters have side effects: setting IsGroupDecision empties
 * the expert list, and setting ModelDirty to true gives the model a new VersionId. The network
 * diagram list is kept by its CriterionId through the add, remove, rename and data-update methods
 * below, which all expect NetworkDiagrams to have been assigned first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using Common;
using Common.Anp;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models
{
    public partial class MainModel
    {
        public int MaxElementNumberOfCtrlLayer { get; set; }
        public int MaxNetworkNumber { get; set; }
        public int MaxElementNumberOfNetwork { get; set; }
        public int MaxExpertNumber { get; set; }
        public string VersionId { get; set; }
        public AnpLib.Common.ProjectType ModelType { get; set; }

        /// <summary>
        /// Any assignment, even of the current value, leaves Experts as an empty list: it is
        /// created when null and cleared otherwise, so switching modes drops every expert entered
        /// so far.
        /// </summary>
        public bool IsGroupDecision
        {
            get { return _isGroupDecision; }
            set
            {
                if(Experts == null)
                {
                    Experts = new List<Expert>();
                }
                else
                {
                    Experts.Clear();
                }
                _isGroupDecision = value;
            }
        }

        public CtrlCriteriaIntegerFormula CtrlCriteriaFormulaInfo { get; set; }
        public List<AlternativeCluster> AlternativeClusters { get; set; }
        public bool IsOpenOrLoadOrImportFile { get; set; }
        public int CurrentConnTool { get; set; }
        // Keys of the program's strings, which the status bar shows in the current language: ready,
        // initializing, and the version's label, to which the product version is added.
        public string StatusLeftText { get; set; } = "ReadyInfo";
        public string StatusCenterText { get; set; } = "Initializing";

        public string StatusVersionText { get; set; } = "SoftVersion";
        public bool Dirty { get; set; }

        /// <summary>
        /// Each assignment of true stamps a fresh Guid string into VersionId, even if the model was
        /// already dirty; assigning false keeps the last VersionId.
        /// </summary>
        public bool ModelDirty
        {
            get { return _modelDirty; }
            set
            {
                if (value == true)
                {
                    VersionId = Guid.NewGuid().ToString();
                }
                _modelDirty = value;
            }
        }
        public YaanpDiagram DiagramMain { get; set; }
        public System.Windows.Window AppWindowMain { get; set; }
        public YaanpDiagram DiagramControlLayer { get; set; }
        public Telerik.Windows.Controls.RadDiagram Diagram4SurveyExport { get; set; }

        public PairwiseScale PairwiseScaleType { get; set; }

        public List<List<CtrlNodeInfo>> ControlLayers { get; set; }
        public AhpTree ControlTree { get; set; }
        public List<AnpNetwork> Networks { get; set; }
        public AnpModel AnpModelData { get; set; }
        public JudgementMatrices JudgementMatricesData { get; set; }
        public JudgementMatrices JudgementMatricesWithoutData { get; set; }
        public List<Expert> Experts { get; set; }
        public List<SuperMatricesOfNetwork> SuperMatricesOfNetworks { get; set; }

        public int CopyImageDpi { get; set; }

        private bool _isGroupDecision;
        private bool _modelDirty;
        public string CurrentDocumentName
        {
            get
            {
                // With no name set, the untitled name (the one Save compares with to ask for a file name).
                if (_currentDocument == null)
                    return GetFileName();
                else
                    return _currentDocument;
            }

            set => _currentDocument = value;
        }

        public UiTheme CurrentUiTheme  { get; set; }

        private string _currentDocument;

        /// <summary>
        /// Backing list for NetworkDiagrams; the methods below use it directly with no null check,
        /// so it must be set before any of them runs.
        /// </summary>
        private List<AnpNetworkDiagram> _networkDiagrams;

        public string GoalId { get; set; }
        public List<AnpNetworkDiagram> NetworkDiagrams
        {
            get { return _networkDiagrams; }
            set { _networkDiagrams = value; }
        }


        /// <summary>
        /// Adds a diagram only when both arguments are non-null and no entry already has this
        /// CriterionId, so a second call for the same criterion is ignored and does not replace the
        /// stored data.
        /// </summary>
        public void AddNetWorkDiagram(string criterionId, string networkData)
        {
            if (criterionId != null && networkData != null )
            {
                bool found = false;
                // The scan does not stop at a match, so it walks the whole list before deciding.
                foreach (var item in _networkDiagrams)
                {
                    if (item.CriterionId == criterionId)
                    {
                        found = true;
                    }
                }
                if (found)
                    return;

                var diagram = new AnpNetworkDiagram(criterionId, networkData);
                _networkDiagrams.Add(diagram);
            }
        }

        /// <summary>
        /// Removes only the first entry with this id; a null id or an unknown id changes nothing.
        /// </summary>
        public void RemoveNetWorkDiagram(string criterionId)
        {
            if (criterionId != null)
            {
                foreach (var item in _networkDiagrams)
                {
                    if (item.CriterionId == criterionId)
                    {
                        _networkDiagrams.Remove(item);
                        // Leaving the loop right after Remove is required, because continuing a
                        // foreach over a list that was just changed throws an
                        // InvalidOperationException.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Renames only the first entry whose id is oldCriterionId; nothing happens if either id is
        /// null or no entry matches.
        /// </summary>
        public void UpdateNetWorkDiagramCriterionId(string oldCriterionId, string newCriterionId)
        {
            if (oldCriterionId != null && newCriterionId != null)
            {
                foreach (var item in _networkDiagrams)
                {
                    if (item.CriterionId == oldCriterionId)
                    {
                        item.CriterionId = newCriterionId;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Renames the sole diagram without looking at its current id; with zero or two or more
        /// diagrams the call does nothing.
        /// </summary>
        public void UpdateTheOneNetWorkDiagramCriterionId(string newCriterionId)
        {
            if(newCriterionId != null)
            {
                if (_networkDiagrams.Count() == 1)
                    _networkDiagrams[0].CriterionId = newCriterionId;
            }
        }

        /// <summary>
        /// Replaces DiagramData of the first entry with this id; a null id, null data or an id not
        /// in the list leaves the list unchanged, so it never adds an entry.
        /// </summary>
        public void UpdateNetWorkDiagramData(string criterionId, string newData)
        {
            if (criterionId != null && newData != null)
            {
                foreach (var item in _networkDiagrams)
                {
                    if (item.CriterionId == criterionId)
                    {
                        item.DiagramData = newData;
                        break;
                    }
                }
            }
        }
    }
}
