namespace yaanp.ViewModels
{
    /// <summary>
    /// Used by MainViewModel.59 UserManual and LicenseTransferHelp: where the program's documents
    /// are. The language suffix and the extension are added by PdfHelpWndHelper, as for the other help files.
    /// </summary>
    internal static class YaanpFileHelper
    {
        public static string CurrentLanguagePath(string fileName)
        {
            return Const.DocumentsFolderPath + fileName;
        }
    }

    /// <summary>
    /// The name of the user guide among the documents (MainViewModel.59).
    /// </summary>
    internal static class Helper
    {
        public static string PATH_TO_USER_GUIDE => Urls.HelpFilenameDefault;
    }
}
