/*
 * Holds one diagram item with a new and an old font family. FontFamily is a class, so the caller's
 * instances are stored by reference.
 */
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models {
	public class FontFamilyUndoRedoModel {

		public RadDiagramItem Shape { get; set; }
		public System.Windows.Media.FontFamily NewFontFamily { get; set; }
		public System.Windows.Media.FontFamily OldFontFamily { get; set; }

		/// <summary>
		/// The new font comes before the old one in the argument order.
		/// </summary>
		public FontFamilyUndoRedoModel(RadDiagramItem shape, System.Windows.Media.FontFamily newFont, System.Windows.Media.FontFamily oldFont) {

			this.Shape = shape;
			this.NewFontFamily = newFont;
			this.OldFontFamily = oldFont;
		}
	}
}
