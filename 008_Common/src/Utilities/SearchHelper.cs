/*
 * Looks up an entry in a list of IdTextPair by its Id and returns either its Text or its Prefix.
 * Both methods scan the list in order and stop at the first match, so later entries with a
 * duplicate id are never returned.
 */
using System.Collections.Generic;
using AnpLib.Common;

namespace Common.Utilities
{
    public class SearchHelper
    {
        /// <summary>
        /// if not found, return null.
        /// </summary>
        public static string GetTextById(List<IdTextPair> itps, string id)
        {
            // A null or empty list gives the same null as an id with no match, so callers cannot
            // tell these cases apart.
            if (itps == null || itps.Count <= 0) return null;
            foreach (var itp in itps)
            {
                if (itp.Id.Equals(id))
                {
                    return itp.Text;
                }
            }
            return null;
        }

        /// <summary>
        /// if not found, return null.
        /// </summary>
        public static string GetPrefixById(List<IdTextPair> itps, string id)
        {
            if (itps == null || itps.Count <= 0) return null;
            foreach (var itp in itps)
            {
                if (itp.Id.Equals(id))
                {
                    return itp.Prefix;
                }
            }
            return null;
        }

    }
}
