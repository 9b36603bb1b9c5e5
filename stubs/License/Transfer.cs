// Stand-in for the licence library's transfer members that MainViewModel.71 (InvalidateLicense) and
// MainViewModel.Ribbon (ButtonTransferLicense) call; the library is not served. Only the called members.
// It holds no licence and invalidates none: LoadInvalidLicense refuses (null), so the transfer stops
// with the program's own "invalidate failed" message.
namespace License
{
    public static class ResimportSerializer
    {
        /// <summary>
        /// Refuses: no licence is loaded, so there is none to invalidate and no invalidation text.
        /// </summary>
        public static object LoadInvalidLicense(string invalidLicenseFileName)
        {
            return null;
        }
    }

    public static class Global
    {
        public static GlobalSettings Settings { get; } = new GlobalSettings();

        /// <summary>
        /// The product licence the library loaded: none.
        /// </summary>
        public static string ProductLicense => null;
    }

    public class GlobalSettings
    {
        /// <summary>
        /// This machine's id, as the licence request shows it.
        /// </summary>
        public string PlatformId => Status.HardwareID;
    }
}
