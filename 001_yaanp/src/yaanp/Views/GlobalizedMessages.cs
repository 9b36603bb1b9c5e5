namespace yaanp.Views
{
    /// <summary>
    /// Keys of the main window's messages in the application's string resources (StrRes.*.xaml),
    /// and the clipboard format name of copied diagram items.
    /// </summary>
    public static class GlobalizedMessages
    {
        public const string Diagram = "Diagram";
        public const string SelectFirstUserGallery = "SelectFirstUserGallery";
        public const string TextToolUnavailable = "TextToolUnavailable";
        public const string FailedToCopiedToClipboard = "FailedToCopiedToClipboard";
        public const string FailedToRetrivedFromClipboard = "FailedToRetrivedFromClipboard";
        public const string JsonClassName = "YaanpDiagramItems";
    }

    /// <summary>
    /// Keys under which the main window stores extra shape data when a diagram is serialized.
    /// </summary>
    public static class XmlConstants
    {
        public const string ShapeType = "ShapeType";
        public const string ShapeGeometry = "ShapeGeometry";
        public const string SharedGallery = "SharedGallery";
    }
}
