/*
 * Holds the statistics for one pair of elements in one matrix: the matrix and element ids, the
 * display texts, a count, an inverse flag, the max difference, two averages, the standard
 * deviation, the coefficient of variation and per-expert values. Each property reads and writes
 * its backing field with no checks. A new instance has null strings and ExpertsData, zero numbers
 * and false.
 */
using System.Collections.Generic;
using Common.DataStruct;

namespace yaanp.DataStructures
{
  public class GropuDataAnalysisResult
  {
    private string _id;
    private string _matrixElement1Id;
    private string _matrixElement2Id;
    private string _matrixUpText;
    private string _matrixVsText;
    private int _na;
    private bool _isInverse;
    private double _maxDiff;
    private double _avg;
    private double _avg1;
    private double _std;
    private double _coefV;
    private IEnumerable<StringDoublePair> _expertsData;

    public string MatrixId {
      get => _id;
      set => _id = value;
    }

    public string MatrixElement1Id {
      get => _matrixElement1Id;
      set => _matrixElement1Id = value;
    }

    public string MatrixElement2Id {
      get => _matrixElement2Id;
      set => _matrixElement2Id = value;
    }

    public string MatrixUpperElementText {
      get => _matrixUpText;
      set => _matrixUpText = value;
    }

    public string MatrixElementVersusText {
      get => _matrixVsText;
      set => _matrixVsText = value;
    }

    public int NaCount {
      get => _na;
      set => _na = value;
    }

    public bool IsInverse {
      get => _isInverse;
      set => _isInverse = value;
    }

    public double MaxDiff {
      get => _maxDiff;
      set => _maxDiff = value;
    }

    public double Average {
      get => _avg;
      set => _avg = value;
    }

    public double AverageNumeric {
      get => _avg1;
      set => _avg1 = value;
    }

    /// <summary>
    /// Built on each read from the two averages, so it always matches them; for example Average 3
    /// and AverageNumeric 2.5 give "3(2.5)", with numbers formatted for the current culture.
    /// </summary>
    public string AvgString => $"{Average}({AverageNumeric})";

    public double Std {
      get => _std;
      set => _std = value;
    }

    public double CoefficientOfVariation {
      get => _coefV;
      set => _coefV = value;
    }

    public IEnumerable<StringDoublePair> ExpertsData {
      get => _expertsData;
      // The setter keeps the reference it is given, so later changes to a mutable source
      // collection show through here.
      set => _expertsData = value;
    }

    public GropuDataAnalysisResult()
    {
    }
  }
}
