namespace yaanp
{
    /// <summary>
    /// The result chart's message texts (ResultChartCtrl.3): they stand in the application resources (the
    /// StrRes dictionaries) under their own names.
    /// </summary>
    public static class SmartSimTr
    {
        public static class Language
        {
            private static string Get(string key) => yaanp.Utilities.CultureOperator.GetString(key)?.ToString();

            public static string DefaultMessageBoxTitleWarning => Get(nameof(DefaultMessageBoxTitleWarning));
            public static string DefaultMessageBoxTitleNotification => Get(nameof(DefaultMessageBoxTitleNotification));
            public static string ResultsChartCtrlNotificationbody => Get(nameof(ResultsChartCtrlNotificationbody));
            public static string ResultsChartCtrlWarningmsgExportFileNotSpecify => Get(nameof(ResultsChartCtrlWarningmsgExportFileNotSpecify));
            public static string ResultsChartCtrlWarningmsgBody11 => Get(nameof(ResultsChartCtrlWarningmsgBody11));
            public static string ResultsChartCtrlWarningmsgBody21 => Get(nameof(ResultsChartCtrlWarningmsgBody21));
            public static string ResultsChartCtrlWarningmsgHeader => Get(nameof(ResultsChartCtrlWarningmsgHeader));
            public static string ResultsChartCtrlWarningmsgBody31 => Get(nameof(ResultsChartCtrlWarningmsgBody31));
        }
    }
}
