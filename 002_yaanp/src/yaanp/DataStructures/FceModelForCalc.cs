/*
 * Couples an FCEModel from the FuzzyComprehensiveEvaluation library with a total weight, both
 * stored as given by the constructor.
 */
using FuzzyComprehensiveEvaluation;

namespace yaanp.DataStructures
{
    public class FceModelForCalc
    {
        public double TotalWeight { get; set; }
        public FuzzyComprehensiveEvaluation.Model.FCEModel Models { get; set; }

        public FceModelForCalc(double totalWeight, FuzzyComprehensiveEvaluation.Model.FCEModel models)
        {
            Models = models;
            TotalWeight = totalWeight;
        }
    }



}
