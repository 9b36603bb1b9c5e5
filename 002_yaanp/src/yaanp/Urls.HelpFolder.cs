namespace yaanp
{
    /// <summary>
    /// The help folder MainViewModel.4's help buttons add to the program's folder.
    /// </summary>
    public partial class Urls
    {
        public static string HelpFolderUri = @"Help\";
    }
}
