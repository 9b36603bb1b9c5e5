namespace yaanp
{
    /// <summary>
    /// The keys and names MainViewModel.2 reads as Strings.X (new-model hover texts, BOCR templates, the calculation
    /// check's messages), declared nowhere; written from the callers. The TextBlock keys name the hover texts in
    /// MainView's resources, the other Text keys name the program's string resources (TextMatrixMessageInformation is the text itself, put before the count), the cultures are the two the
    /// program's string resources serve, and the templates are model files in the program's example folder.
    /// </summary>
    public static class Strings
    {
        public const string TextBlockNewModelHirarchyComment = "TextBlockNewModelHirarchyComment";
        public const string TextBlockNewModelFullNetworkOfSps = "TextBlockNewModelFullNetworkOfSps";
        public const string TextBlockNewModelBocrAnp = "TextBlockNewModelBocrAnp";
        public const string TextBlockNewModelFull = "TextBlockNewModelFull";

        public const string BocrTemplateCulture1 = "zh-CN";
        public const string BocrTemplateCulture2 = "en-US";
        public const string BocrTemplateCulture3 = "en";
        public static string BocrTemplate1 => Const.ExamplesFolder + "BOCR.zh-CN" + Const.BocrFileExtName;
        public static string BocrTemplate2 => Const.ExamplesFolder + "BOCR.en-US" + Const.BocrFileExtName;
        public static string BocrTemplate3 => BocrTemplate2;

        public const string TextMatrixMessageInformation = " - matrix messages: ";
        public const string TextCannotCalcPlzCheckMatrixData = "TextCannotCalcPlzCheckMatrixData";
        public const string TextFatalError = "TextFatalError";
        public const string TextLabelDesk = "TextLabelDesk";
    }
}
