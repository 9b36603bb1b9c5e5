/*
 * Holds the licensing settings as static members. Constant server and mail values sit beside
 * fields that the static constructor fills in. LicenseFilePathname builds the license file's
 * location from those fields each time it is read.
 */
using System;

namespace LicenseHelper
{
    public class LicenseConsts
    {

#region variables

        /// <summary>
        /// Private, so only LicenseFilePathname uses it, as the folder name under the user's
        /// application data folder.
        /// </summary>
        static private string AppName;
        static public string LicenseExtFilename;
        static public string LicReqExtFilename;

#endregion

#region server providers
        public const string TimelySerialUrl = "http://ser.vendor.example/anpty.aspx";
        public const string PermanentSerialUrl = "http://ser.vendor.example/anpfy.aspx";

#endregion

#region Support Emails
        static public string SMTPServer;
        static public string SupportAgentEmailAddress;
        public const string SupportMailAddress	= "support@vendor.example";
        static public string SupportAgentPwd;
#endregion

#region license emails
        public const string LicenseMailAddress	= "license@vendor.example";
#endregion

#region calculated variables
        /// <summary>
        /// Joins the trimmed application data folder, AppName and LicenseExtFilename with
        /// backslashes, giving for example &lt;AppData&gt;\Advanced_Numerical_Analysis\AnpSR.bin.
        /// </summary>
        static public string LicenseFilePathname
        {
            get
            {
                return Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() + "\\" + AppName + "\\" + LicenseExtFilename;
            }
        }
#endregion

        /// <summary>
        /// Runs before the first use of any non-const static member, so LicenseFilePathname always
        /// sees AppName and LicenseExtFilename already set.
        /// </summary>
        static LicenseConsts()
        {
            AppName                = "Advanced_Numerical_Analysis";
            LicenseExtFilename           = "AnpSR.bin";
            LicReqExtFilename            = "AnpRR.bin";

            SMTPServer			   = "smtp.vendor.example";
            SupportAgentEmailAddress   = "sup@vendor.example";
            SupportAgentPwd            = "<SUPPORT_AGENT_PASSWORD>";
        }
    }
}
