namespace yaanp
{
    /// <summary>
    /// The goal of the control layer that ModelParser adds when the model has none (ConstParam.GOAL_NODE_ID): it is
    /// no element of the model, so the survey workbook sorts its matrix first.
    /// </summary>
    public static class NetworkElement
    {
        public static class Goal
        {
            public const string Id = AnpLib.Algorithm.ConstParam.GOAL_NODE_ID;
        }
    }
}
