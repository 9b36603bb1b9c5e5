namespace yaanp
{
    /// <summary>
    /// Keys and fixed texts of the AHP survey workbook (MainViewModel.AHP.Pub, SurveyExportXLS). The keys it looks up
    /// in the application resources are the resource keys (StrRes dictionaries); the fonts, the hidden identity texts
    /// of the model and scale type (as the survey import reads them back), and the culture names are written or
    /// compared as they are.
    /// </summary>
    public static class AppResourceStringHeader
    {
        public const string AhpSurveyExcelDefaultTableName = "AhpSurveyExcelDefaultTableName";
        public const string AhpSurveyExcelGenDate = "AhpSurveyExcelGenDate";
        public const string ExcelProjectVersion = "ExcelProjectVersion";
        public const string SurveyDateSentenceEnd = "SurveyDateSentenceEnd";
        public const string AhpSurveyExcelExpertInfoHeader = "AhpSurveyExcelExpertInfoHeader";
        public const string AhpSurveyExcelExpertNameHeader = "AhpSurveyExcelExpertNameHeader";
        public const string FceSurveyExcelThanks = "FceSurveyExcelThanks";
        public const string AhpSurveyExcelTS = "AhpSurveyExcelTS";
        public const string AhpSurveyExcelModelDiagram = "AhpSurveyExcelModelDiagram";
        public const string ExcelNote = "ExcelNote";
        public const string AppResourceExcelInfo024 = "AppResourceExcelInfo024";
        public const string FceSurveyExcelIncludeTable1stColTitle = "FceSurveyExcelIncludeTable1stColTitle";
        public const string ScoreHeader = "ScoreHeader";
        public const string AhpSurveyExcelCommentHeader = "AhpSurveyExcelCommentHeader";
        public const string FceSurveyExcelIncludeTable1stColTitleUt = "FceSurveyExcelIncludeTable1stColTitleUt";
        public const string AhpSurveyExcelExampleNameHeader = "AhpSurveyExcelExampleNameHeader";
        public const string AhpSurveyExcelStoredValueHeader = "AhpSurveyExcelStoredValueHeader";
        public const string AhpSurveyExcelHelpText = "AhpSurveyExcelHelpText";
        public const string AhpSurveyExcelHelpLink = "AhpSurveyExcelHelpLink";
        public const string AhpSurveyExcelTitleContent = "AhpSurveyExcelTitleContent";
        public const string RemindersCanvassingFilling = "RemindersCanvassingFilling";
        public const string SurveyData30 = "SurveyData30";
        public const string AppResource102 = "AppResource102";

        public const string ExcelFontNameLight = "Microsoft YaHei Light";
        public const string ExcelFontNameThin = "Microsoft YaHei";
        public const string ExcelFontNameMathematicalType = "Cambria Math";

        // the model type as the survey import reads it back (MainViewModel.20: 1 the hierarchy, 2 the control layer with
        // its networks, 3 the network alone, 4 BOCR)
        public const string FceSurveyExcelRowHideIdentityMt1 = "1";
        public const string FceSurveyExcelRowHideIdentityMt2 = "3";
        public const string FceSurveyExcelRowHideIdentityMt3 = "2";
        public const string FceSurveyExcelRowHideIdentityMt4 = "4";
        // the 1-9 scale as the survey import's version check compares it (MainViewModel.5: the ID_SCALE_TYPE_STRING1 text)
        public static string FceSurveyExcelRowHideIdentitySt => System.Windows.Application.Current.Resources["ID_SCALE_TYPE_STRING1"].ToString();
        public const string FceSurveyExcelRowHideIdentitySt1To2 = "St1To2";
        public const string FceSurveyExcelRowHideIdentitySt1To3 = "St1To3";
        public const string FceSurveyExcelRowHideIdentitySt1To5 = "St1To5";

        public const string SimplifiedChineseCultureName = "ZH-CN";
        public const string TraditionalChineseCultureName = "ZH-TW";
    }
}
