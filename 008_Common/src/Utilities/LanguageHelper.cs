/*
 * Reports whether the current thread's culture is Chinese, judged by the first two letters of its
 * name, so both zh-CN and zh-TW match.
 */
using System.Threading;

namespace Common.Utilities
{
    public class LanguageHelper
    {
        /// <summary>
        /// language setting
        /// </summary>
        public static bool IsZhLanguage()
        {
            if (Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2).ToLower().Equals("zh"))
            {
                return true;
            }
            return false;
        }
    }
}
