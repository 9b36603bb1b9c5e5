/*
 * Drives the UI side of a background calculation and shows its results. While the worker runs, it
 * updates the main and sub progress values and the Windows taskbar progress. The user can pause
 * and resume the worker through the _manualReset gate, or ask it to cancel through the
 * BackgroundWorker. When the worker completes, the handler marshals onto the main window's
 * dispatcher and either warns that the model must be recalculated or rebinds the result chart and
 * opens the results tab. It also supplies the cell and header values of the relations virtual grid
 * from _itemRelations.
 */
namespace yaanp.ViewModels
{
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

    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        public RadVirtualGrid VirtualGridRelations
        {
            get => _virtualGridRelations;
            set => _virtualGridRelations = value;
        }

        public RadWizard WjxWizardSurvey
        {
            get => _wjxWizardSurvey;
            set => _wjxWizardSurvey = value;
        }

        /// <summary>
        /// backgroundworker, build ahp
        /// </summary>
        #region Build Ahp and Anp 

        private void EndOfCalcTerminated()
        {
            // Runs on the UI thread after a cancelled run. Clearing _currentBkWorker means a later
            // stop click finds no worker and does nothing. The user is then told that the model
            // needs recalculating.
            IsBusy = false;
            _currentBkWorker = null;
            FinishProgressShow();

            var sWarning = System.Windows.Application.Current.Resources[@"MsgBox_Warning"].ToString();
            var sModelRecal = System.Windows.Application.Current.Resources[@"MsgBox_ModelReCalWarning"].ToString();
            UiUtilities.ShowDesktopAlert(sWarning, sModelRecal,
                5000, null, MessageLevel.Information, true, true);
        }

        #endregion

