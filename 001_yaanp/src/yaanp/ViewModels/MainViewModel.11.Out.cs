// Out of the build: WorkerCalcRunWorkerCompleted and EndOfCalcNormally of MainViewModel.11, moved unchanged. The
// results are handed on with MainModel.AggregateType, DictElementAndNtwNameById, CmparisonScaleType, HashCtrlParam and
// UiUtilities.OUTPUT_LANGUAGE, which nothing declares; the calculation that starts them (.10.Hidden StartCalc) stays out for the decoder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Data;
using yaanp.Controls;
using yaanp.Models;
using yaanp.Properties;
using yaanp.UiUtilities;
using AnpLib.Common;
using AnpLib.JudgementMatrix;
using AnpLib.GroupDecision;
using AnpLib.DataStructures;
using AnpLib.DataStructure;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        private void WorkerCalcRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker raises this after it finishes or is cancelled. Both branches use
            // Dispatcher.Invoke to run the handler synchronously on the window's UI thread,
            // because the handlers change bound properties and controls.
            if (e.Cancelled)
            {
                if (_model.MainWindow.Dispatcher != null)
                {
                    _model.MainWindow.Dispatcher.Invoke(new Action(EndOfCalcTerminated), new object[0]);
                }
            }
            else
            {
                if (_model.MainWindow.Dispatcher != null)
                {
                    _model.MainWindow.Dispatcher.Invoke(new Action(EndOfCalcNormally), new object[0]);
                }
            }
        }

        /// <summary>
        /// The busy flag and progress are reset before the error check, so a failed calculation
        /// does not leave the UI busy. On error the method returns early: the previous results stay
        /// bound and _isCalcCompleted is not set.
        /// </summary>
        private void EndOfCalcNormally()
        {
            IsBusy = false;
            _currentBkWorker = null;
            FinishProgressShow();

            if (_errorMsgOfBkgWorker != null)
            {
                UiUtilities.ShowMyMessageBox(_errorMsgOfBkgWorker, MsgInformation, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The aggregate type is passed only when the control layer has elements. Otherwise it
            // stays null.
            string aggregateType = null;
            if (_model.AnpModel.CtrlLayerElements.Count() != 0)
            {
                aggregateType = _model.AggregateType as string;
            }

            // An AHP model has no networks, so it gets an empty list. Networks with no clusters
            // are skipped.
            var networkNameList = new List<IdTextPair>();
            if (_model.ModelType != ProjectType.Ahp)
            {
                foreach (var netsDiagram in _model.NetworkDiagrams)
                {
                    if (netsDiagram.Network != null && netsDiagram.Network.Clusters != null
                        && netsDiagram.Network.Clusters.Count > 0)
                    {
                        string name = "";
                        // A missing key or a non-string value leaves the name empty, but the
                        // network is still listed.
                        try
                        {
                            name = (string)_model.DictElementAndNtwNameById[netsDiagram.Network.ElementId];
                        }
                        catch (Exception)
                        {
                        }
                        IdTextPair tmpIdText = new IdTextPair(name, netsDiagram.DisplayName, netsDiagram.Network.ElementId);
                        networkNameList.Add(tmpIdText);
                    }
                }
            }

            _resultChartMain.RebindData(_model.CmparisonScaleType, _isGroupCalc, CurrentExpert, ModelType, _isAvgExpertWeight, aggregateType, networkNameList, _aggregateAlgorithm,
                _model.AnpModel, _data2View, finalMatrices,
                finalResultsOfAhp, idAndWeightPairsOfAhpMatrices, _model.Experts,
                matricesProcessed, _model.SuperMatricesOfNetworks, _itemRelations,
                _model.HashCtrlParam, integratedWeights);
            // UpdateLayout forces the chart to measure and arrange now, before the tab switch
            // below.
            _resultChartMain.UpdateLayout();

            RefreshResultListFunctionButtonStatus();

            // A group result gets a fixed title. For a single expert, the order of the label and
            // the expert name depends on whether the UI language is English.
            if (_isGroupCalc)
            {
                TextOfResultTab = System.Windows.Application.Current.Resources["TabName_GroupResultList"].ToString();
            }
            else if (Settings.Default.Language != UiUtilities.OUTPUT_LANGUAGE.EN.ToString())
            {
                TextOfResultTab = System.Windows.Application.Current.Resources["TabName_ResultList"].ToString() + @"（" + CurrentExpertName;
            }
            else
            {
                TextOfResultTab = CurrentExpertName + @"（" + System.Windows.Application.Current.Resources["TabName_ResultList"].ToString();
            }

            IsModelMessageActived = false;
            IsMatrixMessageActived = false;

            // The completed flag is set before the switch to the results tab (index 3).
            _isCalcCompleted = true;

            CurrentSelectedIndex = 3;
        }
    }
}
