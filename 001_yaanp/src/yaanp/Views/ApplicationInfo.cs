namespace AnpLib
{
    /// <summary>
    /// Names that tell the main window's parts apart (MainView.3 and MainView.DiagramCommands read
    /// them through `using static AnpLib.ApplicationInfo`).
    /// </summary>
    public static class ApplicationInfo
    {
        public static class AppConstants
        {
            /// <summary>
            /// x:Name of the control layer's diagram in MainView.xaml.
            /// </summary>
            public const string ControlLayerName = "DiagramControlLayer";
        }
    }
}
