namespace Common.Settings
{
    /// <summary>
    /// The names the program's open and save pieces give to the list's own methods (MainViewModel .53, .54,
    /// 002 .27): adding a file moves it to the newest place, removing deletes it, adding no file clears the list.
    /// </summary>
    public partial class RecentFiles
    {
        public void AddFile(string pathname)
        {
            InsertRecentFile(pathname);
        }

        public void Add(string pathname)
        {
            InsertRecentFile(pathname);
        }

        public void AddFileToRecentList(string pathname = null)
        {
            if (pathname == null)
                CleanRecentFileList();
            else
                InsertRecentFile(pathname);
        }

        public void RemoveFile(string pathname)
        {
            DeleteRecentFile(pathname);
        }
    }
}
