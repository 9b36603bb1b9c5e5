/*
 * Pairs a name with a double value, both set by the constructor and settable afterwards.
 */
namespace yaanp.DataStructures
{
    public class RiItem4SettingGrid
    {
        public string Name { get; set; }
        public double Value { get; set; }

        public RiItem4SettingGrid(string name, double val)
        {
            Value = val;
            Name = name;
        }
    }
}
