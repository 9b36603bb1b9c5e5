/*
 * Runs sensitivity calculations off the UI thread and starts them from a click on the alternatives
 * list. StartVerticalCalc builds a fresh BackgroundWorker, resets the termination and error flags,
 * disables the vertical controls, and stores the worker in _currentBkWorker. The click handler
 * uses that same field as a busy signal: while a worker is set, a click stops the running
 * calculation instead of starting one. Otherwise it checks that the results this project type
 * needs are present before starting a horizontal calculation on the clicked list entry.
 */
#undef DEBUG
#pragma warning disable 1591, 0109

namespace yaanp.FunctionDialogs
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using System.ComponentModel;
    using AnpLib.Common;
    using AnpLib.DataStructure;
    using AnpLib.JudgementMatrix;
    using Common;
    using DataStructures;
    using Models;
    using ViewModels;

    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// Turns the vertical analysis controls and their toolbar off or on together, so they
        /// cannot be used while a vertical calculation runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper",
            "RedundantLogicalConditionalExpressionOperand", Justification = "增加稳定性")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper",
            "ConditionIsAlwaysTrueOrFalse", Justification = "增加稳定性")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper",
            "HeuristicUnreachableCode", Justification = "增加稳定性")]



        private void VerticalEnableUi(bool enable)
        {
            FensaZaControlLinear.IsEnabled = enable;
            ToolBarVerticle.IsEnabled = enable;
        }



        private void StartVerticalCalc(int stepOfSensitive, MatrixItemOfTree selectedItem)
        {
            // A new worker is created on every call, so handlers attached here belong to this run
            // alone.
            _bkVerticalWorker = new BackgroundWorker();
            // These flags are cleared before each run, so a stop or error left by an earlier run
            // does not carry into this one.
            _terminatedByCloseWindow = false;
            _errorMsgOfCalc = null;

            _terminatedByChangeTabMain = false;

            // Without this flag the worker would not accept a cancellation request, so the running
            // calculation could not be stopped.
            _bkVerticalWorker.WorkerSupportsCancellation = true;

            _bkVerticalWorker.RunWorkerCompleted += VerticalWorkerVerticalCalcVerticalWorkerCompleted;

            ProgressBarVerticalAna.Visibility = Visibility.Visible;

            ThreadParaForSensitive sensitiveThreadPara= new ThreadParaForSensitive(stepOfSensitive, selectedItem);

            // The controls are disabled before the worker starts, so the user cannot launch a
            // second vertical run meanwhile.
            VerticalEnableUi(false);
            _terminatedByClickVerticalTreeNode = false;

            _bkVerticalWorker.DoWork += VerticalWorkerVerticalCalcDoWork;

            // Stored as the shared current worker; the list click handler checks this field to
            // decide whether to stop a run.
            _currentBkWorker = _bkVerticalWorker;

            ProgressBarVerticalAna.Value = 0;

            // The parameter object arrives in the DoWork handler as its event argument.
            _bkVerticalWorker.RunWorkerAsync(sensitiveThreadPara);
        }

        private void ListAlternatives_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(DataContext is WindowSensitiveAnalysisViewModel))
            {
                MessageBox.Show("请先进行ANP计算再进行灵敏度分析，请检查您的ANP计算选项",
                    "没有数据",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);

                return;
            }

            // While any worker is recorded, the click only requests a stop and returns; a later
            // click is needed to start a new calculation.
            if (_currentBkWorker != null)
            {
                _terminatedByClickVerticalTreeNode = true;

                StopCalcThread();

                return;
            }

            // Each project type needs a different set of results: AHP needs the AHP result
            // matrices, ANP needs the network results and item relations.
            if (_model.ProjectType == ProjectType.Ahp)
            {
                if (_matrixData == null
                    || _model == null
                    || _aggregatedMatrices == null
                    || _resultMatricesOfAhp == null
                    || _finalResultsOfAhp == null)
                {
                    MessageBox.Show("还没有进行ANP计算，请先计算ANP结果再进行灵敏度分析。");

                    return;
                }
            }
            else if (_model.ProjectType == ProjectType.Anp)
            {
                if (_matrixData == null
                    || _model == null
                    || _aggregatedMatrices == null
                    || _calcResultDataOfNetworks == null
                    || _itemRelations == null)
                {
                    MessageBox.Show("还没有进行ANP计算，请先计算ANP结果再进行灵敏度分析。");

                    return;
                }
            }
            else
            {
                // Counts networks whose cluster list is non-null and non-empty; for example three
                // networks, one with null clusters, give a count of 2.
                int clusterCount = 0;

                foreach (AnpNetwork anpNetwork in ((AnpModel)_model.Model).Networks)
                {
                    if (anpNetwork.Clusters == null)
                    {
                        continue;
                    }

                    if (anpNetwork.Clusters.Count <= 0)
                    {
                        continue;
                    }

                    clusterCount++;
                }

                bool hasMultipleNetworks = clusterCount > 1;

                // With more than one such network both the network results and the AHP results
                // must be present.
                if (hasMultipleNetworks)
                {
                    if (_matrixData == null
                        || _model == null
                        || _aggregatedMatrices == null
                        || _calcResultDataOfNetworks == null
                        || _resultMatricesOfAhp == null
                        || _finalResultsOfAhp == null
                        || _itemRelations == null)
                    {
                        MessageBox.Show("还没有进行ANP计算，请先计算ANP结果再进行灵敏度分析。");

                        return;
                    }
                }
                else
                {
                    if (_matrixData == null
                        || _model == null
                        || _aggregatedMatrices == null
                        || _calcResultDataOfNetworks == null
                        || _itemRelations == null)
                    {
                        MessageBox.Show("还没有进行ANP计算，请先计算ANP结果再进行灵敏度分析。");

                        return;
                    }
                }
            }

            if (!(sender is RadListBox))
            {
                return;
            }

            // Any non-string selection, or no selection, gives null and the click is ignored.
            string relationStr =  ((RadListBox)sender).SelectedItem as string;

            if (relationStr == null)
            {
                return;
            }

            BusyIndicatorForHorizalMessage.IsBusy = false;

            // The selected list text is passed on as the relation the horizontal calculation is
            // run for.
            StartHorizalCalc(100, relationStr);
        }
    }
}
