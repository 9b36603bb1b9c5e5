using System;

namespace yaanp
{
    /// <summary>
    /// The common functions MainViewModel.4's help buttons call: the Windows major version number and the program's
    /// folder (with its closing backslash), under which the help folder lies.
    /// </summary>
    public static class CmmFunctions
    {
        public static int GetOperatingSystemNumber()
        {
            return Environment.OSVersion.Version.Major;
        }

        public static string GetApplicationRootPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
