namespace yaanp
{
    /// <summary>
    /// The help pages and files, texts and settings keys of Urls that the dialogs use.
    /// </summary>
    public partial class Urls
    {
        public static string GroupConsistentComment;

        public static int HelpPageOfGroupDataAnalysis = 101;

        public static int StartWizardWelcomePageHelp = 30;

        // The multiply operator put between a criterion variable and an alternative variable in a formula.
        public static string OpCharOfMulti = "*";
        // Settings-file key of the start wizard's "don't show at start" choice, the key its view model writes.
        public static string DontShowHelperForAppliedMathAndNetworkProcess = "DontShowWhenStart";
        // The FCE wizard's welcome page: the FCE help file and the first page of its FCE section.
        public static string HelpFilenameOfFceNormalWelcome => HelpFilenameDefault;
        public static int HelpPageOfFceNormalWelcome => HelpPageFceStartPage;
    }
}
