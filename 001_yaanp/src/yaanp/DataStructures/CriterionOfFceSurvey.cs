/*
 * Bundles one survey criterion: name, prompt, whether it is objective, a level type index, its
 * AFceLevel list and a weight, all set by the constructor and left writable.
 */
using System.Collections.Generic;

namespace yaanp.DataStructures
{
    public class CriterionOfFceSurvey
    {
        public string Name { get; set; }
        public string Prompt { get; set; }
        public bool IsObjective { get; set; }
        /// <summary>
        /// Stored unchecked, so any range check is left to callers.
        /// </summary>
        public int LevelTypeIndexOfInLevelList { get; set; }
        public List<AFceLevel> FceLevelsList { get; set; }
        public double Weight { get; set; }

        public CriterionOfFceSurvey(string name, string prompt, bool objective, int levelTypeIndex,
            List<AFceLevel> fceLevelsList, double weight)
        {
            Name = name;
            Prompt = prompt;
            IsObjective = objective;
            LevelTypeIndexOfInLevelList = levelTypeIndex;
            FceLevelsList = fceLevelsList;
            Weight = weight;
        }
    }
}
