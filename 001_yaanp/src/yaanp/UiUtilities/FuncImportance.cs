namespace yaanp.UiUtilities
{
    /// <summary>
    /// Written from its caller (CoVarToTextConverter): the number format handed to AnpLib.Utilities.Fraction when a
    /// value is shown as a fraction (the Fraction constructor's own default, "F4"); declared nowhere in the first commit.
    /// </summary>
    public static class FuncImportance
    {
        public static string NumberListUseAtFraction = "F4";
    }
}
