/*
 * Passes a url or path to Process.Start and discards any exception, so a failed launch returns
 * silently.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace yaanp.UiUtilities {
    public class UrlAccess {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void VisitUrl(string url) {
            try {
                Process.Start(url);
            }
            catch (Exception) {
            }
        }

    }
}
