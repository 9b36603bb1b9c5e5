/*
 * Maps the running platform and its version numbers to a display name, and holds two shared values
 * that the static constructor sets once. GetOSVersion reads Environment.OSVersion and switches
 * first on the platform ID, then on the major and minor version numbers. Any combination it does
 * not list gets a generic name. The two fields start from fixed values, but they are public and
 * not readonly, so any caller can overwrite them.
 */
using System;
using System.Windows;

namespace Common
{
    public class Consts
    {
        /// <summary>
        /// Holds a character reference as literal text rather than a raw newline character.
        /// </summary>
        public static string EnterNewLineChars;
        public static double ToleranceOfSvg2Xaml;

        /// <summary>
        /// Runs once before either field is first used, so readers see these values unless a caller
        /// has reassigned them.
        /// </summary>
        static Consts()
        {
            EnterNewLineChars = "&#10;";

            ToleranceOfSvg2Xaml = 0.5;
        }

        /// <summary>
        /// Get operation system version. 
        /// </summary>
        public static string GetOSVersion()
        {
            string versionName;

            try
            {
                // The outer switch picks the platform family, and every branch assigns
                // versionName, so the return below always has a value.
                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Win32NT:
                        // For NT the major number decides the name, and majors 5 and 6 also check
                        // the minor, e.g. 6.1 yields "Windows 7" and 5.1 yields "Windows XP".
                        switch (Environment.OSVersion.Version.Major) {
                            case 6:
                                switch (Environment.OSVersion.Version.Minor) {
                                    case 0:
                                        versionName = "Windows Vista";
                                        break;
                                    case 1:
                                        versionName = "Windows 7";
                                        break;
                                    case 2:
                                        versionName = "Windows 8";
                                        break;
                                    case 3:
                                        versionName = "Windows 8.1";
                                        break;
                                    default:
                                        // A major of 6 with a minor above 3, e.g. 6.4, lands here
                                        // and gets the generic name.
                                        versionName = "Windows NT";
                                        break;
                                }
                                break;
                            case 5:
                                switch (Environment.OSVersion.Version.Minor) {
                                    case 0:
                                        versionName = "Windows NT 5.0";
                                        break;
                                    case 1:
                                        versionName = "Windows XP";
                                        break;
                                    case 2:
                                        versionName = "Windows NT 5.2";
                                        break;
                                    default:
                                        versionName = "Windows NT";
                                        break;
                                }
                                break;
                            case 4:
                                versionName = "Windows NT 4.0";
                                break;
                            case 3:
                                versionName = "Windows NT 3.x";
                                break;
                            // Major 10 maps straight to "Windows 10" without looking at the minor
                            // number.
                            case 10:
                                versionName = "Windows 10";
                                break;
                            default:
                                versionName = "Windows NT";
                                break;
                        }
                    break;
                    case PlatformID.Win32S:
                        versionName = "Windows 3.11";
                    break;
                    case PlatformID.Win32Windows:
                        // Only the minor number is checked here: 0, 10 and 90 map to named
                        // releases, and any other minor falls to the generic NT name.
                        switch (Environment.OSVersion.Version.Minor) {
                            case 0:
                                versionName = "Windows 95";
                                break;
                            case 10:
                                versionName = "Windows 98";
                                break;
                            case 90:
                                versionName = "Windows Me";
                                break;
                            default:
                                versionName = "Windows NT";
                                break;
                        }
                        break;
                    case PlatformID.WinCE:
                        versionName = "Windows CE";
                    break;
                    // Any platform ID not listed above also gets the generic NT name.
                    default:
                        versionName = "Windows NT";
                    break;
                }
            }
            catch (Exception)
            {
                // If reading the version throws, the method returns this lowercase fallback name
                // instead of passing the exception on.
                versionName = "windows";
            }

            return versionName;
        }
    }
}
