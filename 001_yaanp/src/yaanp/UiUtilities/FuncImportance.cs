namespace yaanp.UiUtilities
{
    /// <summary>
    /// The number format CoVarToTextConverter hands to AnpLib.Utilities.Fraction when a value is shown as a fraction
    /// (the Fraction constructor's own default, "F4").
    /// </summary>
    public static class FuncImportance
    {
        public static string NumberListUseAtFraction = "F4";
    }
}
