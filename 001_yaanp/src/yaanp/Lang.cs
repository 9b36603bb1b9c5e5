namespace yaanp
{
    /// <summary>
    /// The messages of the survey workbook's checks (MainViewModel.20: GetVersionFromAhpXlsFiles,
    /// GetModelTypeFromAhpXlsFiles, ImportSurvey) as Lang.Message.X; each gives the text its name says.
    /// </summary>
    public static class Lang
    {
        public static class Message
        {
            public static string SeeFile => "File";
            public static string ErrorInvalidSurveyFile => "The file is not a survey workbook.";
            public static string ErrorCellIsNotFound => "A cell of the survey header is missing.";
            public static string ErrorVersionHeaderNameNotMatched => "The version header does not match.";
            public static string ErrorTypeHeaderNameNotMatched => "The type header does not match.";
            public static string ErrorDifferentSurveyVersion => "The workbook comes from another version of the survey.";
            public static string ErrorUnexpectedFileFormat => "The file format is not the expected one.";
            public static string SurveyFileFilter => "Survey workbook (*.xls)|*.xls";
        }
    }

    /// <summary>
    /// The header that the survey workbook carries in its first hidden row (MainViewModel.20 compares it; the export,
    /// MainViewModel.AHP.Pub, writes Const.AnpSurveyHeader there, the one header the workbook has).
    /// </summary>
    public static class SystemConstants
    {
        public static string SurveyHeaderVersion => Const.AnpSurveyHeader;
        public static string SurveyHeaderType => Const.AnpSurveyHeader;
    }
}
