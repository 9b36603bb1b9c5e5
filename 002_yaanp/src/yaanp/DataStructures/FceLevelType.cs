/*
 * Pairs a type name and a level name with a numeric value; the constructor sets all three, and
 * each stays publicly settable.
 */
namespace yaanp.DataStructures
{
    public class FceLevelType
    {
        public string TypeName { get; set; }

        public string TypeLevelName { get; set; }

        public double Value { get; set; }

        public FceLevelType(string typeName, string typeLevelName, double val)
        {
            TypeName = typeName;
            TypeLevelName = typeLevelName;
            Value = val;
        }
    }
}
