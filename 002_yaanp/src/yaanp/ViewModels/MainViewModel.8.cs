/*
 * Turns raw objective criterion values into the standard strings shown in the data grid. It also
 * writes edited raw values back into the imported models and builds default conversion settings
 * from imported data. ObjectiveValueStandard looks up the setting in
 * _model.ObjectiveCriterionSettings whose Name matches the criterion ID. It applies that setting's
 * transform through StandardOrFuzzy or a fuzzy band lookup, and it also writes the result into the
 * matching _fceOriData row. RefreshCriterionStdValueOfCurrentSurvey recomputes one grid row from
 * its stored raw value and raises the change for FceOriData. GetDefaultObjectiveCriterionSettings
 * produces settings of the same kind that ObjectiveValueStandard reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using yaanp.Algorithms;
using yaanp.DataStructures;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region //以下的方法计算所有被测人指定评价指标的转换后的标准值，如果该评价指标在当前选中的调查中，则更新数据网格中的值为转换后的标准值//

        // 算法描述：用于计算一个专家的评分对象指标的值的标准值，如果该评价指标在当前选中的调查中，则更新数据网格中的值为转换后的标准值
        // *参数scoreScoreId为评分指标的ID
        // *参数objectiveValue为指标的原始值
        // *参数digitalNumber为要返回的标准值保留小数点后几位
        // **返回值为转换后的标准值
        private string ObjectiveValueStandard(string scoreScoreId, double objectiveValue, int digitalNumber = 6)
        {
            // Null means no result has been produced yet; the fuzzy check and the final fallback
            // both rely on it staying null until some branch sets it.
            string objectiveValueStandard = null;

            // With no settings at all, the raw value is only formatted and the grid is not
            // touched; "F" plus the default 6 turns 12.5 into "12.500000".
            if (_model.ObjectiveCriterionSettings == null)
            {
                objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
            }
            else
            {
                // Only the first setting whose Name equals the criterion ID is used, because the
                // break after the grid update ends the search; later settings with the same name
                // are ignored.
                foreach (ObjectiveCriterionSetting oneCriterion in _model.ObjectiveCriterionSettings)
                {
                    if (oneCriterion.Name == scoreScoreId)
                    {
                        switch (oneCriterion.TransType)
                        {
                            case ObjectiveTransType.Std01:
                                try
                                {
                                    double dTmp = StandardOrFuzzy.ZeroOne(objectiveValue, oneCriterion.MinZeroOne, oneCriterion.MaxZeroOne, oneCriterion.IsBenifitZeroOne, IsCentesimalGrade);
                                    // NaN and either infinity are replaced by the configured ends,
                                    // so the result is always a number: NaN becomes MinZeroOne,
                                    // and positive or negative infinity becomes MaxZeroOne.
                                    if (double.IsNaN(dTmp))
                                    {
                                        dTmp = oneCriterion.MinZeroOne;
                                    }
                                    if (double.IsInfinity(dTmp))
                                    {
                                        dTmp = oneCriterion.MaxZeroOne;
                                    }
                                    objectiveValueStandard = dTmp.ToString("F" + digitalNumber);
                                }
                                catch (Exception)
                                {
                                    // If the transform throws, the raw value formatted to the same
                                    // precision is shown instead, so a bad setting never leaves
                                    // the result null.
                                    objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
                                }
                                break;
                            case ObjectiveTransType.Linear:
                                try
                                {
                                    double dTmp = StandardOrFuzzy.Linear(objectiveValue, oneCriterion.MinLinear, oneCriterion.MaxLinear, oneCriterion.IsBenifitLinear, IsCentesimalGrade);
                                    // This is the same replacement as the 0–1 case, using
                                    // MinLinear for NaN and MaxLinear for either infinity.
                                    if (double.IsNaN(dTmp))
                                    {
                                        dTmp = oneCriterion.MinLinear;
                                    }
                                    if (double.IsInfinity(dTmp))
                                    {
                                        dTmp = oneCriterion.MaxLinear;
                                    }
                                    objectiveValueStandard = dTmp.ToString("F" + digitalNumber);
                                }
                                catch (Exception)
                                {
                                    objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
                                }
                                break;
                            case ObjectiveTransType.OptimalInterval:
                                try
                                {
                                    double dTmp = StandardOrFuzzy.OptimalRange(objectiveValue, oneCriterion.BestMin, oneCriterion.BestMax, oneCriterion.TolerateMin, oneCriterion.TolerateMax, IsCentesimalGrade);
                                    // For the optimal interval, NaN maps to the lower end of the
                                    // best range and infinity to the upper tolerance bound.
                                    if (double.IsNaN(dTmp))
                                    {
                                        dTmp = oneCriterion.BestMin;
                                    }
                                    if (double.IsInfinity(dTmp))
                                    {
                                        dTmp = oneCriterion.TolerateMax;
                                    }
                                    objectiveValueStandard = dTmp.ToString("F" + digitalNumber);
                                }
                                catch (Exception)
                                {
                                    objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
                                }
                                break;
                            case ObjectiveTransType.CustomFormula:
                                try
                                {
                                    // A custom formula carries no range in the setting, so NaN
                                    // becomes a fixed 0 and infinity a fixed 100.
                                    double dTmp = StandardOrFuzzy.CalcFormula(objectiveValue, oneCriterion.Formula, true);
                                    if (double.IsNaN(dTmp))
                                    {
                                        dTmp = 0;
                                    }
                                    if (double.IsInfinity(dTmp))
                                    {
                                        dTmp = 100;
                                    }
                                    objectiveValueStandard = dTmp.ToString("F" + digitalNumber);
                                }
                                catch (Exception)
                                {
                                    objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
                                }
                                break;
                            //模糊隶属度
                            case ObjectiveTransType.Fuzzy:
                                // Bands are tried in list order on the half-open range (Min, Max].
                                // The first band also takes anything above its Min, and the last
                                // band takes anything up to its Max. With bands 75–100, 50–75,
                                // 25–50 and 0–25, the value 120 goes to the first band, 50 to the
                                // third, and 0 or -5 to the last.
                                for (int i = 0; i < oneCriterion.FuzzySettings.Count; i++)
                                {
                                    ObjectiveFuzzySettings objectiveFuzzySettings = oneCriterion.FuzzySettings[i];
                                    if (objectiveValue > objectiveFuzzySettings.Min && objectiveValue <= objectiveFuzzySettings.Max)
                                    {
                                        objectiveValueStandard = objectiveFuzzySettings.Name;
                                        break;
                                    }
                                    else if (i == 0 && objectiveValue > objectiveFuzzySettings.Min)
                                    {
                                        objectiveValueStandard = objectiveFuzzySettings.Name;
                                        break;
                                    }
                                    else if (i == oneCriterion.FuzzySettings.Count - 1 && objectiveValue <= objectiveFuzzySettings.Max)
                                    {
                                        objectiveValueStandard = objectiveFuzzySettings.Name;
                                        break;
                                    }
                                }
                                // An empty band list, or a value falling into a gap between bands,
                                // gives the fixed text "无法计算" instead of a number.
                                if (objectiveValueStandard == null)
                                {
                                    objectiveValueStandard = "无法计算";
                                }
                                break;
                            // Any other transform type is handled exactly like CustomFormula.
                            default:
                                try
                                {
                                    double dTmp = StandardOrFuzzy.CalcFormula(objectiveValue, oneCriterion.Formula, true);
                                    if (double.IsNaN(dTmp))
                                    {
                                        dTmp = 0;
                                    }
                                    if (double.IsInfinity(dTmp))
                                    {
                                        dTmp = 100;
                                    }

                                    objectiveValueStandard = dTmp.ToString("F" + digitalNumber);
                                }
                                catch (Exception)
                                {
                                    objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
                                }
                                break;
                        }

                        // Only the first grid row whose Text equals the criterion ID receives the
                        // new string, and only when a matching setting was found; this method
                        // raises no change notification for FceOriData itself.
                        if (_fceOriData != null)
                        {
                            foreach (FceCriterionDataForGridView oneData in _fceOriData)
                            {
                                if (oneData.Text == scoreScoreId)
                                {
                                    oneData.ValueString = objectiveValueStandard;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
                // When settings exist but none has this ID, the raw value is formatted as in the
                // no-settings case and no grid row changes.
                if (objectiveValueStandard == null)
                {
                    objectiveValueStandard = objectiveValue.ToString("F" + digitalNumber);
                }
            }
            return objectiveValueStandard;
        }

        //更新指定指标在网格数据中的标准值
        private void RefreshCriterionStdValueOfCurrentSurvey(string criterionName, ObservableCollection<FceCriterionDataForGridView> criteria)
        {
            // Only the first row whose Text equals criterionName is recomputed, from its
            // OriObjectiveValue at OriDataDigitalNumber decimal places. NotifyOfPropertyChange
            // then tells bound views to reread FceOriData. When criteria is the same collection as
            // _fceOriData, the row receives the same string twice.
            foreach (var oneData in criteria)
            {
                if (oneData.Text.Equals(criterionName))
                {
                    oneData.ValueString = ObjectiveValueStandard(oneData.Text, oneData.OriObjectiveValue, OriDataDigitalNumber);
                    NotifyOfPropertyChange(() => FceOriData);
                    break;
                }
            }
        }
        #endregion

        #region //以下是数据网格填写表格原始值要求的方法//
        /// <summary>
        /// Sets the raw value on every Score whose ID equals criterionName, across all examiner
        /// scores of every testee named testeeName in every imported model. Testees sharing a name
        /// are all updated, and modifiedCount reports the total number of scores changed.
        /// </summary>
        private void SetObjectiveScoreValueByExpertAndTestee(string testeeName, string criterionName, double oriValue, out int modifiedCount)
        {
            int tmpCount = 0;
            foreach (var oneModel in _model.FceDataImported)
            {
                Testee[] tmpTestees = oneModel.Testees;
                for (int tmpTestee = 0; tmpTestee < tmpTestees.Length; tmpTestee++)
                {
                    Testee tmp2Testee = tmpTestees[tmpTestee];
                    if (tmp2Testee.Name == testeeName)
                    {
                        ExaminerScore[] tmpESs = tmp2Testee.ExaminerScores;
                        for (int oneES = 0; oneES < tmpESs.Length; oneES++)
                        {
                            Score[] tmpScores = tmpESs[oneES].Scores;
                            for (int oneScore = 0; oneScore < tmpScores.Length; oneScore++)
                            {
                                Score tmpScore = tmpScores[oneScore];
                                if (tmpScore.ID == criterionName)
                                {
                                    tmpScore.OriObjectiveValue = oriValue;
                                    tmpCount++;
                                }
                            }
                        }
                    }
                }
            }
            // An exception signals that no testee and criterion pair matched, so whenever the
            // method returns normally, modifiedCount is at least 1.
            if (tmpCount == 0)
            {
                throw new Exception("测试日志：没修改任何值");
            }
            modifiedCount = tmpCount;
        }
        #endregion

        #region //载入model，转为网格的Source//
        // 算法描述：用于从导入的模型数据生成客观指标的默认转换设置
        //参数models为输入的数据
        //返回值为各客观指标的默认转换设置，数据不满足要求时返回null
        private List<ObjectiveCriterionSetting> GetDefaultObjectiveCriterionSettings(List<FCEModel> models)
        {
            // Only the first model is examined. It must have exactly one testee with exactly one
            // examiner score holding at least one score, and that score list serves as the
            // template of criteria. Any other shape, such as several testees, returns null.
            if (models == null || models.Count <= 0 || models[0].Testees == null || models[0].Testees.Length != 1
                || models[0].Testees[0].ExaminerScores == null || models[0].Testees[0].ExaminerScores.Length != 1
                || models[0].Testees[0].ExaminerScores[0].Scores == null || models[0].Testees[0].ExaminerScores[0].Scores.Length == 0)
            {
                return null;
            }

            List<ObjectiveCriterionSetting> managerList = new List<ObjectiveCriterionSetting>();

            foreach (var tScore in models[0].Testees[0].ExaminerScores[0].Scores)
            {
                // Only objective scores get a setting, so if none are objective the result is an
                // empty list rather than null.
                if (tScore.IsObjective)
                {
                    ObjectiveCriterionSetting tTmp = new ObjectiveCriterionSetting(tScore.ID);
                    // Each default setting starts as a Std01 transform over 0–100 in the benefit
                    // direction. The linear fields get the same range, so a setting later switched
                    // to Linear already has usable bounds. With no level data below, FuzzySettings
                    // stays empty and the Fuzzy type would yield "无法计算".
                    tTmp.TransType = ObjectiveTransType.Std01;
                    tTmp.MaxZeroOne = 100;
                    tTmp.MinZeroOne = 0;
                    tTmp.IsBenifitZeroOne = true;
                    tTmp.MaxLinear = 100;
                    tTmp.MinLinear = 0;
                    tTmp.IsBenifitLinear = true;
                    tTmp.FuzzySettings = new List<ObjectiveFuzzySettings>();

                    if (models[0].LevelValues != null && models[0].LevelValues.Length > 0)
                    {
                        // LevelValues split 0–100 into equal descending bands. For example, 4
                        // levels give 75–100, 50–75, 25–50 and 0–25, with level 0 as the top
                        // band, as the fuzzy matching expects.
                        double levelInterval = 100.0 / models[0].LevelValues.Length;
                        double lastValue = 100;
                        for (int i = 0; i < models[0].LevelValues.Length; i++)
                        {
                            // Math.Max keeps the bottom band from ending below 0 through rounding.
                            // With 3 levels the interval is 100/3, and three subtractions can
                            // leave a tiny negative instead of exactly 0.
                            double nextV = Math.Max(lastValue - levelInterval, 0);
                            ObjectiveFuzzySettings oneFuzzyS = new ObjectiveFuzzySettings(models[0].LevelValues[i].Text, nextV, lastValue);
                            tTmp.FuzzySettings.Add(oneFuzzyS);
                            lastValue = nextV;
                        }
                    }
                    else if (models[0].LevelTypes != null && models[0].LevelTypes.Count == 1)
                    {
                        // A single level type splits 0–100 into the same equal descending bands.
                        // For example, 4 levels give 75–100, 50–75, 25–50 and 0–25, so level 0 is
                        // the top band. That fits the fuzzy matching, where the first entry also
                        // takes values above its minimum.
                        double levelInterval = 100.0 / models[0].LevelTypes[0].Levles.Count;
                        double lastMaximum = 100;
                        for (int i = 0; i < models[0].LevelTypes[0].Levles.Count; i++)
                        {
                            // The minimum is clamped to 0 as in the LevelValues branch. If Levles
                            // is empty, the interval is infinite but the loop never runs, so no
                            // bands are added.
                            double minimum = lastMaximum - levelInterval;
                            if (minimum < 0)
                            {
                                minimum = 0;
                            }
                            ObjectiveFuzzySettings oneFuzzyS = new ObjectiveFuzzySettings(models[0].LevelTypes[0].Levles[i].Text, minimum, lastMaximum);
                            tTmp.FuzzySettings.Add(oneFuzzyS);
                            lastMaximum = minimum;
                        }
                    }
                    managerList.Add(tTmp);
                }
            }
            return managerList;
        }
        #endregion
    }
}
