/*
 * Prepares the application folder under the user's Documents directory and removes characters that
 * Windows forbids in file names.
 */
using AnpLib.Common;
using System;
using System.IO;

namespace Common.Utilities
{
    public class MyDocumentsFolderHelper
    {
        /// <summary>
        /// Check the config folder to see whether the Documents exist. 
        /// If not, create a new folder
        /// </summary>
        public static bool CheckDorsarixDocumentsFolder()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The path is plain string concatenation, so any separator must come from
            // WT_MAIN_PATH; if the folder already exists, the method returns true without creating
            // anything.
            if (Directory.Exists(folder + Constants.WT_MAIN_PATH)) return true;
            try
            {
                Directory.CreateDirectory(folder + Constants.WT_MAIN_PATH);
                return true;
            }
            catch (Exception)
            {
                // Any failure to create the folder is reported only as false.
                return false;
            }
        }


        public static string ConvertToValidateFilename(string filename)
        {
            // The nine reserved characters are removed rather than replaced, so "a:b?.txt" becomes
            // "ab.txt".
            string[] strArray = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };
            foreach (string old in strArray) filename = filename.Replace(old, "");
            return filename;
        }
    }
}
