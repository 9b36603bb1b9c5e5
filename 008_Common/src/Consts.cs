/*
 * Holds marker strings and a tolerance as public static fields, and reports a readable Windows
 * name taken from Environment.OSVersion. The static constructor sets the fields before any member
 * of Consts is first used. The fields are not readonly, so any caller can reassign them and every
 * later reader sees the change. GetOSVersion shares no state with the fields: it maps the platform
 * and version numbers through nested switches and falls back to a fixed string.
 */
using System;
namespace Common
{
    public class Consts
    {
        public static string EnterNewLineChars;
        public static string CommaReplaceChars;
        public static double ToleranceOfSvg2Xaml;
        /// <summary>
        /// Marks reserved in names of the model's elements, which the survey check refuses: each
        /// is joined with ValueSeperator (yaanp MainViewModel CheckReservedTextOfName).
        /// </summary>
        public static string ValueSeperator;
        /// <summary>
        /// Like CommaReplaceChars and FundamentalReservedMark, its value begins with two copies of
        /// ValueSeperator's "#", so splitting "##survey" on '#' gives two empty pieces and then
        /// "survey".
        /// </summary>
        public static string SurveySeperator;
        public static string FundamentalReservedMark;
        public static string EqualValueSeperator;
        public static string EqualTextSeperator;
        /// <summary>
        /// Returns a product name for a recognised platform and version, "Unknown" when no case
        /// matches, and "unknown" when reading the version throws.
        /// </summary>
        public static string GetOSVersion()
        {
            string pc = "Unknown";
            int numberOSVersionMinor;
            int ceArray;
            try
            {
                switch (Environment.OSVersion.Platform)
                {
                    // Win32Windows is decided by Minor alone: 0, 10 and 90 map to names, and any
                    // other value leaves "Unknown".
                    case PlatformID.Win32Windows:
                        {
                            numberOSVersionMinor = Environment.OSVersion.Version.Minor;
                            switch (numberOSVersionMinor)
                            {
                                case 0:
                                    pc = "Microsoft Windows 95";
                                    break;
                                case 10:
                                    pc = "Microsoft Windows 98";
                                    break;
                                case 90:
                                    pc = "Microsoft Windows Me";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        }
                    case PlatformID.Win32NT:
                        {
                            // For NT, the Major number (held in numberOSVersionMinor) picks the
                            // family, and only majors 5 and 6 go on to look at Minor. For example,
                            // Major 6 with Minor 1 gives "Microsoft Windows 7", Major 6 with Minor
                            // 4 keeps "Unknown", and Major 7 matches no case.
                            numberOSVersionMinor = Environment.OSVersion.Version.Major;
                            switch (numberOSVersionMinor)
                            {
                                case 3:
                                    pc = "Microsoft Windows NT 3.51";
                                    break;
                                case 4:
                                    pc = "Microsoft Windows NT 4.0";
                                    break;
                                case 5:
                                    {
                                        ceArray = Environment.OSVersion.Version.Minor;
                                        switch (ceArray)
                                        {
                                            case 0:
                                                pc = "Microsoft Windows 2000";
                                                break;
                                            case 1:
                                                pc = "Microsoft Windows XP";
                                                break;
                                            case 2:
                                                pc = "Microsoft Windows Server 2003";
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    }
                                case 6:
                                    {
                                        ceArray = Environment.OSVersion.Version.Minor;
                                        switch (ceArray)
                                        {
                                            case 0:
                                                pc = "Microsoft Windows Vista";
                                                break;
                                            case 1:
                                                pc = "Microsoft Windows 7";
                                                break;
                                            case 2:
                                                pc = "Microsoft Windows 8";
                                                break;
                                            case 3:
                                                pc = "Microsoft Windows 8.1";
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    }
                                // Major 10 maps to one name whatever Minor is, just as majors 3
                                // and 4 do.
                                case 10:
                                    pc = "Microsoft Windows 10";
                                    break;
                            }
                            break;
                        }
                    case PlatformID.WinCE:
                        pc = "Microsoft Windows CE";
                        break;
                    case PlatformID.Win32S:
                        pc = "Win32s";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                // This lowercase "unknown" differs from the initial "Unknown", so a caller
                // comparing exactly can tell a thrown exception apart from an unmatched version.
                pc = "unknown";
            }
            return pc;
        }
        /// <summary>
        /// Runs once before the first use of any Consts member, so readers see these values unless
        /// a caller has since reassigned them.
        /// </summary>
        static Consts()
        {
            Consts.EnterNewLineChars = "#crlf";
            Consts.CommaReplaceChars = "##comma";
            Consts.ToleranceOfSvg2Xaml = 0.5;
            Consts.ValueSeperator = "#";
            Consts.SurveySeperator = "##survey";
            Consts.FundamentalReservedMark = "##reserved";
            // Unlike the other marks, these two contain no '#'.
            Consts.EqualValueSeperator = "equalvalue";
            Consts.EqualTextSeperator = "equaltext";
        }
    }
}
