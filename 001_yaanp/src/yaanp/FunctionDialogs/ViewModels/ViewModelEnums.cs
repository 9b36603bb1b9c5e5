/*
 * Filters for group analysis, and the level of matrix a query targets.
 */
namespace yaanp.FunctionDialogs.ViewModels
{
    public enum GroupAnalysisFilterType
    {
        All = 0,
        Inversed = 1,
        Empty = 2
    }

    public enum MatrixTypeOfQuery
    {
        Control = 0,
        Cluster = 1,
        Node = 2
    }
}
