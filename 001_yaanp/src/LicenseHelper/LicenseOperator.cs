/*
 * Checks and reads the license file found at LicenseConsts.LicenseFilePathname. IsLicenseValidate
 * loads that file into the shared License.Status, then applies the existence, licensed, hardware,
 * expiry and day-count checks in that order and returns at the first failure. The getters read
 * whatever License.Status holds, and in this code only IsLicenseValidate loads it. Each getter
 * catches every exception and returns a sentinel value instead.
 */
using System;
using System.IO;

namespace LicenseHelper
{
    public class LicenseOperator
    {
        /// <summary>
        /// Any exception raised while building the path or checking the file counts as a missing
        /// file.
        /// </summary>
        public static bool IsLicenseFileExist()
        {
            try
            {
                return File.Exists(LicenseConsts.LicenseFilePathname);
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Returns true with an empty reason only when the file exists, License.Status reports it
        /// as licensed, and every enabled lock passes.
        /// </summary>
        public static bool IsLicenseValidate(out string invalidateReason)
        {
            Boolean ret = false;
            // Stays null when the license loads but is not Licensed, so a caller can get false
            // with a null reason.
            invalidateReason = null;

            Boolean fileExists;
            try
            {
                fileExists = File.Exists(LicenseConsts.LicenseFilePathname);
            }
            catch (Exception)
            {
                fileExists = false;
            }

            if (!fileExists)
            {
                ret = false;
                invalidateReason = "Missing License File.";
                return ret;
            }

            // Fills the shared License.Status that every later check and getter reads.
            License.Status.LoadLicense(LicenseConsts.LicenseFilePathname);

            if (!License.Status.Licensed)
            {
                ret = false;
                return ret;
            }

            // The hardware ID stored in the license must equal the ID that License.Status reports
            // for this machine.
            if (License.Status.Hardware_Lock_Enabled)
            {
                String hid = License.Status.License_HardwareID;
                String bhid = License.Status.HardwareID;
                if( hid != bhid)
                {
                    ret = false;
                    invalidateReason = "License broken.";
                    return ret;
                }
            }

            if (License.Status.Expiration_Date_Lock_Enable)
            {
                DateTime expDate = License.Status.Expiration_Date;
                // The comparison is strict, so a license is still valid at the exact moment it
                // expires.
                if (DateTime.Now > expDate)
                {
                    ret = false;
                    invalidateReason = "License Expired.";
                    return ret;
                }
            }

            if (License.Status.Number_Of_Days_Lock_Enabled)
            {
                int totalDays = License.Status.Number_Of_Days;
                int usedDays = License.Status.Evaluation_Time_Current;
                // Fails only when used days exceed the total. With 30 total days, 30 used passes
                // and 31 used fails.
                if (totalDays - usedDays < 0)
                {
                    ret = false;
                    invalidateReason = "License Expired.";
                    return ret;
                }
            }

            ret = true;
            invalidateReason = "";
            return ret;
        }

        /// <summary>
        /// Any exception is caught, so a missing key, a null value or any other lookup failure
        /// yields null.
        /// </summary>
        public static string GetLicenseVarByName(string name)
        {
            try
            {
                return (License.Status.KeyValueList[name].ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a fixed past date when no expiration lock is set or reading fails, so callers
        /// must compare against that date.
        /// </summary>
        public static DateTime GetExpireDate()
        {
            try
            {
                if (License.Status.Expiration_Date_Lock_Enable)
                {
                    return License.Status.Expiration_Date;
                }
                else
                {
                    return new DateTime(1999, 9, 9);
                }
            }
            catch (Exception)
            {
                return new DateTime(1999, 9, 9);
            }
        }

        /// <summary>
        /// Returns -1 when no day-count lock is set or reading fails.
        /// </summary>
        public static int GetTotalDays()
        {
            try
            {
                if (License.Status.Number_Of_Days_Lock_Enabled)
                {
                    return License.Status.Number_Of_Days;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns Evaluation_Time_Current, the value IsLicenseValidate subtracts from the total,
        /// or -1 when no day-count lock is set or reading fails.
        /// </summary>
        public static int GetRemainDays()
        {
            try
            {
                if (License.Status.Number_Of_Days_Lock_Enabled)
                {
                    return License.Status.Evaluation_Time_Current;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

    }
}
