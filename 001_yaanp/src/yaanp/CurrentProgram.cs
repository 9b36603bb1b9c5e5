namespace yaanp
{
    /// <summary>
    /// The program's files as 002 MainViewModel.27 names them: the recent-file list (Const.RecentFileListFile).
    /// </summary>
    public static class CurrentProgram
    {
        public static string RecentFilesPath => Const.RecentFileListFile;
    }
}
