namespace yaanp
{
    /// <summary>
    /// The members of Urls that only 001_yaanp/src/yaanp/Urls.cs holds, with its values.
    /// </summary>
    public partial class Urls
    {
        public static string GroupConsistentComment;

        public static int HelpPageOfGroupDataAnalysis = 101;

        public static int StartWizardWelcomePageHelp = 30;
    }
}
