using System;

namespace yaanp.Util
{
    /// <summary>
    /// The common functions the matrix-check report's help button calls (dorsarix WindowMatrixCheck): a text of
    /// the string resources by its key, and the folder the help files are in (the program's folder, where
    /// PdfHelpWndHelper's other callers find them by file name alone).
    /// </summary>
    public static class CommonFun
    {
        public static object LoadString(string key)
        {
            return yaanp.Utilities.CultureOperator.GetString(key);
        }

        public static string GetHelpFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
