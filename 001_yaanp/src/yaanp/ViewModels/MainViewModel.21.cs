using System;
using System.Collections.Generic;
using System.Windows;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    // ReSharper disable UnusedParameter.Local
    // ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable MemberCanBeMadeStatic.Local

    public partial class MainViewModel : Screen
    {
        #region operation

        #region 主要菜单按钮对应相关事件


        private void InitDiagramsFromModelDiagramStrings(List<DiagramStringInfo> modelStringInfo, ProjectType modelType)
        {
            // Both diagrams are required. If either one is null, nothing is loaded and the UI is
            // not reset.
            if (_model.DiagramControlLayer == null || _model.DiagramMain == null)
            {
                return;
            }
            else if (modelStringInfo != null && modelStringInfo.Count > 0)
            {
                _model.ModelType = modelType;
                // Control-only and network-only models carry a single diagram, so the first entry
                // is used.
                if (modelType == ProjectType.Control)
                {
                    _model.DiagramControlLayer.Load(modelStringInfo[0].DiagramString);
                }
                else if(modelType == ProjectType.Network)
                {
                    _model.DiagramMain.Load(modelStringInfo[0].DiagramString);
                }
                else
                {
                    var ctrlSuccess = false;
                    foreach (var diagramStringInfo in modelStringInfo)
                    {
                        // In the other model types, the control-layer diagram is found by this
                        // fixed Id. If it is absent, the method returns without loading any
                        // network diagram or resetting the UI.
                        if (diagramStringInfo.Id.Equals("!@LayerDiagram@!"))
                        {
                            _model.DiagramControlLayer.Load(diagramStringInfo.DiagramString);
                            ctrlSuccess = true;
                            break;
                        }
                    }

                    if (!ctrlSuccess)
                        return ;

                    foreach (var shape in _model.DiagramControlLayer.Shapes)
                    {
                        if (shape is RadDiagramShape)
                        {
                            var diagramShape = (RadDiagramShape) shape;
                            // Only shapes of these two type numbers own a network diagram. Each
                            // one is matched to its diagram string by shape Id.
                            if (diagramShape.TypeNumber == 202 || diagramShape.TypeNumber == 101)
                            {
                                foreach (var diagramStringInfo in modelStringInfo)
                                {
                                    if (diagramShape.Id.Equals(diagramStringInfo.Id))
                                    {
                                        // The shape is made the only selection before
                                        // DiagramMain.Load, so the loaded network diagram is tied
                                        // to that shape.
                                        _model.DiagramControlLayer.DeselectAll();
                                        _model.DiagramControlLayer.SelectedItem = diagramShape;
                                        _model.DiagramMain.Load(diagramStringInfo.DiagramString);
                                    }
                                }
                            }
                        }
                    }
                }

                // The panels are reset only after every diagram has loaded, because the reset
                // reads the loaded control criteria.
                ResetUiElementsAfterLoadDiagram();
            }
        }

        private void ResetUiElementsAfterLoadDiagram()
        {
            if (_model.ModelType != ProjectType.Control)
            {
                ShowModelSettingTab = true;
            }
            else
            {
                ShowModelSettingTab = false;
            }

            IsNetworkDiagramReview = false;
            IsNetworkSortIndexEditMode = false;
            IsCtrlSortIndexEditMode = false;

            // With more than one control criterion, no single network diagram applies, so the
            // network view is cleared and disabled.
            if (GetCtrlCriterionNumber() > 1)
            {
                ClearAndDisableNetworkDiagram();
            }
            else if (ModelType == ProjectType.Hierachy || ModelType == ProjectType.Hybrid ||
                     ModelType == ProjectType.Network)
            {
                EnableNetworkDiagram();
            }
            RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

            // Single-diagram model types maximise their only diagram and hide the splitter. Every
            // other type shows both areas side by side.
            switch (ModelType)
            {
                case ProjectType.Control:
                    GridSplitterEnabled = false;
                    ShowDiagramSizeButton = false;
                    MaxCtrlDiagramArea();
                    CheckHierarchyEnabled = true;
                    CheckNetworkEnabled = false;
                    InitTools();
                    break;
                case ProjectType.Network:
                    GridSplitterEnabled = false;
                    ShowDiagramSizeButton = false;
                    MaxNetworkDiagramArea();
                    CheckHierarchyEnabled = false;
                    CheckNetworkEnabled = true;
                    InitTools();
                    break;
                default:
                    GridSplitterEnabled = true;
                    ShowDiagramSizeButton = true;
                    NormalizeCtrlAndNetworkArea();
                    CheckHierarchyEnabled = true;
                    CheckNetworkEnabled = true;
                    InitTools();
                    break;
            }
        }

        #endregion

        #endregion
    }

    // ReSharper restore CompareOfFloatsByEqualityOperator
    // ReSharper restore MemberCanBeMadeStatic.Local
    // ReSharper restore UnusedParameter.Local
}
