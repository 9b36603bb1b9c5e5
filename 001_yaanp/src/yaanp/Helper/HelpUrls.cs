/*
 * Holds help page addresses and opens a URL with Process.Start, showing a message box instead of
 * throwing when the launch fails.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;

namespace yaanp.Helper
{
    public class HelpUrls
    {
        public const string IntegerFormulaEditorHelpUrl = "http://help.example";

        public const string AlternativesSettingHelpUrl = "http://help.example";

        public const string RelationConfirmHelpUrl = "http://help.example";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenHttpUrl(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url));
            }
            catch (Exception)
            {
                // Every exception from Process.Start is caught here and shown in a message box
                // with the Hand icon. Nothing reaches the caller.
                MessageBox.Show("开启浏览器失败，请检查系统是否安装相应的浏览器", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
