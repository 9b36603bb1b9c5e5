namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Keys of the strings WindowSensitiveAnalysis.11 reads from the application's string resources (StrRes.*.xaml).
    /// </summary>
    internal static class UiStrings
    {
        public const string STR_MSGBOX_ERROR = "STR_MSGBOX_ERROR";
        public const string STR_MSGBOX_TITLE_ERROR = "STR_MSGBOX_TITLE_ERROR";
        public const string STR_MSGBOX_TITLE_INTERACT = "STR_MSGBOX_TITLE_INTERACT";
        public const string STR_HORIZAL_SENSITIVE_ANALYSIS_TABLE_NAME = "STR_HORIZAL_SENSITIVE_ANALYSIS_TABLE_NAME";
        public const string STR_EXPORT_REPORT_TITLE = "STR_EXPORT_REPORT_TITLE";
        public const string STR_HSA_EXPORT_ABOUT_1 = "STR_HSA_EXPORT_ABOUT_1";
        public const string STR_HSA_EXPORT_ABOUT_2 = "STR_HSA_EXPORT_ABOUT_2";
        public const string TXT_NODE = "TXT_NODE";
        public const string TXT_VARIATION = "TXT_VARIATION";
        public const string TXT_RANGE = "TXT_RANGE";
        public const string TXT_DIRECTION = "TXT_DIRECTION";
        public const string TXT_REPORT_SUCCESS = "TXT_REPORT_SUCCESS";
        public const string TXT_EXPORT_ERROR_2 = "TXT_EXPORT_ERROR_2";
        public const string TXT_EXPORT_ERROR_3 = "TXT_EXPORT_ERROR_3";
    }
}
