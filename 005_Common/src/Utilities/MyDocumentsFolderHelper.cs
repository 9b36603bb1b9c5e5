/*
 * Makes sure a fixed application folder exists under the user's Personal (My Documents) folder,
 * and turns arbitrary text into a usable filename by replacing reserved characters. Both methods
 * are static and share no state.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Common.Utilities
{
    public class MyDocumentsFolderHelper
    {
        /// <summary>
        /// 在“我的文档”下创建应用程序的文件夹（和子文件夹）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckDorsarixDocumentsFolder()
        {
            string configPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The folder is appended with a literal backslash rather than Path.Combine, so the
            // path assumes Windows separators.
            configPath += "\\众星流图政企实证网络分析实验室";

            // An existing folder counts as success without touching the disk.
            if (Directory.Exists(configPath))
            {
                return true;
            }

            try
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(configPath);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as denied access, is reported only as false and the exception
                // is dropped.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertToValidateFilename(string filename)
        {
            // Every listed character becomes "-", e.g. "a/b:c#1" gives "a-b-c-1"; a null filename
            // throws at the first Replace.
            string[] forbiddenChars = { "<", ">", ":", "\"", "'", "/", @"\", "|", "?", "*", "%", "&", "#" };
            var result = filename;
            for (int i = 0; i < forbiddenChars.Length; i++)
            {
                result = result.Replace(forbiddenChars[i], "-");
            }

            return result;
        }
    }
}
