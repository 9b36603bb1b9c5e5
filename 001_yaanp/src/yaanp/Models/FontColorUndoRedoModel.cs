/*
 * Holds one diagram item with a new and an old font color. Color is a struct, so each property
 * keeps its own copy.
 */
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models {
	public class FontColorUndoRedoModel {

		public RadDiagramItem Shape { get; set; }
		public System.Windows.Media.Color NewColor { get; set; }
		public System.Windows.Media.Color OldColor { get; set; }

		/// <summary>
		/// The new color comes before the old one in the argument order.
		/// </summary>
		public FontColorUndoRedoModel(RadDiagramItem shape, System.Windows.Media.Color newColor, System.Windows.Media.Color oldColor) {

			this.Shape = shape;
			this.NewColor = newColor;
			this.OldColor = oldColor;
		}
	}
}
