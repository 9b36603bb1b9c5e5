/*
 * Collects named scores for one testee: the list starts empty, and AddValue wraps each name and
 * value in a pair and appends it.
 */
#region using

using System.Collections.Generic;

#endregion

namespace yaanp.DataStructures
{
    // 被评价对象的指标值  
    public class CriterionValueOfTestee
    {
        public string TesteeName { get; set; }
        public List<TextDoublePair> Scores { get; set; }

        public CriterionValueOfTestee(string testeeName)
        {
            TesteeName = testeeName;
            Scores = new List<TextDoublePair>();
        }

        public void AddValue(string name, double val)
        {
            // Names are not checked for duplicates.
            var scr = new TextDoublePair(name, val);
            Scores.Add(scr);
        }
    }
}
