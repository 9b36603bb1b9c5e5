namespace yaanp.Models
{
    public partial class ShapeOfGallery
    {
        /// <summary>
        /// The entry's shape type, e.g. "std:Shape" (MainView.5 RadTreeViewItem_OnClick).
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Path of the entry's shape image (MainView.5 RadTreeViewItem_OnClick).
        /// </summary>
        public string Path { get; set; }
    }
}
