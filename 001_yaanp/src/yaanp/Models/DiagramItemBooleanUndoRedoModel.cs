/*
 * Holds one diagram item together with a new and an old boolean value, all settable after
 * construction.
 */
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models {
	public class DiagramItemBooleanUndoRedoModel {

		public RadDiagramItem Shape { get; set; }
		public bool NewValue { get; set; }
		public bool OldValue { get; set; }

		/// <summary>
		/// The new value comes before the old one in the argument order.
		/// </summary>
		public DiagramItemBooleanUndoRedoModel(RadDiagramItem shape, bool newValue, bool oldValue) {

			this.Shape = shape;
			this.NewValue = newValue;
			this.OldValue = oldValue;
		}
	}
}
