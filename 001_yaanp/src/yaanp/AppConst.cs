namespace yaanp
{
    /// <summary>
    /// The status key MainViewModel.53 hands to MainModel.PurgeReatingScales after a file is opened.
    /// </summary>
    public static class AppConst
    {
        public const string DefaultObjectName = "InfoOpened";
    }
}
