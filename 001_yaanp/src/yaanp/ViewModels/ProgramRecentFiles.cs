using Common.Settings;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The program's recent-file list (Const.RecentFileListFile), as MainViewModel.85 makes it with no path.
    /// </summary>
    public class ProgramRecentFiles : RecentFiles
    {
        public ProgramRecentFiles() : base(Const.RecentFileListFile)
        {
        }
    }
}
