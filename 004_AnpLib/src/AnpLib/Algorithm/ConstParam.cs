namespace AnpLib.Algorithm
{
    /// <summary>
    /// The reserved ids of ModelParser and the separator the matrix tree (MainViewModel.9 InitMatricesTree) labels with.
    /// </summary>
    public static class ConstParam
    {
        /// <summary>
        /// The goal that ModelParser adds when the model has none (GenCtrlTree's "__root__"): it is no element of the model.
        /// </summary>
        public const string GOAL_NODE_ID = "__root__";

        /// <summary>
        /// The criterion set that ModelParser adds under the goal when there is no control layer (GenCtrlTree's
        /// "__goal__"): the one network of such a model is keyed by it.
        /// </summary>
        public const string TOP_LAST_CLUSTER_NODE_ID = "__goal__";

        /// <summary>
        /// Between the parts of a tree label (group and network, cluster and element).
        /// </summary>
        public const string WHERE_SPLIT_STRING_FORMAT = ": ";
    }
}
