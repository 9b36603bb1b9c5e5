using System.Resources;

namespace yaanp.Properties
{
    /// <summary>
    /// The program's string resources (Properties/Resources.resx): the survey import
    /// messages of MainViewModel.22 (format arguments: file name, the error-code label, the code, and the item),
    /// the resource keys MainViewModel.80 looks up, the tab header it compares, and the busy/suspend texts of MainViewModel.10.
    /// </summary>
    internal partial class Resources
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
        internal static string str_Resume => ResourceManager.GetString("str_Resume");
        internal static string str_Suspend => ResourceManager.GetString("str_Suspend");
        internal static string str_Preprocessing => ResourceManager.GetString("str_Preprocessing");
        internal static string str_CalcProcessing => ResourceManager.GetString("str_CalcProcessing");
        internal static string str_MsgTip => ResourceManager.GetString("str_MsgTip");
        internal static string str_MsgIndicatorThreadCancel => ResourceManager.GetString("str_MsgIndicatorThreadCancel");
        internal static string str_Error => ResourceManager.GetString("str_Error");
    }
}
