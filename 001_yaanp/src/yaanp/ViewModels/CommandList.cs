namespace yaanp.ViewModels
{
    /// <summary>
    /// The commands MainViewModel.56 tells the status bar about: each is the key of its status text.
    /// </summary>
    internal static class CommandList
    {
        public const string CALLEE_DELETEPOINTERSOFCONNECTION = "CALLEE_DELETEPOINTERSOFCONNECTION";
        public const string CALLEE_LAYOUTHMINDMAP = "CALLEE_LAYOUTHMINDMAP";
        public const string CALLEE_LAYOUTRADIAL = "CALLEE_LAYOUTRADIAL";
        public const string CALLEE_LAYOUTSUGIYAMA = "CALLEE_LAYOUTSUGIYAMA";
        public const string CALLEE_LAYOUTTIPOVER = "CALLEE_LAYOUTTIPOVER";
        public const string CALLEE_LAYOUTTREEDOWN = "CALLEE_LAYOUTTREEDOWN";
        public const string CALLEE_LAYOUTTREELEFT = "CALLEE_LAYOUTTREELEFT";
        public const string CALLEE_LAYOUTTREERIGHT = "CALLEE_LAYOUTTREERIGHT";
        public const string CALLEE_LAYOUTTREEUP = "CALLEE_LAYOUTTREEUP";
        public const string CALLEE_LAYOUTVMINDMAP = "CALLEE_LAYOUTVMINDMAP";
        public const string CALLEE_RIBBONSAMEHSEPARATIONCLICK = "CALLEE_RIBBONSAMEHSEPARATIONCLICK";
        public const string CALLEE_RIBBONSAMEVSEPARATIONCLICK = "CALLEE_RIBBONSAMEVSEPARATIONCLICK";
        public const string CALLEE_ROUTEALL = "CALLEE_ROUTEALL";
    }
}
