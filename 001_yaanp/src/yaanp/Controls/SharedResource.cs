namespace Anp
{
    /// <summary>
    /// The shared messages ResultChartCtrl shows (ResultChartCtrl.cs: a null weight list, a result matrix that no
    /// judgement matrix of the expert takes).
    /// </summary>
    internal static class SharedResource
    {
        public static string NullParamHit => "The parameter must not be null.";
        public static string NoCalcResultMatrixFound => "No judgement matrix was found for a calculated result matrix.";
        public static string Warning => "Warning";
    }
}
