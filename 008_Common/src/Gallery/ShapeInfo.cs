/*
 * Describes one gallery shape: its names, tooltip, a geometry string with a flag for whether to
 * use it, and image content as an ImageSource and as Base64 text.
 */
using System.Windows.Media;

namespace Common.Gallery
{
    public class ShapeInfo
    {
        public string NameZh { get; set; }
        public string NameEn { get; set; }
        public string Tooltip { get; set; }
        public string Geometry { get; set; }
        public bool UseGeometry { get; set; }
        public ImageSource Content { get; set; }
        public string ContentBase64 { get; set; }

        /// <summary>
        /// All values are stored as passed; Content is not built from contentBase64, nor checked
        /// against it.
        /// </summary>
        public ShapeInfo(string nameZh, string nameEn, string tooltip, string geo, bool useGeometry, string contentBase64, ImageSource content)
        {
            NameZh = nameZh;
            NameEn = nameEn;
            Tooltip = tooltip;
            Geometry = geo;
            UseGeometry = useGeometry;
            Content = content;
            ContentBase64 = contentBase64;
        }
    }
}
