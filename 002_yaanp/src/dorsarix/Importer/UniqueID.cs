/*
 * Turns the current local time's tick count into a long by dropping its first two decimal digits;
 * for example, 123456789 ticks gives 3456789.
 */
using System;

namespace yaanp.Importer
{
    public class UniqueID
    {
        public static long GetLongUniqueID()
        {
            DateTime dtN = System.DateTime.Now;
            long ticks = dtN.Ticks;
            string Sticks = ticks.ToString();
            return Convert.ToInt64(Sticks.Substring(2, Sticks.Length - 2));
        }
    }
}
