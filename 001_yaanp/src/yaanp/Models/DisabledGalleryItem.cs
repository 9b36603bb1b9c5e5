/*
 * Stores a user-gallery flag plus NameZh and NameEn strings, with no logic.
 */
namespace yaanp.Models
{
    public class DisabledGalleryItem
    {
        public bool IsUserGallery { get; set; }
        public string NameZh { get; set; }
        public string NameEn { get; set; }

        public DisabledGalleryItem()
        {
        }
    }
}
