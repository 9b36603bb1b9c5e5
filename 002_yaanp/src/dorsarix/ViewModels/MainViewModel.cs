/*
 * Turns an examiner's objective scores into fuzzy level indices before evaluation. For each
 * objective score, the first objective criterion setting whose Name equals the score ID is used.
 * If that setting is fuzzy, the raw value is matched to a fuzzy range name, then to a 1-based
 * position in the first imported data set's first level type. The score is also tagged with the
 * level type name from GetLevelTypeName. Objective scores whose setting is not fuzzy are removed,
 * and the score array is rebuilt from clones.
 */
using Caliburn.Micro;
using Fce.Common;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using yaanp.Models;
using Telerik.Windows.Controls.GridView;
using System.Linq;
using NPOI.HSSF.Util;
using Telerik.Windows.Diagrams.Core;
using yaanp.DataStructures;
using static yaanp.DataStructures.ObjectiveCriterionSetting;
using FuzzyComprehensiveEvaluation;
using Telerik.Windows.Data;
using DataFormats = System.Windows.DataFormats;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Telerik.Windows;
using MessageBox = System.Windows.MessageBox;
using System.Diagnostics.Contracts;
using System.Security.Policy;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        #region 评分预处理

        //1. 客观指标，将隶属度填入到评分表序列中
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ModifyFuzzyObjectiveCriterion(ExaminerScore es)
        {
            // IDs of objective scores whose matching setting uses a non-fuzzy transform type;
            // these scores are dropped at the end.
            var checkList = new List<string>();

            var scores = es.Scores;
            for (int i = 0; i < scores.Length; i++)
            {
                var score = scores[i];
                if (!score.IsObjective) continue;

                foreach (var item in _model.ObjectiveCriterionSettings)
                {
                    if (item.Name != score.ID) continue;
                    if (item.TransType != ObjectiveTransType.Fuzzy)
                    {
                        checkList.Add(score.ID);
                        break;
                    }

                    string re = null;
                    // Ranges exclude Min and include Max. The first range also catches any value
                    // above its Min, and the last catches any value at or below its Max. Example:
                    // if the first range is Min 80, Max 100, a value of 120 still takes its name.
                    for (int j = 0; j < item.FuzzySettings.Count; j++)
                    {
                        var fuzzySetting = item.FuzzySettings[j];
                        if (score.Value > fuzzySetting.Min && score.Value <= fuzzySetting.Max)
                        {
                            re = fuzzySetting.Name;
                            break;
                        }
                        if (j == 0 && score.Value > fuzzySetting.Min)
                        {
                            re = fuzzySetting.Name;
                            break;
                        }
                        if (j == item.FuzzySettings.Count - 1 && score.Value <= fuzzySetting.Max)
                        {
                            re = fuzzySetting.Name;
                            break;
                        }
                    }
                    // With no matching range, the empty string is compared against level texts
                    // instead.
                    if (re == null)
                    {
                        re = string.Empty;
                    }

                    // If no level text matches, the raw value is left unchanged. A match at
                    // position 2 gives a value of 3. This reads the first imported data set and
                    // its first level type, so both must exist.
                    int k = 0;
                    while (k < _model.FceDataImported[0].LevelTypes[0].Levles.Count)
                    {
                        var ra = _model.FceDataImported[0].LevelTypes[0].Levles[k];
                        if (ra.Text == re)
                        {
                            score.Value = k + 1;
                            var levelTypeName = GetLevelTypeName(es);
                            // The tag is kept unchanged when every score is objective.
                            if (levelTypeName != null)
                            {
                                score.LevelTypeName = levelTypeName;
                            }
                            break;
                        }
                        k++;
                    }
                    // Ends the settings loop after the first setting with a matching Name, so
                    // later duplicates are ignored.
                    break;
                }
            }

            var finalScores = new List<Score>();
            var temp = checkList;
            scores = es.Scores;
            // Rebuilds the array in the original order, cloning each kept score and skipping
            // listed IDs.
            for (int i = 0; i < scores.Length; i++)
            {
                var s = scores[i];
                if (!temp.Contains(s.ID))
                {
                    var newScore = s.Clone();
                    finalScores.Add(newScore);
                }
            }
            es.Scores = finalScores.ToArray();
        }

        //2、找到因素层级的名称
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetLevelTypeName(ExaminerScore es)
        {
            // Returns the level type name of the first non-objective score, or null when none
            // exists.
            if (es == null || es.Scores == null)
                return null;

            var scores = es.Scores;
            for (int i = 0; i < scores.Length; i++)
            {
                var s = scores[i];
                if (!s.IsObjective)
                {
                    return s.LevelTypeName;
                }
            }
            return null;
        }

        #endregion
    }
}
