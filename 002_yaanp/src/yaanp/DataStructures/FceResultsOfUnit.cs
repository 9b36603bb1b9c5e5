/*
 * Pairs a unit name with the FCEResult list passed to the constructor, kept as a public field.
 */
using System.Collections.Generic;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.DataStructures
{
    public class FceResultsOfUnit
    {
        public string Name { get; set; }

        public List<FCEResult> Results;

        public FceResultsOfUnit(string name, List<FCEResult> results)
        {
            Name = name;
            Results = results;
        }
    }
}
