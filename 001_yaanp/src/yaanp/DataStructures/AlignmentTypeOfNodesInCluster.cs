/*
 * Ways to arrange the nodes inside one cluster: row, column or grid.
 */
namespace yaanp.DataStructures
{
    public enum AlignmentTypeOfNodesInCluster
    {
        Horizontal = 0,
        Vertical = 1,
        Gridded = 2
    }
}
