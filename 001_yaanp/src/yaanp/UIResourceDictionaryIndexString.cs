namespace yaanp
{
    /// <summary>
    /// Texts the model check (MainViewModel.75) puts into the message pane and its header, with the text
    /// each key's name says.
    /// </summary>
    public static class UIResourceDictionaryIndexString
    {
        public const string Space = " ";
        public const string Model_InputModel_ModelParseErrorNotionProcessError = "模型解析错误：记号处理错误";
        public const string Model_InputModel_ModelParseErrorInternalError = "模型解析错误：内部错误";
    }
}
