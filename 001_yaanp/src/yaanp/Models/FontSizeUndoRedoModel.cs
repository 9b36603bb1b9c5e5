/*
 * Holds one diagram item with a new and an old font size as doubles.
 */
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models {
	public class FontSizeUndoRedoModel {

		public RadDiagramItem Shape { get; set; }
		public double NewFontSize { get; set; }
		public double OldFontSize { get; set; }

		/// <summary>
		/// Sizes are stored as given, without any range check.
		/// </summary>
		public FontSizeUndoRedoModel(RadDiagramItem shape, double newSize, double oldSize) {

			this.Shape = shape;
			this.NewFontSize = newSize;
			this.OldFontSize = oldSize;
		}
	}
}
