/*
 * Prepares and shows fuzzy comprehensive evaluation results. It normalizes the current weight
 * vectors, writes the normalized values into each calculation model and stores each model's total
 * weight. It then checks a final result against the per-alternative results and rebinds the testee
 * list, the weights grid and the level grid. It also derives AHP element scores bottom-up from the
 * model's matrices. The normalizer fills _normalizedWeights, which GetWeightByName reads, so it
 * must run first or the lookup throws.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Caliburn.Micro;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.Model;

using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.XSSF;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.HSSF;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;

using yaanp.Models;
using yaanp.DataStructures;
using yaanp.Views;




namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{

		#region -------------------------- coupling with M, V and C of FCEExplorer ----------------------------

		#region Rebind Controls when the imported xml file has changed

		#region Rebind Grid/List Views for 3 Tab pages (Levels, Weights, Results) when the imported file has chnged.
		#region --- LevelValue grid view & weights grid view & res list

		/// <summary>
		///	calc weight1 / sum(weights) , calc sum(weight1 * total weights of each model)
		/// </summary>
		private void NormalizeCurrentWeightsAndCalcTotalWeightForEachModel()
		{
			// Works on clones, so the values in _currentWeightVectors stay as entered.
			_normalizedWeights = new List<WeightVector>(_currentWeightVectors.Count);
			foreach (WeightVector wv in _currentWeightVectors)
			{
				_normalizedWeights.Add(wv.Clone());
			}

			// Each weight is divided by the plain sum: weights 2, 3 and 5 sum to 10 and become
			// 0.2, 0.3 and 0.5. A zero sum gives NaN or infinity in double division rather than an
			// exception.
			double sum = 0;
			foreach (WeightVector wv in _normalizedWeights)
			{
				sum += wv.Value;
			}

			foreach (WeightVector wv in _normalizedWeights)
			{
				wv.Value = wv.Value / sum;
			}

			// Matches are made by Text. Each element weight whose name is in the normalized list
			// is overwritten with that value. Element weights with no match keep their old value.
			foreach (FceModelForCalc drm in _model.FceCalcData)
			{
				WeightVector[] elementWeights = drm.Models.WeightVectors;

				for (int i = 0; i < elementWeights.Length; i++)
				{
					WeightVector ew = elementWeights[i];

					foreach (WeightVector wv in _normalizedWeights)
					{
						if (ew.Text.Equals(wv.Text))
						{
							drm.Models.SetWeightVector(null, ew.Text, wv.Value);
						}
					}
				}
			}

			// Runs after the overwrite, so each total uses the updated values. A model holding A =
			// 0.2 and B = 0.5 gets TotalWeight 0.7.
			foreach (FceModelForCalc drm in _model.FceCalcData)
			{
				double totalWeight = 0;
				WeightVector[] elementWeights = drm.Models.WeightVectors;

				for (int i = 0; i < elementWeights.Length; i++)
				{
					totalWeight += elementWeights[i].Value;
				}

				drm.TotalWeight = totalWeight;
			}
		}


		/// <summary>
		/// get the normalized weight by its name
		/// </summary>
		/// <param name="settingName"></param>
		/// <returns></returns>
		private double GetWeightByName(string settingName)
		{
			// Returns the first entry whose Text matches. It throws when normalization has not run
			// or the name is absent.
			if (_normalizedWeights != null)
			{
				foreach (WeightVector wv in _normalizedWeights)
				{
					if (wv.Text.Equals(settingName))
					{
						return wv.Value;
					}
				}
			}

			throw new Exception("Weight not set.");
		}

		/// <summary>
		/// Linear search returning the first result with the given name. It throws rather than
		/// returning a default.
		/// </summary>
		private double GetScoreFromAlternativeResults(List<FCEResult> results, string name)
		{
			foreach (FCEResult res in results)
			{
				if (res.Name.Equals(name))
				{
					return res.Result;
				}
			}

			throw new Exception("Score not found.");
		}

		#endregion


		/// <summary>
		/// Each validation failure returns the same Info_LoadNoData resource text. The checks cover
		/// imported data, calculation data, the final result and both result lists.
		/// </summary>
		private string RebindFceResult(bool isAhp, bool isShowMembership,
			FceResultsOfUnit finalResult,
			List<FceResultsOfUnit> resultOfUnits,
			List<FceResultsOfUnit> resultOfAlternatives,
			List<FceResultOfAllAhpElement> elementsScoreOfTestees)
		{
			if (_model.FceDataImported == null || _model.FceDataImported.Count <= 0)
			{
				return Application.Current.Resources["Info_LoadNoData"].ToString();
			}

			if (_model.FceCalcData == null || _model.FceCalcData.Count <= 0)
			{
				return Application.Current.Resources["Info_LoadNoData"].ToString();
			}

			if (finalResult == null)
			{
				return Application.Current.Resources["Info_LoadNoData"].ToString();
			}

			if (resultOfUnits == null || resultOfAlternatives == null)
			{
				return Application.Current.Resources["Info_LoadNoData"].ToString();
			}

			if (finalResult == null || finalResult.Results == null || finalResult.Results.Count <= 0)
			{
				return Application.Current.Resources["Info_LoadNoData"].ToString();
			}

			if (finalResult.Results.Count != resultOfAlternatives.Count)
			{
				return Application.Current.Resources["Info_LoadNoData"].ToString();
			}

			// The alternatives must line up position by position. The same names in a different
			// order are rejected.
			for (int i = 0; i < finalResult.Results.Count; i++)
			{
				if (!finalResult.Results[i].Name.Equals(resultOfAlternatives[i].Name))
				{
					return Application.Current.Resources["Info_LoadNoData"].ToString();
				}
			}

			// Extra checks apply only for AHP with the FCE_EXAHP algorithm. There the
			// element-score list must exist and have one entry per alternative.
			if (isAhp && this._currentFceFuzzyIntegrationAlgoruthm == FceFuzzyIntegrationAlgoruthm.FCE_EXAHP)
			{
				if (elementsScoreOfTestees == null)
				{
					return Application.Current.Resources["Info_LoadNoData"].ToString();
				}

				if (elementsScoreOfTestees.Count != resultOfAlternatives.Count)
				{
					return Application.Current.Resources["Info_LoadNoData"].ToString();
				}
			}

			List<string> isRegisteredRegInfoSettingNames = new List<string>();
			foreach (FCEResult fceRes in resultOfUnits[0].Results)
			{
				string item = fceRes.Name;
				// Drops the text up to the first dot plus one more character. For example, "1.
				// Speed" becomes "Speed"; a name without a dot is kept whole.
				int splitIndex = item.IndexOf(@".");
				if (splitIndex >= 0)
				{
					item = item.Substring(splitIndex + 2);
				}

				isRegisteredRegInfoSettingNames.Add(item);
			}

			// bind list of testee
			List<FceResultForTesteeListItem> original = new List<FceResultForTesteeListItem>();
			foreach (FCEResult res in finalResult.Results)
			{
				string resultOfMembership = "";
				if (isShowMembership)
				{
					// Takes the index of the largest membership value, keeping the first one on
					// ties because the comparison is strict. [0.1, 0.6, 0.6, 0.2] gives index 1.
					// That index is then mapped to a level name.
					if (res.EvaVector != null && res.EvaVector.Length > 0)
					{
						int maxIndex = 0;
						double maxValue = res.EvaVector[0];
						for (int maxTag = 0; maxTag < res.EvaVector.Length; maxTag++)
						{
							if (maxValue < res.EvaVector[maxTag])
							{
								maxValue = res.EvaVector[maxTag];
								maxIndex = maxTag;
							}
						}
						resultOfMembership = this.GetResultOfMembership(maxIndex);
					}
				}

				string accountResultItemName = res.Name;
				int splitTag = accountResultItemName.IndexOf(@".");
				if (splitTag >= 0)
				{
					accountResultItemName = accountResultItemName.Substring(splitTag + 2);
				}

				FceResultForTesteeListItem result = new FceResultForTesteeListItem(accountResultItemName, res.Result, resultOfMembership, this.OriDataDigitalNumber);
				original.Add(result);
			}
			TesteeNamesResult = new ObservableCollection<FceResultForTesteeListItem>(original);

			// bind filter
			_filteredTesteeResult = new CollectionViewSource();
			// A new view source and filter are built on every rebind. ItemsSource is cleared
			// before the new view is assigned, so the list box takes the fresh view.
			_filteredTesteeResult.Filter += TesteeFilterResult;
			_filteredTesteeResult.Source = TesteeNamesResult;
			_listBoxTesteeResult.ItemsSource = null;
			_listBoxTesteeResult.ItemsSource = _filteredTesteeResult.View;


			// bind grid view for weights
			if (_isRefreshWeightsGridView)
			{
				// The grid is bound to clones, so it holds objects separate from
				// _currentWeightVectors.
				List<WeightVector> newWeightList = new List<WeightVector>();
				foreach (WeightVector weight in _currentWeightVectors)
				{
					newWeightList.Add(weight.Clone());
				}

				this.WeightsForFce = new ObservableCollection<FuzzyComprehensiveEvaluation.Model.WeightVector>(newWeightList);
			}



			// bind grid view for levels
			if (_isRefreshLevelValueGridView)
			{
				bool isDisplayGroupLevelValue = false;
				List<FceLevelType> lstLevelTypesForGridView = new List<FceLevelType>();
				// Grouping is turned on only when more than one level type exists. Each level
				// becomes one row tagged with its type name.
				if (this._currentLevelTypes.Count > 1)
				{
					isDisplayGroupLevelValue = true;
				}
				else
				{
					isDisplayGroupLevelValue = false;
				}
				foreach (EvalLevelTypes levels in this._currentLevelTypes)
				{
					foreach (LevelValue levVal in levels.Levles)
					{
						FceLevelType row = new FceLevelType(levels.Name, levVal.Text, levVal.Value);
						lstLevelTypesForGridView.Add(row);
					}
				}
				LevelTypesForFce = new ObservableCollection<FceLevelType>(lstLevelTypesForGridView);


				if (this._gridViewFceLevelValue != null)
				{
					// Descriptors are cleared on every refresh, so grouping from an earlier load
					// does not carry over. When grouping is on, rows are grouped by the first
					// column.
					this._gridViewFceLevelValue.GroupDescriptors.Clear();

					if (isDisplayGroupLevelValue)
					{
						ColumnGroupDescriptor gdLevelType = new ColumnGroupDescriptor()
						{
							Column = this._gridViewFceLevelValue.Columns[0]
						};
						this._gridViewFceLevelValue.GroupDescriptors.Add(gdLevelType);
					}
				}
			}

			// Returns null on success and the no-data text when the data cannot be bound.
			return null;
		}


		/// <summary>
		/// index = 0 :qualified 1 : fine... calc from fce
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private string GetResultOfMembership(int index)
		{
			// Resolves a name only when there is exactly one calculation model and the index lies
			// within its level values. Otherwise it returns null, and the list item gets a null
			// membership text.
			if (this._model.FceCalcData != null && this._model.FceCalcData.Count == 1
				&& this._model.FceCalcData[0].Models != null
				&& this._model.FceCalcData[0].Models.LevelValues != null
				&& this._model.FceCalcData[0].Models.LevelValues.Length > index)
			{
				return this._model.FceCalcData[0].Models.LevelValues[index].Text;
			}

			return null;
		}

		#endregion



		#region Calc Scores for AHP and aggregate

		private List<EvaScore> CalcScoreForAhpElements(FCEModel fceModel, string testeeName, List<FCEResult> scores, string modelXml)
		{
			// Holds every score known so far, starting with the measured results only.
			List<EvaScore> queueCalced = new List<EvaScore>(); // at first, only real data

			// all needed
			List<string> allNeed = new List<string>();
			// The goal, every measured result name and every middle-weight name all need a score.
			allNeed.Add(fceModel.GoalId);
			for (int i = 0; i < scores.Count; i++)
			{
				string updateString = scores[i].Name;
				allNeed.Add(updateString);
			}

			for (int i = 0; i < fceModel.MiddleWeights.Length; i++)
			{
				for (int j = 0; j < fceModel.MiddleWeights[i].WeightVectors.Length; j++)
				{
					string updateString = ((WeightVector)fceModel.MiddleWeights[i].WeightVectors[j]).Text;
					allNeed.Add(updateString);
				}
			}

			// true data
			foreach (FCEResult alterResult in scores)
			{
				// Each measured result removes the first matching entry from the pending list.
				for (int i = 0; i < allNeed.Count; i++)
				{
					if (alterResult.Name.Equals(allNeed[i]))
					{
						EvaScore score = new EvaScore(alterResult.Name, alterResult.Result);
						queueCalced.Add(score);
						allNeed.RemoveAt(i);

						break;
					}
				}
			}

			// calc others
			int n = 0;
			try
			{
				// Fixed-point pass over the pending items. After any item is scored, n is set to
				// -1, so the loop restarts from the start. It stops only after a full pass scores
				// nothing. For example, the goal fails while its middle node is pending; once the
				// middle node is scored, the restart lets the goal succeed.
				for (n = 0; n < allNeed.Count; n++)
				{
					string currentId = allNeed[n];

					double singleScore = this.CalcScoreOfThisItem(fceModel, currentId, queueCalced);
					if (singleScore >= 0)
					{
						EvaScore score = new EvaScore(currentId, singleScore);
						queueCalced.Add(score);

						for (int i = 0; i < allNeed.Count; i++)
						{
							if (allNeed[i] == currentId)
							{
								allNeed.RemoveAt(i);
								break;
							}
						}

						n = -1;
					}
				}

				// Anything still pending has no matrix whose lower items are all scored. The user
				// is told which items, by their text, for this testee, and null is returned.
				if (allNeed.Count != 0)
				{
					StringBuilder itemsMissing = new StringBuilder();
					foreach (string id in allNeed)
					{
						string text = fceModel.GetItemTextByID(id);
						if (text != null)
						{
                            itemsMissing.Append("\n" + text);
						}
					}

					string strTitle = Application.Current.Resources["Title_Calc"].ToString();
					string strPart1 = Application.Current.Resources["Info_Warning"].ToString();
					string strPart2 = Application.Current.Resources["Info_CalcTesteeShapeWrongPart2"].ToString();
					string strPart3 = Application.Current.Resources["Info_CalcTesteeShapeWrongPart3"].ToString();
					StringBuilder ahpElementsMissingInfo = new StringBuilder();
					ahpElementsMissingInfo.Append(strPart1);
					ahpElementsMissingInfo.Append("\n" + testeeName);
					ahpElementsMissingInfo.Append("\n");
					ahpElementsMissingInfo.Append(strPart2);
					ahpElementsMissingInfo.Append("\n" + strPart3);
					ahpElementsMissingInfo.Append(itemsMissing);
					MessageBox.Show(ahpElementsMissingInfo.ToString(), strTitle, MessageBoxButton.OK, MessageBoxImage.Stop);

					return null;
				}
			}
			catch (Exception ex)
			{
				// Any exception during the pass is shown and also yields null.
				MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
				return null;
			}


			return queueCalced;
		}

		private double CalcScoreOfThisItem(FCEModel modelFce, string id, List<EvaScore> queueCalced)
		{
			// Scores
			double sumScores = 0.0;
			// -1 is the "cannot compute yet" signal, checked by the caller with >= 0.
			double result = -1;
			int nItems = 0;
			foreach (AhpMatrixResult updateResult in modelFce.Matrices)
			{
				// Only the first matrix whose UpperId equals id is used. The loop breaks there
				// whether or not a score was produced.
				if (id == updateResult.UpperId)
				{
					for (int i = 0; i < updateResult.LowerIds.Length; i++)
					{
						foreach (EvaScore alterScoreInner in queueCalced)
						{
							if (updateResult.LowerIds[i] == alterScoreInner.ShapeID)
							{
								// Weighted sum over lower items: weights 0.4 and 0.6 with scores
								// 80 and 90 give 32 + 54 = 86.
								sumScores += updateResult.LowerWeights[i] * alterScoreInner.Score;
								nItems++;
							}
						}
					}

					// A result is returned only when every lower id had a score; one missing child
					// leaves -1.
					if (updateResult.LowerIds.Length != nItems)
					{
						break;
					}
					else
					{
						result = sumScores;

						break;
					}
				}
			}
			return result;
		}

		#endregion

		#endregion

		#endregion
	}
}
