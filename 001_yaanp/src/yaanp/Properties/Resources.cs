using System.Resources;

namespace yaanp.Properties
{
    /// <summary>
    /// The program's string resources (Properties/Resources.resx), written from their callers: the survey import
    /// messages of MainViewModel.22 (format arguments: file name, the error-code label, the code, and the item),
    /// the resource keys MainViewModel.80 looks up, and the tab header it compares.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("yaanp.Properties.Resources", typeof(Resources).Assembly));

        internal static string ErrorCodeString => ResourceManager.GetString("ErrorCodeString");
        internal static string ImportErrorMessageString => ResourceManager.GetString("ImportErrorMessageString");
        internal static string ImportErrorStageMessageString => ResourceManager.GetString("ImportErrorStageMessageString");
        internal static string ImportErrorDataMessageString => ResourceManager.GetString("ImportErrorDataMessageString");
        internal static string ErrorRowMessageString => ResourceManager.GetString("ErrorRowMessageString");
        internal static string ErrorCountRowMessageString => ResourceManager.GetString("ErrorCountRowMessageString");
        internal static string TotalNumberString => ResourceManager.GetString("TotalNumberString");
        internal static string RelativeToCol => ResourceManager.GetString("RelativeToCol");
        internal static string ParseUnknownError => ResourceManager.GetString("ParseUnknownError");
        internal static string ImportErrorMessageHeadString => ResourceManager.GetString("ImportErrorMessageHeadString");
        internal static string Warning => ResourceManager.GetString("Warning");
        internal static string MailformedData => ResourceManager.GetString("MailformedData");
        internal static string EnumDirectInput => ResourceManager.GetString("EnumDirectInput");
    }
}
