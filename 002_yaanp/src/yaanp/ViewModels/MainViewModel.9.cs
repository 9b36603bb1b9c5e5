/*
 * Runs a fuzzy comprehensive evaluation over the imported score data and publishes the results to
 * the result views. FceCalc has two modes. With no weight or level arguments it is a full run: it
 * builds the calculation data from the imports, asks for confirmation about all-zero objective
 * values, and switches to the result tab. With weight vectors or level values it reuses the
 * existing _model.FceCalcData and reapplies those values through SetWeigtsValue or SetLevelValue.
 * Either way it computes each level's evaluation and each testee's alternative scores, converts
 * objective criteria through their configured transformation, combines everything into one
 * weighted result, and hands it to RebindFceResult.
 */
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using NPOI.HSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.DataStructures;
using yaanp.Algorithms;
using yaanp.Models;
using yaanp.UiUtilities;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Private

        #region Method

        /// <summary>
        /// Copies replacement level values into every calculation model. levelValues[i] supplies
        /// the levels of each model's i-th level type, so all models receive the same values.
        /// Returns false without writing anything when an argument is null or the counts disagree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetLevelTypes(
            List<FceModelForCalc> fceModelsForCalc, List<LevelValue[]> levelValues)
        {
            // The number of models must equal the number of level-value arrays, and the next check
            // also requires it to equal each model's level-type count.
            if (fceModelsForCalc == null || levelValues == null ||
                fceModelsForCalc.Count != levelValues.Count)
            {
                return false;
            }

            foreach (var fceModelForCalc in fceModelsForCalc)
            {
                // This is checked per model inside the loop, so a false result here can come after
                // earlier models in the list have already been overwritten.
                if (fceModelForCalc.Models.LevelTypes.Count !=
                    levelValues.Count)
                {
                    return false;
                }

                // The inner loop is bounded by the model's own Levles count, so levelValues[i]
                // must have at least that many entries; extra entries are ignored and too few
                // throw an index exception.
                for (int i = 0; i < fceModelForCalc.Models.LevelTypes.Count; ++i)
                {
                    for (int j = 0;
                        j < fceModelForCalc.Models.LevelTypes[i].Levles.Count;
                        ++j)
                    {
                        fceModelForCalc.Models.LevelTypes[i].Levles[j] =
                            levelValues[i][j];
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when results were computed and bound. On every false return it first shows
        /// a message and, if e was passed, marks that selection-change event as handled. Passing
        /// neither weightVectors nor levelValues means a full recalculation from the imports.
        /// Passing either one recomputes from the existing calculation data with the changed
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FceCalc(RadSelectionChangedEventArgs e = null,
            List<WeightVector> weightVectors = null, List<LevelValue[]> levelValues = null)
        {
            // A calculation needs objective criterion settings (the list may be empty, but not
            // null) and at least one imported data set.
            if (_model.ObjectiveCriterionSettings == null ||
                _model.FceDataImported == null ||
                _model.FceDataImported.Count == 0)
            {
                var title = Application.Current.Resources[Constants.MessageError].ToString();
                var content = Application.Current.Resources[Constants.MessageNoImportData].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(title, content);
                if (e != null)
                {
                    e.Handled = true;
                }
                return false;
            }
            // The objective values are cleared before any work, so every abort before they are
            // rebuilt further down leaves this field null.
            _currentObjectiveValues = null;
            UIServices.SetBusyState();
            var testeeNames = new List<string>();
            // Collects testees whose objective criteria all carry a raw value of zero, so the user
            // can be asked whether to continue.
            var testeeNamesAllObjectiveIsZero = new List<string>();
            foreach (var fceModelImport in _model.FceDataImported)
            {
                foreach (var testeeImport in fceModelImport.Testees)
                {
                    // A testee name is examined only the first time it appears across all imports,
                    // and only its first examiner's scores are read.
                    if (!testeeNames.Contains(testeeImport.Name))
                    {
                        testeeNames.Add(testeeImport.Name);
                        bool isAllObjectiveValueZero = true;
                        foreach (var scoreImport in testeeImport.ExaminerScores[0].Scores)
                        {
                            // A value counts as non-zero when it differs from 0 by more than 1e-7.
                            // The flag starts true, so a testee with no objective criteria at all
                            // is also listed.
                            if (scoreImport.IsObjective && Math.Abs(scoreImport.OriObjectiveValue - 0) > 0.0000001)
                            {
                                isAllObjectiveValueZero = false;
                                break;
                            }
                        }

                        if (isAllObjectiveValueZero)
                        {
                            testeeNamesAllObjectiveIsZero.Add(testeeImport.Name);
                        }
                    }
                }
            }

            // The confirmation is asked only on a full run, and only when objective criteria are
            // configured; a No answer ends the calculation.
            if (_model.ObjectiveCriterionSettings.Count != 0 && weightVectors == null &&
                levelValues == null && testeeNamesAllObjectiveIsZero.Count > 0)
            {
                var title = Application.Current.Resources[Constants.MessageQuery].ToString();
                string content1 = Application.Current.Resources[Constants.ContentPartAHasObjectiveValueAreAllZero].ToString();
                string content2 = Application.Current.Resources[Constants.ContentPartBHasObjectiveValueAreAllZero].ToString();
                string content3 = Application.Current.Resources[Constants.ContentPartCHasObjectiveValueAreAllZero].ToString();
                StringBuilder sb = new StringBuilder();
                sb.Append(content1 + Environment.NewLine);
                int count = 1;
                foreach (var testeeName in testeeNamesAllObjectiveIsZero)
                {
                    // Each listed testee is numbered from 1, for example "1" + Constants.Dot + the
                    // first name, then "2" for the next.
                    sb.Append(count.ToString() + Constants.Dot + testeeName + Environment.NewLine);
                    ++count;
                }
                sb.Append(content2 + Environment.NewLine + Environment.NewLine);
                sb.Append(content3 + Environment.NewLine);
                var resultX = MessageBox.Show(sb.ToString(), title,
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (resultX == MessageBoxResult.No)
                {
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                    return false;
                }
            }

            // Full run: regenerate the calculation data from the imports and renormalize the
            // weights. Both calls share one try, so a throw from either aborts the run.
            if (weightVectors == null && levelValues == null)
            {
                try
                {
                    GenFceDataForCalc();
                    NormalizeCurrentWeightsAndCalcTotalWeightForEachModel();
                }
                catch (Exception ex)
                {
                    var title = Application.Current.Resources[Constants.MessageError].ToString();
                    string content;
                    try
                    {
                        // The exception message is used as a resource key. If that lookup or its
                        // ToString throws, the raw message is shown after Constants.OtherErrors.
                        content = Application.Current.Resources[ex.Message].ToString();
                    }
                    catch (Exception)
                    {
                        content = Constants.OtherErrors + ex.Message;
                    }
                    MessageBox.Show(_mainViewWindow, content, title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                    return false;
                }
            }
            else
            {
                // Both adjustment paths work on the _model.FceCalcData left by an earlier run,
                // because GenFceDataForCalc is not called here.
                if (weightVectors != null)
                {
                    if (!SetWeigtsValue(weightVectors))
                    {
                        var title = Application.Current.Resources[Constants.MessageError].ToString();
                        string content = Application.Current.Resources[Constants.UnexpectErrorsWhenModifyWeight].ToString();
                        MessageBox.Show(_mainViewWindow, content, title,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        if (e != null)
                        {
                            e.Handled = true;
                        }
                        return false;
                    }
                    // The weights were renormalized inside SetWeigtsValue, so the sum-of-weights
                    // indicator is refreshed.
                    NotifyOfPropertyChange(() => IsSumOfWeightNotEquals1);
                }
                if (levelValues != null)
                {
                    if (!SetLevelValue(_model.FceCalcData, levelValues))
                    {
                        var title = Application.Current.Resources[Constants.MessageError].ToString();
                        string content = Application.Current.Resources[Constants.UnexpectErrorsWhenModifyLevel].ToString();
                        MessageBox.Show(_mainViewWindow,
                            content, title,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        if (e != null)
                        {
                            e.Handled = true;
                        }
                        return false;
                    }
                }
            }

            //如果该数据中，某一个指标项的所有专家打分为0，也就是没有人打这个分，那么提示无法进行计算
            //暂时只针对主观指标项，也就是用户打分的指标项
            List<TextPair> noScoreCriteriaPairs = new List<TextPair>();
            // Unscored criteria are detected on the testees of the first calculation model only,
            // comparing each criterion position i across all of a testee's examiners.
            foreach (var testee in _model.FceCalcData[0].Models.Testees)
            {
                if (testee.ExaminerScores.Length != 0 && testee.ExaminerScores[0].Scores.Length != 0)
                {
                    for (int i = 0; i < testee.ExaminerScores[0].Scores.Length; ++i)
                    {
                        // Despite its name, this flag becomes true when criterion i has a usable
                        // score. It stays false only when every examiner gave it zero or less.
                        bool allScoreIsBelowZero = false;
                        for (int j = 0; j < testee.ExaminerScores.Length; ++j)
                        {
                            // Objective criteria are never reported as unscored, so finding one
                            // ends the scan of that criterion.
                            if (testee.ExaminerScores[j].Scores[i].IsObjective)
                            {
                                allScoreIsBelowZero = true;
                                break;
                            }
                            else
                            {
                                // Only a strictly positive value counts as a score; 0 and negative
                                // values do not.
                                if (testee.ExaminerScores[j].Scores[i].Value > 0)
                                {
                                    allScoreIsBelowZero = true;
                                    break;
                                }
                            }
                        }
                        // A criterion is recorded as the testee name together with the criterion
                        // ID.
                        if (!allScoreIsBelowZero)
                        {
                            TextPair pair = new TextPair(testee.Name,
                                testee.ExaminerScores[0].Scores[i].ID);
                            noScoreCriteriaPairs.Add(pair);
                        }
                    }
                }
            }
            // Any unscored criterion blocks the whole calculation.
            if (noScoreCriteriaPairs.Count > 0)
            {
                var title = Application.Current.Resources[Constants.MessageError].ToString();
                string content = Application.Current.Resources[Constants.ContentPartAIna].ToString();
                string content2 = Application.Current.Resources[Constants.ContentPartBIna].ToString();
                StringBuilder sb = new StringBuilder();
                sb.Append(content + Environment.NewLine + content2);
                int count = 1;
                foreach (var pair in noScoreCriteriaPairs)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append(count.ToString() + Constants.Dot + pair.Name + Constants.Blank + pair.Comment);
                    ++count;
                    // count is raised after each entry, so the list stops after the 16th entry. At
                    // that point Constants.ContentPartCIna is appended, which also happens when
                    // there are exactly 16 pairs.
                    if (count > 16)
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Constants.ContentPartCIna);
                        break;
                    }
                }
                MessageBox.Show(_mainViewWindow, sb.ToString(), title,
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                if (e != null)
                {
                    e.Handled = true;
                }
                return false;
            }

            // Both result lists are replaced here, so a later abort leaves them holding this run's
            // partial results rather than the previous ones.
            _model.FceCalcResults = new List<FceResultsOfUnit>();
            _model.FceCalcAlternativesResults =
                new List<FceResultsOfUnit>();
            // The counter equals the model's position, so the k-th model's evaluation is labeled
            // with the name of its own k-th level type; each model therefore needs more than k
            // level types.
            int lastLevelIndex = 0;
            foreach (var fceModelForCalc in _model.FceCalcData)
            {
                var result =
                    fceModelForCalc.Models.CalcFCE(_currentFceFuzzyIntegrationAlgoruthm);
                var temp =
                    new FceResultsOfUnit(
                    fceModelForCalc.Models.LevelTypes[lastLevelIndex].Name, result);
                _model.FceCalcResults.Add(temp);
                ++lastLevelIndex;
            }

            // Builds one alternative result unit per testee of the first model. The list order
            // follows that model's testee order, which the weighted sum below relies on.
            foreach (var testee in _model.FceCalcData[0].Models.Testees)
            {
                var tempResults = new List<FCEResult>();
                foreach (var fceModelForCalc in _model.FceCalcData)
                {
                    foreach (var item in fceModelForCalc.Models.Testees)
                    {
                        // Testees are matched across models by name, and their alternative scores
                        // are concatenated in the order of _model.FceCalcData.
                        if (item.Name.Equals(testee.Name))
                        {
                            var singleTestee = fceModelForCalc.Models.CalcAlternativeScoreForTestee(item);
                            if (singleTestee != null)
                            {
                                foreach (var p in singleTestee)
                                {
                                    tempResults.Add(p);
                                }
                            }
                        }
                    }
                }
                {
                    var result = new FceResultsOfUnit(testee.Name, tempResults);
                    _model.FceCalcAlternativesResults.Add(result);
                }
            }

            //采用以下过滤方式：计算结果只有一层，而且没有设置任何目标值，则不显示备选结果界面
            var upLevelCount = _model.FceCalcResults.Count;
            // Decides whether the alternative-results view can be hidden. This must run before the
            // objective results are appended further down, because those appends change
            // Results.Count.
            bool isHideAlternativeCalcResults = false;
            bool isAllObjectiveCriterionValueSetToUnSet = false;
            // If the first testee's alternative results do not have exactly one entry per
            // criterion of the first import's first examiner, the flag stays false.
            if (_model.FceCalcAlternativesResults[0].Results.Count !=
                _model.FceDataImported[0].Testees[0].ExaminerScores[0].Scores.Length)
            {
                isAllObjectiveCriterionValueSetToUnSet = false;
            }
            else if (_model.ObjectiveCriterionSettings.Count == 0)
            {
                isAllObjectiveCriterionValueSetToUnSet = true;
            }
            else
            {
                bool isAll = true;
                foreach (var ox in _model.ObjectiveCriterionSettings)
                {
                    // With settings present, the flag is true only when every objective criterion
                    // uses the Fuzzy transformation, which yields a label instead of a number.
                    if (ox.TransType != ObjectiveTransType.Fuzzy)
                    {
                        isAll = false;
                        break;
                    }
                }
                if (isAll)
                {
                    isAllObjectiveCriterionValueSetToUnSet = true;
                }
                else
                {
                    isAllObjectiveCriterionValueSetToUnSet = false;
                }
            }

            bool isAhp = false;
            if (upLevelCount == 1 && isAllObjectiveCriterionValueSetToUnSet)
            {
                isHideAlternativeCalcResults = true;
            }
            // The AHP mode is taken from the first import's model type, compared trimmed and
            // upper-cased.
            if (_model.FceDataImported[0].ModelType.Trim().ToUpper().
                Equals(Constants.Ahp))
            {
                isAhp = true;
            }

            IsAhp = isAhp;

            //保存客观评测结果到专门的变量中
            var objectiveValues = new List<CriteriaValueOfTestee>();
            // Gathers raw objective values per distinct testee name. The first import containing a
            // name wins, and only its first examiner's objective scores are used.
            foreach (var item in _model.FceDataImported)
            {
                foreach (var item1 in item.Testees)
                {
                    bool isTesteeExist = false;
                    foreach (var item2 in objectiveValues)
                    {
                        if (item2.TesteeName.Equals(item1.Name))
                        {
                            isTesteeExist = true;
                            break;
                        }
                    }
                    if (isTesteeExist == false)
                    {
                        var one = new CriteriaValueOfTestee(item1.Name);
                        foreach (var item2 in item1.ExaminerScores[0].Scores)
                        {
                            if (item2.IsObjective)
                            {
                                // Each value is kept as its criterion ID, raw value and an empty
                                // string that is later replaced by the formatted final value.
                                var pair = new TextDoubleTriple(item2.ID,
                                    item2.OriObjectiveValue, Constants.EmptyString);
                                one.Values.Add(pair);
                            }
                        }
                        objectiveValues.Add(one);
                    }
                }
            }
            _currentObjectiveValues = objectiveValues;

            //再开始计算客观值
            foreach (var item0 in objectiveValues)
            {
                // Every objective criterion setting whose name matches the value's ID is applied,
                // so two settings with the same name each produce a transformed result.
                foreach (var item1 in item0.Values)
                {
                    foreach (var item2 in _model.ObjectiveCriterionSettings)
                    {
                        if (item2.Name.Equals(item1.Name))
                        {
                            bool isThisJustFuzzyValue = false;
                            // The raw value is the starting point and is what remains whenever a
                            // transformation throws.
                            double objectiveValue = item1.OriValue;
                            switch (item2.TransType)
                            {
                                // Std01 passes the setting's ZeroOne range and benefit flag to
                                // StandardOrFuzzy.ZeroOne, along with whether results are on a
                                // centesimal scale.
                                case ObjectiveTransType.Std01:
                                    {
                                        try
                                        {
                                            objectiveValue =
                                            StandardOrFuzzy.ZeroOne(item1.OriValue,
                                            item2.MinZeroOne, item2.MaxZeroOne,
                                            item2.IsBenifitZeroOne, IsCentesimalGrade);
                                            // A NaN result falls back to the range minimum.
                                            // Double.IsInfinity covers both signs, so either
                                            // infinity becomes the range maximum.
                                            if (Double.IsNaN(objectiveValue))
                                            {
                                                objectiveValue = item2.MinZeroOne;
                                            }
                                            if (Double.IsInfinity(objectiveValue))
                                            {
                                                objectiveValue = item2.MaxZeroOne;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            objectiveValue = item1.OriValue;
                                        }
                                        // The final value is shown as text, using a format string
                                        // built from Constants.Standard followed by the configured
                                        // digit count.
                                        item1.FinalValueString = objectiveValue.ToString(Constants.Standard + _oriDataDigitalNumber.ToString());
                                    }
                                    break;
                                case ObjectiveTransType.Linear:
                                    {
                                        try
                                        {
                                            // Linear works like Std01 but reads the linear range
                                            // and benefit flag; NaN maps to MinLinear and infinity
                                            // to MaxLinear.
                                            objectiveValue =
                                            StandardOrFuzzy.Linear(item1.OriValue,
                                            item2.MinLinear, item2.MaxLinear,
                                            item2.IsBenifitLinear, IsCentesimalGrade);
                                            if (Double.IsNaN(objectiveValue))
                                            {
                                                objectiveValue = item2.MinLinear;
                                            }
                                            if (Double.IsInfinity(objectiveValue))
                                            {
                                                objectiveValue = item2.MaxLinear;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            objectiveValue = item1.OriValue;
                                        }
                                        item1.FinalValueString = objectiveValue.ToString(Constants.Standard + _oriDataDigitalNumber.ToString());
                                    }
                                    break;
                                case ObjectiveTransType.OptimalInterval:
                                    {
                                        try
                                        {
                                            // The optimal-interval transformation takes the
                                            // tolerated and best bounds. NaN maps to the lower
                                            // tolerated bound and infinity to the upper one.
                                            objectiveValue =
                                            StandardOrFuzzy.OptimalRange(item1.OriValue,
                                            item2.TolerateMin, item2.BestMin,
                                            item2.BestMax, item2.TolerateMax,
                                            IsCentesimalGrade);
                                            if (Double.IsNaN(objectiveValue))
                                            {
                                                objectiveValue = item2.TolerateMin;
                                            }
                                            if (Double.IsInfinity(objectiveValue))
                                            {
                                                objectiveValue = item2.TolerateMax;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            objectiveValue = item1.OriValue;
                                        }
                                        item1.FinalValueString = objectiveValue.ToString(Constants.Standard + _oriDataDigitalNumber.ToString());
                                    }
                                    break;
                                //这里只能处理输入数字的情况，遗憾啊
                                case ObjectiveTransType.CustomFormula:
                                    {
                                        try
                                        {
                                            // A custom formula is evaluated on the raw value. NaN
                                            // becomes 0 and either infinity becomes 100, not a
                                            // configured bound.
                                            objectiveValue =
                                            StandardOrFuzzy.CalcFormula(item1.OriValue,
                                            item2.Formula, true);
                                            if (Double.IsNaN(objectiveValue))
                                            {
                                                objectiveValue = 0;
                                            }
                                            if (Double.IsInfinity(objectiveValue))
                                            {
                                                objectiveValue = 100;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            objectiveValue = item1.OriValue;
                                        }
                                        item1.FinalValueString = objectiveValue.ToString(Constants.Standard + _oriDataDigitalNumber.ToString());
                                    }
                                    break;
                                case ObjectiveTransType.Fuzzy:
                                    {
                                        // A Fuzzy criterion only picks the name of the bucket the
                                        // raw value falls into. Its numeric value is not added to
                                        // the results.
                                        isThisJustFuzzyValue = true;
                                        string support = null;
                                        // Buckets are searched in list order for Min < value <=
                                        // Max. For example, with buckets (80,100], (60,80],
                                        // (0,60], the value 70 fails the first bucket and matches
                                        // the second.
                                        for (int i = 0; i < item2.FuzzySettings.Count; ++i)
                                        {
                                            var one = item2.FuzzySettings[i];
                                            if (item1.OriValue > one.Min && item1.OriValue <= one.Max)
                                            {
                                                support = one.Name;
                                                break;
                                            }
                                            else
                                            {
                                                // Any value above the first bucket's Min that is not
                                                // inside it is given the first bucket. With the
                                                // example buckets, 105 is labeled with (80,100].
                                                if (i == 0 && item1.OriValue > one.Min)
                                                {
                                                    support = one.Name;
                                                    break;
                                                }

                                                // A value not yet placed that is at or below the
                                                // last bucket's Max is given the last bucket. With
                                                // the example buckets, -5 is labeled with (0,60].
                                                if (i == item2.FuzzySettings.Count - 1 &&
                                                    item1.OriValue <= one.Max)
                                                {
                                                    support = one.Name;
                                                    break;
                                                }
                                            }
                                        }
                                        // An empty bucket list, or a value that no rule places,
                                        // yields Const.NaString.
                                        if (support == null)
                                        {
                                            support = Const.NaString;
                                        }
                                        item1.FinalValueString = support;
                                    }
                                    break;
                                // Any other transformation type is evaluated exactly like
                                // CustomFormula.
                                default:
                                    {
                                        try
                                        {
                                            objectiveValue =
                                            StandardOrFuzzy.CalcFormula(item1.OriValue,
                                            item2.Formula, true);
                                            if (Double.IsNaN(objectiveValue))
                                            {
                                                objectiveValue = 0;
                                            }
                                            if (Double.IsInfinity(objectiveValue))
                                            {
                                                objectiveValue = 100;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            objectiveValue = item1.OriValue;
                                        }
                                        item1.FinalValueString = objectiveValue.ToString(Constants.Standard + _oriDataDigitalNumber.ToString());
                                    }
                                    break;
                            }
                            // The numeric result has an empty ID and carries the criterion name.
                            // It is merged into the testee's alternative results.
                            if (!isThisJustFuzzyValue)
                            {
                                var tempResult = new FCEResult(Constants.EmptyString,
                                    item1.Name, objectiveValue, null, null);
                                //合并到_model.FceCalcAlternativesResults中
                                foreach (var item in _model.FceCalcAlternativesResults)
                                {
                                    // The result is appended to every unit whose name equals the
                                    // testee, after the subjective scores already there.
                                    if (item.Name.Equals(item0.TesteeName))
                                    {
                                        item.Results.Add(tempResult);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            FceResultsOfUnit tesNameLevel1 = null;
            // With a single level and no numeric objective criteria, that level's own evaluation
            // is the final result.
            if (upLevelCount == 1 && isAllObjectiveCriterionValueSetToUnSet)
            {
                //也就是说备选结果只有一个权层，并且不包含客观评测项
                if (_model.FceCalcResults == null ||
                    _model.FceCalcResults.Count != 1)
                {
                    var title = Application.Current.Resources[Constants.MessageWarning].ToString();
                    string content;
                    try
                    {
                        content = Application.Current.Resources[Constants.OnlyOneWeightVectorNoObjectValue].ToString();
                    }
                    catch (Exception)
                    {
                        content = Constants.OnlyOneWeightVectorNoObjectValue2;
                    }

                    MessageBox.Show(_mainViewWindow, content, title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                    return false;
                }
                // The unit is renamed in place. It is the same object held in
                // _model.FceCalcResults, so that entry's name also becomes Constants.TestResult.
                var fceResultOfUnit11 = _model.FceCalcResults[0];
                fceResultOfUnit11.Name = Constants.TestResult;
                tesNameLevel1 = fceResultOfUnit11;
            }
            else
            {
                // Otherwise the final score is a weighted sum. It has one slot per entry of the
                // first level's results, and each level contributes its results times the model's
                // TotalWeight.
                var tempResults = new List<double>(_model.FceCalcResults.Count);
                int i;
                for (i = 0; i < _model.FceCalcResults[0].Results.Count; ++i)
                {
                    tempResults.Add(0);
                }
                for (i = 0; i < _model.FceCalcResults.Count; ++i)
                {
                    for (int j = 0; j < _model.FceCalcResults[i].Results.Count; ++j)
                    {
                        // For example, with two levels of total weight 0.6 and 0.4 whose j-th
                        // results are 80 and 90, slot j becomes 0.6*80 + 0.4*90 = 84.
                        tempResults[j] = tempResults[j] +
                            _model.FceCalcResults[i].Results[j].Result *
                             _model.FceCalcData[i].TotalWeight;
                    }
                }
                // Objective scores are added to slot i, where i indexes the alternative (testee)
                // units. Entry i of the level results must therefore describe the same testee as
                // alternative unit i.
                for (i = 0; i < _model.FceCalcAlternativesResults.Count; ++i)
                {
                    foreach (var item1 in
                        _model.ObjectiveCriterionSettings)
                    {
                        foreach (var item2 in
                            _model.FceCalcAlternativesResults[i].Results)
                        {
                            if (item1.Name.Equals(item2.Name))
                            {
                                try
                                {
                                    // The score is read back by criterion name and multiplied by
                                    // that criterion's weight. If a name appears more than once in
                                    // Results, the inner loop adds it that many times.
                                    double score = GetScoreFromAlternativeResults(
                                        _model.FceCalcAlternativesResults[i].Results, item1.Name);
                                    double weight = GetWeightByName(item1.Name);
                                    double weightScore = score * weight;
                                    tempResults[i] = tempResults[i]
                                       + weightScore;
                                }
                                catch (Exception)
                                {
                                    // A throw from either lookup aborts the calculation with the
                                    // same warning as the single-level check.
                                    var title = Application.Current.Resources[Constants.MessageWarning].ToString();
                                    string content;
                                    try
                                    {
                                        content = Application.Current.Resources[Constants.OnlyOneWeightVectorNoObjectValue].ToString();
                                    }
                                    catch (Exception)
                                    {
                                        content = Constants.OnlyOneWeightVectorNoObjectValue2;
                                    }
                                    MessageBox.Show(_mainViewWindow, content, title,
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                                    if (e != null)
                                    {
                                        e.Handled = true;
                                    }
                                    return false;
                                }
                            }
                        }
                    }
                }
                {
                    //保存备选层的测评结果
                    var tempResultsResult = new List<FCEResult>();
                    // Each summed score keeps the ID and name of the matching entry in the first
                    // level's results, under a unit named Constants.TestResult.
                    for (int j = 0; j < tempResults.Count; ++j)
                    {
                        var resultTemp = new FCEResult(
                            _model.FceCalcResults[0].Results[j].ID, _model.FceCalcResults[0].Results[j].Name,
                            tempResults[j], null, null);
                        tempResultsResult.Add(resultTemp);
                    }
                    var fceResultOfUnit = new FceResultsOfUnit(Constants.TestResult,
                        tempResultsResult);
                    tesNameLevel1 = fceResultOfUnit;
                }
            }
            // Element-level scores are computed only for AHP models evaluated with
            // PowerMwithWeightAndMembership. They use the first model and its XML for every
            // testee, and are cleared otherwise so old scores cannot linger.
            if (IsAhp && _currentFceFuzzyIntegrationAlgoruthm == FceFuzzyIntegrationAlgoruthm.PowerMwithWeightAndMembership)
            {
                var tempResultsTestee= new List<FceResultOfAllAhpElement>(_model.FceCalcAlternativesResults.Count);
                foreach (var item in _model.FceCalcAlternativesResults)
                {
                    var tempScores=CalcScoreForAhpElements(_model.FceCalcData[0].
                        Models, item.Name, item.Results, _model.FceCalcData[0].Models.ModelXml);
                    var result = new FceResultOfAllAhpElement(item.Name,tempScores);
                    tempResultsTestee.Add(result);
                }
                _model.ElementsScoreOfTestees = tempResultsTestee;
            }
            else
            {
                _model.ElementsScoreOfTestees = null;
            }
            //再根据不同层次的结果重建显示列表
            string s = RebindFceResult(isAhp, isHideAlternativeCalcResults,
                tesNameLevel1, _model.FceCalcResults,
                _model.FceCalcAlternativesResults, _model.ElementsScoreOfTestees);
            // RebindFceResult signals failure by returning a message to show and success by
            // returning null.
            if (s != null)
            {
                var title = Application.Current.Resources[Constants.MessageWarning].ToString();
                MessageBox.Show(s, title,
                 MessageBoxButton.OK, MessageBoxImage.Error);
                if (e != null)
                {
                    e.Handled = true;
                }
                return false;
            }

            // Only a full run moves the view: it clears the result filter and jumps to the main
            // tab at index 5, then the first result tab.
            if (weightVectors == null && levelValues == null)
            {
                //显示结果，并清除之前的filter条件
                _watermarkTextBoxFilterBoxTesteeListResult.CurrentText = "";
                // The flag is true only while the tab index is assigned, so whatever reacts to
                // that change can tell it was made by this method.
                _isChangeTabByCalcButton = true;
                CurrentSelectedIndex = 5;
                _isChangeTabByCalcButton = false;
                ResultSelectedTabIndex = 0;
                // For AHP with PowerMwithWeightAndMembership the level-value tab at index 0 is
                // selected, otherwise the one at index 1.
                if (_isAhp && _currentFceFuzzyIntegrationAlgoruthm ==
                    FceFuzzyIntegrationAlgoruthm.PowerMwithWeightAndMembership)
                {
                    _tabControlResultLevelValue.SelectedIndex = 0;
                }
                else
                {
                    _tabControlResultLevelValue.SelectedIndex = 1;
                }
            }
            // The diagram flag follows the same AHP and algorithm condition used for the element
            // scores above.
            if (IsAhp && _currentFceFuzzyIntegrationAlgoruthm == FceFuzzyIntegrationAlgoruthm.PowerMwithWeightAndMembership)
            {
                IsResultHasDiagram = true;
            }
            else
            {
                IsResultHasDiagram = false;
            }

            // These flags are refreshed after every successful run, including weight and level
            // adjustments.
            IsResultHasMembership = _currentSelectedTestee.IsShowMembership;
            if (_model.ObjectiveCriterionSettings != null &&
                _model.ObjectiveCriterionSettings.Count > 0)
            {
                IsResultHasObjectiveCriteria = true;
            }
            else
            {
                IsResultHasObjectiveCriteria = false;
            }
            return true;
        }

        /// <summary>
        /// Writes new weight values into the current weight vectors, matched by Text, then
        /// renormalizes. Returns false when there is no calculation data or when the number of
        /// incoming vectors differs from the current count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetWeigtsValue(List<WeightVector> weightVectors)
        {
            if (_model.FceCalcData == null || weightVectors == null
                || _model.FceCalcData.Count <= 0 ||
                _currentWeightVectors == null ||
                _currentWeightVectors.Count != weightVectors.Count)
            {
                return false;
            }

            foreach (var item1 in _currentWeightVectors)
            {
                foreach (var item in weightVectors)
                {
                    // Each current vector takes the value of every incoming vector with the same
                    // Text, so the last duplicate wins. Unmatched vectors keep their old value,
                    // and the method still returns true when nothing matched.
                    if (item1.Text.Equals(item.Text))
                    {
                        item1.Value = item.Value;
                    }
                }
            }

            // Renormalization runs after all values are copied so the weights and the per-model
            // total weights reflect the complete new set.
            NormalizeCurrentWeightsAndCalcTotalWeightForEachModel();
            return true;
        }

        #endregion

        #endregion
    }
}
