/*
 * Finds where the ranking of alternatives changes across a series of sensitivity results, and runs
 * and finishes the background horizontal sensitivity analysis. CalcSortChangeOfSensitive spreads
 * the result lists evenly over an x range of 0 to 1. It sorts each list and compares its order
 * with the one before, then turns each order change into one record per pair of elements that
 * swapped. StartHorizalCalc resets the termination flags, hands a copy of the matrices to a
 * BackgroundWorker and disables the UI. WorkerCalcHorizalCompleted then reads _errorMsgOfCalc and
 * _resultsRangeOfHorizalAnalysis and checks why the run was cancelled. It either restarts the run,
 * closes the window, or fills the bar chart, range chart and view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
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
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        #region sort after results

        /// <summary>
        /// Each inner list is one sample point and each element one alternative at that point.
        /// Returns null when the input is empty, when stepOfSensitive is below 10 or when no change
        /// point is recorded. Otherwise it returns a list that may still be empty once change
        /// points at 0 or 1 are filtered out.
        /// </summary>
        private List<ChangePointData> CalcSortChangeOfSensitive(List<List<FensaZa.BaseData>> results, int stepOfSensitive)
        {
            if (results == null ||
                results.Count <= 0 ||
                results[0] == null ||
                results[0].Count <= 0)
            {
                return null;
            }

            // stepOfSensitive is only checked here and plays no other part in the result.
            if (stepOfSensitive < 10)
            {
                return null;
            }

            // Set to true below when the element in the last sorted position differs from the one
            // in the first list. previousTopIndex is never updated, so later lists are always
            // compared with the first.
            _isTopAlternativeChanged = false;

            int i, j, k;
            //先设置x轴的位置
            double xValCur = 0, xStep = 1.0 / (results.Count - 1);
            for (i = 0; i < results.Count; i++)
            {
                for (j = 0; j < results[i].Count; j++)
                {
                    results[i][j].XAxisVal = xValCur;
                }

                xValCur += xStep;
            }

            //排序并得到交叉点
            List<ChangePointData> chgList = new List<ChangePointData>();
            chgList = new List<ChangePointData>();

            List<ChangePoint> crossPointIndexList = new List<ChangePoint>();
            List<Item4Sort> sort4List = new List<Item4Sort>(results[0].Count);
            int len = results[0].Count;
            // Both arrays hold original element indexes in sorted order; oldSort is the order of
            // the previous list, newSort the order of the current one.
            int[] oldSort = new int[len];
            int[] newSort = new int[len];
            int previousTopIndex;
            Item4Sort item;

            //先拿到第一个列表的排序, 生成各个元素的索引编排顺序 : 
            //如(1,3,2)      : element1前是element3, element3前是element2
            //如(3,1,2)      :  element3前面无, element3的后面是element1, element1的后面是element2
            for (i = 0; i < len; i++)
            {
                item = new Item4Sort(i, results[0][i].Val);
                sort4List.Add(item);
            }

            sort4List.Sort();
            for (j = 0; j < len; j++)
            {
                oldSort[j] = sort4List[j].ItemOriginalIndex;
            }

            // The element in the last sorted position is treated as the top alternative.
            previousTopIndex = oldSort[len - 1];

            ChangePoint cp = null;
            int resultsCount = results.Count;
            //从第二个列表开始排序并寻找交叉点
            for (i = 1; i < resultsCount; i++)
            {
                //排序 :  sort list[i], 并增加记录oldSort,newSort
                sort4List.Clear();
                for (j = 0; j < len; j++)
                {
                    item = new Item4Sort(j, results[i][j].Val);
                    sort4List.Add(item);
                }

                sort4List.Sort();
                // Stops at the first position where the orders differ; if the loop runs to the end
                // (j == len), the order is unchanged and this list adds nothing.
                for (j = 0; j < len; j++)
                {
                    if (oldSort[j] != sort4List[j].ItemOriginalIndex)
                    {
                        break;
                    }
                }

                //若有交换
                if (j != len)
                {
                    for (k = 0; k < len; k++)
                    {
                        newSort[k] = sort4List[k].ItemOriginalIndex; //查看指标的编号<从0开始>
                    }

                    // A change between list 0 and list 1 updates oldSort and the top flag but is
                    // not recorded as a change point.
                    if (i > 1)
                    {
                        // The change point carries the list index, that list's x value and both
                        // orders.
                        cp = new ChangePoint(i, results[i][0].XAxisVal, oldSort, newSort);
                        crossPointIndexList.Add(cp);
                    }

                    //更新oldSort
                    for (j = 0; j < len; j++)
                    {
                        oldSort[j] = newSort[j];
                    }

                    if (previousTopIndex != oldSort[len - 1])
                    {
                        _isTopAlternativeChanged = true;
                    }
                }
            }

            if (crossPointIndexList.Count <= 0)
            {
                return null;
            }

            // Only the first change point's order length is checked against the element count.
            if (crossPointIndexList[0].OrderNew.Length != results[0].Count)
            {
                throw new Exception("error");
            }

            ChangePointData chgInfo = null;

            // Every unordered pair of elements; the entries are used as 1-based numbers, hence the
            // -1 below. For 3 elements this gives 3 pairs.
            Combination comObj = new Combination(results[0].Count, 2);
            //find all combinations
            comObj.RCombination();
            int comCounts = comObj.CombinationResult.Count;

            for (i = 0; i < crossPointIndexList.Count; i++)
            {
                for (j = 0; j < comCounts; j++)
                {
                    //每一个组合是一种可能的交换对象
                    int a1 = comObj.CombinationResult[j][0] - 1;
                    int a2 = comObj.CombinationResult[j][1] - 1;
                    int n = crossPointIndexList[i].OrderNew.Length;
                    int a1FromOrderOld = -1, a2FromOrderOld = -1;
                    int a1FromOrderNew = -1, a2FromOrderNew = -1;
                    // Finds the positions of a1 and a2 in the old and new order, and stops early
                    // once all four are known.
                    for (k = 0; k < n; k++)
                    {
                        if (crossPointIndexList[i].OrderOld[k] == a1)
                        {
                            a1FromOrderOld = k;
                        }

                        if (crossPointIndexList[i].OrderOld[k] == a2)
                        {
                            a2FromOrderOld = k;
                        }

                        if (crossPointIndexList[i].OrderNew[k] == a1)
                        {
                            a1FromOrderNew = k;
                        }

                        if (crossPointIndexList[i].OrderNew[k] == a2)
                        {
                            a2FromOrderNew = k;
                        }

                        if (a1FromOrderOld != -1 &&
                            a2FromOrderOld != -1 &&
                            a1FromOrderNew != -1 &&
                            a2FromOrderNew != -1)
                        {
                            break;
                        }
                    }

                    // forward means a1 sat after a2 in the old order. If it now sits at or before
                    // a2, the pair swapped and IsA1IncToMoreThanA2 is false. Example: old (0,2,1)
                    // and new (0,1,2) with a1=1 and a2=2 give old positions 2 and 1 and new
                    // positions 1 and 2, so a record is added with false.
                    bool forward = false;
                    if (a1FromOrderOld > a2FromOrderOld)
                    {
                        forward = true;
                    }

                    if (forward)
                    {
                        if (a1FromOrderNew <= a2FromOrderNew)
                        {
                            // Change points whose ItemValue is within 0.00001 of 0 or 1 are
                            // skipped.
                            if (!(Math.Abs(crossPointIndexList[i].ItemValue - 1) < 0.00001 ||
                                  Math.Abs(crossPointIndexList[i].ItemValue - 0) < 0.00001))
                            {
                                chgInfo = new ChangePointData(crossPointIndexList[i].ItemIndex);
                                chgInfo.ItemValue = crossPointIndexList[i].ItemValue;
                                // The marker is drawn on a1's curve, and names are taken from the
                                // first list because indexes are the same in every list.
                                chgInfo.CurveIndexForShowChangePoint = a1;
                                chgInfo.Alternative1 = results[0][a1].ElementName;
                                chgInfo.Alternative2 = results[0][a2].ElementName;
                                chgInfo.IsA1IncToMoreThanA2 = false;
                                chgList.Add(chgInfo);
                            }
                        }
                    }
                    else
                    {
                        // a1 sat before a2 in the old order and now sits after it, so a1 passed a2
                        // and the flag is true.
                        if (a1FromOrderNew > a2FromOrderNew)
                        {
                            if (!(Math.Abs(crossPointIndexList[i].ItemValue - 1) < 0.00001 ||
                                  Math.Abs(crossPointIndexList[i].ItemValue - 0) < 0.00001))
                            {
                                chgInfo = new ChangePointData(crossPointIndexList[i].ItemIndex);
                                chgInfo.ItemValue = crossPointIndexList[i].ItemValue;
                                chgInfo.CurveIndexForShowChangePoint = a1;
                                chgInfo.Alternative1 = results[0][a1].ElementName;
                                chgInfo.Alternative2 = results[0][a2].ElementName;
                                chgInfo.IsA1IncToMoreThanA2 = true;
                                chgList.Add(chgInfo);
                            }
                        }
                    }
                }
            }

            return chgList;
        }

        #endregion

        #region horizal analysis

        /// <summary>
        /// Used to block the linear chart and the toolbar while the worker runs.
        /// </summary>
        private void HorizalEnableUi(bool enable)
        {
            FensaZaControlLinear.IsEnabled = enable;
            ToolBarMain.IsEnabled = enable;
        }

        #endregion

        private void StartHorizalCalc(int stepOfSensitive, string selectedAlternative)
        {
            // DataContext must be a WindowSensitiveAnalysisViewModel; the cast and the
            // MatricesData access below depend on it.
            WindowSensitiveAnalysisViewModel model = (WindowSensitiveAnalysisViewModel)DataContext;

            // Each run gets a new worker with its own handlers, and cancellation is enabled so the
            // run can be stopped from outside.
            _bkHorizalWorker = new BackgroundWorker();
            _bkHorizalWorker.WorkerReportsProgress = true;
            _bkHorizalWorker.WorkerSupportsCancellation = true;
            _bkHorizalWorker.DoWork += WorkerCalcHorizalDoWork;
            _bkHorizalWorker.RunWorkerCompleted += WorkerCalcHorizalCompleted;

            // The worker gets its own list, so later changes to MatricesData's list do not reach
            // the running calculation.
            var mar = new List<MatrixItemOfTree>(model.MatricesData);
            // All termination causes and the error are cleared first, so the completion handler
            // sees only what happened during this run.
            _terminatedByCloseWindow = false;
            _terminatedByChangeTabMain = false;
            _errorMsgOfCalc = null;
            _terminatedByClickHorizalListNode = false;
            ProgressBarHorizalAna.Visibility = Visibility.Visible;
            ProgressBarHorizalAna.Value = 0;

            ThreadParaForSensitive p = new ThreadParaForSensitive(stepOfSensitive, selectedAlternative, mar);
            // Exposes the running worker so other handlers can cancel it; it is cleared again when
            // the run completes.
            _currentBkWorker = _bkHorizalWorker;
            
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

            _currentBkWorker = null;
            // The end-of-run step runs first, whatever the outcome.
            Dispatcher.Invoke(new Action(EndOfHorizalCalc), null);

            //having error
            if (_errorMsgOfCalc != null)
            {
                // An error takes priority over cancellation and results. The message is shown with
                // a localized title, and _errorMsgOfCalc is cleared so the next run starts clean.
                errMsg = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/Messages/Analysis/Error2").InnerText.ToString();
                Dispatcher.Invoke(new Action<string, string>(ShowMessageWindowHorizal), _errorMsgOfCalc, errMsg);
                _errorMsgOfCalc = null;
                return;
            }

            //获取多种厉害关系变化线
            xxx = _resultsRangeOfHorizalAnalysis;

            // A cancelled run shows nothing. Its cause decides what follows: a list node click
            // starts another calculation, and a window close closes the window after clearing its
            // flag.
            if (e.Cancelled)
            {
                if (_terminatedByClickHorizalListNode)
                {
                    Dispatcher.Invoke(new Action(StartAnotherHorizalCalc), null);
                }

                if (_terminatedByCloseWindow)
                {
                    _terminatedByCloseWindow = false;
                    this.Close();
                }

                return;
            }

            // With no results, the charts and view model keep their previous content.
            if (xxx == null || xxx.Count <= 0)
            {
                return;
            }

            #region BarChart

            lstData = new List<FensaZa.BaseData>();
            foreach (var item in xxx)
            {
                // Each bar is the width of its range, for example 0.5 - 0.2 = 0.3.
                var val = (item.EndValue - item.BeginValue);
                FensaZa.BaseData data = new FensaZa.BaseData(item.ItemOwner, "", "", val, -1, null, 0, 0);
                lstData.Add(data);
            }
            FensaZaControlBar.Data = lstData;
            // Both charts use the palette currently chosen in the combo box.
            FensaZaControlBar.ColorPalette = (Telerik.Windows.Controls.ChartView.ChartPalette)ComboBoxHorizalPalette.SelectedItem;

            prop = FensaZaControlBar.Prop;
            prop.ChartBackground = null;
            x = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/ProgramInfo/Version").InnerText.ToString();
            // The title is the localized version text followed by the selected item in brackets.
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
                // Sorting follows the sort checkbox, and its direction follows the descend
                // checkbox.
                FensaZaControlBar.Sort(CbWeightsSortDescend.IsChecked);
            }
            else
            {
                FensaZaControlBar.UnSort();
            }

            #endregion

            #region RangeChart

            // The range chart shows the same range list the bars were derived from.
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
                // The view model gets its own collection built from the results, and the info text
                // combines the version text, the selected item and a localized completion message.
                wModel.RangeDataOfHorizal = new ObservableCollection<FensaZa.DataStructure.RangeData>(xxx);
                x = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/ProgramInfo/Version").InnerText.ToString();
                errMsg = GlobalSettings.XmlMultiLanguage.SelectSingleNode("Application/Messages/Analysis/HorizalSensitiveAnalysisComplete").InnerText.ToString();
                wModel.ContentOfAnalysisFunInfo = x + _selectedItemText + errMsg;
            }
        }
    }
}
