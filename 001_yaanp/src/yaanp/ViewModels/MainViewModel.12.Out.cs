// Out of the build: the export-option properties IsResultExportNoDiagram/OriDiagram/WeightedDiagram/DiagramHorizonOrientation
// of MainViewModel.12, moved unchanged. Their setters hand the options to the result chart (DiagramVisibility, SetDiagramType,
// IsDiagramOrientationHorizon) and refresh its full-data report (RefreshDrawingCanvas), which the result chart does not declare yet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using AnpLib.DataStructure;
using AnpLib.Common;
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 获取或设置是否按无关系图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportNoDiagram
        {
            get { return _isResultExportNoDiagram; }
            set
            {
                // Setting the same value returns early, so no redraw and no change notifications
                // happen.
                if (_isResultExportNoDiagram == value) return;
                _isResultExportNoDiagram = value;
                if (_isResultExportNoDiagram)
                {
                    // Hiding the diagram redraws the canvas immediately, while showing it again
                    // only flips visibility and leaves the redraw to another path.
                    _resultChartMain.DiagramVisibility = false;
                    _resultChartMain.RefreshDrawingCanvas();
                }else
                {
                    _resultChartMain.DiagramVisibility = true;
                }
                NotifyOfPropertyChange(() => IsResultExportNoDiagram);
                // Diagram orientation availability depends on this choice, so its binding is
                // refreshed too.
                NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            }
        }

        /// <summary>
        /// 获取或设置是否按原始超矩阵图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportOriDiagram
        {
            get { return _isResultExportOriDiagram; }
            set
            {
                if (_isResultExportOriDiagram == value) return;
                _isResultExportOriDiagram = value;
                if (_isResultExportOriDiagram)
                {
                    _resultChartMain.DiagramVisibility = true;
                    // The original diagram uses type false and the weighted one type true;
                    // clearing either flag switches to the other type without a redraw.
                    _resultChartMain.SetDiagramType(false);
                    _resultChartMain.RefreshDrawingCanvas();
                }else
                {
                    _resultChartMain.SetDiagramType(true);
                }
                NotifyOfPropertyChange(() => IsResultExportOriDiagram);
                NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            }
        }

        /// <summary>
        /// 获取或设置是否按加权超矩阵图结果导出影响相对重要度。
        /// </summary>
        public bool IsResultExportWeightedDiagram
        {
            get { return _isResultExportWeightedDiagram; }
            set
            {
                if (_isResultExportWeightedDiagram == value) return;
                _isResultExportWeightedDiagram = value;
                if (_isResultExportWeightedDiagram)
                {
                    _resultChartMain.DiagramVisibility = true;
                    _resultChartMain.SetDiagramType(true);
                    _resultChartMain.RefreshDrawingCanvas();
                }
                else
                {
                    _resultChartMain.SetDiagramType(false);
                }
                NotifyOfPropertyChange(() => IsResultExportWeightedDiagram);
                NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            }
        }

        /// <summary>
        /// 获取或设置是否将导出的图像方向设为水平。如果为假，则设为垂直。
        /// </summary>
        public bool IsResultExportDiagramHorizonOrientation
        {
            get { return _isResultExportDiagramHorizonOrientation; }
            set
            {
                if (_isResultExportDiagramHorizonOrientation == value) return;
                _isResultExportDiagramHorizonOrientation = value;
                // Only switching to horizontal redraws the canvas; switching to vertical just sets
                // the flag.
                if (_isResultExportDiagramHorizonOrientation)
                {
                    _resultChartMain.IsDiagramOrientationHorizon = true;
                    _resultChartMain.RefreshDrawingCanvas();
                } else
                {
                    _resultChartMain.IsDiagramOrientationHorizon = false;
                }
                NotifyOfPropertyChange(() => IsResultExportDiagramHorizonOrientation);
            }
        }
    }
}
