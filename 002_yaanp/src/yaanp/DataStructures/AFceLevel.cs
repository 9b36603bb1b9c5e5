/*
 * Holds an indexed, named group of fuzzy evaluation levels in an observable collection, so bound
 * views see items being added or removed.
 */
#region using

using System.Collections.Generic;
using System.Collections.ObjectModel;

#endregion

namespace yaanp.DataStructures
{
    // 模糊评价要素层次
    public class AFceLevel
    {
        public int Index { get; set; }
        public string LevelsName { get; set; }
        public ObservableCollection<FceLevel> FceLevels { get; set; }

        public AFceLevel(int index, string name, List<FceLevel> levels)
        {
            Index = index;
            LevelsName = name;
            // Copies the given list, so later changes to the caller's list are not seen here.
            FceLevels = new ObservableCollection<FceLevel>(levels);
        }
    }
}
