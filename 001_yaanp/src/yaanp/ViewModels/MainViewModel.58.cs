/*
 * Handles ribbon commands of the main view model: three cluster realign commands, a multi-connect
 * command that attaches dashed temporary connections to selected shapes, a dialog that picks
 * alternative clusters and flags matching item relations, and two calculation commands. Both
 * calculation commands set _isGroupCalc and then run the same sequence: CheckCanBeginCalc,
 * clearing MatrixCheckErrors, resetting the pane header, applying the spreadsheet row cap and
 * calling StartPreProcessOfCalc. The state they share lives in _model and in the fields
 * _itemRelations, _ctrlMultiTempConnections and _isGroupCalc.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.XWPF.UserModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;
using AnpLib.DataStructure;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using Caliburn.Micro;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Common;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonClusterVerticallyRealign()
        {
            // The three realign commands differ only in the alignment type passed in; the node
            // layout itself is worked out in RealignNodesOfCluster.
            RealignNodesOfCluster(DataStructures.AlignmentTypeOfNodesInCluster.Vertical);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonClusterHorizontallyRealign()
        {
            RealignNodesOfCluster(DataStructures.AlignmentTypeOfNodesInCluster.Horizontal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonClusterGriddedRealign()
        {
            RealignNodesOfCluster(DataStructures.AlignmentTypeOfNodesInCluster.Gridded);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CtrlMultiConnect()
        {
            // Nothing happens unless the tool flag is set; a null DiagramMain or SelectedItems
            // also ends the command below, before the second pass reads them.
            if (!_ctrlOtherToolEnabled)
                return;

            bool isOk = false;
            List<RadDiagramShape> shapes = new List<RadDiagramShape>();

            int cntPossibleSelected = 0;
            bool hasExcludedShapeSelected = false;
            // First pass counts selected shapes and flags any with ZIndex 100 or 201. One such
            // shape aborts the whole command rather than being skipped, and non-shape items such
            // as connections are ignored. Example: two shapes plus one connection gives a count of
            // 2 and the command goes on.
            if (_model.DiagramMain != null && _model.DiagramMain.SelectedItems != null && _model.DiagramMain.SelectedItems.Count() > 0)
            {
                foreach (object selectedItem in _model.DiagramMain.SelectedItems)
                {
                    if (selectedItem is RadDiagramShape)
                    {
                        var shape = (RadDiagramShape)selectedItem;
                        if (shape.ZIndex == 100 || shape.ZIndex == 201)
                        {
                            hasExcludedShapeSelected = true;
                        }
                        cntPossibleSelected++;
                    }
                }

                if (cntPossibleSelected < 1 || hasExcludedShapeSelected)
                {
                    isOk = false;
                }
                else
                {
                    isOk = true;
                }
            }
            else
            {
                isOk = false;
            }

            if (!isOk)
                return;

            //筛选出满足条件的Shape, 存入shapes
            foreach (object selectedItem in _model.DiagramMain.SelectedItems)
            {
                // Since any selection holding an excluded shape has already returned, this test
                // keeps every selected shape that reaches it.
                if (selectedItem is RadDiagramShape)
                {
                    var shape = (RadDiagramShape)selectedItem;
                    if (shape.ZIndex != 100 && shape.ZIndex != 201)
                    {
                        shapes.Add(shape);
                    }
                }
            }

            // Cleared so the list holds only the connections made by this call.
            _ctrlMultiTempConnections.Clear();

            foreach (var shape in shapes)
            {
                // Each temporary connection has the shape as Source and no Target, a fixed start
                // point of (10,10), a dashed stroke in the given colour and an arrow cap only at
                // its end.
                var conn = new RadDiagramConnection();

                conn.ZIndex = 920;
                conn.StartPoint = new Point(10, 10);

                conn.Source = shape;

                conn.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0783C4"));
                conn.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0783C4"));

                conn.StrokeDashArray = new DoubleCollection() { 6 };
                conn.StartCapType = Telerik.Windows.Diagrams.Core.CapType.None;
                conn.EndCapType = Telerik.Windows.Diagrams.Core.CapType.Arrow1Filled;

                // Each connection goes both into the diagram and into _ctrlMultiTempConnections,
                // so the two hold the same new connections when StartCtrlMultiConn runs.
                _model.DiagramMain.AddConnection(conn, false);

                _ctrlMultiTempConnections.Add(conn);
            }

            // 打开连接按钮按下的效果(准备连接)
            StartCtrlMultiConn();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonAlternativeSettingClick()
        {
            string tipMessage = "筹划方案设置成功！";

            string tipCaption = "筹划方案设置不成功！";

            // Only the three listed project types go on; any other type shows the message box and
            // stops.
            if (ModelType != ProjectType.Fahp && ModelType != ProjectType.FAnp && ModelType != ProjectType.Anp)
            {
                MessageBox.Show(tipMessage, tipCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Also stops when there is no model, AnpModel is not an AnpModel, or it has no
            // networks.
            if (_model == null || (_model.AnpModel as AnpModel)?.Networks == null || (_model.AnpModel as AnpModel).Networks.Count <= 0)
            {
                MessageBox.Show(tipMessage, tipCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            List<AlternativeCluster> alternativeClustersSelected;
            // The dialog gets a copy of the list, so the model's list is replaced only when the
            // dialog returns true.
            if (_model.AlternativeClusters == null || _model.AlternativeClusters.Count <= 0)
                alternativeClustersSelected = new List<AlternativeCluster>();
            else
                alternativeClustersSelected = new List<AlternativeCluster>(_model.AlternativeClusters);

            var win = new WindowAlternativesSettingWithoutWizard(_model.AnpModel as AnpModel, alternativeClustersSelected);
            win.Owner = _model.AppWindowMain;
            bool? showDialogResult = win.ShowDialog();

            // Returns on false or a null result, so cancelling or closing the dialog leaves the
            // clusters and relations unchanged.
            if (showDialogResult.GetValueOrDefault() != true || !showDialogResult.HasValue)
                return;

            _model.AlternativeClusters = win.AlternativeClusters;
            NotifyOfPropertyChange(() => AlternativesOfModel);

            // Builds de-duplicated keys of node Number, a space and the cluster's
            // NameOfEvaluation; ids that GetNode cannot resolve are skipped. Example: node Number
            // 3 in a cluster whose evaluation name is Cost gives the key "3 Cost".
            List<string> alternativeNamesSelected = new List<string>();
            if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
            {
                foreach (var alt in _model.AlternativeClusters)
                {
                    if (alt.NodeIds != null && alt.NodeIds.Count > 0)
                    {
                        foreach (var id in alt.NodeIds)
                        {
                            var node = ((_model.AnpModel as AnpModel).GetNode(id));

                            string nodeName = "";
                            if (node == null)
                                continue;
                            nodeName = $"{node.Number} {alt.NameOfEvaluation}";
                            if (alternativeNamesSelected.IndexOf(nodeName) < 0)
                            {
                                alternativeNamesSelected.Add(nodeName);
                            }
                        }
                    }
                }
            }

            // Every item relation is reset: ForAlternative becomes true only when its Header
            // exactly matches one of those keys, so relations of clusters dropped in the dialog
            // are cleared.
            if (_itemRelations != null)
            {
                foreach (var itemRelation in _itemRelations)
                {
                    bool isRelationOk = false;
                    foreach (var alternativeName in alternativeNamesSelected)
                    {
                        if (itemRelation.Header == alternativeName)
                        {
                            isRelationOk = true;
                            break;
                        }
                    }
                    if (isRelationOk)
                    {
                        itemRelation.ForAlternative = true;
                    }
                    else
                    {
                        itemRelation.ForAlternative = false;
                    }
                }
            }
            // Set even when no relation matched, since the cluster list itself was replaced.
            Dirty = true;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonCalculateSingleClick()
        {
            string caption = "计算正常结束";

            // An empty or null expert list only shows a warning; _isGroupCalc then keeps its
            // previous value and the run still goes on to CheckCanBeginCalc.
            if (_model.Experts == null || _model.Experts.Count <= 0)
            {
                MessageBox.Show("计算暂时还不支持一个方案模型有多个专家", caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                _isGroupCalc = false;
            }

            // Errors from an earlier run are cleared, the header reset and the row cap applied to
            // the result chart before preprocessing starts.
            if (CheckCanBeginCalc())
            {
                MatrixCheckErrors = null;
                PaneMatrixMessageHeader = _paneMessageHeaderBase;

                _resultChartMain.SetMaxRowForSpreadsheet((int)MaxSpreadsheetRowToShow);

                StartPreProcessOfCalc();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonCalculateGroupClick()
        {
            string question = "该方案有多个专家, 您确定要进行群组计算？";
            string caption = "计算正常结束";
            // Unlike the single command, an empty expert list stops here.
            if (_model.Experts == null || _model.Experts.Count <= 0)
            {
                MessageBox.Show("专家数目为1， 不能进行群组计算。\n请使用‘常规计算’功能。", caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // A single expert runs as a non-group calculation even from the group command.
            if (_model.Experts.Count == 1)
            {
                _isGroupCalc = false;
            }
            else
            {
                // The count of selected experts only decides whether to ask; with one or more
                // selected the run is a group calculation with no prompt.
                int cntExpertSelected = 0;
                foreach (var expertAndJudge in _model.Experts)
                {
                    if (expertAndJudge.IsSelected)
                        cntExpertSelected++;
                }

                // When no expert is selected, the user must confirm before the run goes ahead, and
                // it then runs as a group calculation.
                if (cntExpertSelected == 0)
                {
                    if (MessageBox.Show(question, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                        return;

                    _isGroupCalc = true;
                }
                else
                {
                    _isGroupCalc = true;
                }
            }

            // Same start sequence as the single command; only _isGroupCalc differs between the
            // two.
            if (CheckCanBeginCalc())
            {
                MatrixCheckErrors = null;
                PaneMatrixMessageHeader = _paneMessageHeaderBase;

                _resultChartMain.SetMaxRowForSpreadsheet((int)MaxSpreadsheetRowToShow);

                StartPreProcessOfCalc();
            }
        }

    }
}
