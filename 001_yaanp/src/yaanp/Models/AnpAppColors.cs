using System.Windows.Media;

namespace yaanp.Models
{
    /// <summary>
    /// The overlay brushes of the matrix-check report's grids (dorsarix WindowMatrixCheck.2): labels and the
    /// lower triangle, judgements the check left as they were, and judgements it filled in.
    /// </summary>
    public static class AnpAppColors
    {
        public static readonly Brush MatrixOptimalDirectionChangeOneBrush = Frozen(Color.FromArgb(0x30, 0x80, 0x80, 0x80));
        public static readonly Brush MatrixStructureUseAcceptableBrush = Frozen(Color.FromArgb(0x30, 0x00, 0xA0, 0x00));
        public static readonly Brush MatrixStructureNeedAdjustBrush = Frozen(Color.FromArgb(0x40, 0xFF, 0x8C, 0x00));

        private static Brush Frozen(Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
