namespace yaanp.Properties
{
    /// <summary>
    /// A text of the string resources by its key, as the matrix-check report reads its messages
    /// (WindowMatrixCheck.2: "CanNotAdjust", "Hint").
    /// </summary>
    public static class ResourcesHelper
    {
        public static string GetString(string key)
        {
            return yaanp.Utilities.CultureOperator.GetString(key) as string;
        }
    }
}
