/*
 * Pairs a testee's name with a list of text-and-double triples that starts empty, so callers can
 * append values right away.
 */
#region using

using System.Collections.Generic;

#endregion

namespace yaanp.DataStructures
{
    public class CriteriaValueOfTestee
    {
        public string TesteeName { get; set; }
        public List<TextDoubleTriple> Values { get; set; }

        public CriteriaValueOfTestee(string name)
        {
            TesteeName = name;
            Values = new List<TextDoubleTriple>();
        }
    }
}
