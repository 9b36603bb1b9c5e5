using System.Windows.Controls;

namespace yaanp.Views
{
    /// <summary>
    /// Where the main window reads its start settings: the program's settings file.
    /// </summary>
    public static class FilesPaths
    {
        public static string SettingsFullPath => Const.ConfigFilePathname;
    }

    /// <summary>
    /// Values the main window shares with the program.
    /// </summary>
    public static class Publics
    {
        /// <summary>
        /// Extension of the model files a drop onto the main window opens (lower case, as compared): the program's
        /// model file extension.
        /// </summary>
        public static string YaanpExtension => Const.FileExtName;
    }

    /// <summary>
    /// Text content of a diagram shape; while it is edited the window's shortcut keys stay off.
    /// </summary>
    public class AnpTextBlock : TextBlock
    {
        public bool IsTextEditMode { get; set; }
    }
}
