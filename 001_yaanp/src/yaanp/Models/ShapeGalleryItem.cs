/*
 * Pairs a name and tooltip with a Telerik RadDiagramItem shape, with no behaviour beyond storage.
 */
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models
{
    public class ShapeGalleryItem
    {
        public string Name { get; set; }
        public string Tooltip { get; set; }
        public RadDiagramItem Shape { get; set; }

        public ShapeGalleryItem()
        {
        }
    }
}
