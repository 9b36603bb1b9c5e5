namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Used by WindowSensitiveAnalysis.13.xaml.cs (the vertical report export): the kinds of
    /// report file, numbered as the export handlers pass them (1 spreadsheet, 2 PDF, 3 CSV, 4 text; see
    /// WindowSensitiveAnalysis.11 and MainViewModel.15's ExportExcel/ExportPdf/ExportCsv/ExportTxt).
    /// </summary>
    internal static class Structs
    {
        internal enum EnumReportFileType
        {
            EXCEL = 1,
            PDF = 2,
            CSV = 3,
            TEXT = 4
        }
    }
}
