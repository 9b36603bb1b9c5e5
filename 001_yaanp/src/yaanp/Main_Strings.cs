namespace yaanp
{
    /// <summary>
    /// The texts of the FCE full-data report and its export (002 MainViewModel.12): the alert after an export,
    /// the notice that replaces a sheet too long to show, the export error and the busy text; the texts stand in Properties/Resources.resx beside the program's other strings.
    /// </summary>
    internal static class Main_Strings
    {
        private static string Get(string key) => Properties.Resources.ResourceManager.GetString(key);

        internal static string XlsxWriterMaxSheet_Part1 => Get(nameof(XlsxWriterMaxSheet_Part1));
        internal static string XlsxWriterMaxSheet_Part2 => Get(nameof(XlsxWriterMaxSheet_Part2));
        internal static string OnlyShowRows_Part1 => Get(nameof(OnlyShowRows_Part1));
        internal static string OnlyShowRows_Part2 => Get(nameof(OnlyShowRows_Part2));
        internal static string FullDataSavedTo => Get(nameof(FullDataSavedTo));
        internal static string ProcessFail => Get(nameof(ProcessFail));
        internal static string ErrorGenFullSheet => Get(nameof(ErrorGenFullSheet));
        internal static string ProcessingData => Get(nameof(ProcessingData));
    }
}
