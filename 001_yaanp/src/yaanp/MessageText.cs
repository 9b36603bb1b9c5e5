namespace yaanp
{
    /// <summary>
    /// The messages of the survey workbook's import (MainViewModel.21, ImportAhpXls and ImportExpertsDatasFromAnpXls) as
    /// MessageText.X. The ones the import looks up in the application resources are the keys of
    /// the program's string resources (StrRes); the others are the text itself.
    /// </summary>
    public static class MessageText
    {
        public const string InvalidSelectedFile = "InvalidSelectedFile";
        public const string ModelModifiedMsg = "ModelModifiedMsg";
        public const string SaveModifiedModelBeforeImport = "SaveModifiedModelBeforeImport";
        public const string WarningMessageBoxCaption = "WarningTitle";
        public const string ErrorMessageBoxCaption = "ErrorTitle";
        public const string ImportedModelCheckFailed = "ImportedModelCheckFailed";
        public const string ModelAlreadyExistedInDbIsSureToImport = "ModelAlreadyExistedInDbIsSureToImport";
        public const string SaveAsDbBeforeImportQuestion = "SaveAsDbBeforeImportQuestion";
        public const string WillImportAnpXldMsgWhenExpertNumExceed = "WillImportAnpXldMsgWhenExpertNumExceed";
        public const string ExpertNumExceedMsgSuffix = "ExpertNumExceedMsgSuffix";

        public const string MessageSeparator = "\n";
        public const string SaveAsDbBeforeImportAnpOrException = "The model could not be saved before the import: ";
        public const string InvalidAnpSurveyXls = "The survey workbook holds no valid model.";
        public const string ImportExcelExceptionDetail = "The survey workbook could not be imported: ";
    }
}
