namespace yaanp
{
    /// <summary>
    /// The keys of the export texts in the application resources (ResultChartCtrl: the report export's
    /// progress, end and error messages).
    /// </summary>
    public static class StringResources
    {
        public const string ID_GeneratingReportInfo = "GeneratingReportInfo";
        public const string ID_ExportResultSuccessfullyTitle = "ExportResultSuccessfullyTitle";
        public const string ID_ExportResultSuccessfullyInfo = "ExportResultSuccessfullyInfo";
        public const string ID_SpreadsheetStreamingCentreText = "SpreadsheetStreamingCentreText";
        public const string ID_RowsText = "RowsText";
        public const string ID_DoingWriteReportToTsOrCsvFile = "DoingWriteReportToTsOrCsvFile";
        public const string ID_ExportResultErrorTitle = "ExportResultErrorTitle";
        public const string ID_ExportResultErrorInfo = "ExportResultErrorInfo";
    }
}
