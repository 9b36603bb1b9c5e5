/*
 * Part of the main view model that starts external programs, resets the diagram tool palette,
 * pushes the matrix calculation method into every expert's judgement matrices, picks the next free
 * node index on a diagram, and tests whether a node belongs to an alternative cluster by text. The
 * index and cluster lookups read the shared _model, which must already be loaded, and they use its
 * main diagram and its model data. The matrix update walks each expert's control, cluster and node
 * matrices, skipping null entries at every level.
 */
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using FensaZa;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NPOI.HPSF;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Data;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Starts a new process whose file name is the argument's string form; obj must not be
        /// null, or ToString throws.
        /// </summary>
        private void run(Object obj)
        {
            Process _pro = new Process();
            _pro.StartInfo.FileName = obj.ToString();
            _pro.Start();
        }

        /// <summary>
        /// 初始化工具箱状态
        /// </summary>
        private void InitTools()
        {
            // Both diagrams, the network diagram and the control-layer diagram, go back to the pointer tool.
            _model.DiagramMain.ActiveTool = MouseTool.PointerTool;
            _model.DiagramControlLayer.ActiveTool = MouseTool.PointerTool;
            // The pointer tool is left as the only checked tool, and any path drawing in progress
            // is flagged as ended, so the toolbar state matches the ActiveTool set above.
            this.PointerToolChecked = true;
            this.PanToolSelected = false;
            this.TextToolSelected = false;
            this.PathToolSelected = false;
            this.PencilToolSelected = false;
            this.ConnectorUnidirectToolSelected = false;
            this.ConnectorBidirectToolSelected = false;
            this.ConnectorUndirectToolSelected = false;
            this.IsPathDrawing = false;
        }

        /// <summary>
        /// Writes the current _matrixCalcMethod field into MatrixEmMethod on every non-null matrix
        /// of every non-null expert, covering the control matrices and both nested groups of
        /// network cluster and node matrices.
        /// </summary>
        private void SetEmMethod4Matrix(EmMethod emMethod)
        {
            if (_model != null && _model.Experts != null)
            {
                foreach (var expert in _model.Experts)
                {
                    if (expert == null || expert.Matrices == null) continue;
                    if (expert.Matrices.ControlMatrices != null)
                    {
                        foreach (var matrix in expert.Matrices.ControlMatrices)
                        {
                            if (matrix == null) continue;
                            matrix.MatrixEmMethod = _matrixCalcMethod;
                        }
                    }
                    if (expert.Matrices.NetworkClusterMatrices != null)
                    {
                        foreach (var matrices in expert.Matrices.NetworkClusterMatrices)
                        {
                            if (matrices == null || matrices.Matrices == null) continue;
                            foreach (var matrix in matrices.Matrices)
                            {
                                if (matrix == null) continue;
                                matrix.MatrixEmMethod = _matrixCalcMethod;
                            }
                        }
                    }
                    if (expert.Matrices.NetworkNodeMatrices != null)
                    {
                        foreach (var matrices in expert.Matrices.NetworkNodeMatrices)
                        {
                            if (matrices == null || matrices.Matrices == null) continue;
                            foreach (var matrix in matrices.Matrices)
                            {
                                if (matrix == null) continue;
                                matrix.MatrixEmMethod = _matrixCalcMethod;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 取得一个新的元素序号
        /// </summary>
        /// <param name="diagram">图</param>
        private int GetNextNodeIndex(YaanpDiagram diagram)
        {
            YaanpDiagram _diagram;
            // The low sentinel lets any real ModelIndex replace it in the max search below.
            int _index = -999999;
            // A null argument means the main network diagram; the cast requires DiagramMain to be
            // a YaanpDiagram.
            if (diagram == null)
            {
                _diagram = (YaanpDiagram)_model.DiagramMain;
            }
            else
            {
                _diagram = diagram;
            }
            // With no shapes, numbering starts at 1.
            if (_diagram.Shapes.Count == 0)
                return 1;
            foreach (var shape in _diagram.Shapes)
            {
                if (shape == null) continue;
                // Only plain and container shapes count toward the index, so connections do not.
                if (shape is RadDiagramShape || shape is RadDiagramContainerShape)
                {
                    var item = shape as RadDiagramItem;
                    if (item.ModelIndex > _index)
                    {
                        _index = item.ModelIndex;
                    }
                }
            }
            // Returns one past the highest index, so indices 3 and 7 give 8; gaps below the
            // maximum are not reused.
            return _index + 1;
        }

        /// <summary>
        /// Both tests are substring matches: the cluster name must contain clusterText, and at
        /// least one of its nodes must have main text containing text.
        /// </summary>
        private bool IsNodeInAlternativeClusterByText(string text, string clusterText, AlternativeCluster alternativeCluster)
        {
            bool _inCluster = false;
            if (alternativeCluster.ClusterName.Contains(clusterText))
            {
                foreach (var item in alternativeCluster.NodeIds)
                {
                    try
                    {
                        // Lookup errors are swallowed, so an id that throws is treated like a
                        // missing node and the search goes on.
                        var modelElement = _model.AnpModelData.GetElementById(item);
                        // Ids with no element in the model are ignored.
                        if (modelElement != null)
                        {
                            if (modelElement.MainText.Contains(text))
                            {
                                _inCluster = true;
                                // The first matching node is enough to answer true.
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return _inCluster;
        }
    }
}
