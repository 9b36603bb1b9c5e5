namespace yaanp.Models
{
    /// <summary>
    /// The ids given to the shapes and links of the network diagram of a control criterion (MainModel.4).
    /// </summary>
    public static class ControlLayerTag
    {
        public const string ControlTargetShape = "ControlTargetShape";
        public const string ControlAlternativeShape = "ControlAlternativeShape";
        public const string NotLinkMainTarget = "NotLinkMainTarget";
    }

    /// <summary>
    /// The application property keys holding the current criterion and its id, and the two texts of the goal
    /// container (MainModel.4.InitCtrlGoalOfNetwork).
    /// </summary>
    public static class ControlLayerText
    {
        public const string WhichCriterion = "WhichCriterion";
        public const string WhichCriterionId = "WhichCriterionId";
        public const string Influence = "的影响";
        public const string Runder = "准则下";
    }
}
