using Telerik.Windows.Controls;

namespace yaanp.Models
{
    /// <summary>
    /// Records one shape move so it can be undone by restoring OldX/OldY and redone by applying
    /// NewX/NewY.
    /// </summary>
    public class ShapeSeparationUndoRedoModel
    {
        /// <summary>
        /// which shape is going to moved
        /// </summary>
        public RadDiagramShape Shape { get; set; }
        /// <summary>
        /// new X of shape
        /// </summary>
        public double NewX { get; set; }
        /// <summary>
        /// new Y of shape
        /// </summary>
        public double NewY { get; set; }
        /// <summary>
        /// this property will set during operation
        /// </summary>
        public double OldX { get; set; }
        /// <summary>
        /// this property will set during operation
        /// </summary>
        public double OldY { get; set; }

        /// <summary>
        /// constructor for ShapeSeparationUndoRedoModel
        /// </summary>
        /// <param name="shape">shape that will move</param>
        /// <param name="newX">new X coordinate of shape</param>
        /// <param name="newY">new Y coordinate of shape</param>
        public ShapeSeparationUndoRedoModel(RadDiagramShape shape, double newX, double newY)
        {
            // The old position is not taken here, so OldX and OldY stay 0 until they are set
            // before the move is applied.
            Shape = shape;
            NewX = newX;
            NewY = newY;
        }
    }
}
