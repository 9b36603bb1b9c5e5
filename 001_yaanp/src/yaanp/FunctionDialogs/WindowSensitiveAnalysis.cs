/*
 * Handles the end of the background calculation for the vertical (weight) sensitivity analysis. It
 * clears the running worker, restores the window through EndOfVerticalCalc, and then takes one of
 * three paths. It reports a stored error, reacts to a cancellation, or turns the per-step results
 * into chart series, weight-change rows and ranking-change rows. It reads shared fields set
 * elsewhere (_resultsOfVerticalAnalysis, _changePointsData, _alternatives, _selectedItemText and
 * the termination flags), and every UI update goes through Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FensaZa;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs
{
	/// <summary>
	/// WindowSensitiveAnalysis.xaml 的交互逻辑
	/// </summary>
	public partial class WindowSensitiveAnalysis : Window
	{

		/// <summary>
		/// 纵向权重变化计算完成后的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VerticalWorkerVerticalCalcVerticalWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_currentBkWorker = null;
			Dispatcher.Invoke(new Action(EndOfVerticalCalc));
			// A recorded error takes precedence over both cancellation and results. It is shown
			// with the interruption caption and reset to null, so the next run does not report it
			// again.
			if (_errorMsgOfCalc != null)
			{
				var position = (string)DataGridUsage.GetResource("vCalcInterrupted");
				Dispatcher.Invoke(new Action<string, string>(ShowMessageWindowVertical), _errorMsgOfCalc, position);
				_errorMsgOfCalc = null;
				return;
			}

			var result = _resultsOfVerticalAnalysis;
			// A cancelled run shows no results; the two flags tell whether another calculation
			// should start or the window should close.
			if (e.Cancelled)
			{
				if (_terminatedByClickVerticalTreeNode)
				{
					//因点击纵向灵敏分析的树形节点而终止计算，开启另一个线程进行计算
					Dispatcher.Invoke(new Action(StartAnotherVerticalCalc));
				}
				if (_terminatedByCloseWindow)
				{
					//因关闭窗口而终止计算，计算终止后关闭窗口
					_terminatedByCloseWindow = false;
					Close();
				}
				return;
			}

			if (result == null || result.Count <= 0)
				return;

			#region 根据计算步数确定横轴文本的格式

			string format;
			// Result counts of 1000 and 10000 get their own axis formats; 100 and any other count
			// use the default format.
			if (result.Count == 100)
				format = (string)DataGridUsage.GetResource("xAxisFormat");
			else if (result.Count == 1000)
				format = (string)DataGridUsage.GetResource("xAxisFormat1000");
			else if (result.Count == 10000)
				format = (string)DataGridUsage.GetResource("xAxisFormat10000");
			else
				format = (string)DataGridUsage.GetResource("xAxisFormat");

			#endregion

			#region 将计算结果按准则转换为图表序列

			// result is indexed [step][alternative]; this builds one series per alternative j
			// across all steps i.
			var reList = new List<List<BaseData>>(result[0].Count);
			for (var j = 0; j < result[0].Count; j++)
			{
				var name = (string)result[0][j].RowHeaderData;
				var weight = 0d;
				// The weight runs from 0 to 1 in equal steps, e.g. 101 results give a step of 0.01
				// and labels 0, 0.01, …, 1.
				var step = 1d / (result.Count - 1);
				var list = new List<BaseData>();
				for (var i = 0; i < result.Count; i++)
				{
					list.Add(new BaseData(weight.ToString(format), "", name, result[i][j].ResultValue, -1d, null, 0, weight));
					weight += step;
				}
				reList.Add(list);
			}

			#endregion

			#region 计算变化权重范围

			var weightChange = new List<WeightChangeOfSensitive>();
			for (var i = 0; i < reList.Count; i++)
			{
				// The value at weight 0 is compared with the value at weight 1; equal values take
				// the increase branch.
				var startValue = reList[i][0].ResultValue;
				var endValue = reList[i][reList[i].Count - 1].ResultValue;
				WeightChangeOfSensitive wcOfS;
				if (startValue > endValue)
				{
					var prefix = (string)DataGridUsage.GetResource("wCOfsPrefix");
					var trend = (string)DataGridUsage.GetResource("wCOfsDecrease");
					// English text puts the prefix first and the trend last, while the other
					// language puts the trend first and the prefix last.
					var andence = LanguageHelper.IsEnglish()
						? string.Concat(prefix, (string)DataGridUsage.GetResource("wCOfsSeperator1"), _selectedItemText,
							(string)DataGridUsage.GetResource("wCOfsSeperator1"), trend)
						: string.Concat(trend, (string)DataGridUsage.GetResource("wCOfsSeperator2"), _selectedItemText,
							(string)DataGridUsage.GetResource("wCOfsSeperator3"), prefix);
					// For a decrease the end value is passed before the start value, so in both
					// branches the smaller value comes first. _alternatives[i] is assumed to be in
					// the same order as the series.
					wcOfS = new WeightChangeOfSensitive((string)reList[i][0].ColumnHeaderData,
						andence,
						endValue.ToString((string)DataGridUsage.GetResource("wCOfsRounding")),
						(string)_alternatives[i].OtherBaseData,
						startValue.ToString((string)DataGridUsage.GetResource("wCOfsRounding")));
				}
				else
				{
					var prefix = (string)DataGridUsage.GetResource("wCOfsPrefix");
					var trend = (string)DataGridUsage.GetResource("wCOfsIncrease");
					var andence = LanguageHelper.IsEnglish()
						? string.Concat(prefix, (string)DataGridUsage.GetResource("wCOfsSeperator1"), _selectedItemText,
							(string)DataGridUsage.GetResource("wCOfsSeperator1"), trend)
						: string.Concat(trend, (string)DataGridUsage.GetResource("wCOfsSeperator2"), _selectedItemText,
							(string)DataGridUsage.GetResource("wCOfsSeperator3"), prefix);
					wcOfS = new WeightChangeOfSensitive((string)reList[i][0].ColumnHeaderData,
						andence,
						startValue.ToString((string)DataGridUsage.GetResource("wCOfsRounding")),
						(string)_alternatives[i].OtherBaseData,
						endValue.ToString((string)DataGridUsage.GetResource("wCOfsRounding")));
				}
				weightChange.Add(wcOfS);
			}

			#endregion

			#region 计算纵向上的敏感性变化的排序情况

			var info = new List<SortChangeOfSensitive>();
			if (_changePointsData != null)
			{
				foreach (var change in _changePointsData)
				{
					var sb = new StringBuilder();
					// Both sentences name the key indicator and the low name, in opposite orders:
					// behand uses one order and the text after the position uses the other.
					if (change.IsKeyIndicatorGreater)
					{
						sb.Append((string)DataGridUsage.GetResource("sCOfsPrefix1"));
						sb.Append(change.KeyIndicator);
						sb.Append((string)DataGridUsage.GetResource("sCOfsSeperator"));
						sb.Append((string)DataGridUsage.GetResource("sCOfsLastName"));
						sb.Append(change.LowName);
					}
					else
					{
						sb.Append((string)DataGridUsage.GetResource("sCOfsPrefix1"));
						sb.Append(change.LowName);
						sb.Append((string)DataGridUsage.GetResource("sCOfsSeperator"));
						sb.Append((string)DataGridUsage.GetResource("sCOfsLastName"));
						sb.Append(change.KeyIndicator);
					}
					var behand = sb.ToString();
					var txt = change.Position.ToString((string)DataGridUsage.GetResource("wCOfsRounding"));
					sb.Clear();
					if (change.IsKeyIndicatorGreater)
					{
						sb.Append((string)DataGridUsage.GetResource("sCOfsPrefix1"));
						sb.Append(change.LowName);
						sb.Append((string)DataGridUsage.GetResource("sCOfsSeperator"));
						sb.Append((string)DataGridUsage.GetResource("sCOfsLastName"));
						sb.Append(change.KeyIndicator);
					}
					else
					{
						sb.Append((string)DataGridUsage.GetResource("sCOfsPrefix1"));
						sb.Append(change.KeyIndicator);
						sb.Append((string)DataGridUsage.GetResource("sCOfsSeperator"));
						sb.Append((string)DataGridUsage.GetResource("sCOfsLastName"));
						sb.Append(change.LowName);
					}
					var sort = new SortChangeOfSensitive(behand, txt, sb.ToString());
					info.Add(sort);
				}
			}

			#endregion

			#region 抽取画图所需的数据点

			List<List<BaseData>> areaList = null;
			if (reList.Count > 0)
			{
				areaList = new List<List<BaseData>>(reList.Count);
				// The stride thins each series to about 100 points. With 1001 rows it rounds 10.01
				// to 10, taking indices 0, 10, …, 990 and then the last index, 101 points in all.
				var numOfDigit = (int)Math.Round(reList[0].Count / 100d, 0);
				for (var i = 0; i < reList.Count; i++)
				{
					areaList.Add(new List<BaseData>(101));
				}
				for (var i = 0; i < areaList.Count; i++)
				{
					for (var j = 0; j < 100; j++)
					{
						// This guard skips indices past the end when the rounded stride overshoots
						// the series length.
						if (j * numOfDigit < reList[i].Count)
						{
							// Points are cloned, so the chart series hold separate objects from
							// reList.
							areaList[i].Add((BaseData)reList[i][j * numOfDigit].Clone());
						}
					}
					// The last row is always appended, so each plotted series ends at weight 1.
					areaList[i].Add((BaseData)reList[i][reList[i].Count - 1].Clone());
				}
			}

			#endregion

			Dispatcher.Invoke(new Action(EndOfVerticalCalc));
			// areaList is null only when there are no alternatives, and the empty reList is bound
			// instead.
			if (areaList != null)
				Dispatcher.Invoke(new Action<List<List<BaseData>>>(RebindVerticalChart), areaList);
			else
				Dispatcher.Invoke(new Action<List<List<BaseData>>>(RebindVerticalChart), reList);
			Dispatcher.Invoke(new Action<List<WeightChangeOfSensitive>>(RebindWeightChangeStatisicGrid), weightChange);
			Dispatcher.Invoke(new Action<List<SortChangeOfSensitive>>(RebindSortChangeStatisicGrid), info);
			// The same weightChange list feeds both the statistics grid and RebindChangeStatisic.
			Dispatcher.Invoke(new Action<List<WeightChangeOfSensitive>>(RebindChangeStatisic), weightChange);
		}
	}
}
