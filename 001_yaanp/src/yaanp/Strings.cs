namespace yaanp
{
    /// <summary>
    /// The keys and names MainViewModel.2 reads as Strings.X (new-model hover texts, BOCR templates, the calculation
    /// check's messages). The TextBlock keys name the hover texts in
    /// MainView's resources, the other Text keys name the program's string resources (TextMatrixMessageInformation is the text itself, put before the count), the cultures are
    /// those of the three BOCR template model files that Const names (simplified Chinese, English, traditional Chinese).
    /// </summary>
    public static class Strings
    {
        public const string TextBlockNewModelHirarchyComment = "TextBlockNewModelHirarchyComment";
        public const string TextBlockNewModelFullNetworkOfSps = "TextBlockNewModelFullNetworkOfSps";
        public const string TextBlockNewModelBocrAnp = "TextBlockNewModelBocrAnp";
        public const string TextBlockNewModelFull = "TextBlockNewModelFull";

        public const string BocrTemplateCulture1 = "zh-CN";
        public const string BocrTemplateCulture2 = "en-US";
        public const string BocrTemplateCulture3 = "zh-HK";
        public static string BocrTemplate1 => Const.BocrZhcnFilePathname;
        public static string BocrTemplate2 => Const.BocrEnFilePathname;
        public static string BocrTemplate3 => Const.BocrZhhkFilePathname;

        public const string TextMatrixMessageInformation = " - matrix messages: ";
        public const string TextCannotCalcPlzCheckMatrixData = "TextCannotCalcPlzCheckMatrixData";
        public const string TextFatalError = "TextFatalError";
        public const string TextLabelDesk = "TextLabelDesk";
    }
}
