/*
 * Looks up entries in a list of IdTextPair by scanning it in order, returning the Text or Prefix
 * of the first entry whose Id equals the given id. Both return null when the list is null, empty
 * or has no match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common.DataStruct;

namespace Common.Utilities
{
    public class SearchHelper
    {
        #region 根据ID找Text

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTextById(List<IdTextPair> itps, string id)
        {
            if (itps == null || itps.Count <= 0)
            {
                /// 明确指出根据Id未找到Text
                return null;
            }

            foreach (var itp in itps)
            {
                // Equals is called on the stored Id, so an entry with a null Id would throw; with
                // duplicate Ids the earliest entry wins.
                if (itp.Id.Equals(id))
                {
                    return itp.Text;
                }
            }

            /// 明确指出根据Id未找到Text
            return null;
        }

        #endregion

        #region 根据ID找出前缀

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPrefixById(List<IdTextPair> itps, string id)
        {
            if (itps == null || itps.Count <= 0)
            {
                /// 明确指出根据Id未找到前缀
                return null;
            }

            foreach (var itp in itps)
            {
                // Same first-match rule as GetTextById; a null result can mean either no match or
                // a matching entry whose Prefix is itself null.
                if (itp.Id.Equals(id))
                {
                    return itp.Prefix;
                }
            }

            /// 明确指出根据Id未找到前缀
            return null;
        }
        #endregion
    }
}
