/*
 * Describes one fuzzy evaluation survey criterion: its name, prompt, whether its data is
 * objective, a level type index, the available level groups and its weight.
 */
#region using

using System.Collections.Generic;

#endregion

namespace yaanp.DataStructures
{
    public class CriterionOfFceSurvey
    {
        public string Name { get; set; }
        public string Prompt { get; set; }
        public bool IsObjective { get; set; } // 是否指标数据为客观数据
        public int LevelTypeIndexOfInLevelList { get; set; } // 指标采用的等级类型
        public List<AFceLevel> FceLevelsList { get; set; }
        public double Weight { get; set; } // 指标权重

        public CriterionOfFceSurvey(string name, string prompt, bool objective, int levelTypeIndex, List<AFceLevel> fceLevelsList, double weight)
        {
            Name = name;
            Prompt = prompt;
            IsObjective = objective;
            LevelTypeIndexOfInLevelList = levelTypeIndex;
            // Keeps the caller's list reference rather than a copy.
            FceLevelsList = fceLevelsList;
            Weight = weight;
        }
    }
}
