using System.Windows.Media;

namespace yaanp
{
    /// <summary>
    /// The overlay brushes of the result chart's matrix grid (ResultChartCtrl.9): a plain cell, a
    /// highlighted cell and a cell in error.
    /// </summary>
    public static class ColorRules
    {
        public static Brush NormalCell() => Brushes.White;

        public static Brush HighlightCell() => Brushes.LightYellow;

        public static Brush ErrorCell() => Brushes.MistyRose;
    }
}
