namespace yaanp
{
    /// <summary>
    /// A text of the current UI culture by its key, as the survey workbook reads it: the application resources
    /// (CultureOperator.GetString).
    /// </summary>
    public static class AppHelper
    {
        public static string AppResourceString(string key)
        {
            return Utilities.CultureOperator.GetString(key)?.ToString();
        }
    }
}
