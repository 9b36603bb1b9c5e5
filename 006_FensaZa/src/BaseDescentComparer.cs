using System.Collections.Generic;

namespace FensaZa
{
    public class BaseDescentComparer : IComparer<BaseData>
    {
        #region IComparer(BaseData) 成员

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>A signed integer that indicates the relative values of x and y, as shown in the following table.  
        /// ValueMeaningLess than zeroxis less than y.  
        /// Zerox equals y.  
        /// Greater than zerox is greater than y.  </returns>
        /// <seealso cref="IComparer{T}"></seealso>
        public int Compare(BaseData x, BaseData y)
        {
            // Arguments are swapped, so larger Val sorts first; for Val 3 and 7 this returns
            // positive, placing 7 before 3. Null items throw.
            return y.Val.CompareTo(x.Val);
        }

        #endregion
    }
}
