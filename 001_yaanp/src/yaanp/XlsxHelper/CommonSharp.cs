namespace yaanp.XlsxHelper
{
    /// <summary>
    /// Written from its callers (Styles): the font family name the result sheets use for titles and
    /// green figures; declared nowhere in the first commit.
    /// </summary>
    public static class CommonSharp
    {
        public static string FontSourceHanSansSC = "Source Han Sans SC";
    }
}
