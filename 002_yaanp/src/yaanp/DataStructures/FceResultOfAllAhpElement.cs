/*
 * Pairs a name with a list of EvaScore values; Scores is a public field holding the list passed
 * in.
 */
using System.Collections.Generic;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.DataStructures
{
    public class FceResultOfAllAhpElement
    {
        public string Name { get; set; }

        public List<EvaScore> Scores;

        public FceResultOfAllAhpElement(string name, List<EvaScore> scores)
        {
            Name = name;
            Scores = scores;
        }
    }
}
