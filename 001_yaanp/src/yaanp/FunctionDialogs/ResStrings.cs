namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The messages the horizontal sensitivity analysis (WindowSensitiveAnalysis.10) gives when it can't run
    /// (their texts are in its comments).
    /// </summary>
    internal static class ResStrings
    {
        public static string Res_ResultReport => "The data of the compared element are not valid; the calculation can't be made.";
        public static string Res_ResultReport2 => "The compared element does not fit the model.";
        public static string Res_ResultReport4 => "The selected element took no part in the ANP calculation.";
        public static string Res_ResultReport5 => "No calculation result was found for the element's network.";
    }

    /// <summary>
    /// The message WindowSensitiveAnalysis.3 throws when the weights can't be calculated.
    /// </summary>
    internal static class UiResource
    {
        public static string WeightCalcError => "The weights could not be calculated.";
    }
}
