using System.Collections.Generic;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The order MainViewModel.66's ResetSortIndex renumbers shapes in: items keep the order of their present sort index (ZIndex), so that
    /// 1, 5, 9 becomes 1, 2, 3.
    /// </summary>
    public class LineShapeSortIndexComparer : IComparer<RadDiagramItem>
    {
        public static LineShapeSortIndexComparer Default { get; } = new LineShapeSortIndexComparer();

        public int Compare(RadDiagramItem x, RadDiagramItem y)
        {
            return x.ZIndex.CompareTo(y.ZIndex);
        }
    }
}
