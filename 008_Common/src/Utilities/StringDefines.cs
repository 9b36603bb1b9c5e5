namespace Common.Utilities
{
    /// <summary>
    /// Shared text formats. StringFormat shows a value typed into a direct-input item (yaanp
    /// DirectInputItemCtrl) with up to four decimals; the control reads the shown text back with
    /// Convert.ToDouble, so the format stays culture-aware and plain.
    /// </summary>
    public static class StringDefines
    {
        public const string StringFormat = "0.####";
    }
}
