// Stand-in for the licence-file library that LicenseHelper (001) calls as License.Status; the
// library is not served. Only the called members. It reads no licence file and accepts no code:
// Licensed stays false and ReactivationCheck refuses, so the program runs unlicensed with the
// limits its own code sets. Compiled into the program through 001_yaanp/build/rest.props.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace License
{
    public static class Status
    {
        public static bool Licensed { get; private set; }

        public static bool Hardware_Lock_Enabled { get; private set; }

        public static string License_HardwareID { get; private set; }

        public static bool Expiration_Date_Lock_Enable { get; private set; }

        public static DateTime Expiration_Date { get; private set; }

        public static bool Number_Of_Days_Lock_Enabled { get; private set; }

        public static int Number_Of_Days { get; private set; }

        public static int Evaluation_Time_Current { get; private set; }

        public static Hashtable KeyValueList { get; } = new Hashtable();

        /// <summary>
        /// This machine's id as the licence request shows it: the MD5 of the machine name, in
        /// hexadecimal.
        /// </summary>
        public static string HardwareID
        {
            get
            {
                using (var md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
                    return BitConverter.ToString(hash).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// The stand-in has no licence-file reader: nothing is loaded and Licensed stays false.
        /// </summary>
        public static void LoadLicense(string licenseFilePathname)
        {
            Licensed = false;
        }

        /// <summary>
        /// Always refuses a reactivation code.
        /// </summary>
        public static bool ReactivationCheck(string code)
        {
            return false;
        }

        public static string LicenseRequestNumber()
        {
            return HardwareID;
        }
    }
}
