/*
 * A named level with a numeric value; the one-argument constructor starts Value at 0, while the
 * two-argument constructor takes it as given.
 */
namespace yaanp.DataStructures
{
    public class FceLevel
    {
        public string Name { get; set; }

        public double Value { get; set; }

        public FceLevel(string name)
        {
            Name = name;
            Value = 0;
        }

        public FceLevel(string name, double value)
        {
            Name = name;
            Value = value;
        }
    }
}
