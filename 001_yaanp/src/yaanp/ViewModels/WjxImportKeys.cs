namespace yaanp
{
    /// <summary>
    /// Keys of the application resources (StrRes) that the Wjx survey import and copy of
    /// MainViewModel.32 show; each key is its own name.
    /// </summary>
    public static class RebaseResourses
    {
        public const string ElementStrOfImportInterupted = "ElementStrOfImportInterupted";
        public const string ElementStrOfImportWjxCaption = "ElementStrOfImportWjxCaption";
        public const string ElementStrOfImportWjxExpertNumber = "ElementStrOfImportWjxExpertNumber";
        public const string ElementStrOfImportWjxExpertUnit = "ElementStrOfImportWjxExpertUnit";
        public const string ElementStrOfTitleImportInterupted = "ElementStrOfTitleImportInterupted";
        public const string ElementStrOfWorkerReadWjxProgres = "ElementStrOfWorkerReadWjxProgres";
        public const string ExpertNumberInModel = "ExpertNumberInModel";
        public const string WjxCopyToClipboardErr = "WjxCopyToClipboardErr";
        public const string WjxCopyToClipboardOk = "WjxCopyToClipboardOk";
        public const string WjxCopyToClipboardTitle = "WjxCopyToClipboardTitle";
    }

    /// <summary>
    /// The path of a survey item: control criterion, cluster and element names joined as
    /// "1.最佳的企业战略/1.1.竞争能力" (MainViewModel.32 GetElementsNameFromModel).
    /// </summary>
    public static class ItemPath
    {
        public const string Sepertor = "/";
    }
}
