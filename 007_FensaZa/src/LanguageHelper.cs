/*
 * Returns true when the current thread's culture name begins with zh in any letter case, so zh-CN
 * and zh-TW both count.
 */
using System;
using System.Threading;

namespace FensaZa
{
    class LanguageHelper
    {
        #region Public Methods

        public static bool IsZhLanguage()
        {
            if (Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2).ToLower()
                .Equals("zh") == true)
            {
                return true;
            }
            return false;
        }
        #endregion Public Methods
    }
}
