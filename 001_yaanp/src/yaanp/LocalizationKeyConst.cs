namespace Common
{
    /// <summary>
    /// The keys of the texts that MainViewModel.54 shows (AppViewModel.Instance.LanguageProvider[key]); each names a
    /// string of the program's string resources (StrRes).
    /// </summary>
    public static class LocalizationKeyConst
    {
        public const string KeyAlertTitle = "AlertTitle";
        public const string KeyCurrentDocumentName = "CStatusDocumentName";
        public const string KeyErrorTitle = "ErrorTitle";
        public const string KeyInfoTitle = "InfoTitle";
        public const string KeyInvalidDocument = "InvalidDocument";
        public const string KeyNetwrokSaveError = "NetwrokSaveError";
        public const string KeyNetwrokSaveErrorDetail = "NetwrokSaveErrorDetail";
        public const string KeyNoDataToSave = "NoDataToSave";
        public const string KeySaveChangesLater = "SaveChangesLater";
        public const string KeySelectDocumentNameToOpen = "SelectDocumentNameToOpen";
        public const string KeySelectDocumentNameToSave = "SelectDocumentNameToSave";
        public const string KeyWarningTitle = "WarningTitle";
    }
}
