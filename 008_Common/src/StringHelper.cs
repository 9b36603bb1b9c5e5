/*
 * Checks by a linear scan whether a list holds a given string.
 */
using System;
using System.Collections.Generic;
namespace Common
{
    public class StringHelper
    {
        public static bool ExistedInStringList(List<string> strings, string str)
        {
            if (strings == null)
            {
                throw new Exception("ArrayList is null.");
            }
            foreach (string s in strings)
            {
                // A null list throws above. The match is an exact, case-sensitive one, so "A" does
                // not match "a", and a null str matches no element.
                if (s.Equals(str))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
