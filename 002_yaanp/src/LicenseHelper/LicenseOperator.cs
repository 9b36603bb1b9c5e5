/*
 * Answers the program's license questions by wrapping the static LicenseFileReader.
 * IsLicenseValidate loads a file into that reader and runs its checks in order: the file exists,
 * it loaded, it matches the current hardware ID when bound, it is not past its expiry date and it
 * is not past its day limit. The getters read whatever file the reader last loaded, so they depend
 * on a load having run first. They turn a missing limit or any exception into sentinel values
 * instead of throwing.
 */
using System;
using System.Windows;
using System.IO;
namespace LicenseHelper
{
    public class LicenseOperator
    {
        #region Shared Methods
        /// <summary>
        /// 许可证是否存在
        /// </summary>
        public static bool IsLicenseFileExist()
        {
            // Any exception while building the path or probing the file counts as no license.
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
        /// 许可证是否有效
        /// </summary>
        public static bool IsLicenseValidate(String licenseFileName, out String invalidateReason)
        {
            // bResult starts true and each later check runs only while it is still true, so the
            // first failing check sets the reason.
            bool bResult = true;
            invalidateReason = null;
            /*判断是否文件存在及对应关系的操作*/
            bool bExist;
            try
            {
                bExist = File.Exists(licenseFileName);
            }
            catch (Exception)
            {
                bExist = false;
            }
            if (!bExist)
            {
                bResult = false;
                invalidateReason = "不存在激活码文件";
            }
            if (bResult)
            {
                LicenseFileReader.Load(licenseFileName);
                if (!LicenseFileReader.IsLoaded())
                {
                    // A load failure leaves invalidateReason null, unlike the other failures,
                    // which each set a reason string.
                    bResult = false;
                }
            }
            /*判断是否是正确的硬件绑定*/
            if (bResult && LicenseFileReader.IsHardwareBound())
            {
                if (LicenseFileReader.License_HardwareID != LicenseFileReader.GetCurrentHardwareID())
                {
                    invalidateReason = "非当前硬件授权码";
                    bResult = false;
                }
            }
            /*判断是否到期的操作*/
            if (bResult && LicenseFileReader.HasExpireDate())
            {
                if (DateTime.Now > LicenseFileReader.GetExpireDate())
                {
                    bResult = false;
                    invalidateReason = "当前使用期超过授权使用期";
                }
            }
            /*判断剩余天数是否超过总限期*/
            if (bResult && LicenseFileReader.HasDayLimit())
            {
                // This fails only when the remaining days exceed the total; for example, total 30
                // and remain 31 gives -1 and fails, while remain 0 passes.
                if (LicenseFileReader.GetTotalDays() - LicenseFileReader.GetRemainDays() < 0)
                {
                    bResult = false;
                    invalidateReason = "当前使用期超过授权使用期";
                }
            }
            if (bResult)
            {
                // A valid license returns an empty reason rather than null.
                invalidateReason = "";
            }
            return bResult;
        }
        public static string GetLicenseVarByName(string name)
        {
            try
            {
                // Any exception here, such as calling ToString on a null value, gives null.
                return LicenseFileReader.GetLicenseVars()[name].ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 获取过期时间
        /// </summary>
        public static DateTime GetExpireDate()
        {
            try
            {
                if (LicenseFileReader.HasExpireDate())
                {
                    return LicenseFileReader.GetExpireDate();
                }
                else
                {
                    // This fixed past date stands for both no expiry date and a read error, so
                    // callers can't tell the two apart.
                    return new DateTime(1999, 9, 9);
                }
            }
            catch (Exception)
            {
                return new DateTime(1999, 9, 9);
            }
        }
        /// <summary>
        /// 获取总限期
        /// </summary>
        public static int GetTotalDays()
        {
            try
            {
                if (LicenseFileReader.HasDayLimit())
                {
                    return LicenseFileReader.GetTotalDays();
                }
                else
                {
                    // -1 means either no day limit or a read failure, the same sentinel that
                    // GetRemainDays uses.
                    return -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// 获取剩余天数
        /// </summary>
        public static int GetRemainDays()
        {
            try
            {
                if (LicenseFileReader.HasDayLimit())
                {
                    return LicenseFileReader.GetRemainDays();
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
        #endregion
    }
}
