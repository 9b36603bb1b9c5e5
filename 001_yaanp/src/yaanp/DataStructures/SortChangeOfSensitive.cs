/*
 * Stores three strings, a before description, a change value and an after description, each taken
 * unchanged from the matching constructor argument.
 */
namespace yaanp.DataStructures
{
    public class SortChangeOfSensitive
    {
        public string BeforeDesc { get; set; }
        public string ChangeValue { get; set; }
        public string AfterDesc { get; set; }

        public SortChangeOfSensitive(string before, string changeValue, string after)
        {
            BeforeDesc = before;
            ChangeValue = changeValue;
            AfterDesc = after;
        }
    }
}
