namespace yaanp.XlsxHelper
{
    /// <summary>
    /// The font family name the result sheets use for titles and green figures (Styles).
    /// </summary>
    public static class CommonSharp
    {
        public static string FontSourceHanSansSC = "Source Han Sans SC";
    }
}
