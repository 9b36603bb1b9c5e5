namespace yaanp.UiUtilities
{
    /// <summary>
    /// The image addresses of the sensitivity matrix states (SensitiveMatrixStatusToImageSourceConverter). Pack URIs into the program's Icons folder, as the other
    /// image converters of this folder use.
    /// </summary>
    public static class PM_Resources
    {
        public const string enablesetsensitiveanalys = "pack://application:,,,/yaanp;component/Icons/enablesetsensitiveanalys.png";
        public const string sensitenone = "pack://application:,,,/yaanp;component/Icons/sensitenone.png";
        public const string notconsistency = "pack://application:,,,/yaanp;component/Icons/notconsistency.png";
        public const string prebaibowenformatmodel = "pack://application:,,,/yaanp;component/Icons/prebaibowenformatmodel.png";
    }
}
