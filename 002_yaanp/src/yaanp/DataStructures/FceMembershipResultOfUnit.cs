/*
 * Bundles a name with a list of membership result items for one unit.
 */
using System.Collections.Generic;

namespace yaanp.DataStructures
{
    public class FceMembershipResultOfUnit
    {
        public string Name { get; set; }
        /// <summary>
        /// A public field that keeps the list reference passed to the constructor, null included.
        /// </summary>
        public List<DataItemOfMembershipResult> Results;

        public FceMembershipResultOfUnit(string name, List<DataItemOfMembershipResult> results)
        {
            Name = name;
            Results = results;
        }
    }
}
