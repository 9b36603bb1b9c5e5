using System;
using System.Collections;

namespace yaanp.ViewModels
{
    /// <summary>
    /// string.SafeSubstring of the outline (dorsarix MainViewModel.4): the first length characters of a text, or
    /// the whole text when it is shorter: AnpLib's GetSimplifiedString.
    /// </summary>
    internal static class StringSafeSubstringExtensions
    {
        internal static string SafeSubstring(this string text, int length)
        {
            return AnpLib.Utilities.Utilities.GetSimplifiedString(text, length);
        }

        /// <summary>
        /// The part of a text from startIndex, at most length characters, cut where the text ends (002 MainViewModel.OpenInner).
        /// </summary>
        internal static string SafeSubstring(this string text, int startIndex, int length)
        {
            return startIndex >= text.Length ? "" : text.Substring(startIndex, Math.Min(length, text.Length - startIndex));
        }

        /// <summary>
        /// The text cut to the outline's length (MainViewModel.62), as SafeSubstring.
        /// </summary>
        internal static string CutString(this string text, int length)
        {
            return AnpLib.Utilities.Utilities.GetSimplifiedString(text, length);
        }

        /// <summary>
        /// Equal texts, letter case counting (MainViewModel.62).
        /// </summary>
        internal static bool EqualsWithCase(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.Ordinal);
        }
    }

    /// <summary>
    /// The null check the outline (dorsarix MainViewModel.4) makes on a list before it reads it.
    /// </summary>
    internal static class NullPointerHelper
    {
        internal static void CheckList_NPE(IList list)
        {
            if (list == null)
                throw new NullReferenceException();
        }
    }
}
