namespace yaanp
{
    /// <summary>
    /// The members of Urls that only 001_yaanp/src/yaanp/Urls.cs holds, with its values, and members written from callers.
    /// </summary>
    public partial class Urls
    {
        public static string GroupConsistentComment;

        public static int HelpPageOfGroupDataAnalysis = 101;

        public static int StartWizardWelcomePageHelp = 30;

        // Written from their callers (001 FunctionDialogs): declared nowhere in the first commit.
        // The multiply operator put between a criterion variable and an alternative variable in a formula.
        public static string OpCharOfMulti = "*";
        // Settings-file key of the start wizard's "don't show at start" choice, the key its view model writes.
        public static string DontShowHelperForAppliedMathAndNetworkProcess = "DontShowWhenStart";
        // The FCE wizard's welcome page: the FCE help file and the first page of its FCE section.
        public static string HelpFilenameOfFceNormalWelcome => HelpFilenameDefault;
        public static int HelpPageOfFceNormalWelcome => HelpPageFceStartPage;
    }
}
