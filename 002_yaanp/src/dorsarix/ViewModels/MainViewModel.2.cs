/*
 * Merges the imported fuzzy-evaluation data sets into models ready for calculation and stores them
 * in _model.FceCalcData. Import 0 is the base: testees from later imports are matched to it by
 * Name, and their examiner scores are appended; testees with no match are added whole. When import
 * 0 has more than one level type, one merged model is built per level type, keeping only that
 * type's scores; otherwise a single model is built and each examiner score goes through
 * ModifyFuzzyObjectiveCriterion. In both paths weight vectors not named by the first examiner's
 * score IDs are dropped, and each model is wrapped with its weight sum. SetLevelValue then fills
 * in level values and remembers the first model's level types in _currentLevelTypes for the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using yaanp.Models;
using yaanp.DataStructures;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// 生成模糊评价前数据处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenFceDataForCalc()
        {
            // Holds one merged model per level type, or a single model in the one-type path, in
            // the order the level types appear in import 0.
            List<FCEModel> FceModelsClone
                = new List<FCEModel>();

            // Requires at least one import, because import 0 is indexed directly; an empty
            // FceDataImported throws before anything is built.
            if (_model.FceDataImported[0].LevelTypes.Count > 1)
            {
                // Names are collected first because each pass searches a fresh clone for its level
                // type by name rather than by object reference.
                List<string> levelNames
                    = new List<string>();

                foreach (EvalLevelTypes evalLevel in _model.FceDataImported[0].LevelTypes)
                {
                    levelNames.Add(evalLevel.Name);
                }

                foreach (string levelName in levelNames)
                {
                    // A fresh clone of import 0 is taken for every level type, and that clone
                    // receives the later imports' testees and the filtering below.
                    FCEModel FceModelMerged
                        = (FCEModel)_model.FceDataImported[0].Clone(false);

                    EvalLevelTypes levelType = null;

                    foreach (EvalLevelTypes evalLevel in FceModelMerged.LevelTypes)
                    {
                        if (evalLevel.Name == levelName)
                        {
                            levelType = evalLevel;

                            break;
                        }
                    }

                    // The name was read from import 0, so a miss here means the clone's level
                    // types differ from the source.
                    if (levelType == null)
                    {
                        throw new Exception("意料之外错误，你应该不会看到这里");
                    }

                    // LevelValues is seeded with clones of this type's levels, so SetLevelValue
                    // can later check them for negative, unset values.
                    LevelValue[] values

                        = new LevelValue[levelType.Levles.Count];

                    for (int i = 0; i < levelType.Levles.Count; i++)
                    {
                        values[i] = levelType.Levles[i].Clone();
                    }

                    FceModelMerged.LevelValues = values;

                    // Imports from index 1 on are merged into the base clone; import 0's own
                    // testees are already in it.
                    for (int i = 1; i < _model.FceDataImported.Count; i++)
                    {
                        Testee[] testees

                            = _model.FceDataImported[i].Testees;


                        for (int j = 0; j < testees.Length; j++)
                        {
                            Testee testee = testees[j];

                            Testee teeseeM = null;


                            // The model's testees and each testee's examiner scores are walked as
                            // arrays.
                            Testee[] ts = FceModelMerged.Testees;
                            // A linear search by name takes the first match, so duplicate names in
                            // the merged model always receive scores on the earliest entry.
                            for (int m = 0; m < ts.Length; m++)
                            {
                                Testee t = ts[m];

                                // Plain string equality, so names differing only in case or
                                // spacing are treated as different testees.
                                if (t.Name == testee.Name)
                                {
                                    teeseeM = t;

                                    break;
                                }
                            }

                            if (teeseeM != null)
                            {
                                ExaminerScore[] testeeScores = testee.ExaminerScores;

                                for (int k = 0; k < testeeScores.Length; k++)
                                {
                                    // A matched testee gains each incoming examiner score as a
                                    // clone, appended after the ones it already has.
                                    teeseeM.AddExaminerScore((ExaminerScore)testeeScores[k].Clone(false));
                                }
                            }

                            else
                            {
                                // An unmatched testee is cloned and added; the model's Testees
                                // array is re-read for each incoming testee.
                                FceModelMerged.AddTestee((Testee)testee.Clone(false));
                            }
                        }

                    }//end for

                    Testee[] mergedTestees
                        = FceModelMerged.Testees;


                    // Every examiner score of every merged testee is filtered to this level type.
                    for (int j = 0; j < mergedTestees.Length; j++)
                    {
                        ExaminerScore[] ess = mergedTestees[j].ExaminerScores;

                        for (int k = 0; k < ess.Length; k++)
                        {
                            ExaminerScore es = ess[k];

                            List<Score> scClone

                                = new List<Score>();

                            Score[] scores = es.Scores;

                            for (int l = 0; l < scores.Length; l++)
                            {
                                Score score = scores[l];


                                // Only scores whose LevelTypeName equals this level type's name survive.
                                // Each examiner is left with the score items of one dimension.
                                if (score.LevelTypeName == levelName)
                                {
                                    // The value -1 marks not found; it can stay -1 only if
                                    // levelName is absent from import 0.
                                    int i = -1;


                                    foreach (EvalLevelTypes evalLevel in _model.FceDataImported[0].LevelTypes)
                                    {
                                        if (levelName == evalLevel.Name)
                                        {

                                            // LevelNumber is set to the number of levels in the
                                            // matching type, read from import 0.
                                            i = evalLevel.Levles.Count;
                                            break;
                                        }
                                    }// end for

                                    if (i < 0)
                                    {
                                        throw new Exception("意料之外错误，你应该不会看到这里");
                                    }

                                    // For example, if the matching type has 4 levels, every kept
                                    // score gets LevelNumber 4.
                                    score.LevelNumber
                                        = i;


                                    // The original score object is kept, not a copy.
                                    scClone.Add(score);

                                }// end if
                            }// end for


                            // The kept scores replace the originals. Since score objects are
                            // reused, LevelNumber changes show through any other holder of them.
                            es.Scores
                                = scClone.ToArray();
                        }// end for
                    }

                    #region 删除无用权重

                    List<string> level2sClone
                        = new List<string>();

                    // Requires at least one merged testee with at least one examiner score,
                    // otherwise indexing throws; the first examiner's filtered score list stands
                    // for the criteria of all.
                    ExaminerScore[] firstScores = mergedTestees[0].ExaminerScores;
                    Score[] firstScoreItems = firstScores[0].Scores;
                    for (int i = 0; i < firstScoreItems.Length; i++)
                    {
                        Score score = firstScoreItems[i];

                        // A weight survives only if its text equals the ID (the criterion) of one
                        // of these scores.
                        level2sClone.Add(score.ID);
                    }

                    // The capacity is only a size hint; the list starts empty.
                    List<WeightVector> clone

                        = new List<WeightVector>(FceModelMerged.WeightVectors.Length);

                    WeightVector[] wvs = FceModelMerged.WeightVectors;
                    for (int i = 0; i < wvs.Length; i++)
                    {
                        WeightVector weightV = wvs[i];

                        // Example: score IDs A and B with weight texts A, B and C leave only A and
                        // B, dropping C, which belongs to another dimension.
                        if (level2sClone.Contains(weightV.Text))
                        {
                            clone.Add(weightV);
                        }

                    }

                    // The pruned weights replace the model's array; their order is kept.
                    FceModelMerged.WeightVectors
                        = clone.ToArray();
                    #endregion

                    FceModelsClone.Add(FceModelMerged);
                }
            }
            else
            {
                // With a single level type, one model is built from a clone of import 0, made with
                // the other Clone flag.
                FCEModel FceModelMerged
                    = (FCEModel)_model.FceDataImported[0].Clone(true);

                // Values are seeded from the only level type, index 0.
                LevelValue[] values

                    = new LevelValue[FceModelMerged.LevelTypes[0].Levles.Count];

                for (int i = 0; i < FceModelMerged.LevelTypes[0].Levles.Count; i++)
                {
                    values[i] = FceModelMerged.LevelTypes[0].Levles[i].Clone();
                }

                FceModelMerged.LevelValues = values;

                // The merge by testee name works as in the per-type path, using Clone(true) for
                // the added scores and testees.
                for (int i = 1; i < _model.FceDataImported.Count; i++)
                {
                    Testee[] testees

                        = _model.FceDataImported[i].Testees;


                    for (int j = 0; j < testees.Length; j++)
                    {
                        Testee testee = testees[j];

                        Testee teeseeM = null;


                        Testee[] ts = FceModelMerged.Testees;
                        for (int m = 0; m < ts.Length; m++)
                        {
                            Testee t = ts[m];

                            if (t.Name == testee.Name)
                            {
                                teeseeM = t;

                                break;
                            }
                        }

                        if (teeseeM != null)
                        {
                            ExaminerScore[] testeeScores = testee.ExaminerScores;

                            for (int k = 0; k < testeeScores.Length; k++)
                            {
                                teeseeM.AddExaminerScore((ExaminerScore)testeeScores[k].Clone(true));
                            }
                        }

                        else
                        {
                            FceModelMerged.AddTestee((Testee)testee.Clone(true));
                        }
                    }

                }//end for

                Testee[] mergedTestees
                    = FceModelMerged.Testees;

                for (int j = 0; j < mergedTestees.Length; j++)
                {
                    ExaminerScore[] ess = mergedTestees[j].ExaminerScores;

                    for (int k = 0; k < ess.Length; k++)
                    {
                        // Each examiner score is handed to ModifyFuzzyObjectiveCriterion instead
                        // of being filtered by level type name.
                        ModifyFuzzyObjectiveCriterion(ess[k]);
                    }
                }

                #region 删除无用权重

                List<string> level2sClone
                    = new List<string>();

                // As in the per-type path, the first testee's first examiner score defines which
                // weights survive, so both must exist.
                ExaminerScore[] firstScores = mergedTestees[0].ExaminerScores;
                Score[] ts2 = firstScores[0].Scores;
                for (int i = 0; i < ts2.Length; i++)
                {
                    Score score = ts2[i];

                    level2sClone.Add(score.ID);
                }

                List<WeightVector> clone

                    = new List<WeightVector>(FceModelMerged.WeightVectors.Length);

                WeightVector[] wvs = FceModelMerged.WeightVectors;
                for (int i = 0; i < wvs.Length; i++)
                {
                    WeightVector weightV = wvs[i];

                    if (level2sClone.Contains(weightV.Text))
                    {
                        clone.Add(weightV);
                    }

                }

                FceModelMerged.WeightVectors
                    = clone.ToArray();
                #endregion

                FceModelsClone.Add(FceModelMerged);
            }

            List<FceModelForCalc> fceModelsForCalc
                = new List<FceModelForCalc>(FceModelsClone.Count);

            foreach (FCEModel fceModel in FceModelsClone)
            {
                // Example: weights 0.3, 0.5 and 0.2 give 1.0; a model with no weights gives 0.
                double weightSum = 0;

                WeightVector[] wvs = fceModel.WeightVectors;
                for (int i = 0; i < wvs.Length; i++)
                {
                    weightSum += wvs[i].Value;
                }

                fceModelsForCalc.Add(new FceModelForCalc(weightSum, fceModel));
            }

            // Passing null makes SetLevelValue either space the levels evenly or reuse the
            // remembered level types; on failure this throws and FceCalcData keeps its old value.
            if (!SetLevelValue(fceModelsForCalc, null))
            {
                throw new Exception("设置评价等级失败");
            }

            // Assigned only after the level values were set successfully.
            _model.FceCalcData = fceModelsForCalc;
        }

        /// <summary>
        /// 设置生成模糊评价用数据的等级设置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetLevelValue(List<FceModelForCalc> fceModelsForCalc, 
            List<LevelValue[]> levelValues=null)
        {
            // A null or empty list returns false before any state, including _currentLevelTypes,
            // is touched.
            if (fceModelsForCalc == null ||
                fceModelsForCalc.Count <= 0)
            {
                return false;
            }


            // With no explicit values, the presence of remembered level types decides between even
            // spacing and reuse.
            if (levelValues == null
                || levelValues.Count == 0)
            {
                if (_currentLevelTypes == null)
                {
                    //每个评价等级均匀分布 
                    foreach (FceModelForCalc fceCalData in fceModelsForCalc)
                    {
                        // One negative value is enough to mark the model's values as unset, and
                        // then all of them are rewritten.
                        bool needSetLv = false;

                        foreach (LevelValue lv in fceCalData.Models.LevelValues)
                        {
                            if(lv.Value < 0)
                            {
                                needSetLv = true;

                                break;
                            }
                        }

                        if (needSetLv)
                        {
                            int levelCount = fceCalData.Models.LevelValues.Length;

                            // The top level is 100 on a centesimal scale, and 1 otherwise.
                            double topScore = 100;

                            if (!IsCentesimalGrade)
                            {
                                topScore = 1;
                            }

                            // Example: 5 levels on the centesimal scale give a step of 25 and
                            // values 100, 75, 50, 25, 0. With one level the division by zero gives
                            // infinity, but that level takes the i == 0 branch and gets topScore.
                            double preLevelDelta = topScore / (levelCount - 1);


                            for (int i = 0; i < levelCount; i++)
                            {
                                if (i == 0)
                                {
                                    fceCalData.Models.LevelValues[i].Value = topScore;
                                }
                                else if (i == levelCount - 1)
                                {
                                    fceCalData.Models.LevelValues[i].Value = 0;
                                }
                                else
                                {
                                    fceCalData.Models.LevelValues[i].Value = topScore - i * preLevelDelta;
                                }
                            }


                            // Each level type of the same model is respaced by its own level
                            // count; for example, 3 levels on the 0 to 1 scale give 1, 0.5, 0.
                            foreach (EvalLevelTypes evalLevel in fceCalData.Models.LevelTypes)
                            {
                                levelCount = evalLevel.Levles.Count;

                                topScore = 100;
                                if (!IsCentesimalGrade)
                                {
                                    topScore = 1;
                                }

                                preLevelDelta = topScore / (levelCount - 1);

                                for (int i = 0; i < levelCount; i++)
                                {

                                    if (i == 0)
                                    {
                                        evalLevel.Levles[i].Value = topScore;
                                    }
                                    else if (i == levelCount - 1)
                                    {
                                        evalLevel.Levles[i].Value = 0;
                                    }
                                    else
                                    {
                                        evalLevel.Levles[i].Value = topScore - i * preLevelDelta;
                                    }
                                
                                }
                            }

                        }
                    }
                }
                else
                {//分离合并后数据
                    // The remembered level types are copied into every model, replacing its own
                    // list.
                    for (int i = 0; i < fceModelsForCalc.Count; i++)
                    {
                        FCEModel fceModel
                            = fceModelsForCalc[i].Models;

                        {
                            List<EvalLevelTypes>

                                evalLevelClone = new List<EvalLevelTypes>(fceModel.LevelTypes.Count);

                            foreach (EvalLevelTypes evalLevel in _currentLevelTypes)
                            {
                                evalLevelClone.Add(evalLevel.Clone());
                            }

                            fceModel.LevelTypes = evalLevelClone;

                            // Model i is paired with remembered level type i, matching the
                            // one-model-per-type order of the merge; its level count must equal
                            // the model's current value count, otherwise false is returned and
                            // later models are left unchanged.
                            if (fceModel.LevelTypes[i].Levles.Count != fceModel.LevelValues.Length)
                            {
                                return false;
                            }
                        }
                          
                        {
                            List<LevelValue>

                                lvClone = new List<LevelValue>(fceModel.LevelValues.Length);

                            // The model's values are rebuilt from clones of level type i's levels,
                            // so later edits to them do not reach the type's own level objects.
                            foreach (LevelValue levelValue in fceModel.LevelTypes[i].Levles)
                            {
                                lvClone.Add(levelValue.Clone());
                            }

                            fceModel.LevelValues = lvClone.ToArray();
                        }

                    }
                }
               
            }
            else
            {//分离合并后 数据
                // Explicit values must pair one-to-one with the models; a count mismatch returns
                // false with nothing changed.
                if (fceModelsForCalc.Count != levelValues.Count)
                {
                    return false;
                }


                for (int i = 0; i < levelValues.Count; i++)
                {
                    // The caller's array itself is assigned, so the model and the caller refer to
                    // the same array.
                    fceModelsForCalc[i].Models.LevelValues = levelValues[i];
                }

                // SetLevelTypes receives the same values; if it fails, that false is returned
                // before _currentLevelTypes is updated, but the values assigned above stay in
                // place.
                var b = SetLevelTypes(fceModelsForCalc, levelValues);

                if (!b)
                {
                    return b;
                }

            }

            {
                // After any successful path, clones of model 0's level types are remembered, so
                // the next call without explicit values takes the reuse branch. In the merged
                // path, model 0 is a clone of import 0 and still lists every level type.
                _currentLevelTypes

                    = new List<EvalLevelTypes>(fceModelsForCalc[0].Models.LevelTypes.Count);


                foreach (EvalLevelTypes evalLevel in fceModelsForCalc[0].Models.LevelTypes)
                {
                    _currentLevelTypes.Add(evalLevel.Clone());
                }
            }


            // True here means the values were set and the level types remembered.
            return true;

        }
    }
}
