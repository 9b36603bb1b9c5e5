/*
 * Handles double-clicks on the two error lists of the model check and moves the selection to
 * whatever the error refers to. A model error opens the PDF help for a missing config file, or
 * finds the offending item across the control layer and the network diagrams. A matrix error
 * selects the expert, the matrix and the cell of the compared pair. The rest exposes bindable
 * state for matrix input, including the mutually exclusive normal or ideal weight mode and the
 * texts shown for the current matrix.
 */
using AnpLib.DataStructure;
using Common.Anp;
using Caliburn.Micro;
using Common;
using Jace;
using FensaZa;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.FunctionDialogs;
using yaanp.Models;
using Action = System.Action;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;
using Image = System.Drawing.Image;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 检查错误
        /// <summary>
        /// Handles a double-click on the model error list. It searches in order: the control layer,
        /// the clusters, nodes and connections of each network diagram, and finally the main
        /// diagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorModelMessageDoubleClick(object sender)
        {
            // Only a RadListBox whose selected item is a model error is handled; any other sender
            // or selection does nothing.
            if (sender is RadListBox listBox && listBox.SelectedItem is CheckErrorOfModel)
            {
                //聚焦到相应的组件
                if (((CheckErrorOfModel)listBox.SelectedItem).EType == ErrorType.CfgFile)
                {
                    // The help window gets the error code as the integer value of the enum member
                    // followed by a colon.
                    var errorCode = ((int)ActError.FileMissing).ToString() + ":";
                    // The path is resolved against the current working directory, which may differ
                    // from the executable's folder.
                    string filename = Path.Combine(Directory.GetCurrentDirectory(), Urls.HelpFilenameOfLicense);
                    PdfHelpWndHelper.ShowHelpWnd((Window)_model.AppWindowMain, errorCode, filename, Urls.HelpPageOfLicense);
                    return;
                }

                var isSelected = false;
                // An error without an item id cannot be located, so it returns without changing
                // any selection.
                var message = ((CheckErrorOfModel)listBox.SelectedItem).ItemId;
                if (message == null) return;

                // First pass: if the id belongs to an item on the control layer itself, that item
                // alone is selected and the search stops.
                foreach (RadDiagramItem item in _model.DiagramControlLayer.Items)
                {
                    if (item.Id == message)
                    {
                        _model.DiagramControlLayer.DeselectAll();
                        item.IsSelected = true;
                        isSelected = true;
                        break;
                    }
                }
                if (isSelected) return;

                // Cleared before the network search, so a failed search leaves nothing selected on
                // the control layer.
                _model.DiagramControlLayer.DeselectAll();

                AnpNetworkDiagram diagram = null;
                foreach (var iDiagram in _model.NetworkDiagrams)
                {
                    var isMatch = false;
                    // Each diagram's network is loaded before it is searched. A match leaves its
                    // network loaded; with no match, the last diagram's network stays loaded.
                    _model.LoadNetwork(iDiagram.CriterionId);
                    foreach (var cluster in iDiagram.Network.Clusters)
                    {
                        if (cluster.Id == message)
                        {
                            isMatch = true;
                            break;
                        }
                    }
                    if (!isMatch)
                    {
                        // Nodes are checked only when no cluster matched.
                        foreach (var node in iDiagram.Network.Nodes)
                        {
                            if (node.Id == message)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }
                    if (!isMatch)
                    {
                        // Connections are checked last, only when neither a cluster nor a node
                        // matched.
                        foreach (var connection in iDiagram.Network.Connections)
                        {
                            if (connection.Id == message)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }
                    if (isMatch)
                    {
                        diagram = iDiagram;
                        break;
                    }
                }

                // The id was found neither on the control layer nor in any network, so nothing
                // more is selected.
                if (diagram is null)
                {
                    return;
                }

                // Selects the control layer item whose id is the matching diagram's criterion id,
                // which marks the network that owns the element.
                foreach (RadDiagramItem item in _model.DiagramControlLayer.Items)
                {
                    if (item.Id == diagram.CriterionId)
                    {
                        _model.DiagramControlLayer.DeselectAll();
                        item.IsSelected = true;
                        break;
                    }
                }

                // Without a main diagram or its graph source, the selection stops at the control
                // layer.
                if (_model.DiagramMain == null || _model.DiagramMain.GraphSource == null) return;

                // Selects the element in the main diagram and returns at the first match. If no
                // item has the id, the main diagram keeps its previous selection.
                foreach (RadDiagramItem item in _model.DiagramMain.Items)
                {
                    if (item.Id == message)
                    {
                        _model.DiagramMain.DeselectAll();
                        item.IsSelected = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 双击错误矩阵事件：选中对应矩阵，并高亮输入错误的元素
        /// </summary>
        /// <param name="sender"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorMatrixMessageDoubleClick(object sender)
        {
            // Handles a double-click on the matrix error list. Selects the expert of the error,
            // then the matrix, then the cell of the compared pair of elements.
            if (sender is RadListBox listBox && listBox.SelectedItem is CheckErrorOfMatrix)
            {
                //待选中框的内容
                var message = ((CheckErrorOfMatrix)listBox.SelectedItem).MatrixId;
                // The owner id is passed with the matrix id, so the matrix is looked up within its
                // owner.
                var matrixOwnerId = ((CheckErrorOfMatrix)listBox.SelectedItem).OwnerId;
                var element1Id = ((CheckErrorOfMatrix)listBox.SelectedItem).Element1Id;
                var element2Id = ((CheckErrorOfMatrix)listBox.SelectedItem).Element2Id;
                var expertId = ((CheckErrorOfMatrix)listBox.SelectedItem).ExpertId;
                // Errors without an expert id are ignored, since the expert cannot be found without
                // one.
                if (expertId!=null) {
                    foreach (var item in Experts)
                    {
                        // Every expert whose id equals the error's expert id is selected in
                        // turn, so with duplicates the last match stays selected.
                        if (item.Id == expertId)
                        {
                            // The expert is only selected, and matrix input only enabled, when the
                            // model has at least one expert.
                            if (_model.Experts != null && _model.Experts.Count >= 1)
                            {
                                _gridViewExpertList.SelectedItem = item;
                                IsMatrixInputEnabled = true;
                            }
                        }
                    }
                    // Without a matrix id, the matrix selection is kept as it is, but the
                    // cell selection below still runs on the current input.
                    if (message!=null)
                    {
                    //选中对应矩阵
                        SelectMatrixByMatrixId(message, matrixOwnerId);
                    }
                    // Runs whenever the error has an expert id, even if no expert matched, so the
                    // cell is picked in whatever matrix the input currently shows.
                    _normalMatrixInput.SelectCellByElementsId(element1Id, element2Id);
                }
            }
        }
        #endregion

        #region widgets

        #region 权重处理
        /// <summary>
        /// Setting this to true sets the field first, then clears IsIdealWeight and rebinds the
        /// quick weights, so the rebind sees the normal mode. Setting it to false does not touch
        /// IsIdealWeight, so both flags can be false at once.
        /// </summary>
        public bool IsNormalWeight
        {
            get => _isNormalWeight;
            set
            {
                _isNormalWeight = value;
                if (value)
                {
                    // Clearing the other flag goes through its setter with false, which skips its
                    // own rebind and does not recurse back here. Its change notification fires
                    // before this property's.
                    this.IsIdealWeight = false;
                    RebindQuickWeights(false);
                }
                NotifyOfPropertyChange(() => this.IsNormalWeight);
            }
        }

        public bool IsIdealWeight
        {
            get => _isIdealWeight;
            set
            {
                // Mirrors IsNormalWeight. The field is stored before the other flag is cleared, so
                // only one rebind runs per switch.
                _isIdealWeight = value;
                if (value)
                {
                    this.IsNormalWeight = false;
                    RebindQuickWeights(false);
                }

                NotifyOfPropertyChange(() => this.IsIdealWeight);
            }
        }

        /// <summary>
        /// Stores the value and raises a change notification; the same pattern is used by the text
        /// and value properties below.
        /// </summary>
        public string CurrentMatrixConsistentString
        {
            get => _currentMatrixConsistentString;
            set
            {
                _currentMatrixConsistentString = value;
                NotifyOfPropertyChange(() => this.CurrentMatrixConsistentString);
            }
        }
        public double CurrentMatrixConsistentValue
        {
            get => _currentMatrixConsistentValue;
            set
            {
                _currentMatrixConsistentValue = value;
                NotifyOfPropertyChange(() => this.CurrentMatrixConsistentValue);
            }
        }
        public string CurrentSelectedMatrixUpperElementText
        {
            get => _currentSelectedMatrixUpperElementText;
            set
            {
                _currentSelectedMatrixUpperElementText = value;
                NotifyOfPropertyChange(() => this.CurrentSelectedMatrixUpperElementText);
            }
        }
        public string PairwiseComparisonsWithRespectToText
        {
            get => _pairwiseComparisonsWithRespectToText;
            set
            {
                _pairwiseComparisonsWithRespectToText = value;
                NotifyOfPropertyChange(() => this.PairwiseComparisonsWithRespectToText);
            }
        }

        #endregion
        #region 帮助信息
        /// <summary>
        /// Holds the full help messages for the current matrix in its matrix, questionnaire and
        /// direct input forms. Each setter only stores the text and notifies the view.
        /// </summary>
        public string CurrentSelectedMatrixMatrixPromotMsgFull
        {
            get => _currentSelectedMatrixMatrixPromotMsgFull;
            set
            {
                _currentSelectedMatrixMatrixPromotMsgFull = value;
                NotifyOfPropertyChange(() => this.CurrentSelectedMatrixMatrixPromotMsgFull);
            }
        }
        public string CurrentSelectedMatrixQuestionaryPromotMsgFull
        {
            get => _currentSelectedMatrixQuestionaryPromotMsgFull;
            set
            {
                _currentSelectedMatrixQuestionaryPromotMsgFull = value;
                NotifyOfPropertyChange(() => this.CurrentSelectedMatrixQuestionaryPromotMsgFull);
            }
        }
        public string CurrentSelectedMatrixDirectPromotMsgFull
        {
            get => _currentSelectedMatrixDirectPromotMsgFull;
            set
            {
                _currentSelectedMatrixDirectPromotMsgFull = value;
                NotifyOfPropertyChange(() => this.CurrentSelectedMatrixDirectPromotMsgFull);
            }
        }
        #endregion
        #endregion
    }
}
