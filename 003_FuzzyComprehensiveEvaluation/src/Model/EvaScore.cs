/*
 * Holds a shape identifier together with the numeric score it was given.
 */
namespace FuzzyComprehensiveEvaluation.Model;

public class EvaScore
{
    public string ShapeID { get; set; }

    public double Score { get; set; }

    public EvaScore(string id, double score)
    {
        ShapeID = id;
        Score = score;
    }
}
