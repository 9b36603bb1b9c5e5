namespace yaanp.Properties
{
    /// <summary>
    /// The strings of the FCE original-data grid (002 MainViewModel.7 GetFceOriDataByExpertAndTestee): the text
    /// shown for a score without a level, and the message when a score's level is not in its level type.
    /// </summary>
    internal partial class Resources
    {
        internal static string UnknownDegreeShowText => ResourceManager.GetString("UnknownDegreeShowText");
        internal static string FCELabelGridFceLevelErrorMsgFormat => ResourceManager.GetString("FCELabelGridFceLevelErrorMsgFormat");
    }
}
