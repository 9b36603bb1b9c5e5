/*
 * Refreshes the result views when one testee is picked in the result list. The handler records the
 * testee and builds its heading from resource strings. For AHP models evaluated by weighted
 * average, it then loads the model diagram with that testee's per-shape scores. Next it builds a
 * grouped score list from alternative results and middle-layer weight vectors and, when membership
 * display applies, a table of membership degrees per evaluation level. Each part finds the
 * testee's entry in a model collection by comparing the text after ": " in the entry name with the
 * testee name, and the diagram and membership tabs are collapsed when their conditions fail.
 */
using AnpLib.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Common.DataStruct;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{

		/// <summary>
		/// 选定的被试的评价结果切换
		/// </summary>
		/// <param name="e"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TesteeResultSelectionChanged(SelectionChangedEventArgs e)
		{
			// Only a single newly added item of the expected type is handled; deselection,
			// multi-item changes or other item types return before any view or field is touched.
			if(e.AddedItems == null
			   || e.AddedItems.Count != 1
			   || !(e.AddedItems[0] is FceResultForTesteeListItem))
			{
				return;
			}

			FceResultForTesteeListItem testee = (FceResultForTesteeListItem) e.AddedItems[0];

			_currentSelectedTestee = testee;

			string fceTitle = Application.Current.Resources["Title.FceResult"]
				.ToString();
			// The trailing space added to this label and the next separates each label from the
			// value that follows it, here and in the max membership text near the end.
			string fceTitle1 = Application.Current.Resources["Title.FceResult1"]
				.ToString() + " ";
			string fceTitle2 = Application.Current.Resources["Title.FceResult2"]
				.ToString() + " ";

			// With membership shown, the heading runs title, name, " (", value label, value, ", ",
			// membership label, grade and ")"; otherwise it closes right after the value.
			if(testee.IsShowMembership)
			{
				SelectedTesteeOfResult = string.Concat(new string[]
				{
					fceTitle, testee.Name, " (", fceTitle2, testee.EvaValueString,
					", ", fceTitle1, testee.EvaStringOfMembership, ")"
				});
			}
			else
			{
				SelectedTesteeOfResult = string.Concat(new string[]
				{
					fceTitle, testee.Name, " (", fceTitle2, testee.EvaValueString, ")"
				});
			}

			//Diagram

			/*准备Ahp相关的控件*/

			if(_isAhp
			   && _currentFceFuzzyIntegrationAlgoruthm == FceFuzzyIntegrationAlgoruthm.WeightedAverage
			   && _diagramAhpCtrl != null
			   && _model.FceDataImported != null
			   && _model.FceDataImported.Count > 0
			   && _model.FceDataImported[0].ModelXml != null)
			{
				try
				{
					// Without alternative results the diagram tab stays hidden even when the model
					// XML exists.
					if(_model.FceCalcAlternativesResults != null)
					{
						List<IdTextPair> pairInfo
							= new List<IdTextPair>();

						foreach(FceResultOfAllAhpElement t in _model.ElementsScoreOfTestees)
						{
							// Name may carry a prefix before ": ". The name after it is
							// compared with the testee, and a Name without the separator is
							// compared whole. "Testee: Zhang" gives "Zhang". The same parsing is
							// repeated below for each collection, so the formats have to stay in
							// step.
							int pos
								= t.Name.IndexOf(": ", StringComparison.CurrentCulture);
							string name;
							if(pos < 0)
							{
								name = t.Name;
							}
							else
							{
								name
									= t.Name.Substring(pos + 2);
							}

							if(testee.Name == name)
							{
								// Each score of the matching entry becomes one pair keyed by its
								// shape ID; with _oriDataDigitalNumber 2, a score of 0.8567 is
								// formatted with "F2" as 0.86.
								foreach(EvaScore t1 in t.Scores)
								{
									//格式化数据，保留小数，由DataDigitalNumber控制
									IdTextPair pair = new
										IdTextPair(
											t1.ShapeID,
											t1.Score
												.ToString("F" + _oriDataDigitalNumber.ToString()),
											"");
									pairInfo.Add(pair);
								}

								// Only the first entry whose name matches is used; if none
								// matches, the pair list stays empty and the diagram is still
								// loaded.
								break;
							}
						}

						_diagramAhpCtrl.IdAndWeightPairs
							= pairInfo;

						_diagramAhpCtrl
							.DiagramData
							= _model.FceDataImported[0].ModelXml;
						// This is called after IdAndWeightPairs and DiagramData are set.
						// The value 100 is passed as the hierarchy level limit.
						_diagramAhpCtrl
							.SetAvailableHierarchyLevel(
								100);


						// Every editing feature is switched off so the result diagram can only be
						// viewed, then Refresh redraws it.
						_diagramAhpCtrl.DiagramMain.CanAddBkLines
							= false;
						_diagramAhpCtrl.DiagramMain.CanAddCrossWord
							= false;
						_diagramAhpCtrl.DiagramMain.CanAddNote
							= false;
						_diagramAhpCtrl.DiagramMain.CanAddTextInTextAreaDirectly
							= false;
						_diagramAhpCtrl.DiagramMain.CanChangeModelName
							= false;
						_diagramAhpCtrl.DiagramMain.CanChangeModelWeight
							= false;
						_diagramAhpCtrl.DiagramMain.CanEditConnectors
							= false;

						_diagramAhpCtrl.DiagramMain.Refresh();


						_tabItemDiagramOfResult.Visibility = Visibility.Visible;
					}
					else
					{
						_tabItemDiagramOfResult.Visibility = Visibility.Collapsed;
					}
				}
				catch(Exception)
				{
					// Any failure while filling the diagram hides its tab and shows a generic
					// error, and the handler still goes on to build the score list.
					_tabItemDiagramOfResult.Visibility = Visibility.Collapsed;

					string title2 = Application.Current.Resources["Error.Title.ERROR_PREFIX"].ToString();
					string message;
					try
					{
						// If even this resource lookup throws, the fixed English text below is
						// used instead.
						message = Application.Current
							.Resources[
								"Error.Message.ERROR_INNER"].ToString();
					}
					catch(Exception)
					{
						message =
							"Please restart the system,The error occurred earlier";
					}

					MessageBox.Show(_mainViewWindow, message, title2,
						MessageBoxButton.OK,
						MessageBoxImage.Hand);
				}
			}
			else
			{
				_tabItemDiagramOfResult.Visibility = Visibility.Collapsed;
			}

			if(_model.FceDataImported != null && _model.FceDataImported.Count > 0)
			{
				List<AhpElementScore> allElementsScoreList = new List<AhpElementScore>();

				if(_model.FceCalcAlternativesResults != null)
				{
					// Every alternative result for this testee is added with this same label and
					// with its real result as the score.
					string alternativeMark = Application.Current.Resources["Title.FceResult3"]
						.ToString();

					foreach(FceResultsOfUnit unit in _model.FceCalcAlternativesResults)
					{
						int pos = unit.Name.IndexOf(": ", StringComparison.CurrentCulture);
						string name;
						if(pos >= 0)
						{
							name = unit.Name.Substring(pos + 2);
						}
						else
						{
							name = unit.Name;
						}

						if(testee.Name == name)
						{
							foreach(FCEResult unitResult in unit.Results)
							{
								AhpElementScore ahpElementScore
									= new AhpElementScore(alternativeMark, (string) unitResult.Name,
										unitResult.Result);
								allElementsScoreList.Add(ahpElementScore);
							}

							break;
						}
					}
				}

				// Middle-layer entries are added with -1.0, and the loop further down overwrites
				// every entry whose score is below zero with the testee score whose ShapeID equals
				// its ElementName; an entry with no such score keeps -1.0.
				if(_isAhp
				   && _currentFceFuzzyIntegrationAlgoruthm == FceFuzzyIntegrationAlgoruthm.WeightedAverage)
				{
					// Only the first calculation data set supplies the layer weights.
					FceModelForCalc calcItem
						= _model.FceCalcData[0];

					if(calcItem.Models.MiddleWeights != null)
					{
						MiddleWeight[] midWeights
							= (MiddleWeight[]) calcItem.Models.MiddleWeights;
						for(int j = 0; j < midWeights.Length; j++)
						{
							MiddleWeight worker = midWeights[j];
							string fceTitle4 = Application.Current.Resources["Title.FceResult4"]
								.ToString();
							string fceTitle5 = Application.Current.Resources["Title.FceResult5"]
								.ToString();
							// LayNo is zero-based, so it is shown plus one. Index 0 appears
							// as "… 1 …".
							string mark
								= fceTitle4 + " " + (worker.LayNo + 1)
								  + " " + fceTitle5;

							// A layer without weight vectors adds no entries, though its label was
							// already built.
							if(worker.WeightVectors == null)
							{
								continue;
							}

							WeightVector[] vectors
								= (WeightVector[]) worker.WeightVectors;
							for(int k = 0; k < vectors.Length; k++)
							{
								WeightVector weightVector = vectors[k];
								AhpElementScore ahpElementScore
									= new AhpElementScore(mark, weightVector.Text, -1.0);
								allElementsScoreList.Add(ahpElementScore);
							}
						}
					}

					try
					{
						foreach(FceResultOfAllAhpElement t in _model.ElementsScoreOfTestees)
						{
							int pos = t.Name.IndexOf(": ", StringComparison.CurrentCulture);
							string name;
							if(pos >= 0)
							{
								name = t.Name.Substring(pos + 2);
							}
							else
							{
								name = t.Name;
							}

							if(testee.Name == name)
							{
								foreach(AhpElementScore elementScore in allElementsScoreList)
								{
									if(elementScore.Score < 0.0)
									{
										foreach(EvaScore evaScore in t.Scores)
										{
											if(elementScore.ElementName == evaScore.ShapeID)
											{
												elementScore.Score = evaScore.Score;
											}
										}
									}
								}

								break;
							}
						}
					}
					catch(Exception)
					{
						// A failure here also hides the diagram tab, yet the list built so far is
						// still published below.
						_tabItemDiagramOfResult.Visibility = Visibility.Collapsed;

						string title2 = Application.Current.Resources["Error.Title.ERROR_PREFIX"].ToString();
						string message;
						try
						{
							message = Application.Current
								.Resources[
									"Error.Message.ERROR_INNER"].ToString();
						}
						catch(Exception)
						{
							message =
								"Please restart the system,The error occurred earlier";
						}

						MessageBox.Show(_mainViewWindow, message, title2,
							MessageBoxButton.OK,
							MessageBoxImage.Hand);
					}
				}

				// A new collection replaces the old one, so the list shows only this testee's
				// entries.
				ScoresOfAllElementOfAhp = new ObservableCollection<AhpElementScore>(allElementsScoreList);

				if(_isAhp && _gridViewResultList != null)
				{
					// Clearing first keeps a single group descriptor on the first column instead
					// of adding another on each selection.
					_gridViewResultList.GroupDescriptors.Clear();

					ColumnGroupDescriptor grp = new ColumnGroupDescriptor();
					grp.Column = _gridViewResultList.Columns[0];
					_gridViewResultList.GroupDescriptors.Add(grp);
				}
			}

			//隶属度计算
			if(testee.IsShowMembership
			   && _model.FceCalcResults != null
			   && _model.FceCalcResults.Count == 1
			   && _model.FceCalcData != null
			   && _model.FceCalcData.Count == 1)
			{
				//从所有被试的集合中找出该被试的隶属度查询结果
				foreach(FCEResult result in _model.FceCalcResults[0].Results)
				{
					// Unlike the lookups above, this loop does not stop at the first match, so
					// every result with this name rebuilds the rows and the last one is what stays
					// shown.
					string head = (string) result.Name;
					int left = head.IndexOf(": ", StringComparison.CurrentCulture);
					if(left >= 0)
					{
						head = head.Substring(left + 2);
					}

					if(head != testee.Name)
					{
						continue;
					}

					List<DataItemOfMembershipResult> membershipResultsOfTestee
						= new List<DataItemOfMembershipResult>();

					double[] fuzzyCalcResult
						= result.EvaVector;
					object[] evaLevelNames
						= (object[]) _model.FceCalcData[0].Models.EvaLevelNames;

					// The overall vector must have one value per level name; otherwise the tab is
					// hidden and this result is skipped.
					if(fuzzyCalcResult.Length != evaLevelNames.Length)
					{
						_tabItemMembershipOfResult.Visibility = Visibility.Collapsed;
						continue;
					}

					// The first strictly greatest value is marked: for [0.2, 0.5, 0.5, 0.1] index
					// 1 wins and the tie at index 2 is not marked. A value must exceed -1 to be
					// chosen at all, else no level is marked and the name stays empty.
					int maxIndex = -1;
					double maxScore = -1;
					for(int k = 0; k < fuzzyCalcResult.Length; k++)
					{
						if(maxScore < fuzzyCalcResult[k])
						{
							maxIndex = k;
							maxScore = fuzzyCalcResult[k];
						}
					}

					string itemName = testee.Name;
					string maxLevelName = "";
					List<ValueOfEvaLevel> range
						= new List<ValueOfEvaLevel>(fuzzyCalcResult.Length);
					for(int k = 0; k < fuzzyCalcResult.Length; k++)
					{
						bool isMax = false;
						if(k == maxIndex)
						{
							isMax = true;
							maxLevelName = evaLevelNames[k].ToString();
						}

						range.Add(new ValueOfEvaLevel(evaLevelNames[k].ToString(), fuzzyCalcResult[k], isMax));
					}

					// The first row holds the testee's overall vector; each following row holds
					// one element's membership row.
					DataItemOfMembershipResult resultItem
						= new DataItemOfMembershipResult(itemName, range.ToArray(), maxLevelName);
					membershipResultsOfTestee.Add(resultItem);

					object[] elementNames
						= (object[]) _model.FceCalcData[0].Models.ElementNames;
					object[] memberships = result.EvaMatrix;
					// Row i of the matrix is labelled with element name i and uses the same
					// maximum rule as the overall row.
					for(int i = 0; i < memberships.Length; i++)
					{
						double[] membership = (double[]) memberships[i];

						maxIndex = -1;
						maxScore = -1;
						for(int k = 0; k < membership.Length; k++)
						{
							if(maxScore < membership[k])
							{
								maxIndex = k;
								maxScore = membership[k];
							}
						}

						itemName = elementNames[i].ToString();
						maxLevelName = "";
						range = new List<ValueOfEvaLevel>(membership.Length);
						for(int k = 0; k < membership.Length; k++)
						{
							bool isMax = false;
							if(k == maxIndex)
							{
								isMax = true;
								maxLevelName = evaLevelNames[k].ToString();
							}

							range.Add(new ValueOfEvaLevel(evaLevelNames[k].ToString(), membership[k], isMax));
						}

						resultItem = new DataItemOfMembershipResult(itemName, range.ToArray(), maxLevelName);
						membershipResultsOfTestee.Add(resultItem);
					}

					MembershipResultsOfTestee = membershipResultsOfTestee;

					if(_membershipResultsOfTestee != null)
					{
						if(_membershipResultsOfTestee.Count > 0)
						{
							//设置虚拟列数量
							_virtualGridMaxMembership.InitialColumnCount
								= 2 + _membershipResultsOfTestee[0].Values.Length;
							// Rows are one more than the result rows, so 3 rows give 4; with 4
							// levels the column count above is 2 + 4 = 6.
							_virtualGridMaxMembership.InitialRowCount
								= _membershipResultsOfTestee.Count + 1;
							_virtualGridMaxMembership.MinColumnWidth = 99.0;
							_virtualGridMaxMembership.Reset();

							// Pinning the first column is optional and follows the stored flag.
							if(_isMembershipResultPinLeftColumn)
							{
								_virtualGridMaxMembership.PinColumnLeft(0);
							}
						}
					}

					SelectedTesteeMaxMembershipOfResult = fceTitle1 + testee.EvaStringOfMembership;

					_tabItemMembershipOfResult.Visibility = Visibility.Visible;
				}
			}
			else
			{
				// Hidden when membership is not shown or there is not exactly one calculation
				// result and one data set.
				_tabItemMembershipOfResult.Visibility = Visibility.Collapsed;
			}

			// Every handled selection ends on the first result tab.
			ResultSelectedTabIndex = 0;
		}

	}
}
