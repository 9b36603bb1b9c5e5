using System;
using System.Windows;

namespace LicenseHelper
{
    /// <summary>
    /// Holds the license file locations, edition survey limits and the support and serial-service
    /// contacts.
    /// </summary>
    public class LicenseConsts
    {
        public static String LicenseFilePathname
        {
            get
            {
                // Built from the folder path plus AppName, so it relies on the static constructor
                // having set AppName; for example, AppData + "\msMIRONOR2.lic".
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim()
                    + "\\" + AppName + ".lic";
            }
        }

        #region YAANP Credential
        public static String YaanpLicenseFilePathname
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim()
                    + @"\MetaDec\msMIRONOR2\EldeVel.MIRONOR.License.Ext";
            }
        }
        private static String AppName;
        /// <summary>
        /// Free edition survey cap; the constructor sets it to 5.
        /// </summary>
        public static int MaxSurveyNumberOfFree;
        /// <summary>
        /// Professional edition survey cap; the constructor sets it to 10000.
        /// </summary>
        public static int MaxSurveyNumberOfPro;
        #endregion

        #region Verify Credential
        public static String LicenseExtFilename;
        public static String LicReqExtFilename;
        #endregion

        #region Serial Credential

        /// <summary>
        /// Constants are compiled into callers, so a changed URL only takes effect after they are
        /// rebuilt too.
        /// </summary>
        public const String TimelySerialUrl = "http://ser.vendor.example/anpty.aspx";
        public const String PermanentSerialUrl = "http://ser.vendor.example/anpfy.aspx";
        /// <summary>
        /// Put before the fields that SerialsHelper signs for the serial server.
        /// </summary>
        public static String salt = "";
        #endregion

        #region Mail Citential
        public static String SMTPServer;
        public static String SupportAgentEmailAddress;
        public const String SupportMailAddress = "support@vendor.example";
        public static String SupportAgentPwd;
        public const String LicenseMailAddress = "license@vendor.example";
        #endregion

        /// <summary>
        /// Runs before the first use of any static member, so the paths and limits are always set
        /// before they are read.
        /// </summary>
        static LicenseConsts()
        {
            AppName = "msMIRONOR2";
            MaxSurveyNumberOfFree = 5;
            MaxSurveyNumberOfPro = 10000;
            LicenseExtFilename = "EldeVel.MIRONOR.License.Ext";
            LicReqExtFilename = "EldeVel.MIRONOR.LicenseRequest.Ext";
            SupportAgentEmailAddress = "autoreply@eldevelsn.com";
            SupportAgentPwd = "YAFCYafc7";
            // Mail goes to the host the program's appSettings "SmtpServer" names, else to this
            // machine, never to an outside server.
            SMTPServer = System.Configuration.ConfigurationManager.AppSettings["SmtpServer"] ?? "localhost";
        }
    }
}
