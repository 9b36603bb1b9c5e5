/*
 * Reports whether a list holds a string equal to a given one, scanning in order and stopping at
 * the first match.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class StringHelper
    {
        public static bool ExistedInStringList(List<string> strings, string str)
        {
            // A null list throws, while an empty list just returns false.
            if (strings == null)
            {
                throw new Exception("List of strings is null!");
            }

            foreach (var s in strings)
            {
                // Equals compares ordinally and is case-sensitive, and a null element throws once
                // it is reached.
                if (s.Equals(str))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
