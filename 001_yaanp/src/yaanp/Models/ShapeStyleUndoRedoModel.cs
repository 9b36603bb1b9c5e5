using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models
{
    /// <summary>
    /// Records one fill and border change on a diagram item so it can be undone and redone.
    /// </summary>
    public class ShapeStyleUndoRedoModel
    {
        /// <summary>
        /// Selected Item that user want to change style of it.
        /// </summary>
        public RadDiagramItem Shape { get; set; }
        /// <summary>
        /// New Fill Brush that inserted by user.
        /// </summary>
        public System.Windows.Media.Brush NewFillBrush { get; set; }
        /// <summary>
        /// New Border Brush that inserted by user.
        /// </summary>
        public System.Windows.Media.Brush NewBorderBrush { get; set; }
        /// <summary>
        /// Old Fill Brush that inserted by user.
        /// </summary>
        public System.Windows.Media.Brush OldFillBrush { get; set; }
        /// <summary>
        /// Old Border Brush that inserted by user.
        /// </summary>
        public System.Windows.Media.Brush OldBorderBrush { get; set; }
        /// <summary>
        /// Shape style undo redo model constructor
        /// </summary>       
        /// <param name="shape">Shape</param>
        /// <param name="fillBrush">New Fill Brush</param>
        /// <param name="borderBrush">New Border Brush</param>
        public ShapeStyleUndoRedoModel(RadDiagramItem shape, System.Windows.Media.Brush fillBrush,
            System.Windows.Media.Brush borderBrush)
        {
            // The previous brushes are not captured here, so OldFillBrush and OldBorderBrush stay
            // null until they are set before the change.
            Shape = shape;
            NewFillBrush = fillBrush;
            NewBorderBrush = borderBrush;
        }
    }
}
