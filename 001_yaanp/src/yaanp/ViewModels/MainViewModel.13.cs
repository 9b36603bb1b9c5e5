/*
 * Drives the result-export chart held in _resultChartMain from the main view model.
 * ButtonSaveChartToPng saves the chart as a PNG and, when _isChangeStatusText is set, updates the
 * left status text and shows a desktop alert containing the saved path. Most export option
 * properties follow one pattern: store the flag, copy it to the matching chart property, call
 * RefreshData and raise a change notification. Several getters also AND the stored flag with an
 * enabled flag, so a remembered choice reads false while its feature is unavailable.
 * IsModelDiagramOrientationEnabled decides from the model type and its networks whether diagram
 * orientation can be chosen.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using Telerik.Windows;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.Models;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        public void ButtonSaveChartToPng()
        {
            // A null filename ends the method at once, so there is no status change and no alert.
            string filename = _resultChartMain.SaveChartToPng();
            if (filename == null) return;

            // The image is already saved at this point, so a false _isChangeStatusText only
            // suppresses the user feedback.
            if (!_isChangeStatusText) return;
            _model.StatusLeftText = "<status text>";
            ApplyChangeToLeftTextOfStatusBar();

            string info1 = Application.Current.Resources["SaveImageSucceedHintMessage1"].ToString();
            string info2 = Application.Current.Resources["SaveImageSucceedHintMessage2"].ToString();
            string info3 = Application.Current.Resources["SaveImageSucceedHintMessage3"].ToString();

            // The saved path sits on its own line between the second and third resource messages;
            // 5000 and the remaining arguments are passed to ShowDesktopAlert as given.
            UiUtilities.UiUtilities.ShowDesktopAlert(info1,
                info2 + Environment.NewLine + filename + Environment.NewLine + info3,
                5000, Urls.RenvaTorOfficalWeb,
                MessageLevel.Information, true, true, _model.AppWindowMain, _popAlterInfoPosition);
        }


        public bool IsResultExportDiagramVerticalOrientation
        {
            get => _isResultExportDiagramVerticalOrientation;
            // Only a change to true reaches the chart: it forces IsDiagramHorizontalOrientation
            // off and refreshes. Setting false leaves the chart orientation as it was and skips
            // the refresh.
            set
            {
                if (_isResultExportDiagramVerticalOrientation == value) return;
                _isResultExportDiagramVerticalOrientation = value;
                if (_isResultExportDiagramVerticalOrientation)
                {
                    _resultChartMain.IsDiagramHorizontalOrientation = false;
                    _resultChartMain.RefreshData(); //refresh the data to use the new setting.
                }
                NotifyOfPropertyChange(() => IsResultExportDiagramVerticalOrientation);
            }
        }

        public Color ResultExportDiagramBkgColor
        {
            get => _resultExportDiagramBkgColor;
            // Unlike the flag setters there is no equality check, so assigning the same colour
            // still refreshes the chart and raises a notification.
            set
            {
                _resultExportDiagramBkgColor = value;
                _resultChartMain.DiagramChartBackground = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => ResultExportDiagramBkgColor);
            }
        }

        public bool IsResultExportAlternatives
        {
            get => _isResultExportAlternatives;
            // The early return on an unchanged value avoids a redundant RefreshData, which runs on
            // every real change.
            set
            {
                if (_isResultExportAlternatives == value) return;
                _isResultExportAlternatives = value;
                _resultChartMain.Alternatives = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportAlternatives);
            }
        }

        public bool IsResultExportCriteria
        {
            // The setter compares against the stored field, not the getter. For example, with the
            // stored flag true and IsAhpCriteriaButtonEnabled false, the getter reads false, yet
            // setting true returns early with no notification.
            get => IsAhpCriteriaButtonEnabled && _isResultExportCriteria;
            set
            {
                if (_isResultExportCriteria == value) return;
                _isResultExportCriteria = value;
                _resultChartMain.Criteria = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportCriteria);
            }
        }

        public bool IsResultExportWeightsIntegration
        {
            // This reads false while IsWeightsIntegrationEnabled is false, but the stored and
            // chart flags keep the user's choice.
            get => IsWeightsIntegrationEnabled && _isResultExportWeightsIntegration;
            set
            {
                if (_isResultExportWeightsIntegration == value) return;
                _isResultExportWeightsIntegration = value;
                _resultChartMain.WeightsIntegration = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportWeightsIntegration);
            }
        }

        public bool IsResultExportAggregateJm
        {
            // This is gated by IsAggregatedJmEnabled in the same way as the criteria flag.
            get => IsAggregatedJmEnabled && _isResultExportAggregateJm;
            set
            {
                if (_isResultExportAggregateJm == value) return;
                _isResultExportAggregateJm = value;
                _resultChartMain.AggregateJm = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportAggregateJm);
            }
        }

        public bool IsResultExportJms
        {
            // This is not gated, so the stored value is returned as is.
            get => _isResultExportJms;
            set
            {
                if (_isResultExportJms == value) return;
                _isResultExportJms = value;
                _resultChartMain.Jms = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportJms);
            }
        }

        public bool IsResultExportClusterWeightedMatrix
        {
            // The four supermatrix-related exports share the IsSupermatrixEnabled gate.
            get => IsSupermatrixEnabled && _isResultExportClusterWeightedMatrix;
            set
            {
                if (_isResultExportClusterWeightedMatrix == value) return;
                _isResultExportClusterWeightedMatrix = value;
                _resultChartMain.ClusterWeightedMatrix = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportClusterWeightedMatrix);
            }
        }

        public bool IsResultExportUnweightedSupermatrix
        {
            get => IsSupermatrixEnabled && _isResultExportUnweightedSupermatrix;
            set
            {
                if (_isResultExportUnweightedSupermatrix == value) return;
                _isResultExportUnweightedSupermatrix = value;
                // The unweighted option maps to the chart's Supermatrix property, not a property
                // with "Unweighted" in its name.
                _resultChartMain.Supermatrix = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportUnweightedSupermatrix);
            }
        }

        public bool IsResultExportWeightedSupermatrix
        {
            get => IsSupermatrixEnabled && _isResultExportWeightedSupermatrix;
            set
            {
                if (_isResultExportWeightedSupermatrix == value) return;
                _isResultExportWeightedSupermatrix = value;
                _resultChartMain.WeightedSupermatrix = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportWeightedSupermatrix);
            }
        }

        public bool IsResultExportLimitSupermatrix
        {
            get => IsSupermatrixEnabled && _isResultExportLimitSupermatrix;
            set
            {
                if (_isResultExportLimitSupermatrix == value) return;
                _isResultExportLimitSupermatrix = value;
                _resultChartMain.LimitSupermatrix = value;
                _resultChartMain.RefreshData();
                NotifyOfPropertyChange(() => IsResultExportLimitSupermatrix);
            }
        }

        public bool IsModelDiagramOrientationEnabled
        {
            get
            {
                // The checks run cheapest first: no diagram, Normal or Ahp model type, or missing
                // ANP data or networks each give false before any counting.
                if (IsResultExportNoDiagram) return false;
                if (_model.ModelType == ProjectType.Normal) return false;
                if (_model.ModelType == ProjectType.Ahp) return false;
                if (_model.AnpModelData == null) return false;
                if (_model.AnpModelData.Networks == null) return false;

                // This counts networks with at least one node, skipping null or empty node lists.
                // For example, networks with null, empty and three-node lists give a count of 1,
                // so the result is false. Two non-empty networks give true.
                int nodesAvailableCount = 0;
                foreach (var network in _model.AnpModelData.Networks)
                {
                    if (network.Nodes == null) continue;
                    if (network.Nodes.Count() <= 0) continue;
                    nodesAvailableCount++;
                }

                if (nodesAvailableCount <= 1) return false;
                return true;
            }
        }
    }
}
