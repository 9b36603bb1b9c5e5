namespace yaanp.Models
{
    /// <summary>
    /// Written from its caller (MainModel.4: the network diagram of a control criterion): the ids given to the
    /// shapes and links of that diagram; declared nowhere in the first commit.
    /// </summary>
    public static class ControlLayerTag
    {
        public const string ControlTargetShape = "ControlTargetShape";
        public const string ControlAlternativeShape = "ControlAlternativeShape";
        public const string NotLinkMainTarget = "NotLinkMainTarget";
    }

    /// <summary>
    /// Written from its caller (MainModel.4.InitCtrlGoalOfNetwork): the application property keys holding the
    /// current criterion and its id, and the two texts of the goal container; declared nowhere in the first commit.
    /// </summary>
    public static class ControlLayerText
    {
        public const string WhichCriterion = "WhichCriterion";
        public const string WhichCriterionId = "WhichCriterionId";
        public const string Influence = "的影响";
        public const string Runder = "准则下";
    }
}
