/*
 * Holds help page URLs and opens a URL by starting a process for it. If starting fails, the URL is
 * shown in a message box instead, so the user can still read it.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace yaanp.Helper
{
    public class HelpUrls
    {
        public const string IntegerFormulaEditorHelpUrl = "http://help.example";
        public const string AlternativesSettingHelpUrl = "http://help.example";
        public const string RelationConfirmHelpUrl = "http://help.example";

        public static void OpenHttpUrl(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url));
            }
            catch (Exception)
            {
                // Any exception from Process.Start is caught here, so no error reaches the caller.
                MessageBox.Show(url, "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
