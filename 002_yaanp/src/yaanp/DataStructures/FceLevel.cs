/*
 * A named fuzzy evaluation level with a numeric value; the name-only constructor sets the value to
 * 0.0.
 */
namespace yaanp.DataStructures
{
    // 模糊评价等级
    public class FceLevel
    {
        public string Name { get; set; }
        public double Value { get; set; }

        public FceLevel(string name)
        {
            Name = name;
            Value = 0.0;
        }

        public FceLevel(string name, double value)
        {
            Name = name;
            Value = value;
        }
    }
}
