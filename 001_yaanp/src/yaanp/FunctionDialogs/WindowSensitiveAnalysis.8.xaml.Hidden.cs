// Not built (kept unchanged, out of the build): these members call JudgementMatrices.CalcAhp4Sensitive or
// CalcNetworkMatricesAndGenSuperMatrix, which stay out of AnpLib because they call the hidden-string decoder
// (004_AnpLib JudgementMatrices.Hidden.cs), or they start or finish the background calculation that does (the DoWork
// handlers stand in the WindowSensitiveAnalysis.7/.10 Hidden pieces). Cuts the sensitivity calculation (vertical and horizontal).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Windows.Forms;
using AnpLib.DataStructures;
using AnpLib.Algorithm;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    public partial class WindowSensitiveAnalysis
    {
        private void StartHorizalCalc(int stepOfSensitive, string selectedAlternative)
        {
            WindowSensitiveAnalysisViewModel model = (WindowSensitiveAnalysisViewModel)DataContext;

            _bkHorizalWorker = new BackgroundWorker();
            _bkHorizalWorker.WorkerReportsProgress = true;
            _bkHorizalWorker.DoWork += WorkerCalcHorizalDoWork;
            _bkHorizalWorker.RunWorkerCompleted += WorkerCalcHorizalCompleted;

            // The worker gets a new list of the matrices, so later changes to model.MatricesData
            // do not alter the list it iterates.
            var mar = new List<MatrixItemOfTree>(model.MatricesData);
            // All termination flags and the error message are reset before each run, so a previous
            // run's cancel reason cannot carry over.
            _terminatedByCloseWindow = false;
            _terminatedByChangeTabMain = false;
            _errorMsgOfCalc = null;
            _terminatedByClickHorizalListNode = false;
            ProgressBarHorizalAna.Visibility = Visibility.Visible;
            ProgressBarHorizalAna.Value = 0;

            ThreadParaForSensitive p = new ThreadParaForSensitive(stepOfSensitive, selectedAlternative, mar);
            // Recorded as the current worker so cancellation paths can find the running
            // calculation.
            _currentBkWorker = _bkHorizalWorker;
            
            // The chart and toolbar are disabled while the calculation runs.
            HorizalEnableUi(false);
            _bkHorizalWorker.RunWorkerAsync(p);
        }

        private void WorkerCalcHorizalCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<FensaZa.DataStructure.RangeData> xxx;
            string errMsg;
            List<FensaZa.BaseData> lstData;
            FensaZa.ChartProp prop;
            string x;

            // Clearing the current worker first marks that no calculation is running while the
            // results are handled.
            _currentBkWorker = null;
            Dispatcher.Invoke(new Action(EndOfHorizalCalc), null);

            //having error
            if (_errorMsgOfCalc != null)
            {
                errMsg = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/Messages/Analysis/Error2").InnerText.ToString();
                Dispatcher.Invoke(new Action<string, string>(ShowMessageWindowHorizal), _errorMsgOfCalc, errMsg);
                _errorMsgOfCalc = null;
                return;
            }

            //获取多种厉害关系变化线
            xxx = _resultsRangeOfHorizalAnalysis;

            // A cancelled run either starts the next calculation, when another list node was
            // clicked, or closes the window, when closing triggered the cancel.
            if (e.Cancelled)
            {
                if (_terminatedByClickHorizalListNode)
                {
                    Dispatcher.Invoke(new Action(StartAnotherHorizalCalc), null);
                }

                if (_terminatedByCloseWindow)
                {
                    // The flag is cleared before Close so that a later completion does not close
                    // the window again.
                    _terminatedByCloseWindow = false;
                    this.Close();
                }

                return;
            }

            // An empty or missing result leaves both charts unchanged.
            if (xxx == null || xxx.Count <= 0)
            {
                return;
            }

            #region BarChart

            lstData = new List<FensaZa.BaseData>();
            foreach (var item in xxx)
            {
                // The bar length is the width of the range. For example, BeginValue 0.2 and
                // EndValue 0.7 give 0.5.
                var val = (item.EndValue - item.BeginValue);
                FensaZa.BaseData data = new FensaZa.BaseData(item.ItemOwner, "", "", val, -1, null, 0, 0);
                lstData.Add(data);
            }
            FensaZaControlBar.Data = lstData;
            FensaZaControlBar.ColorPalette = (Telerik.Windows.Controls.ChartView.ChartPalette)ComboBoxHorizalPalette.SelectedItem;

            prop = FensaZaControlBar.Prop;
            prop.ChartBackground = null;
            x = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/ProgramInfo/Version").InnerText.ToString();
            // Both charts get the same title: the version text followed by the selected item in
            // brackets.
            prop.ChartTitle = x + "   [" + _selectedItemText + "]";
            FensaZaControlBar.Prop = prop;

            if (CbWeightsShowLabel.IsChecked == true)
            {
                FensaZaControlBar.ShowCoordinateLabels(true);
            }
            else
            {
                FensaZaControlBar.ShowCoordinateLabels(false);
            }

            if (CbWeightsSort.IsChecked == true)
            {
                // The nullable IsChecked of the descend box is passed straight to Sort.
                FensaZaControlBar.Sort(CbWeightsSortDescend.IsChecked);
            }
            else
            {
                FensaZaControlBar.UnSort();
            }

            #endregion

            #region RangeChart

            FensaZaControlRange.Data = xxx;
            FensaZaControlRange.ColorPalette = (Telerik.Windows.Controls.ChartView.ChartPalette)ComboBoxHorizalPalette.SelectedItem;

            prop = FensaZaControlRange.Prop;
            prop.ChartBackground = null;
            x = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/ProgramInfo/Version").InnerText.ToString();
            prop.ChartTitle = x + "   [" + _selectedItemText + "]";
            FensaZaControlRange.Prop = prop;

            if (CbWeightsShowLabel.IsChecked == false)
            {
                FensaZaControlRange.ShowCoordinateLabels(false);
            }
            else
            {
                FensaZaControlRange.ShowCoordinateLabels(true);
            }

            if (CbWeightsSort.IsChecked == true)
            {
                FensaZaControlRange.Sort(CbWeightsSortDescend.IsChecked);
            }
            else
            {
                FensaZaControlRange.UnSort();
            }

            #endregion

            if (DataContext != null)
            {
                WindowSensitiveAnalysisViewModel wModel = (WindowSensitiveAnalysisViewModel)DataContext;
                // The range data is handed to the view model as a new collection built from the
                // results.
                wModel.RangeDataOfHorizal = new ObservableCollection<FensaZa.DataStructure.RangeData>(xxx);
                x = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/ProgramInfo/Version").InnerText.ToString();
                errMsg = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/Messages/Analysis/HorizalSensitiveAnalysisComplete").InnerText.ToString();
                wModel.ContentOfAnalysisFunInfo = x + _selectedItemText + errMsg;
            }
        }
    }
}