        private void FinishProgressShow()
        {
            // 第二个判断只是为了修正ReCreateSuperMatrix中出现异常的情况。如果出现异常，explorer.exe进程正常，但是taskbarbuttonicon不显示。
            if (!IsSubProgressBarShow && _taskbarManager != null)
            {
                // The taskbar progress is cleared only when no sub bar is shown and the taskbar
                // manager has been fetched. When SetProgressValue has never run, _taskbarManager
                // is still null and the taskbar is left alone.
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
            // The main value is forced to 100 on both the cancelled and the normal path.
            ProgressValue = 100;
        }

        private void SetProgressValue(int val)
        {
            ProgressValue = val;
            // The TaskbarManager singleton is fetched lazily on the first progress update and
            // reused after that.
            if (_taskbarManager == null)
            {
                _taskbarManager = TaskbarManager.Instance;
            }
            _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
            // val is taken out of a maximum of 100, so 45 shows the taskbar button 45 percent
            // full.
            _taskbarManager.SetProgressValue(val, 100);
        }

        private void SetIndicatorText(string text)
        {
            BusyContentString = text;
        }

        private void SetSubProgressValue(int val)
        {
            ProgressValueSub = val;
        }

        private void SetSubIndicatorText(string text)
        {
            SubBusyContentString = text;
        }

        private void SetSubProgressIsIndeterminate(bool isIndeterminate)
        {
            IsSubProgressIndeterminate = isIndeterminate;
        }

        private void EnableStopAndSuspendButton(bool isEnabled)
        {
            // Stop and suspend share one enabled flag, so they are always enabled or disabled
            // together.
            IsStopButtonEnabled = isEnabled;
            IsSuspendButtonEnabled = isEnabled;
        }

        /// <summary>
        /// _manualReset gates the worker: Reset makes it block at its next wait, and Set releases
        /// it; the suspended state flips with each click. In a group calculation
        /// with an indeterminate sub bar, the sub bar is shown while paused and hidden on resume.
        /// </summary>
        public void CalcThreadSuspendOrResumeClick()
        {
            // Resuming: the gate is opened so that the worker continues past its wait.
            if (_isCalcThreadSuspended)
            {
                if (_isGroupCalc && IsSubProgressIndeterminate)
                {
                    if (IsSubProgressBarShow)
                    {
                        IsSubProgressBarShow = false;
                    }
                }
                _manualReset.Set();
            }
            else
            {
                if (_isGroupCalc && IsSubProgressIndeterminate)
                {
                    if (!IsSubProgressBarShow)
                    {
                        IsSubProgressBarShow = true;
                    }
                }
                // Pausing: the worker is not stopped here; it blocks only when it next reaches its
                // wait on the gate.
                _manualReset.Reset();
            }
            // The flag is flipped after the gate changes, through the property rather than the
            // _isCalcThreadSuspended field.
            IsCalcThreadSuspended = !_isCalcThreadSuspended;
        }

        public void CalcThreadStopClick()
        {
            var sWarning = System.Windows.Application.Current.Resources[@"MsgBox_Warning"].ToString();
            // Cancellation is requested only when the user answers Yes. CancelAsync only asks the
            // worker to stop, and the completed handler later takes its Cancelled path.
            if (System.Windows.MessageBox.Show(System.Windows.Application.Current.Resources["MsgBox_StopCalcAlert"].ToString(), sWarning, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                if (_currentBkWorker != null)
                {
                    _currentBkWorker.CancelAsync();
                }
            }
        }

        public void SetStatusText(string text)
        {
            // The text is stored on the model first, then pushed to the left side of the status
            // bar.
            _model.StatusLeftText = text;
            ApplyChangeToLeftTextOfStatusBar();
        }

        public void GridViewRelationsOnCellValueNeeded(object sender, CellValueEventArgs e)
        {
            // Column 0 holds the element's own text, and column n holds relation item n-1, so
            // column 3 reads RelationItemsOfNetwork[2]. A missing list, an empty list or a row
            // past the end shows an empty string.
            if (_itemRelations == null)
            {
                e.Value = "";
                return;
            }
            if (_itemRelations.Count <= 0)
            {
                e.Value = "";
                return;
            }
            if (e.RowIndex >= _itemRelations.Count)
            {
                e.Value = "";
                return;
            }
            if (0 == e.ColumnIndex)
            {
                e.Value = _itemRelations[e.RowIndex].Text;
                return;
            }

            var col = e.ColumnIndex - 1;
            var relationItems = _itemRelations[e.RowIndex].RelationItemsOfNetwork;
            // Rows can have different numbers of relation items, so a column past this row's list
            // is blank.
            if (col >= relationItems.Count)
            {
                e.Value = "";
                return;
            }
            // A set item shows as its text, then the prefix, its cluster text and the suffix. When
            // the item text is blank or whitespace, e.Value is left unassigned.
            if (relationItems[col].ItemText.Trim().Length > 0)
            {
                e.Value = relationItems[col].ItemText + Const.PrefixStringOfElementAndCluster +
                    relationItems[col].ClusterText
                    + Const.SuffixStringOfElementAndCluster;
            }
        }

        public void GridViewRelationsOnHeaderValueNeeded(object sender, HeaderValueEventArgs e)
        {
            // Column headers follow the same offset as the cells: index 0 is the fixed element
            // label, and later indexes come from the first row's relation items. The headers
            // therefore take the first row's column layout for every row.
            if (e.Orientation == VirtualGridOrientation.Horizontal)
            {
                if (_itemRelations == null)
                {
                    // With no relation list, the header value is left unassigned, unlike the
                    // empty-list cases below, which set an empty string.
                    return;
                }
                if (e.Index == 0)
                {
                    e.Value = System.Windows.Application.Current.Resources["PairedRelationDlg_Element"].ToString();
                    return;
                }
                if (_itemRelations.Count <= 0)
                {
                    e.Value = "";
                    return;
                }
                if (_itemRelations[0].RelationItemsOfNetwork == null)
                {
                    e.Value = "";
                    return;
                }
                if (_itemRelations[0].RelationItemsOfNetwork.Count <= 0)
                {
                    e.Value = "";
                    return;
                }
                var col = e.Index - 1;
                if (col >= _itemRelations[0].RelationItemsOfNetwork.Count)
                {
                    e.Value = "";
                    return;
                }
                String none = System.Windows.Application.Current.Resources["PairedRelationDlg_None"].ToString();
                // Each header pairs the network text with the localized "none" resource, wrapped
                // in the same prefix and suffix as the cells.
                e.Value = _itemRelations[0].RelationItemsOfNetwork[col].NetworkText +
                    Const.PrefixStringOfElementAndCluster + none
                    + Const.SuffixStringOfElementAndCluster;
            }
            else if (e.Orientation == VirtualGridOrientation.Vertical)
            {
                // Row headers are 1-based, so index 0 shows 1.
                e.Value = e.Index + 1;
            }
        }

        private void WorkerCalcRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only a cancelled run takes the terminated path; every other completion goes to
            // EndOfCalcNormally. Dispatcher.Invoke waits until the chosen routine has finished on
            // the UI thread. When the dispatcher is null, neither routine runs.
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

        private void EndOfCalcNormally()
        {
            IsBusy = false;
            _currentBkWorker = null;
            FinishProgressShow();

            // An error message left by the worker is shown, and the method returns before the
            // chart is rebound or the tab is switched.
            if (_errorMsgOfBkgWorker != null)
            {
                UiUtilities.ShowMyMessageBox(_errorMsgOfBkgWorker, MsgInformation, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            string aggregateType = null;
            // The aggregate type is passed only when the ANP model has control-layer elements;
            // otherwise it stays null.
            if (_model.AnpModel.CtrlLayerElements.Count() != 0)
            {
                aggregateType = _model.AggregateType as string;
            }

            var networkNameList = new List<IdTextPair>();
            // For models other than AHP, only network diagrams with at least one cluster are
            // listed. A network id missing from the name dictionary is swallowed by the catch,
            // giving an IdTextPair with an empty name, its display name and its id.
            if (_model.ModelType != ProjectType.Ahp)
            {
                foreach (var netsDiagram in _model.NetworkDiagrams)
                {
                    if (netsDiagram.Network != null && netsDiagram.Network.Clusters != null
                        && netsDiagram.Network.Clusters.Count > 0)
                    {
                        string name = "";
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

            // The chart receives every collected result set at once. UpdateLayout then forces a
            // layout pass so the new data is measured before the tab is shown.
            _resultChartMain.RebindData(_model.CmparisonScaleType, _isGroupCalc, CurrentExpert, ModelType, _isAvgExpertWeight, aggregateType, networkNameList, _aggregateAlgorithm,
                _model.AnpModel, _data2View, finalMatrices,
                finalResultsOfAhp, idAndWeightPairsOfAhpMatrices, _model.Experts,
                matricesProcessed, _model.SuperMatricesOfNetworks, _itemRelations,
                _model.HashCtrlParam, integratedWeights);
            _resultChartMain.UpdateLayout();

            RefreshResultListFunctionButtonStatus();

            // The tab title is the group label for a group calculation. Otherwise a non-English UI
            // gives label, full-width opening parenthesis, expert name, and English gives expert
            // name, parenthesis, label.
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

            // Both message flags are cleared once results are shown.
            IsModelMessageActived = false;
            IsMatrixMessageActived = false;

            // The completed flag is set before the switch to the results tab (TabMain's index 2).
            _isCalcCompleted = true;

            CurrentSelectedIndex = 2;
        }
    }
}
