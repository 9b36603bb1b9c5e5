/*
 * Opens the given URL by starting it as a process.
 */
using System.Diagnostics;

namespace dorsarix.UiUtilities {
    public class UrlAccess {
        public static void VisitUrl(string url) {
            Process.Start(url);
        }
    }
}
